/*
 * Holds the strings PropResourceIO uses in its log output: a class name, method names that are
 * appended to it, start and end markers, and fixed failure texts. Each is a public static field,
 * so it can be read without creating an instance.
 */
using NorreRa.XmlParam;

namespace NorreRa.Properties.Resource
{
    /// <summary>
    /// PropResourceIOのログ出力用の名称とメッセージ
    /// </summary>
    public class ParamKey
    {
        /// <summary>クラス名</summary>
        public static string C_LIT_PROP_RES_ClassName = "PropResourceIO";
        /// <summary>メソッド名</summary>
        public static string C_LIT_PROP_RES_Func01 = ".CheckWinInfo";
        /// <summary>
        /// Each method name starts with a dot so that it can be appended straight to
        /// C_LIT_PROP_RES_ClassName. For example, "PropResourceIO" + ".CheckEllerenEnvInfo" gives
        /// "PropResourceIO.CheckEllerenEnvInfo".
        /// </summary>
        public static string C_LIT_PROP_RES_Func02 = ".CheckEllerenEnvInfo";
        public static string C_LIT_PROP_RES_Func03 = ".SavePropRipPrn";
        public static string C_LIT_PROP_RES_Func04 = ".SavePropCopyCat";
        public static string C_LIT_PROP_RES_Func05 = ".SavePropRipCut";
        public static string C_LIT_PROP_RES_Func06 = ".SetupPropRipPrn";
        public static string C_LIT_PROP_RES_Func07 = ".SetupPropRipCut";
        public static string C_LIT_PROP_RES_Func10 = ".SetupPropCopyCat";
        public static string C_LIT_PROP_RES_Func11 = ".SetupPropCopyCatinWinIni";

        /// <summary>メソッド開始・終了</summary>
        public static string C_LIT_LOG_METHOD_S = a.ge();
        /// <summary>
        /// This field pairs with C_LIT_LOG_METHOD_S, one logged as a method starts and the other as
        /// it ends.
        /// </summary>
        public static string C_LIT_LOG_METHOD_E = a.gf();

        /// <summary>エラーメッセージ</summary>
        public static string C_MSG_PROP_RES_Info02 = "SetCutInfo failed";
        /// <summary>
        /// These failure texts are fixed English strings, not localized resources.
        /// </summary>
        public static string C_MSG_PROP_RES_Info03 = "SetPrnInfo failed";
        public static string C_MSG_PROP_RES_Info04 = "SetEllerenEnvInfo failed";
        public static string C_MSG_PROP_RES_Info06 = "GetPrnInfo failed";
        public static string C_MSG_PROP_RES_Info07 = "BINDIR entry not found";
        public static string C_MSG_PROP_RES_Info08 = "GetCutInfo failed";
        public static string C_MSG_PROP_RES_Info09 = "GetWinInfo failed";
        public static string C_MSG_PROP_RES_Info10 = "GetEllerenEnvInfo failed";
    }
}
