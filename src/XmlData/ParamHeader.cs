/*
 * Holds the class and method names that RegFileAccess joins into log-source names. It also holds
 * the PropRipPrn name, which serves both as a format version and as a class name.
 */
namespace NorreRa.XmlData
{
    /// <summary>
    /// クラス名・メソッド名(ログ出力用)の定数
    /// </summary>
    public class ParamHeader
    {
        /// <summary>RegFileAccessのクラス名</summary>
        public static string ID_CLS_REG_FILE_ACCESS = "RegFileAccess";
        /// <summary>RegFileAccessのメソッド名</summary>
        public static string ID_FUNC_IS_ADMIN = ".IsAdmin";
        /// <summary>
        /// Each entry starts with a dot so it can follow ID_CLS_REG_FILE_ACCESS. For example,
        /// "RegFileAccess" + ".GetSzEntry" gives "RegFileAccess.GetSzEntry".
        /// </summary>
        public static string ID_FUNC_GET_SZ_ENTRY = ".GetSzEntry";
        public static string ID_FUNC_SET_SZ_ENTRY = ".SetSzEntry";
        public static string ID_FUNC_GET_DWORT_ENTRY = ".GetDWordEntry";
        public static string ID_FUNC_SET_DWORT_ENTRY = ".SetDWordEntry";
        public static string ID_FUNC_IS_EXIST_ENTRY = ".IsExistEntry";
        public static string ID_FUNC_DEL_ENTRY = ".DelEntry";
        public static string ID_FUNC_READ_1LINE = ".Read1Line";
        /// <summary>
        /// Read1Line and Write1Line name the single-line text reads and writes.
        /// </summary>
        public static string ID_FUNC_WRITE_1LINE = ".Write1Line";
        /// <summary>PropRipPrnのフォーマットバージョン兼クラス名</summary>
        public static string ID_PROP_RIP_PRN = "PropRipPrn";
    }
}
