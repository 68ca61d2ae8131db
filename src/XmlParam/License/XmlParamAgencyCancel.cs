/*
 * Builds the parameters for an agency cancellation request as a table that maps XML tag names to
 * string values, with a root element name. The constructor sets the root name and encoding,
 * creates the table and seeds it with all seven tags. Each property then reads or writes its tag's
 * entry in that table directly, so the table, not the private fields, holds the current values.
 */
using System.Collections;

namespace NorreRa.XmlParam.License
{
	/// <summary>
	/// 代理店解約XMLparam
	/// </summary>
	public class XmlParamAgencyCancel : AbXmlParam
	{
		#region "定数の定義"
		/// <summary>XMLタグ名</summary>
		public string XML_ROOTNAME = "MMJDATA";

		/// <summary>シリアルキータグ名</summary>
		public static string XML_TAG_SERIAL = "SERIAL";

		/// <summary>PCIDタグ名</summary>
		public static string XML_TAG_PCID = "PCID";

		/// <summary>LOCALSEIDタグ名</summary>
		public static string XML_TAG_LOCALSEID = "LOCALSEID";

		/// <summary>認証日タグ名</summary>
		public static string XML_TAG_AUTHDATE = "AUTHDATE";

		/// <summary>解約キータグ名</summary>
		public static string XML_TAG_CANCELLATIONKEY = "CANCELLATIONKEY";

		/// <summary>プロダクトタグ名</summary>
		public static string XML_TAG_PRODUCT = "PRODUCT";

		/// <summary>ripバージョンタグ名</summary>
		public static string XML_TAG_RIPVERSION = "RIPVERSION";

		/// <summary>エンコード種別</summary>
		public static string EncodeType;
		#endregion

		#region プロパティ情報の宣言
		/// <summary>シリアルキー</summary>
		private string _serialKey;

		/// <summary>パソコンID</summary>
		private string _pcID;

		/// <summary>ローカルシリアルIDキー</summary>
		private string _localeID;

		/// <summary>認証日</summary>
		private string _authDate;

		/// <summary>解約キー</summary>
		private string _cancelKey;

		/// <summary>製品コード</summary>
		private string _productCode;

		/// <summary>rip製品バージョン</summary>
		private string _ripVersion;

		/// <summary>エンコード種別</summary>
		private string _encodeEncodeType;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// constructor
		/// </summary>
		public XmlParamAgencyCancel()
		{
			// Resets the instance root name just before it is handed on as the start element, so
			// the value passed on is the one set here.
			XML_ROOTNAME = "MMJDATA";
			// Copies whatever the static EncodeType holds at construction time; changing the
			// static afterwards leaves this instance's copy unchanged.
			this._encodeEncodeType = EncodeType;
			this.sStartElement = XML_ROOTNAME;
			// The table must exist before setDefNode runs, since every Add writes into it.
			this.hElementData = new Hashtable();
			// Seeds all seven tag keys with null values, because none of the private fields has
			// been assigned yet. Hashtable.Add throws on a key already present, so setDefNode can
			// run only once per table.
			this.setDefNode();
		}
		#endregion

		#region カスタムメソッド
		/// <summary>
		/// 代理店認証XML要求パラメータノード設定情報取得処理
		/// </summary>
		public void setDefNode()
		{
			//代理店認証XML要求パラメータ情報の取得結果を追加する
			this.hElementData.Add(XML_TAG_SERIAL, this._serialKey);		//シリアルキータグ
			this.hElementData.Add(XML_TAG_PCID, this._pcID);				//PCIDタグ
			this.hElementData.Add(XML_TAG_LOCALSEID, this._localeID);		//ローカルシリアルIDタグ
			this.hElementData.Add(XML_TAG_AUTHDATE, this._authDate);		//認証日タグ
			this.hElementData.Add(XML_TAG_CANCELLATIONKEY, this._cancelKey);//解約キータグ
			this.hElementData.Add(XML_TAG_PRODUCT, this._productCode);	//プロダクトタグ
			this.hElementData.Add(XML_TAG_RIPVERSION, this._ripVersion);  //ripバージョンタグ
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// シリアルキー
		/// </summary>
		public string SerialKey
		{
			get
			{
				// Returns null while the tag still holds its seeded value; for example, right
				// after construction SerialKey is null.
				return (string)this.hElementData[XML_TAG_SERIAL];
			}

			set
			{
				// The indexer replaces the existing entry without throwing, unlike Add, and
				// _serialKey itself stays null.
				this.hElementData[XML_TAG_SERIAL] = value;
			}
		}

		/// <summary>
		/// パソコンID
		/// </summary>
		public string PcID
		{
			get
			{
				return (string)this.hElementData[XML_TAG_PCID];
			}

			set
			{
				this.hElementData[XML_TAG_PCID] = value;
			}
		}

		/// <summary>
		/// ローカルシリアルIDキー
		/// </summary>
		public string LocaleID
		{
			get
			{
				return (string)this.hElementData[XML_TAG_LOCALSEID];
			}

			set
			{
				this.hElementData[XML_TAG_LOCALSEID] = value;
			}
		}

		/// <summary>
		/// 認証日
		/// </summary>
		public string AuthDate
		{
			get
			{
				return (string)this.hElementData[XML_TAG_AUTHDATE];
			}

			set
			{
				this.hElementData[XML_TAG_AUTHDATE] = value;
			}
		}

		/// <summary>
		/// 解約キー
		/// </summary>
		public string CancelKey
		{
			get
			{
				return (string)this.hElementData[XML_TAG_CANCELLATIONKEY];
			}

			set
			{
				this.hElementData [XML_TAG_CANCELLATIONKEY] = value;
			}
		}
		/// <summary>
		/// 製品コード
		/// </summary>
		public string ProductCode
		{
			get
			{
				return (string)this.hElementData[XML_TAG_PRODUCT];
			}

			set
			{
				this.hElementData[XML_TAG_PRODUCT] = value;
			}
		}

		/// <summary>
		/// rip製品バージョン
		/// </summary>
		public string RipVersion
		{
			get
			{
				return (string)this.hElementData[XML_TAG_RIPVERSION];
			}

			set
			{
				// Like the other setters, this writes only the RIPVERSION table entry and leaves
				// _ripVersion untouched.
				this.hElementData[XML_TAG_RIPVERSION] = value;
			}
		}
		#endregion
	}
}
