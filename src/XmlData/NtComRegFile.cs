using NorreRa.XmlParam;

namespace NorreRa.XmlData
{
    /// <summary>
    /// 設定ファイル操作のトレースログ
    /// </summary>
    public class NtComRegFile
    {
        /// <summary>メソッド開始</summary>
        public static string AB_LOG_TRC_INFO_600 = a.ge();
        /// <summary>メソッド終了</summary>
        public static string AB_LOG_TRC_INFO_601 = a.gf();
    }
}
