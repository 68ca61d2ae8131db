/*
 * Holds four values — serial, PC ID, locale ID and product code — in the base class's hashtable,
 * keyed by tag names copied from XmlParamIO. The static constructor sets those tag names before
 * any instance exists. Each new instance then sets the root element name, takes its file path from
 * AbAgencyLicInfo.deleteFlagPath, and adds all four keys through setDefNode. The properties read
 * and write those hashtable entries directly.
 */
using System;
using System.Collections;
using System.Security.Cryptography;

using NorreRa.XmlParam;
using NorreRa.XmlParam.EllerenProxy;
using NorreRa.Env.Locale;
using NorreRa.Initialize;
using NorreRa.EllerenExcept;
using NorreRa.NtComDll;

namespace NorreRa.XmlParam.License
{
    /// <summary>
	/// エージェントライセンス外部送信用XML管理クラス
	/// 外部から
	/// ・エージェントシリアル
	/// ・PCID
	/// ・ロケールID
	/// ・商品テーブル内メディアコード
	/// を取得するために使用する
    /// </summary>
    public class XmlParamAgencyAuth : AbXmlParam
    {
		// ルートタグ名
		public string XML_ROOTNAME;

		//
		// 作成クルス、タグは最終的に利用するため、諸情報設定する箇所で設定
		//
		public static string	XML_TAG_SERIAL;
		public static string	XML_TAG_PCID;
		public static string	XML_TAG_LOCALSEID;
		public static string	XML_TAG_PRODUCTNO;

		// 各タグの初期値
		private string serial;
		/// <summary>
		/// These fields are never assigned here, so setDefNode stores null for every key.
		/// </summary>
		private string pcid;
		private string localizeId;
		private string productNo;

		static XmlParamAgencyAuth()
		{
			// タグ名設定
			XML_TAG_SERIAL = XmlParamIO.AGENCY_AUTH_TAG_SERIAL;
			XML_TAG_PCID = XmlParamIO.AGENCY_AUTH_TAG_PCID;
			XML_TAG_LOCALSEID = XmlParamIO.AGENCY_AUTH_TAG_LOCALEID;
			XML_TAG_PRODUCTNO = XmlParamIO.AGENCY_AUTH_TAG_PRODUCTNO;
		}

		/// <summary>
		/// setDefNode uses Hashtable.Add, which throws ArgumentException on an existing key. It
		/// therefore works only on the fresh table made here, and calling it again on the same
		/// instance throws.
		/// </summary>
		public XmlParamAgencyAuth()
		{
			// ルートタグ初期化
			XML_ROOTNAME = XmlParamIO.FILE_AGENCY_AUTH_ROOT;
			// XMLファイルパス設定
			base.sFilePath = AbAgencyLicInfo.deleteFlagPath;
			// baseインスタンス設定
			base.sStartElement = XML_ROOTNAME;
			// パラメータレコードインスタンス
			base.hElementData = new Hashtable();

			// setDefNodeを通るときはデフォルトのみ存在
			setDefNode();
		}

		/// <summary>
		/// デフォルトをハッシュテーブルに設定
		/// </summary>
		public void setDefNode()
        {
			// シリアル
			base.hElementData.Add(XML_TAG_SERIAL, this.serial);
			// PCID
			base.hElementData.Add(XML_TAG_PCID, this.pcid);
			// ローカルサポートID
			base.hElementData.Add(XML_TAG_LOCALSEID, this.localizeId);
			// 商品コード
			base.hElementData.Add(XML_TAG_PRODUCTNO, this.productNo);
		}

		//
		// 各属性定義
		//

		/// <summary> 属性プロパティ-シリアル</summary>
		public string SerialKey
        {
			// Returns null until a value is set, since setDefNode stored null. The setter uses the
			// indexer, so it replaces the entry instead of failing the way Add would.
			get { return (System.String)base.hElementData[XML_TAG_SERIAL]; }
			set { base.hElementData[XML_TAG_SERIAL] = value; }
		}

		/// <summary> 属性プロパティ-PCID</summary>
		public string PcID
        {
			get	{ return (System.String)base.hElementData[XML_TAG_PCID]; }
			set { base.hElementData[XML_TAG_PCID] = value; }
		}

		/// <summary> 属性プロパティ-ローカルID</summary>
		public string LocaleID
        {
			get { return (System.String)base.hElementData[XML_TAG_LOCALSEID]; }
			set { base.hElementData[XML_TAG_LOCALSEID] = value; }
		}
		/// <summary> 属性プロパティ-商品コード</summary>
		public string ProductNo
        {
			get { return (System.String)base.hElementData[XML_TAG_PRODUCTNO]; }
			set { base.hElementData[XML_TAG_PRODUCTNO] = value; }
		}
	}
}
