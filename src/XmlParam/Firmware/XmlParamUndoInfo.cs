/*
 * Stores one undo record as a Hashtable of element names to string values, using the base class's
 * table, root element name and version. The constructor sets the root element to the separator
 * constant and creates the table. It then fills the table with the version attribute plus twelve
 * undo keys, each null. Each of the twelve properties reads or writes exactly one of those keys.
 * Init only records the file path through ReadXmlInit, and values set through the properties stay
 * in the table that propElementData exposes.
 */
using System;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;
using System.Windows.Forms;
using System.Collections;

namespace NorreRa.XmlParam.Firmware
{
    /// <summary>
    /// ファームXmlパラメータ実装クラス
    /// 
    /// </summary>
    public class XmlParamUndoInfo : NorreRa.XmlParam.AbXmlParam
    {

        //Undoファイル用定数、セパレータ
        private static String STRING_UNDO_INFO_SEPARATOR = NorreRa.XmlParam.a.hi();
        //Undoファイル要素名用定数
        private static String STRING_UNDO_VERSION = NorreRa.XmlParam.a.hj();
        private static String STRING_UNDO_STEPINFO = NorreRa.XmlParam.a.hk();
        private static String STRING_UNDO_FNAME_ROMFILEPATH = NorreRa.XmlParam.a.hl();
        private static String STRING_UNDO_FNAME_PRMFILEPATH = NorreRa.XmlParam.a.hm();
        private static String STRING_UNDO_FNAME_PARMFILEPATH = NorreRa.XmlParam.a.hn();
        private static String STRING_UNDO_SENDROM_TIMESTAMP = NorreRa.XmlParam.a.ho();
        private static String STRING_UNDO_UPDATEROM_TIMESTAMP = NorreRa.XmlParam.a.hp();
        private static String STRING_UNDO_SENDPARM_TIMESTAMP = NorreRa.XmlParam.a.hq();
        private static String STRING_UNDO_DATETIME = NorreRa.XmlParam.a.hr();
        private static String STRING_UNDO_SENDPRM_TIMESTAMP = NorreRa.XmlParam.a.hs();
        private static String STRING_UNDO_LASTPRMTIME_TIMESTAMP = NorreRa.XmlParam.a.ht();
        private static String STRING_UNDO_LASTPRMFILEPATH = NorreRa.XmlParam.a.hu();

        

        /// <summary>
        /// Message prefix read in the constructor; ReadXmlInit joins it with its own suffix when it
        /// builds its exception.
        /// </summary>
        private String STRING_MSG_P1;

        /// <summary>
        /// 新規-コンストラクタ
        /// </summary>
        public XmlParamUndoInfo()
        {
            STRING_MSG_P1 = NorreRa.XmlParam.a.hx();
            // The root element name is the same constant used as the undo separator.
            sStartElement = STRING_UNDO_INFO_SEPARATOR;
            sCurrentVersion = NorreRa.XmlParam.a.fm();
            hElementData = new Hashtable();
            hElementData.Clear();
            // Must follow the table creation above; it adds keys with Hashtable.Add, which throws
            // ArgumentException if a key is already present.
            this.ArraySetUp();
        }
        

        /// <summary>
        /// 初期化-Undoファイルパスを設定
        /// </summary>
        /// <param name="UndoInfoFileFullPath">Undoファイルフルパス</param>
        public bool Init(String UndoInfoFileFullPath)
        {
            // Returns true once the path is stored; this call does not check the path for
            // existence or format.
            return this.ReadXmlInit(UndoInfoFileFullPath);
        }

        //ver
        public String Oldver
        {
            get
            {
                // Every getter casts the stored object to String, so an unset key returns null,
                // and a value of another type would throw InvalidCastException.
                return (String)hElementData[STRING_UNDO_VERSION];
            }
            set
            {
                // Every setter assigns through the indexer, which replaces the existing entry or
                // adds the key if it is missing, so setters do not fail on duplicates.
                hElementData[STRING_UNDO_VERSION] = value;
            }
        }

        //工程表
        public String OldStepInfo
        {
            get
            {
                return (String)hElementData[STRING_UNDO_STEPINFO];
            }
            set
            {
                hElementData[STRING_UNDO_STEPINFO] = value;
            }
        }

        //ファームファイル名
        public String OldROMname
        {
            get
            {
                return (String)hElementData[STRING_UNDO_FNAME_ROMFILEPATH];
            }
            set
            {
                hElementData[STRING_UNDO_FNAME_ROMFILEPATH] = value;
            }
        }

        //パラメータファイル名
        public String OldPRMname
        {
            get
            {
                return (String)hElementData[STRING_UNDO_FNAME_PRMFILEPATH];
            }
            set
            {
                hElementData[STRING_UNDO_FNAME_PRMFILEPATH] = value;
            }
        }

        //パッチパラメータファイル名
        public String OldPARMname
        {
            get
            {
                return (String)hElementData[STRING_UNDO_FNAME_PARMFILEPATH];
            }
            set
            {
                hElementData[STRING_UNDO_FNAME_PARMFILEPATH] = value;
            }
        }

