/*
 * Holds three license-key items as string values in the base class's hElementData Hashtable:
 * serial, authentication date and cancellation key. The table is keyed by tag names copied from
 * XmlParamAgencyCancel, and the set carries the V2 root element name. The constructor names the
 * root element, creates a fresh table and has setDefNode seed each key with null. After that, the
 * properties read and write the table directly by key.
 */
using System.Collections;
using NorreRa.ComConst;
using NorreRa.classes;

namespace NorreRa.XmlParam.License {
    public class XmlParamAgencyLicenseKey : AbXmlParam{

        #region 公開変数

        public string XML_ROOTNAME = null;


        #endregion

        #region 非公開変数
        
        // シリアル番号
        public static string XML_TAG_SERIAL = null;        // シリアル番号

        // 認証日時
        public static string XML_TAG_AUTHDATE = null;      // 認証日時

        // 解約キー
        public static string XML_TAG_CANCELLATIONKEY = null;   // 解約キー

        /// <summary>
        /// These fields are never assigned here, so setDefNode always seeds each key with null. The
        /// properties bypass the fields and use the table.
        /// </summary>
        private string m_serialKey = null;      // シリアルキー
        private string m_authDate = null;       // 認証日時
        private string m_cancelKey = null;      // 解約キー

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Runs before the first instance constructor, so setDefNode never adds with a null tag
        /// name; the names are those the cancel set uses for the same items.
        /// </summary>
        static XmlParamAgencyLicenseKey() {
            // タグ名設定
            XML_TAG_SERIAL = XmlParamAgencyCancel.XML_TAG_SERIAL;
            XML_TAG_AUTHDATE = XmlParamAgencyCancel.XML_TAG_AUTHDATE;
            XML_TAG_CANCELLATIONKEY = XmlParamAgencyCancel.XML_TAG_CANCELLATIONKEY;
        }

        public XmlParamAgencyLicenseKey() {
            this.XML_ROOTNAME = AbComConst.XML_ROOTNAME_V2;
            base.sStartElement = this.XML_ROOTNAME;
            // The table is created per instance and must exist before setDefNode adds to it.
            base.hElementData = new Hashtable();

            setDefNode();
        }

        #endregion

        #region メソッド
        /// <summary>
        /// Hashtable.Add throws ArgumentException when a key is already present, so a second call
        /// on the same instance fails. It also throws ArgumentNullException if a tag name is null.
        /// </summary>
        public void setDefNode() {

            // シリアル番号
            base.hElementData.Add(
                XmlParamAgencyLicenseKey.XML_TAG_SERIAL,
                this.m_serialKey);

            // 認証日時
            base.hElementData.Add(
                XmlParamAgencyLicenseKey.XML_TAG_AUTHDATE,
                this.m_authDate);

            // 解約キー
            base.hElementData.Add(
                XmlParamAgencyLicenseKey.XML_TAG_CANCELLATIONKEY,
                this.m_cancelKey);
        }

        #endregion

        #region プロパティ
        // シリアル番号
        public string SerialKey {
            get {
                // Returns null when the key holds null or is absent. The cast throws
                // InvalidCastException if a non-string value was stored under that key.
                return (string)base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_SERIAL];
            }
            set {
                // The indexer setter adds or replaces, so unlike Add it never throws on an
                // existing key.
                base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_SERIAL] = value;
            }
        }

        // 認証日時
        public string AuthDate {
            get {
                return (string)base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_AUTHDATE];
            }
            set {
                base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_AUTHDATE] = value;
            }
        }

        // 解約キー
        public string CancelKey {
            get {
                return (string)base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_CANCELLATIONKEY];
            }
            set {
                base.hElementData[XmlParamAgencyLicenseKey.XML_TAG_CANCELLATIONKEY] = value;
            }
        }

        #endregion
    }
}
