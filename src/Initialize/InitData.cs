/*
 * Holds one shared set of startup data: the proxy, undo and IO parameter objects, the registry key
 * parts, values passed from a batch start, and the product folder path. The instance is created on
 * first Instance access. Its constructor builds the parameter objects and works out the product
 * folder once from the system drive environment variable. After that the properties only read and
 * replace fields, nothing is re-derived, and the log object stays null until LogOutInstance is
 * set.
 */
using System;

using System.Windows.Forms;

using System.IO;
using System.Xml.Serialization;

using Microsoft.Win32;

using NorreRa.XmlParam;
using NorreRa.XmlParam.Firmware;
using NorreRa.XmlParam.EllerenProxy;
using NorreRa.Env.Locale;
using NorreRa.ComConst;
using NorreRa.EllerenExcept;
using NorreRa.NtComDll;

namespace NorreRa.Initialize
{
    /// <summary>
    /// MIWSフォルダから各XmlParamクラスのパラメータを取得する
    /// </summary>
    public class InitData
    {

        // 変数宣言
        private static InitData		uniqueInstance;                  // Single
		private XmlParamProxy		xmlParamProxy;					// proxyXmlPara
		private XmlParamUndoInfo	xmlParamUndoInfo;				// undoXmlPara
        private XmlParamIO			xmlParamIO;                      // xmlIOParam(pathのみ使用)
        /// <summary>
        /// Not created in the constructor; it stays null until assigned through LogOutInstance.
        /// </summary>
        private AbAppInitialize		appLogOut;              // LogOut
		//
		// バッチからMIWSを起動する場合に渡すパラメータ
		//
		private string	mArgBat;			// MIWS実行指令
		//
		// レジストリパス
		//
		private string mModeElleren;

		/// <summary>
		/// The RegRLP and RegWeb getters prepend this root to the default keys. Their setters
		/// replace only the default keys, and nothing replaces the root.
		/// </summary>
		private string	mStrRegKeyRoot;	// レジストリルートキー
		private string	mStrRegKeyDefRLP;			// デフォルトの表示／テストキー
		private string	mStrRegKeyDefWeb;		// デフォルトのファームローカルMIWS対応キー

		// 製品フォルダパス
		private string mGaltenexProductsPath;

		//
		// 初期化メソッド
		//
        private InitData()
        {
			//
			// レジストリ関連情報
			//
			mStrRegKeyRoot				= AbComConst.REG_KEY_ROOT;
			mStrRegKeyDefRLP			= AbComConst.REG_KEY_DEF_RLP;
			// The IO parameter object built below receives this web key at construction. A later
			// RegWeb set replaces only this field and does not reach that object.
			mStrRegKeyDefWeb			= AbComConst.REG_KEY_DEF_WEB;

			// 変数初期化

			// プロキシサーバパラメータ管理クラスインスタンス
			xmlParamProxy = new XmlParamProxy();

			// IO
			xmlParamIO = new XmlParamIO(mStrRegKeyDefWeb);

			// Undo
			xmlParamUndoInfo = new XmlParamUndoInfo();

			//ドライブ名をWindowsの環境変数から取得
			String driveName = Path.GetPathRoot(Environment.GetEnvironmentVariable(XmlParam.XmlParamIO.ENV_SYSTEM_DRIVE));

			//製品フォルダパス
			mGaltenexProductsPath = Path.Combine(driveName, AbComConst.GALTENEX_PRODUCTS_NAME);
        }

		//
		// 基本メソッド
		//

	    /// <summary>
		/// アプリケーションからアクセスするインスタンス
		/// </summary>
		public static InitData Instance
        {
            get
            {
                // Created on first access; every later access returns the same object with
                // whatever state earlier callers left in it.
                if (uniqueInstance == null)
                {
                    uniqueInstance = new InitData();
                }
                return uniqueInstance;
            }
        }

		//
		// 以下プロパティ定義
		//

		// プロキシサーバー情報
		public XmlParamProxy ParamProxyInstance
        {
            set
            {
                // Replaces the shared object for every later reader; the previous one is neither
                // copied nor merged.
                this.xmlParamProxy = value;
            }
            get
            {
                return this.xmlParamProxy;
            }
        }

		// 転送、Undo情報
		public XmlParamUndoInfo ParamUndoInfoInstance
        {
            set
            {
                this.xmlParamUndoInfo = value;
            }
            get
            {
                return this.xmlParamUndoInfo;
            }
        }

        //xmlIOパラメータファイルクラスパラメータ
        public XmlParamIO XmlParmIOInstance
        {
            set
            {
                this.xmlParamIO = value;
            }
            get
            {
                return this.xmlParamIO;
            }
        }

        //出力ファイルクラスパラメータ
        public AbAppInitialize LogOutInstance
        {
            set
            {
                this.appLogOut = value;
            }
            get
            {
                return this.appLogOut;
            }
        }

		/// <summary>
		//
		// バッチからMIWSを起動する場合に渡すパラメータ
		//
		/// </summary>
		public string ArgBat
        {
			get { return mArgBat; }
			set { mArgBat = value; }
        }

		/// <summary>
		//
		// モードMIWS
		//
		/// </summary>
		public string ModeElleren
        {
			get { return mModeElleren; }
			set { mModeElleren = value; }
        }

		//
		// 以下レジストリパスキー関連
		//

		/// <summary>
		//
		// RLP用パス
		//
		/// </summary>
		public string RegRLP
        {
			// The getter returns root plus key, but the setter stores only the key part: assigning
			// "X" makes RegRLP read back as REG_KEY_ROOT + "X", while ArgRegRLP returns "X".
			get { return mStrRegKeyRoot + mStrRegKeyDefRLP; }
			set { mStrRegKeyDefRLP = value; }
        }

		/// <summary>
		//
		// バッチから通知されたRLP用パス
		//
		/// </summary>
		public string ArgRegRLP
        {
			get { return mStrRegKeyDefRLP; }
        }

		/// <summary>
		//
		// WEB用パス
		//
		/// </summary>
		public string RegWeb
        {
			// Same split as RegRLP: assign the key without the root.
			get { return mStrRegKeyRoot + mStrRegKeyDefWeb; }
			set { mStrRegKeyDefWeb = value; }
        }

		/// <summary>
		//
		// バッチから通知されたWeb用パス
		//
		/// </summary>
		public string ArgRegWeb
        {
			get { return mStrRegKeyDefWeb; }
        }

		/// <summary>
		//
		// 製品フォルダパス
		//
		/// </summary>
		public string GaltenexProductsPath
        {
			// Fixed at construction from the system drive, with no setter.
			get { return mGaltenexProductsPath; }
        }
    }
}
