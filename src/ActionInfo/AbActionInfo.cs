using NorreRa.XmlParam;
using NorreRa.EllerenExcept;
using System.Windows.Forms;
using NorreRa.Localize;

namespace NorreRa.ActionInfo
{
    /// <summary>
    /// 
    /// Xmlファイル作成の抽象クラス
    /// 
    /// </summary>
    public class AbActionInfo
    {
        /// <summary>
        /// No state or members; the constructor exists only so the class can be instantiated or
        /// derived from.
        /// </summary>
        public AbActionInfo()
        {
        }
    }
}
