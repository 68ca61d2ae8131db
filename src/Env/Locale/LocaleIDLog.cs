/*
 * Names used in LocaleID log lines; each method string is joined to PARENT_OBJ_NAME to identify
 * the log source.
 */
namespace NorreRa.Env.Locale
{
    public partial class LocaleID
    {
        // ログ出力用オブジェクト名・メソッド名
        private static string PARENT_OBJ_NAME = "LocaleID";
        /// <summary>
        /// Example: PARENT_OBJ_NAME plus this value gives "LocaleID.ConvertRocaleID".
        /// </summary>
        private static string LOG_STR_CONVETR_ROCALEID = ".ConvertRocaleID";
        private static string LOG_STR_GETSUPPORTROCALEID = ".GetSupportLocaleID";
        private static string LOG_STR_GETSYSTEMROCALE = ".getLocaleIDFromSystem";
        private static string LOG_STR_GETREG = ".getLocaleIDFromReg";
    }
}
