/*
 * Checks a file path in three separate ways: whether it names a file inside an existing folder,
 * whether the file exists, and whether its read-only attribute is clear. Each public method only
 * forwards to a private logic method with the same arguments. Each logic method builds its own
 * EllerenException from the prefix read in the constructor and logs entry and exit at level 1.
 * When a check fails, it throws that exception itself, so the message is shown in the caller's
 * message mode; any other exception becomes a warning dialog. The catch blocks do not rethrow, so
 * the caller sees a failed check only as false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;
using NorreRa.Localize;

namespace NorreRa.FileFolder.Confirm
{
    /// <summary>
    /// ファイル、フォルダチェック
    /// 
    /// </summary>
    public class ConfirmFileFolder
    {

        //msg##
        private String STRING_FILEFOLDER_P1;

        /// <summary>
        /// ファイルフォルダ情報系メッセージ
        /// 
        /// </summary>
        public ConfirmFileFolder()
        
        {
            // Read once per instance; every exception built by the three logic methods starts with
            // this prefix, followed by a suffix for that method.
            STRING_FILEFOLDER_P1 =NorreRa.XmlParam.a.hg();
        }
       
        /// <summary>
        /// ファイル選択情報確認
        /// 
        /// </summary>
        public Boolean ConfirmFileSelect(String filepath, int MsgMode)
        {            
            // Returns true only when the path is non-empty, its file-name part is legal and not
            // blank, it is not an existing folder, and its parent folder exists.
            return this.ConfirmFileSelectLogic(filepath,MsgMode);
        }

        /// <summary>
        /// ファイル存在チェック
        /// 
        /// </summary>
        public Boolean IsFileExist(String filepath, int MsgMode)
        {
            // True only when File.Exists finds a file at the path; a folder path counts as
            // missing.
            return this.IsFileExistcheckLogic(filepath, MsgMode);
        }

        /// <summary>
        /// ファイルロード可能状態かを確認
        /// 
        /// </summary>
        public Boolean IsWritable(String filepath, int MsgMode)
        {
            // True when the file's ReadOnly attribute is clear; a missing file fails through the
            // unexpected-exception branch, not through the read-only message.
            return this.IsWritableLogic(filepath, MsgMode);
        }

        /// <summary>
        /// ファイル選択情報確認ロジック
        /// 
        /// </summary>
        private Boolean ConfirmFileSelectLogic(String filepath,int msgmode)
        {          
           //正常終了用フラグ
            bool boolRetflg = false;
            //取得用
            String TmpFilePath = null;
            String TmpFileName = null;
            String TmpFileChk = null;
            //ファイル名に、使用してはいけない文字
            char[] badName = Path.GetInvalidFileNameChars();

            //xml系例外エラー
            EllerenException MyExcept = new EllerenException(STRING_FILEFOLDER_P1 + NorreRa.XmlParam.a.hc());
            // A EllerenException thrown inside this block is shown with the mode set by msgmode; any
            // other exception becomes a warning dialog. In both cases the method returns false.
            try
            {
                // Entry log; the finally block writes the matching exit log, so both appear
                // whether the checks pass, fail or throw.
                MyExcept.NtLogOut(1,NorreRa.XmlParam.a.ge());
                //取得
                TmpFilePath = filepath;
                //フルパスNULLチェック
                if (TmpFilePath == null || TmpFilePath.Equals(""))
                {
                    // Rejecting null here keeps it from reaching Trim below, where
                    // Path.GetFileName(null) would give null and the call would fail as an
                    // unexpected exception instead of showing this message.
                    MyExcept.SetParameter( msgmode, PropLocalize.propMessage.getString(NorreRa.XmlParam.a.hd()));
                    throw MyExcept;
                }
                
                //取得
                TmpFileName = Path.GetFileName(TmpFilePath);
                // Trimming turns a name made only of spaces into an empty one, so "C:\dir\   "
                // fails the length test below, as does a path ending in a separator such as
                // "C:\dir\".
                TmpFileName = TmpFileName.Trim();
                //ファイル名チェック
                if (TmpFileName.IndexOfAny(badName) >= 0 || TmpFileName.Length == 0)
                {
                    MyExcept.SetParameter( msgmode, PropLocalize.propMessage.getString(NorreRa.XmlParam.a.he()));
                    throw MyExcept;
                }
                //フォルダ指定チェック
                if (Directory.Exists(TmpFilePath))
                {
                    // An existing folder passes the name test, since "C:\dir" yields the name
                    // "dir", so it is rejected here with the same message as a bad name.
                    MyExcept.SetParameter(msgmode, PropLocalize.propMessage.getString(NorreRa.XmlParam.a.he()));
                    throw MyExcept;
                }
                //ファイルパスチェック
                TmpFileChk = Path.GetDirectoryName(TmpFilePath);
                // A bare name such as "a.txt" has an empty directory part, which Directory.Exists
                // reports as missing, so names without a folder are rejected; so are paths whose
                // folder does not exist yet.
                if (!Directory.Exists(TmpFileChk))
                {
                    MyExcept.SetParameter(msgmode,PropLocalize.propMessage.getString(NorreRa.XmlParam.a.hf()));
                    throw MyExcept;
                }
                //ここまで到達していたら、成功
                boolRetflg = true;
            }
            catch (EllerenException mif)
            {
                //xml系はロジック中で、例外メッセージセットと、エラー出力をしている。
                mif.NtOutwithMode();
            }
            catch (Exception e)
            {
                //予期せぬエラーはとりあえず。
                MyExcept.SetParameter(e.Message);
                // For example, ArgumentException from GetFileName on illegal path characters is
                // shown as a warning, not as a EllerenException message.
                MyExcept.NtWarnOutWithDialog();
            }
            finally
            {
                // Runs after either catch, so the exit log is written on success and on every
                // handled failure.
                MyExcept.NtLogOut(1, NorreRa.XmlParam.a.gf());
            }
            return boolRetflg;
            
        }



        /// <summary>
        /// ファイル存在チェック
        /// 
        /// </summary>
        private Boolean IsFileExistcheckLogic(String filepath, int msgmode)
        {
            //正常終了用フラグ
            bool boolRetflg = false;
            
            //xml系例外エラー
            EllerenException MyExcept = new EllerenException(STRING_FILEFOLDER_P1 + NorreRa.XmlParam.a.ha());
            try
            {
                MyExcept.NtLogOut(1,NorreRa.XmlParam.a.ge());

                // File.Exists also returns false for null, empty or folder paths, so all of these
                // get this message.
                if(!File.Exists(filepath))
                {
                    MyExcept.SetParameter(msgmode,PropLocalize.propMessage.getString(NorreRa.XmlParam.a.hb()));
                    throw MyExcept;
                }

                //ここまで到達していたら、成功
                boolRetflg = true;
            }
            catch (EllerenException mif)
            {
                //xml系はロジック中で、例外メッセージセットと、エラー出力をしている。
                mif.NtOutwithMode();
            }
            catch(Exception e)
            {
                //予期せぬエラーはとりあえず。
                MyExcept.SetParameter(e.Message);
                MyExcept.NtWarnOutWithDialog();
            }
            finally
            {
                MyExcept.NtLogOut(1, NorreRa.XmlParam.a.gf());
            }
            return boolRetflg;
        }




        /// <summary>
        /// ファイルロード可能状態かを確認
        /// 
        /// </summary>
        private Boolean IsWritableLogic(String filepath, int msgmode)
        {
            //正常終了用フラグ
            bool boolRetflg = false;
            //xml系例外エラー
            EllerenException MyExcept = new EllerenException(STRING_FILEFOLDER_P1 + NorreRa.XmlParam.a.gy());
            try
            {
                MyExcept.NtLogOut(1,NorreRa.XmlParam.a.ge());
                

                //認証ファイルがリードオンリーではないことを確認
                if ((File.GetAttributes(filepath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    //読み取り専用ファイルの場合
                    MyExcept.SetParameter(msgmode,PropLocalize.propMessage.getString(NorreRa.XmlParam.a.gz()));
                    throw MyExcept;
                }
                //ここまで到達していたら、成功
                boolRetflg = true;
            }
            catch (EllerenException mif)
            {
                //xml系はロジック中で、例外メッセージセットと、エラー出力をしている。
                mif.NtOutwithMode();
            }
            catch (Exception e)
            {
                //予期せぬエラーはとりあえず。
                MyExcept.SetParameter(e.Message);
                MyExcept.NtWarnOutWithDialog();
            }
            finally
            {
                MyExcept.NtLogOut(1, NorreRa.XmlParam.a.gf());
            }
            return boolRetflg;
        }
    }
}
