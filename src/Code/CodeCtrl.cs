/*
 * Converts strings between plaintext and Base64 AES ciphertext, using a key and IV that the native
 * NtComDllCtrl.GetCodeInfo call derives from per-purpose seed constants and two numbers adjusted
 * by CreateCodeNumber. CodeString does the core work: it picks a seed pair from procFlg, fetches
 * key material, fits it to the cipher sizes with ByteArrangement and runs one encrypt or decrypt
 * pass. EncryParam2NW and the two DecryNW2Param overloads chain CodeString calls to move a value
 * between the parameter encryption and the network encryption. CodeString, EncryParam2NW and both
 * DecryNW2Param overloads log failures through an EllerenException and return false rather than
 * throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using NorreRa.ComConst;
using NorreRa.NtComDll;
using NorreRa.EllerenExcept;

namespace NorreRa.Code
{
    /// <summary>
    /// 全てのシステムで利用出来る暗号系の処理クラス<br></br>
    /// 以下の条件で利用する事を前提<br></br>
    ///  Key   : Seed生成<br></br>
    ///  Vector: Key生成ソースから取得した情報を変換<br></br>
    ///    1. CodeCtrl.CreateCodeNumberでコード生成パターンと<br></br>数値情報と初期値を取得<br></br>
    ///    2. NW送信用の情報はNTCRYPT002.DLLから情報を取得<br></br>
    ///    <br></br>
    /// </summary>
    public class CodeCtrl
    {
        /// <summary>
        /// 情報を暗号化（間にNTCRYPT002.DLLから人工鍵で暗号化をかける為）<br></br>
        /// RIJNDAEL 暗号手順(AES)を使用する
        /// </summary>
        /// <param name="IsEncrypt">true:暗号化 false:復号</param>
        /// <param name="procFlg">処理定義</param>
        /// <param name="inString">変換前文字列</param>
        /// <param name="outString">変換後文字列</param>
        /// <returns></returns>
        public static bool CodeString(bool IsEncrypt, int procFlg, string inString, out string outString)
        {
            // The result flag becomes true only as the last statement of the try block, so every
            // exception path returns false.
            bool bCrypt = false;
            int iNtCreateKey1;
            int iNtCreateKey2;

            string sKeyCode;
            string sInitCode;
            string sCryptKeyInfo;

            string sInfoUsing = "";

            byte[] bCrypt_Byte = null;
            byte[] bInString = null;

            // GetCodeInfo fills these builders with the key and IV text, and their capacities come
            // from the two size constants.
            StringBuilder sbKeyInfo = new StringBuilder(AbComConst.CODE_MAX_KEY_SIZE);
            StringBuilder sbIvInfo = new StringBuilder(AbComConst.CODE_MAX_IV_SIZE);

            // One exception object serves the whole call. Known errors set its parameters and
            // throw it, the general catch copies unexpected messages into it, and the finally
            // block uses it for the exit log.
            EllerenException myEx = new EllerenException(XmlParam.a.sk());
            // On every failure path outString is null, because it is only reassigned after the
            // cipher pass succeeds.
            outString = null;

            try
            {
                myEx.NtLogOut(1, XmlParam.a.ge());

                //--------------------------------------------------------------
                //引数の確認
                if (IsEncrypt)
                {
                    // The log line records only the input length and procFlg, not the input text.
                    // A null input is logged as length 0 before being rejected below.
                    sInfoUsing = XmlParam.a.sl()
                            + (inString == null ? 0 : inString.Length)
                            + XmlParam.a.sm()
                            + procFlg;
                }
                else
                {
                    sInfoUsing = XmlParam.a.sn()
                            + (inString == null ? 0 : inString.Length)
                            + XmlParam.a.sm()
                            + procFlg;
                }
                myEx.NtLogOut(2, sInfoUsing);

                // Null or empty input is thrown as myEx and handled by the first catch, so the
                // method returns false.
                if ((inString == null) || (inString == ""))
                {
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, XmlParam.a.so());
                    throw myEx;
                }
                //--------------------------------------------------------------
                //暗号処理(情報をNTCRYPT002.DLLから取得情報を暗号化する)
                if (IsEncrypt)
                {
                    // Encryption works on the UTF-8 bytes of the text. Decryption expects Base64,
                    // and a malformed string makes FromBase64String throw FormatException, which
                    // the general catch turns into a false result.
                    bInString = System.Text.Encoding.UTF8.GetBytes(inString);
                }
                else
                {
                    bInString = System.Convert.FromBase64String(inString);
                }

                // CODE_FLG1_NW and CODE_FLG2_KEY each have their own seed pair. Any other procFlg
                // value falls through to the third pair instead of failing. procFlg is also passed
                // on to GetCodeInfo.
                if (procFlg == AbComConst.CODE_FLG1_NW)
                {
                    sInitCode = AbComConst.CODE_SEED_IV1;
                    sKeyCode = AbComConst.CODE_SEED_KEY1;
                }
                else if (procFlg == AbComConst.CODE_FLG2_KEY)
                {
                    sInitCode = AbComConst.CODE_SEED_IV2;
                    sKeyCode = AbComConst.CODE_SEED_KEY2;
                }
                else
                {
                    sInitCode = AbComConst.CODE_SEED_IV3;
                    sKeyCode = AbComConst.CODE_SEED_KEY3;
                }
                // Both key codes start from fixed constants and are adjusted in place by
                // CreateCodeNumber before they reach GetCodeInfo. An encryption and the matching
                // decryption therefore request the same key material as long as the same operands
                // are read.
                iNtCreateKey1 = AbComConst.NT_SEC_KEY_CODE_A;
                iNtCreateKey2 = AbComConst.NT_SEC_KEY_CODE_B;
                //---------------------------------
                //NTCRYPT002用に鍵情報の作成
                CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_CREATE,
                                ref iNtCreateKey1, ref iNtCreateKey2);

                //NTCRYPT002から鍵情報を取得
                if (NtComDllCtrl.GetCodeInfo(iNtCreateKey1, iNtCreateKey2,
                    procFlg, sKeyCode, sInitCode,
                    sbKeyInfo,
                    sbIvInfo
                    ) == AbComConst.NT_FAILED)
                {
                    //異常終了
                    sCryptKeyInfo = XmlParam.a.sp();
                    // A NT_FAILED result stops the call here, before any cipher object is built.
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, sCryptKeyInfo);
                    throw myEx;
                }

                // With RijndaelManaged defaults the block is 128 bits and the key 256 bits, in CBC
                // mode with PKCS7 padding, so Key.Length is 32 and IV.Length is 16 below.
                RijndaelManaged RJ = new RijndaelManaged();

                //Keyの設定（先頭からKeySize個分のバイトを使う。値が多いときは残りの分は捨てられ、短いときはゼロが付け足される）
                byte[] bKeyInfo = System.Text.Encoding.UTF8.GetBytes(sbKeyInfo.ToString());
                // Reading RJ.Key.Length only sizes the buffer; the default key is replaced by the
                // fitted bytes. ByteArrangement zero-pads short material and XOR-folds long
                // material.
                RJ.Key = CodeCtrl.ByteArrangement(bKeyInfo, RJ.Key.Length);

                //Vectorの設定（先頭からBlockSize個分のバイトを使う。値が多いときは残りの分は捨てられ、短いときはゼロが付け足される）
                byte[] bIvInfo = System.Text.Encoding.UTF8.GetBytes(sbIvInfo.ToString());
                RJ.IV = CodeCtrl.ByteArrangement(bIvInfo, RJ.IV.Length);

                //暗号されたデータを格納するMemoryStream（暗号化/復号で必要となる）
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    //データを暗号化または復号するためのCryptoStream
                    //RijndaelManaged.CreateEncryptor()で暗号化をし、RijndaelManaged.CreateDecryptor()で復号の設定になる
                    if (IsEncrypt)
                    {
                        // FlushFinalBlock writes the padded last block, so ms is read only after
                        // it.
                        using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(
                            ms,
                            RJ.CreateEncryptor(),
                            System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            //暗号化するデータを書き込む
                            cs.Write(bInString, 0, bInString.Length);
                            //close
                            cs.FlushFinalBlock();

                            //変換しただバイト配列を取得
                            bCrypt_Byte = ms.ToArray();
                        }
                    }
                    else
                    {
                        // If the key material is wrong, the data length is not a multiple of 16 or
                        // the padding is bad, the decryptor throws CryptographicException at Write
                        // or FlushFinalBlock. The general catch then ends the call with a false
                        // result.
                        using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(
                            ms,
                            RJ.CreateDecryptor(),
                            System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            //復号するデータを書き込む
                            cs.Write(bInString, 0, bInString.Length);
                            //close
                            cs.FlushFinalBlock();

                            //変換しただバイト配列を取得
                            bCrypt_Byte = ms.ToArray();
                        }
                    }
                }

                //---------------------------------
                if (IsEncrypt)
                {
                    // Ciphertext is returned as Base64 so that it round-trips through the decrypt
                    // branch, which decodes Base64 first.
                    outString = Convert.ToBase64String(bCrypt_Byte);
                }
                else
                {
                    outString = System.Text.Encoding.UTF8.GetString(bCrypt_Byte);
                }
                bCrypt = true;
            }
            catch (EllerenException myEx1)
            {
                myEx1.NtOutwithMode();
            }
            catch (Exception Ex)
            {
                // Any other exception, such as a format or cryptographic error, has only its
                // message carried into myEx before NtErrOutWithDialog.
                myEx.SetParameter(Ex.Message);
                myEx.NtErrOutWithDialog();
            }
            finally
            {
                // The exit log runs on success and failure alike.
                myEx.NtLogOut(1, XmlParam.a.gf());
            }

            return bCrypt;
        }

        /// <summary>
        /// ブロック数、キー数、ブロックサイズ、初期ベクトルの生成処理
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="key1Number"></param>
        /// <param name="key2Number"></param>
        public static void CreateCodeNumber(int procID, ref int key1Number, ref int key2Number)
        {
            // All operands are read on every call, though each branch uses only two or three of
            // them. Convert.ToInt32(value, 10) parses base-10 and throws on non-numeric text. This
            // method has no catch, so that exception reaches the caller, which in CodeString is
            // its general catch.
            string VectorCodeKey_Mul = XmlParam.a.sc();
            string VectorCodeKey_Div = XmlParam.a.sd();
            string VectorCodeKey_Prn = XmlParam.a.se();
            string VectorCodeKey_Cut = XmlParam.a.sf();
            string VectorCodeKey_CreateMul = XmlParam.a.sg();
            string VectorCodeKey_CreateDiv = XmlParam.a.sh();

            string VectorCodeKey_WinMul = XmlParam.a.si();
            string VectorCodeKey_WinAdd = XmlParam.a.fm();
            string VectorCodeKey_WinDiv = XmlParam.a.sj();

            //---------------------------------------------
            //Seed生成元情報の作成
            if (procID == AbComConst.NT_SEC_KEY_CREATE_CREATE)
            {
                // Adds to key1Number and integer-divides key2Number, truncating toward zero. For
                // example, key2Number 100 with a divisor of 7 becomes 14.
                key1Number = key1Number + Convert.ToInt32(VectorCodeKey_Mul, 10);
                key2Number = key2Number / Convert.ToInt32(VectorCodeKey_Div, 10);
                return;
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_PRN)
            {
                // Subtracts from key1Number and integer-divides key2Number.
                key1Number = key1Number - Convert.ToInt32(VectorCodeKey_Prn, 10);
                key2Number = key2Number / Convert.ToInt32(VectorCodeKey_Cut, 10);
                return;
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_CUT)
            {
                // Subtracts from key1Number and multiplies key2Number.
                key1Number = key1Number - Convert.ToInt32(VectorCodeKey_CreateMul, 10);
                key2Number = key2Number * Convert.ToInt32(VectorCodeKey_CreateDiv, 10);
                return;
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_WIN)
            {
                // Multiplies and then adds on key1Number, so the order matters. With key1Number 3,
                // multiplier 5 and addend 2 the result is 17, not 25.
                key1Number = key1Number * Convert.ToInt32(VectorCodeKey_WinMul, 10);
                key1Number = key1Number + Convert.ToInt32(VectorCodeKey_WinAdd, 10);
                key2Number = key2Number * Convert.ToInt32(VectorCodeKey_WinDiv, 10);
                return;
            }
            // An unrecognised procID zeroes both outputs instead of leaving the caller's values
            // unchanged.
            key1Number = 0;
            key2Number = 0;
            return;
        }

        /// <summary>
        /// バイト配列を指定サイズに調整
        /// </summary>
        /// <param name="bArySrc"></param>
        /// <param name="iSize"></param>
        /// <returns></returns>
        private static byte[] ByteArrangement(byte[] bArySrc, int iSize)
        {
            // The result always has exactly iSize bytes and starts all zero.
            byte[] bArray = new byte[iSize];

            // Source bytes that fit are copied to the front and the rest stays zero. With 5 source
            // bytes and iSize 16, bytes 5 to 15 remain 0.
            if (bArySrc.Length <= iSize)
            {
                for (int iIndex = 0; iIndex < bArySrc.Length; iIndex++)
                {
                    bArray[iIndex] = bArySrc[iIndex];
                }
            }
            else
            {
                // Longer source is XOR-folded: source byte i lands at position i modulo iSize, so
                // every byte affects the result. With iSize 4 and bytes b0 to b5 the result is
                // b0^b4, b1^b5, b2, b3.
                int iMaxSize = 0;
                for (int iIndex = 0; iIndex < bArySrc.Length; iIndex++)
                {
                    bArray[iMaxSize++] ^= bArySrc[iIndex];
                    if (iMaxSize >= bArray.Length)
                    {
                        iMaxSize = 0;
                    }
                }
            }


            return bArray;
        }

        /// <summary>
        /// 文字列のチェック(引数のチェックと検知)
        /// </summary>
        /// <param name="chkString"></param>
        /// <param name="checkInfo"></param>
        /// <returns></returns>
        private static bool CheckString(string chkString, string checkInfo)
        {
            // Returns true only for a non-null, non-empty string that differs from checkInfo.
            bool bCheck = false;
            EllerenException myEx = new EllerenException(XmlParam.a.sb());
            try
            {
                myEx.NtLogOut(1, XmlParam.a.ge());

                //引数の確認
                if (chkString == null)
                {
                    bCheck = false;
                    return bCheck;
                }
                if (chkString.Length == 0)
                {
                    bCheck = false;
                    return bCheck;
                }
                // CompareTo is culture-sensitive, not an ordinal match. A null checkInfo compares
                // as smaller, so it never rejects anything here.
                if (chkString.CompareTo(checkInfo) == 0)
                {
                    bCheck = false;
                    return bCheck;
                }
                bCheck = true;
            }
            catch (EllerenException myEx1)
            {
                myEx1.NtOutwithMode();
            }
            catch (Exception Ex)
            {
                myEx.SetParameter(Ex.Message);
                myEx.NtErrOutWithDialog();
            }
            finally
            {
                myEx.NtLogOut(1, XmlParam.a.gf());
            }

            return bCheck;
        }

        /// <summary>
        /// ネットワーク用でインプットパラメータの暗号する処理
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="inputSetInit"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public static bool EncryParam2NW(string inputStr, string inputSetInit, ref string output)
        {
            bool bEncry = false;
            string scrtdData = null;
            EllerenException myEx = new EllerenException(XmlParam.a.sa());
            try
            {
                myEx.NtLogOut(1, XmlParam.a.ge());
                // output is cleared first so that it is null when validation fails. If a later
                // CodeString call fails, that call has already set it to null through its out
                // parameter.
                output = null;

                //引数の確認
                if (!CheckString(inputStr, inputSetInit))
                {
                    scrtdData = XmlParam.a.ry();
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, scrtdData);
                    throw myEx;
                }

                //パラメータを復号する
                if (!CodeCtrl.CodeString(false, AbComConst.CODE_FLG3_PARAM, inputStr, out scrtdData))
                {
                    scrtdData = XmlParam.a.rz();
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, scrtdData);
                    throw myEx;
                }

                //NTWORK用に暗号化する
                if (!CodeCtrl.CodeString(true, AbComConst.CODE_FLG1_NW, scrtdData, out output))
                {
                    scrtdData = XmlParam.a.rw();
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, scrtdData);
                    throw myEx;
                }
                bEncry = true;
            }
            catch (EllerenException myEx1)
            {
                myEx1.NtOutwithMode();
            }
            catch (Exception Ex)
            {
                myEx.SetParameter(Ex.Message);
                myEx.NtErrOutWithDialog();
            }
            finally
            {
                myEx.NtLogOut(1, XmlParam.a.gf());
            }
            return bEncry;
        }

        /// <summary>
        /// ネットワークの情報で暗号を複合する
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="outputDecry"></param>
        /// <returns></returns>
        public static bool DecryNW2Param(string inputStr, ref string outputDecry)
        {
            bool bDecry = false;
            EllerenException myEx = new EllerenException(XmlParam.a.rx());

            try
            {
                myEx.NtLogOut(1, XmlParam.a.ge());

                outputDecry = null;

                //引数の確認
                if (!CheckString(inputStr, ""))
                {
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, XmlParam.a.ry());
                    throw myEx;
                }

                //NTWORKを複合する
                if (!CodeCtrl.CodeString(false, AbComConst.CODE_FLG1_NW, inputStr, out outputDecry))
                {
                    myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, XmlParam.a.rz());
                    throw myEx;
                }

                bDecry = true;
            }
            catch (EllerenException myEx1)
            {
                myEx1.NtOutwithMode();
            }
            catch (Exception Ex)
            {
                myEx.SetParameter(Ex.Message);
                myEx.NtErrOutWithDialog();
            }
            finally
            {
                myEx.NtLogOut(1, XmlParam.a.gf());
            }

            return bDecry;
        }


        /// <summary>
        /// ネットワークの情報で暗号を複合する
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="outputDecry"></param>
        /// <param name="outputEncry"></param>
        /// <returns></returns>
        public static bool DecryNW2Param(string inputStr, ref string outputDecry, ref string outputEncry)
        {
            bool bDecry = false;
            EllerenException myEx = new EllerenException(XmlParam.a.rv());
            try
            {
                myEx.NtLogOut(1, XmlParam.a.ge());
                outputEncry = null;

                //NTWORKを複合する（ネットワーク回線から送信してきた情報を取り出す）
                if (CodeCtrl.DecryNW2Param(inputStr, ref outputDecry))
                {
                    //データ部分を暗号化
                    if (!CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, outputDecry, out outputEncry))
                    {
                        myEx.SetParameter(EllerenException.OUT_MODE_ERROUT, XmlParam.a.rw());
                        throw myEx;
                    }

                    bDecry = true;
                }
            }
            catch (EllerenException myEx1)
            {
                myEx1.NtOutwithMode();
            }
            catch (Exception Ex)
            {
                myEx.SetParameter(Ex.Message);
                myEx.NtErrOutWithDialog();
            }
            finally
            {
                myEx.NtLogOut(1, XmlParam.a.gf());
            }

            return bDecry;
        }
    }
}
