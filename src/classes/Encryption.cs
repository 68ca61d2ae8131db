using System;

using NorreRa.ComConst;
using NorreRa.NtComDll;
using NorreRa.Properties.Resource;

namespace NorreRa.classes
{
    /// <summary>
    /// ライセンス(シリアルキー)の確認を行う。
    /// The stored serial key, without the separator symbol, goes to the native serial-key check;
    /// only a key that the check accepts counts as licensed.
    /// </summary>
    public class Encryption
    {
        // シリアルキーの区切り記号
        private string kigou;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kigou">シリアルキーの区切り記号</param>
        public Encryption(string kigou)
        {
            this.kigou = kigou;
        }

        /// <summary>
        /// ライセンス認証済みの場合：true
        /// </summary>
        public bool IsLicense
        {
            get
            {
                int result = 0;
                string serialKey = PropResource.propCopyCat.propSerialKey.Replace(this.kigou, "");

                // The call status and the check result must both say yes.
                return NtComDllCtrl.CheckSerialkey(serialKey, ref result) == AbComConst.NT_SUCCESS
                    && result != 0;
            }
        }
    }
}