        //送信した日時(ROM)
        public String OldSendROMTime
        {
            get
            {
                return (String)hElementData[STRING_UNDO_SENDROM_TIMESTAMP];
            }
            set
            {
                hElementData[STRING_UNDO_SENDROM_TIMESTAMP] = value;
            }
        }

        //送信した日時(TOPUP)
        public String OldUpdateROMTime
        {
            get
            {
                return (String)hElementData[STRING_UNDO_UPDATEROM_TIMESTAMP];
            }
            set
            {
                hElementData[STRING_UNDO_UPDATEROM_TIMESTAMP] = value;
            }
        }

        //送信した日時(PARM)
        public String OldSendPARMTime
        {
            get
            {
                return (String)hElementData[STRING_UNDO_SENDPARM_TIMESTAMP];
            }
            set
            {
                hElementData[STRING_UNDO_SENDPARM_TIMESTAMP] = value;
            }
        }

        //――――――――――――
        //new■
        //――――――――――――
        //ver
        public String Newver
        {
            get
            {
                // Newver reads the key named by STRING_UNDO_DATETIME, not STRING_UNDO_VERSION,
                // which Oldver uses.
                return (String)hElementData[STRING_UNDO_DATETIME];
            }
            set
            {
                hElementData[STRING_UNDO_DATETIME] = value;
            }
        }

        //送信した日時(TOPUP)
        public String NewUpver
        {
            get
            {
                // NewUpver is stored under the STRING_UNDO_SENDPRM_TIMESTAMP key.
                return (String)hElementData[STRING_UNDO_SENDPRM_TIMESTAMP];
            }
            set
            {
                hElementData[STRING_UNDO_SENDPRM_TIMESTAMP] = value;
            }
        }

        public String NewPRMname
        {
            get
            {
                // NewPRMname is stored under STRING_UNDO_LASTPRMTIME_TIMESTAMP, and NewGetPARMTime
                // below under STRING_UNDO_LASTPRMFILEPATH; use these keys when matching entries.
                return (String)hElementData[STRING_UNDO_LASTPRMTIME_TIMESTAMP];
            }
            set
            {
                hElementData[STRING_UNDO_LASTPRMTIME_TIMESTAMP] = value;
            }
        }

        //送信日時(PARM)
        public String NewGetPARMTime
        {
            get
            {
                return (String)hElementData[STRING_UNDO_LASTPRMFILEPATH];
            }
            set
            {
                hElementData[STRING_UNDO_LASTPRMFILEPATH] = value;
            }
        }






        /// <summary>
        /// Xmlファイル読込処理
        /// </summary>
        /// <param name="sFileFullPath">Xmlファイル読込処理フルパス</param>
        private bool ReadXmlInit(String sFileFullPath)
        {
            //正常終了用フラグ
            bool boolRetflg = false;
            //xml系例外エラー
            EllerenException MyExcept = new EllerenException(STRING_MSG_P1 + NorreRa.XmlParam.a.hv());
            try
            {
                MyExcept.NtLogOut(1, NorreRa.XmlParam.a.hw());
                // Only assigns the base path field; the file is neither opened nor checked here.
                sFilePath = sFileFullPath;
                boolRetflg = true;
            }
            catch (EllerenException mif)
            {
                //xml系はロジック中で、例外メッセージセットと、エラー出力をしている。
                mif.NtOutwithMode();
            }
            catch (Exception e)
            {
                //予期せぬエラーはとりあえず。
                MyExcept.SetParameter(e.Message);
                // Unexpected exceptions here go to the error dialog, whereas ConfirmFileFolder
                // uses the warning dialog for the same branch.
                MyExcept.NtErrOutWithDialog();
            }
            finally
            {
                // The exit log is written whether the assignment succeeded or an exception was
                // handled.
                MyExcept.NtLogOut(1, NorreRa.XmlParam.a.gf());
            }
            return boolRetflg;

        }

        /// <summary>
        /// 配列要素初期化
        /// </summary>
        private void ArraySetUp()
        {

            //　配列要素を取得
            hElementData.Add(STRING_ATTR_VER, sCurrentVersion);
            // Only the version attribute holds a value after setup; all undo keys exist with null
            // entries.
            hElementData.Add(STRING_UNDO_VERSION, null);
            hElementData.Add(STRING_UNDO_STEPINFO, null);
            hElementData.Add(STRING_UNDO_FNAME_ROMFILEPATH, null);
            hElementData.Add(STRING_UNDO_FNAME_PRMFILEPATH, null);
            hElementData.Add(STRING_UNDO_FNAME_PARMFILEPATH, null);
            hElementData.Add(STRING_UNDO_SENDROM_TIMESTAMP, null);
            hElementData.Add(STRING_UNDO_UPDATEROM_TIMESTAMP, null);
            hElementData.Add(STRING_UNDO_SENDPARM_TIMESTAMP, null);
            hElementData.Add(STRING_UNDO_DATETIME, null);
            hElementData.Add(STRING_UNDO_SENDPRM_TIMESTAMP, null);
            hElementData.Add(STRING_UNDO_LASTPRMTIME_TIMESTAMP, null);
            // Twelve keys follow the version attribute, one for each property of this class; a new
            // property needs a matching entry here so its key exists, with null, before any set.
            hElementData.Add(STRING_UNDO_LASTPRMFILEPATH, null);
        }
    }
}
