/*
 * Builds the full path of the deleteFlag.xml file inside the product folder kept in InitData.
 */
using System.IO;
using NorreRa.Initialize;

namespace NorreRa.XmlParam
{
    /// <summary>
    /// 代理店ライセンス情報のファイル
    /// </summary>
    public abstract class AbAgencyLicInfo
    {
        /// <summary>
        /// 代理店認証XMLファイルのフルパス(製品フォルダ内)
        /// </summary>
        public static string deleteFlagPath
        {
            // The path is recomputed on every read, so it follows later changes to
            // GaltenexProductsPath.
            get { return Path.Combine(InitData.Instance.GaltenexProductsPath, "deleteFlag.xml"); }
        }
    }
}
