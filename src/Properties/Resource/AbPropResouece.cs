/*
 * Gives each resource set eight read-write string properties. Seven of them start from AbComConst
 * constants through field initializers. These initializers run before any derived constructor, so
 * a subclass sees the defaults and may replace them. The eighth, the format version, lives in the
 * protected sCurrentVersion, which subclasses assign. Setters store any value, null included, and
 * affect only their own instance.
 */
using System;
using NorreRa.EllerenExcept;
using System.Windows.Forms;
using NorreRa.ComConst;
using NorreRa.XmlParam;

namespace NorreRa.Properties.Resource
{
    /// 
    /// プロパティ抽象基底クラス
    /// 
    public abstract class AbPropResouece
    {
        //各詳細情報についての共通定数を引き寄せ
        //プロダクトNo
        private String cKeyWordProductNo = AbComConst.INI_PRODUCTNO;
        //Ripバージョン
        private String cKeyWordRipVersion = AbComConst.INI_RIPVERSION;
        //認証日
        private String cKeyWordAuthDate = AbComConst.INI_AUTHDATE;
        //シリアルキー
        private String cKeyWordSerialKey = AbComConst.INI_SERIALKEY;
        //Pcid
        private String cKeyWordPcID = AbComConst.INI_PCID;
        //キャンセルキー
        private String cKeyWordCancelKey = AbComConst.INI_CANCELLEY;
        //ローカルid
        private String cKeyWordLocaleID = AbComConst.INI_LOCALID;

        //Ver情報
        protected String sCurrentVersion;

        /// 
        /// コンストラクタ
        /// 
        protected AbPropResouece()
        {
        }

        /// 
        /// プロダクトNo
        /// 
        public String propProductNo
        {
            get
            {
                // Returns the AbComConst default until the setter is used; after a set, the
                // constant is no longer reachable through this instance.
                return cKeyWordProductNo;
            }
            set
            {
                // No check is made, so null or empty values are stored as given; the same holds
                // for every setter in this class.
                cKeyWordProductNo = value;
            }
        }

        /// 
        /// Ripバージョン
        /// 
        public String propRipVersion
        {
            get
            {
                return cKeyWordRipVersion;
            }
            set
            {
                cKeyWordRipVersion = value;
            }
        }

        /// 
        /// 認証日
        /// 
        public String propAuthDate
        {
            get
            {
                return cKeyWordAuthDate;
            }
            set
            {
                cKeyWordAuthDate = value;
            }
        }

        /// 
        /// シリアルキー
        /// 
        public String propSerialKey
        {
            get
            {
                return cKeyWordSerialKey;
            }
            set
            {
                cKeyWordSerialKey = value;
            }
        }

        /// 
        /// PcID
        /// 
        public String propPcID
        {
            get
            {
                return cKeyWordPcID;
            }
            set
            {
                cKeyWordPcID = value;
            }
        }

        /// 
        /// キャンセルキー
        /// 
        public String propCancelKey
        {
            get
            {
                return cKeyWordCancelKey;
            }
            set
            {
                cKeyWordCancelKey = value;
            }
        }

        /// 
        /// ローカルID
        /// 
        public String propLocaleID
        {
            get
            {
                return cKeyWordLocaleID;
            }
            set
            {
                cKeyWordLocaleID = value;
            }
        }

        /// 
        /// XMLパラメータ作成時バージョン
        /// 
        public String propFormatVersion
        {
            get
            {
                // Null until a derived constructor or this setter assigns sCurrentVersion, since
                // the protected constructor leaves it unset.
                return sCurrentVersion;
            }
            set
            {
                sCurrentVersion = value;
            }
        }
    }
}
