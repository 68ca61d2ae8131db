/*
 * Holds one string behind a read-write property; it starts as an empty string, and the setter
 * stores any value, including null, without checking it.
 */
using System;
using System.Windows.Forms;

namespace NorreRa.Properties
{
    /// 
    /// PropLocalInfoプロパティクラス
    /// 
    public class PropLocalInfo
    {
        private String myMac;

        /// 
        /// PropLocalInfoプロパティクラスのコンストラクタ
        /// 
        public PropLocalInfo()
        {
            myMac = "";
        }

        /// 
        /// MACアドレスプロパティ
        /// 
        public String propMacAdd
        {
            set
            {
                myMac = value;
            }
            get
            {
                return myMac;
            }
        }
    }
}
