using System;
using System.Windows.Forms;

using NorreRa.ComConst;


namespace NorreRa.Properties.Resource
{
    /// <summary>
    /// 定義ファイルのクラス
    /// </summary>
    public class PropResourceDef
    {
        //シングルトン
        static PropResourceDef instance;

        /// <summary>
        /// 製品型番
        /// </summary>
        private string m_strProductNo = AbComConst.INI_PRODUCTNO;

        /// <summary>
        /// AGENTバージョン
        /// </summary>
        private string m_strRipVersion = AbComConst.INI_RIPVERSION;

        /// <summary>
        /// 認証日
        /// </summary>
        private string m_strAuthDate = AbComConst.INI_AUTHDATE;

        /// <summary>
        /// シリアルキー
        /// </summary>
        private string m_strSerialKey = AbComConst.INI_SERIALKEY;

        /// <summary>
        /// PC-ID
        /// </summary>
        private string m_strPcID = AbComConst.INI_PCID;

        /// <summary>
        /// 解約キー情報
        /// </summary>
        private string m_strCancelKey = AbComConst.INI_CANCELLEY;

        /// <summary>
        /// ローカルID(日本語変換文化言語)
        /// </summary>
        private string m_strLocaleID = AbComConst.INI_LOCALID;

        /// <summary>
        /// 認証モード
        /// </summary>
        private string m_strAuthMode = AbComConst.INI_AUTHMODE;

        /// <summary>
        /// 有効期限
        /// </summary>
        private string m_strExpityDate = AbComConst.INI_EXPITYDATE;

        /// <summary>
        /// 利用期限切れの日数
        /// </summary>
        private string m_strUsageDate = AbComConst.INI_USAGEDATE;

        /// <summary>
        /// The constructor is private, so the only instance comes from Instance. Each field takes
        /// its AbComConst value as the instance is built.
        /// </summary>
        private PropResourceDef()
        {
        }

        /// <summary>
        /// シングルトン
        /// </summary>
        public static PropResourceDef Instance
        {
            get
            {
                if (instance == null)
                {
                    // The instance is created on the first read of Instance and the same object is
                    // returned afterwards.
                    instance = new PropResourceDef();
                }
                return instance;
            }
        }


        /// <summary>
        /// 製品型番
        /// </summary>
        public String propProductNo
        {
            // Every property is get-only and no field is assigned after construction. These values
            // therefore stay equal to the AbComConst constants for the whole run.
            get { return m_strProductNo; }
        }

        /// <summary>
        /// AGENTバージョン
        /// </summary>
        public String propRipVersion
        {
            get { return m_strRipVersion; }
        }

        /// <summary>
        /// 認証日
        /// </summary>
        public String propAuthDate
        {
            get { return m_strAuthDate; }
        }

        /// <summary>
        /// シリアルキー
        /// </summary>
        public String propSerialKey
        {
            get { return m_strSerialKey; }
        }

        /// <summary>
        /// PC-ID
        /// </summary>
        public String propPcID
        {
            get { return m_strPcID; }
        }

        /// <summary>
        /// 解約キー情報
        /// </summary>
        public String propCancelKey
        {
            get { return m_strCancelKey; }
        }

        /// <summary>
        /// ローカルID(日本語変換文化言語)
        /// </summary>
        public String propLocaleID
        {
            get { return m_strLocaleID; }
        }

        /// <summary>
        /// 認証モード
        /// </summary>
        public String propAuthMode
        {
            get { return m_strAuthMode; }
        }

        /// <summary>
        /// 有効期限
        /// </summary>
        public String propExpityDate
        {
            get { return m_strExpityDate; }
        }

        /// <summary>
        /// 利用期限切れの日数
        /// </summary>
        public String propUsageDate
        {
            get { return m_strUsageDate; }
        }
    }
}
