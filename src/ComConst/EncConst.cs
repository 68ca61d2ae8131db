namespace NorreRa.ComConst
{
    /// <summary>
    /// 文字コード・記号の定数
    /// </summary>
    public class EncConst
    {
        /// <summary>
        /// 設定テキストファイルの文字コード名(Encoding.GetEncoding)
        /// </summary>
        public static string ENCODE_UTF8 = "utf-8";
        /// <summary>
        /// シリアルキーの区切り記号
        /// </summary>
        public static string KIGOU = "-";
    }
}
