/*
 * Pairs message IDs (MSID) with sub-message IDs (SMSID); together they are the two keys that
 * XmlPath.ReadEllerenMesg matches against the embedded message file. An MSID also doubles as the
 * method name in log output.
 */
namespace NorreRa.XmlParam
{
    /// <summary>
    /// メッセージID(XmlPath.xmlのmsid・smsid)。MSIDはログのメソッド名も兼ねる。
    /// </summary>
    public class MESID
    {
        // RLArchive
        public static string MSID_RlArchive_UnComp_rlarp = "UnCompress_rlarp";
        /// <summary>
        /// The unpack and pack messages each have a single sub-ID, "1".
        /// </summary>
        public static string SMSID_RlArchive_UnComp_rlarp1 = "1";
        public static string MSID_RlArchive_Comp_rlarp = "Compress_rlarp";
        public static string SMSID_RlArchive_Comp_rlarp1 = "1";

        // WinNetworkCtrl
        public static string MSID_WinPrnCtrl_getMacAddress = "getMacAddress";
        /// <summary>
        /// getMacAddress has seven sub-messages, keyed "1" to "7", so the method can report seven
        /// different texts under one MSID.
        /// </summary>
        public static string SMSID_WinPrnCtrl_getMacAddress1 = "1";
        public static string SMSID_WinPrnCtrl_getMacAddress2 = "2";
        public static string SMSID_WinPrnCtrl_getMacAddress3 = "3";
        public static string SMSID_WinPrnCtrl_getMacAddress4 = "4";
        public static string SMSID_WinPrnCtrl_getMacAddress5 = "5";
        public static string SMSID_WinPrnCtrl_getMacAddress6 = "6";
        public static string SMSID_WinPrnCtrl_getMacAddress7 = "7";
        /// <summary>
        /// These MSIDs have no sub-ID constants in this class.
        /// </summary>
        public static string MSID_WinPrnCtrl_getHostNameAddress = "getHostNameAddress";
        public static string MSID_WinPrnCtrl_isIpAdresss = "isIpAdresss";
        public static string MSID_WinPrnCtrl_getHostNameToIpAdress = "getHostNameToIpAdress";
        public static string MSID_WinPrnCtrl_getIpAdressToHostName = "getIpAdressToHostName";
    }
}
