/*
 * Keeps a single, lazily created instance that adds three settable key strings from AbComConst to
 * the inherited set, plus a read-only format version. The constructor fetches that version once
 * and also copies it into the inherited version field, so both start out equal. Because all
 * callers share the one instance, a value set through any property is seen by every later reader.
 */
using System;
using NorreRa.XmlParam;
using NorreRa.ComConst;

namespace NorreRa.Properties.Resource
{
    /// 
    /// 複写プロパティクラス
    /// 
    public class PropCopyCat :NorreRa.Properties.Resource.AbPropResouece
    {
        //XmlParamFormatversion
        private String STRING_XML_PARM_FORMAT_VERSION;
        private static PropCopyCat instance;
        //認証タイプ情報

        private String authModekey;
        //期限日情報
        private String authExpirydatekey;
        //使用日情報
        private String authUsagedatekey;

        /// 
        /// コンストラクタ
        /// 
        private PropCopyCat()
        {
             // Must be assigned before sCurrentVersion, which is copied from it below.
             STRING_XML_PARM_FORMAT_VERSION  = NorreRa.XmlParam.a.hh();
             authModekey = AbComConst.INI_AUTHMODE;
             authExpirydatekey = AbComConst.INI_EXPITYDATE;
             authUsagedatekey = AbComConst.INI_USAGEDATE;
             // After this, propFormatVersion and propMyFormatVersion match; setting
             // propFormatVersion later changes only the inherited copy, while propMyFormatVersion
             // keeps the constructor value.
             sCurrentVersion = STRING_XML_PARM_FORMAT_VERSION;

        }
        /// 
        /// インスタンスゲット、プロパティ
        /// 
        public static PropCopyCat Instance
        {
            get
            {
                if (instance == null)
                {
                    // Built on the first read only; later reads return this same object, so its
                    // state carries over between calls.
                    instance = new PropCopyCat();
                }
                return instance;
            }
        }

        /// 
        /// 認証タイプキー - プロパティ
        /// 
        public String propAuthMode
        {
            set
            {
                authModekey = value;
            }
            get
            {
                return authModekey;
            }
        }
        /// 
        /// 期限日キー - プロパティ
        /// 
        public String propExpityDate
        {
            set
            {
                authExpirydatekey = value;
            }
            get
            {
                return authExpirydatekey;
            }
        }

        /// 
        /// 使用日情報 - プロパティ
        /// 
        public String propUsageDate
        {
            set
            {
                authUsagedatekey = value;
            }
            get
            {
                return authUsagedatekey;
            }
        }
        /// 
        /// XMLパラメータフォーマットバージョン
        /// 
        public String propMyFormatVersion
        {
            get
            {
                return STRING_XML_PARM_FORMAT_VERSION;
            }

        }

    }
}
