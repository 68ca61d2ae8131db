/*
 * Checks the application license only when the initialization data's mode equals the
 * confirm-license mode, and otherwise reports success. IsLicense turns CheckLicenseApp's result
 * code into a bool. CheckLicenseApp first asks fnIsTargetMode whether the mode applies, and only
 * then reads the Encryption object's IsLicense flag. A null mode or any other mode therefore
 * counts as licensed.
 */
using System;

using NorreRa.ComConst;
using NorreRa.Initialize;
using NorreRa.XmlParam;
using NorreRa.XmlParam.License;
using NorreRa.classes;
using System.Windows.Forms;

namespace NorreRa.License.Confirm {
    public class ConfirmLicense {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfirmLicense() {
        }

        /// <summary>
        /// ライセンスの認証状態を取得します
        /// </summary>
        /// <returns>ライセンス認証済みの場合：TRUE</returns>
        public bool IsLicense() {

            // アプリケーションライセンスの確認
            if (this.CheckLicenseApp() != AbComConst.RESULT_SUCCE) {

                // ライセンス認証エラー
                return false;
            }

            return true;

        }


        /// <summary>
        /// アプリケーションライセンスの確認
        /// </summary>
        /// <returns>RESULT_SUCCE:成功、その他：失敗</returns>
        public int CheckLicenseApp() {

            // The Encryption object is built on every call, whatever the mode turns out to be.
            Encryption wk_license = new Encryption(EncConst.KIGOU);

            // Outside the target mode the flag is never read. For example, a null mode skips
            // straight to RESULT_SUCCE.
            if (fnIsTargetMode()) {

                if(!wk_license.IsLicense) {
                    // ライセンスエラー
                    return AbComConst.RESULT_LICENSEKEY;
                }
            }

            return AbComConst.RESULT_SUCCE;
        }

        /// <summary>
        /// 指定のモードの場合、チェックを行う
        /// </summary>
        /// <returns>true:対象のモード、false:対象外のモード</returns>
        private bool fnIsTargetMode() {

            bool bRet = false;
            // The null test comes first so CompareTo is never called on a null reference.
            // CompareTo returns 0 only when the two strings compare equal.
            if (InitData.Instance.ModeElleren != null
                && InitData.Instance.ModeElleren.CompareTo(AbComConst.MODE_CONFIRMLICENSE) == 0) {

                bRet = true;
            }

            return bRet;
        }

    }
}
