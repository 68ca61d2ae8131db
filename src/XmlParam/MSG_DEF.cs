namespace NorreRa.XmlParam
{
    /// <summary>
    /// ログ出力の定型文
    /// </summary>
    public class MSG_DEF
    {
        /// <summary>メソッド開始</summary>
        public static string STR_START = a.ge();
        /// <summary>メソッド終了</summary>
        public static string STR_END = a.gf();
    }
}
