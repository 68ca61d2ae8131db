namespace NorreRa.XmlData
{
    /// <summary>
    /// 設定テキストファイル(Usersユーザー用)のファイル名
    /// </summary>
    public class FileConst
    {
        /// <summary>{0}:製品フォルダ {1}:要素名</summary>
        public static string REG_TEXT_FILE_NAME = "{0}/{1}.txt";
        /// <summary>{0}:製品フォルダ {1}:REG_KEY_ROOT以降のキー {2}:要素名</summary>
        public static string REG_TEXT_FILE_NAME_KEY = "{0}/{1}_{2}.txt";
    }
}
