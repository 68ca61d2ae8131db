/*
 * Keeps one shared object that finds the OS installed UI culture, reads four lists of supported
 * locale IDs, and picks the best match from a chosen list. The lists come from a text file under
 * an install folder whose path is read from the registry. GetRocaleIDList, also reached through
 * ConvertRocaleID, loads lazily: while any list is null it runs GetSupportLocaleID. That method
 * fills the culture fields through getLocaleIDFromSystem and then the lists through
 * getLocaleIDFromReg, adding one default ID to each list when the read fails. Each method logs its
 * start and end, and catches its own errors and hands them to EllerenException for output.
 */
using System;
using System.Collections;
using System.Text;

using System.IO;
using System.Globalization;

using Microsoft.Win32;

using NorreRa;
using NorreRa.ComConst;
using NorreRa.NtComDll;
using NorreRa.EllerenExcept;

namespace NorreRa.Env.Locale
{
    /// <summary>
    /// ELLEREN Environment Tool locale class
    /// 各locale情報を取得する
    /// </summary>
    public partial class LocaleID
    {
        /// <summary>Single 対象クラス</summary>
        private static LocaleID uniqueInstance;

        // プロパティ
        private string mParentObjName;                    // ログ出力用オブジェクト名
        /// <summary>
        /// Full name of the installed UI culture, such as "ja-JP"; it starts as "" and is filled by
        /// getLocaleIDFromSystem.
        /// </summary>
        private string mLocalId;
        /// <summary>
        /// Two-letter ISO language of the same culture, such as "ja", tried second by
        /// ConvertRocaleID.
        /// </summary>
        private string mLocalIdLang;

        /// <summary>
        /// Null until set through propRegKey, or until getLocaleIDFromReg stores its default of
        /// REG_KEY_ROOT + REG_KEY_DEF_WEB here.
        /// </summary>
        private string mRegKeyLocalID;       // サポートLocaleID格納先レジストリキー名(外部から上書き可）
        // 各locale_ID格納
        private System.Collections.ArrayList suppDirs;        // サポートLocaleIDArrayList配列格納
        /// <summary>
        /// Like suppDirs, this list and the next two keep entries in file order with duplicates.
        /// All four are null until GetSupportLocaleID first runs, and GetRocaleIDList uses that
        /// null as its load trigger.
        /// </summary>
        private System.Collections.ArrayList suppProgram;     // Programファイル出力先配列格納
        private System.Collections.ArrayList suppProfile;     // Profileファイル出力先配列格納
        private System.Collections.ArrayList suppfirmware;     // Firmwareファイル出力先配列格納

        /// <summary>
        /// Fallback ID that GetSupportLocaleID adds to every list when getLocaleIDFromReg returns
        /// false; it is captured once here, so a later change to XmlParamIO.LocaleDefDat is not
        /// seen.
        /// </summary>
        private string mLocaleIdDef;         // サポートLocaleIDが取得できない場合のデフォルトlocaleID

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private LocaleID()
        {
            //変数初期化
            mLocalId = "";
            // Set to "" rather than null, so the null checks in propGetRocaleid and
            // propGetRocaleLangid never start a load; the real values arrive only when
            // GetSupportLocaleID runs.
            mLocalIdLang = "";
            mParentObjName = PARENT_OBJ_NAME;
            // デフォルトlocaleIDを設定
            mLocaleIdDef = XmlParam.XmlParamIO.LocaleDefDat;
        }

        #region メソッド定義

        //
        // 各localeIDリスト、及びロケールの取得
        //
        // サポートLocaleIDリストをArrayLisで返す
        //
        /// <summary>
        /// サポートLocaleIDリストをArrayLisで返す
        /// </summary>
        /// <param name="info">リスト化する対象は選択して下さい</param>
        /// <returns>ArrayList</returns>
        public ArrayList GetRocaleIDList(programList info)
        {
            // localeIDリストを格納
            // まだ国際化対応が終わっていない場合、
            // コンストラクタで設定できないため、ここで設定する
            if ((suppDirs == null) || (suppProgram == null) || (suppProfile == null) || (suppfirmware == null))
            {
                // GetSupportLocaleID assigns all four lists before doing anything else, so after
                // this first call none of them is null again and no reload happens.
                GetSupportLocaleID();
            }

            // Any value outside the four enum members falls through to the null return.
            //ライセンス情報を戻す
            if (info == programList.License)
            {
                // Returns the shared list itself, so a caller that adds or removes items changes
                // what every later call sees.
                return suppDirs;
            }
            //プログラム情報を戻す
            else if (info == programList.Program)
            {
                return suppProgram;
            }
            //プロファイル情報を戻す
            else if (info == programList.Profile)
            {
                return suppProfile;
            }
            //ファームウェア情報を戻す
            else if (info == programList.firmware)
            {
                return suppfirmware;
            }

            return null;
        }

        //
        // プロパティで指定されたlocaleIDに対して、
        // 指定されたリスト内の指定された　localeIDがあるかどうか調査
        // 存在したらその　localeIDを、
        // 存在しない場合は指定リストの0番目のlocaleIDを返す
        //
        /// <summary>
        /// プロパティで指定されたlocaleIDに対して、
        /// 指定されたリスト内の指定されたlocaleIDがあるかどうか調査
        /// 存在したらそのlocaleIDを、
        /// 存在しない場合は指定リストの0番目のlocaleIDを返す
        /// </summary>
        /// <param name="info">確認をとるリストを選択して下さい<br> </br>enum programList { License, Program, Profile, firmware }</param>
        /// <returns>string</returns>
        public string ConvertRocaleID(programList info)
        {
            // Stays null when any error is handled below, so callers must expect null as well as
            // an ID.
            string	convLocaleId = null;

            // ログ出力設定
            EllerenException ellerenExcept = new EllerenException(mParentObjName + LOG_STR_CONVETR_ROCALEID);
            // Paired with the end entry in the finally block, so start and end are logged even
            // when an error is handled.
            ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_START);

            try
            {
                // Loading the lists first also fills mLocalId and mLocalIdLang, so the property
                // reads below see the OS culture rather than the initial empty strings.
                ArrayList localeIDList = GetRocaleIDList(info);

                // A list can be empty when the file was read but had no line for this key, because
                // the default ID is added only when the read fails.
                if (localeIDList.Count == 0)
                {
                    // 選択したリストに１つもデータがない
                    ellerenExcept.SetParameter(
                            EllerenException.OUT_MODE_ERROUT
                            , XmlParam.XmlParamIO.LocaleIDDat);
                    // Caught by the EllerenException handler below, which shows the message and
                    // leaves convLocaleId null.
                    throw ellerenExcept;
                }

                // プロパティで指定されたlocaleIDがあるかどうか調べて、
                // 存在すればそれをセット。存在しなければ言語IDがあれば、
                // それをセット。存在しなければリストの先頭をセット

                if (localeIDList.Contains(this.propGetRocaleid))
                {
                    // Example: with culture ja-JP and a list of "en", "ja", the full name is
                    // missing, so the next branch picks "ja"; with "en", "de" neither matches and
                    // "en" is taken. ArrayList.Contains uses string equality, so case and spaces
                    // must match exactly.
                    convLocaleId = this.propGetRocaleid;
                }
                else if (localeIDList.Contains(this.propGetRocaleLangid))
                {
                    convLocaleId = this.propGetRocaleLangid;
                }
                else
                {
                    // First entry in file order, or the default ID when the list was built by the
                    // fallback.
                    convLocaleId = (string)localeIDList[0];
                }
            }
            catch (EllerenException me)
            {
                // メッセージボックスを表示して、強制終了
                me.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                // Any other failure is shown with its message, and convLocaleId stays null.
                ellerenExcept.SetParameter(e.Message);
                ellerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_END);
            }

            return convLocaleId;
        }

        #endregion

        #region プロパティ定義

        /// <summary>
        /// レジストリキー登録先プロパティ-サポートLocaleIDが格納されたLocaleIDフォルダのフルパス文字列
        /// </summary>
        public string propRegKey
        {
            set
            {
                // Takes effect only if set before the first list load; once the lists exist,
                // GetSupportLocaleID is not called again and the registry is not reread.
                this.mRegKeyLocalID = value;
            }
        }

        /// <summary>
        /// ロケールプロパティ-OSインストール済ロケールを返します。
        /// </summary>
        public string propGetRocaleid
        {
            // A load starts only for a null field, and the constructor leaves "" here, so this
            // returns "" until GetRocaleIDList or ConvertRocaleID has run.
            get
            {
                // parameterが設定されていなければ
                if (this.mLocalId == null)
                {
                    // サポートlocaleIDを取得する
                    GetSupportLocaleID();
                }
                return this.mLocalId;
            }
        }

        /// <summary>
        /// ロケールプロパティ-OSインストール済ロケール、四文字の内前２文字を返します。
        /// </summary>
        public string propGetRocaleLangid
        {
            // Same rule as propGetRocaleid: this returns "" before the first list load.
            get
            {
                // parameterが設定されていなければ
                if (this.mLocalIdLang == null)
                {
                    // サポートlocaleIDを取得する
                    GetSupportLocaleID();
                }
                return this.mLocalIdLang;
            }
        }

        #endregion

        #region クラス・プロパティ定義
        /// <summary>
        /// 各localeIDリスト使用用クラス
        /// リスト選択enum
        /// enum programList { License, Program, Profile, firmware }
        /// </summary>
        public enum programList { License, Program, Profile, firmware }

        /// <summary>
        /// プロパティ-LocaleIDの唯一のインスタンスを返す
        /// インスタンスがなければ生成する
        /// </summary>
        /// <returns>LocaleID</returns>
        public static LocaleID getInstance
        {
            // Created on first access and reused afterwards, so the lists and culture values are
            // shared by every caller.
            get
            {
                //parameterが設定されていなければ（必ず処理を通る場所）
                if (uniqueInstance == null)
                {
                    //最初の時点で初期化
                    uniqueInstance = new LocaleID();
                }
                return uniqueInstance;
            }
        }

        #endregion

        #region メソッド定義

        /// <summary>
        /// 各localeIDからの取得メソッド
        /// アプリケーションサポートlocale取得
        /// （追加したい場合はLocaleIDファイル内のTxtファイルに追加したいlocaleID値を記載してください。）
        /// </summary>
        private void GetSupportLocaleID()
        {
            // ログ出力設定
            EllerenException ellerenExcept = new EllerenException(mParentObjName + LOG_STR_GETSUPPORTROCALEID);
            ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_START);
            try
            {
                // 値の修飾子の初期化
                suppDirs = new ArrayList();
                // Fresh lists replace any earlier ones, so entries never pile up across calls.
                // Assigning them before the reads also marks the load as done even if a later step
                // fails.
                suppProgram = new ArrayList();
                suppProfile = new ArrayList();
                suppfirmware = new ArrayList();

                // OSのUIカルチャからlocaleIDを取得
                getLocaleIDFromSystem();

                // サポートLocaleIDをレジストリーから取得
                // 指定場所が見つからない場合はWarningにして、デフォルトを追加
                if (!getLocaleIDFromReg())
                {
                    // Appended after whatever the file read already added. A read that fails
                    // midway leaves its partial entries followed by the default ID, while a
                    // missing registry value or file leaves only the default.
                    suppDirs.Add(mLocaleIdDef);
                    suppProgram.Add(mLocaleIdDef);
                    suppProfile.Add(mLocaleIdDef);
                    suppfirmware.Add(mLocaleIdDef);
                }
            }
            catch (EllerenException me)
            {
                // メッセージボックスを表示して、強制終了
                me.NtOutwithMode();
            }
            catch (Exception e)
            {
                ellerenExcept.SetParameter(e.Message);
                ellerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_END);
            }
        }


        /// <summary>
        /// システムからサポートLocaleを取得するメソッド
        /// </summary>
        private void getLocaleIDFromSystem()
        {
            // ログ出力設定
            EllerenException ellerenExcept = new EllerenException(mParentObjName + LOG_STR_GETSYSTEMROCALE);
            ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_START);

            try
            {
                // OS　インストールロケールIDを取得
                // プロパティの設定
                CultureInfo cultureInfo = CultureInfo.InstalledUICulture;
                // Name gives the full culture name such as "ja-JP", and TwoLetterISOLanguageName
                // gives its language such as "ja".
                mLocalId = cultureInfo.Name;
                mLocalIdLang = cultureInfo.TwoLetterISOLanguageName;
            }
            catch (EllerenException me)
            {
                // メッセージボックスを表示して、強制終了
                me.NtOutwithMode();
            }
            catch (Exception e)
            {
                ellerenExcept.SetParameter(e.Message);
                ellerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_END);
            }
        }

        /// <summary>
        /// レジストリから取得したInstallDirの
        /// LocaleIDフォルダにあるtxtファイルから各サポートlocaleIDリストを取得
        /// </summary>
        private bool getLocaleIDFromReg()
        {
			// True only when the file was opened and read to its end; any handled error leaves it
			// false, and GetSupportLocaleID then adds the default ID.
			bool	ret = false;
            string msgStr = null;
            string txtDir = null;         // 格納先ディレクトリ格納
            string strLine = null;
            // The first delimiter separates a list name from its values, and the second separates
            // the values from each other.
            string[] keyDelimiter = { XmlParam.XmlParamIO.FLD_DELIMITER0 };
            string[] listDelimiter = { XmlParam.XmlParamIO.FLD_DELIMITER1 };
            StreamReader readstr = null;

            // ログ出力設定
            EllerenException ellerenExcept = new EllerenException(mParentObjName + LOG_STR_GETREG);
            ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_START);
            try
            {
                // 未定義ならば初期値を入れておく
                if (mRegKeyLocalID == null)
                {
                    // Stored back into the field, so later calls and the error message use this
                    // same path.
                    mRegKeyLocalID = AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_WEB;
                }

                // レジストリからInstallDirパスを取得
                StringBuilder installDir = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);
                // レジストリパスが見つからない場合は、ワーニングにしコード、処理終了する
                if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, this.mRegKeyLocalID,
                                            AbComConst.REG_KEY_INSTALLDIR, installDir)
                                           != AbComConst.NT_SUCCESS)
                {
                    // Goes to the outer handler and skips the file read entirely; ret stays false
                    // and the lists stay empty.
                    ellerenExcept.SetParameter(
                            EllerenException.OUT_MODE_ERROUT
                            , XmlParam.XmlParamIO.LocaleIDParameter + this.mRegKeyLocalID + XmlParam.XmlParamIO.LOG_OUT_NOTFOUND);
                    throw ellerenExcept;
                }

                // テキストファイルフォルダパス
                txtDir = installDir + XmlParam.XmlParamIO.LOCALEID_FLD_NAME;
                // テキストファイルパス
                string txtFile = txtDir + XmlParam.XmlParamIO.LOCALEID_FLD_FILE;

                // The folder and file paths above are joined by plain string concatenation, so any
                // separators must already be in the registry value and the constants. This inner
                // try handles file errors itself, so they never reach the outer handlers.
                try
                {
                    // ファイルが存在するかどうか
                    if (File.Exists(txtFile) == true)
                    {
                        // テキストファイル名をStreamReaderでそのまま指定して読み込み
                        readstr = new StreamReader(txtFile, Encoding.UTF8);

                        // 値を取得する
                        while (true)
                        {
                            // ファイルから文字列の行を読む
                            strLine = readstr.ReadLine();
                            // ReadLine returns null only at end of file, which ends the loop; an
                            // empty line comes back as "" and is skipped below.
                            if (strLine == null)
                            {
                                break;
                            }
                            else
                            {
                                // 行頭が ＃ではない、かつファイル内容が１バイト以上の場合、
                                // 行の文字列を格納
                                if (!strLine.StartsWith(XmlParam.XmlParamIO.ROW_COMMENT)
                                    && strLine != "")
                                {
                                    // 取得文字列を指定文字で文字列分割
                                    string[] listArray = strLine.Split(keyDelimiter,
                                                        2, StringSplitOptions.RemoveEmptyEntries);
                                    // A line without a delimiter or a value adds nothing.
                                    if (listArray.Length < 2)
                                    {
                                        // With a count of 2, a line "KEY d0 a d1 b" (d0 and d1
                                        // being the two delimiters) splits into "KEY" and "a d1
                                        // b", and any further d0 stays inside the value part. A
                                        // name matching none of the four branches is ignored.
                                        continue;
                                    }
                                    // CSVであるため分割後の先頭文字列をチェックする
                                    if (listArray[0] == XmlParam.XmlParamIO.LocaleIdDirs)
                                    {
                                        // 取得文字列を指定文字でインスタンス分割

                                        string[] stringArray = listArray[1].Split(listDelimiter,
                                                        StringSplitOptions.RemoveEmptyEntries);
                                        // Values are added as written, with no trimming or
                                        // duplicate check, and a repeated key line appends to the
                                        // same list.
                                        for (int i = 0; i < stringArray.Length; i++)
                                        {
                                            suppDirs.Add(stringArray[i]);
                                        }
                                    }
                                    // 次チェック
                                    else if (listArray[0] == XmlParam.XmlParamIO.LocaleIdProgram)
                                    {
                                        // 取得文字列を指定文字でインスタンス分割

                                        string[] stringArray = listArray[1].Split(listDelimiter,
                                                        StringSplitOptions.RemoveEmptyEntries);
                                        for (int i = 0; i < stringArray.Length; i++)
                                        {
                                            suppProgram.Add(stringArray[i]);
                                        }
                                    }
                                    // 次チェック
                                    else if (listArray[0] == XmlParam.XmlParamIO.LocaleIdProfile)
                                    {
                                        // 取得文字列を指定文字でインスタンス分割

                                        string[] stringArray = listArray[1].Split(listDelimiter,
                                                        StringSplitOptions.RemoveEmptyEntries);
                                        for (int i = 0; i < stringArray.Length; i++)
                                        {
                                            suppProfile.Add(stringArray[i]);
                                        }
                                    }

                                    // 次チェック
                                    else if (listArray[0] == XmlParam.XmlParamIO.LocaleIdFirmware)
                                    {
                                        // 取得文字列を指定文字でインスタンス分割

                                        string[] stringArray = listArray[1].Split(listDelimiter,
                                                        StringSplitOptions.RemoveEmptyEntries);
                                        for (int i = 0; i < stringArray.Length; i++)
                                        {
                                            suppfirmware.Add(stringArray[i]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // 指定ファイルが見つからない場合
                        msgStr = XmlParam.XmlParamIO.LocaleIDFileParameter + txtFile + XmlParam.XmlParamIO.LOG_OUT_NOTFOUND;

                        // Caught by the inner handler just below, so the missing file is reported
                        // there and ret stays false.
                        ellerenExcept.SetParameter(
                                EllerenException.OUT_MODE_ERROUT
                                , msgStr);
                        throw ellerenExcept;
                    }
                    // ここまで進んでいれば正常終了
                    ret = true;
                }
                catch (EllerenException me)
                {
                    // メッセージボックスを表示して、強制終了
                    me.NtOutwithMode();
                }
                catch (Exception e)
                {
                    ellerenExcept.SetParameter(e.Message);
                    ellerenExcept.NtErrOutWithDialog();
                }
                finally
                {
                    // Closes the reader whenever the file was opened, both after a normal read and
                    // after a handled error.
                    if (readstr != null)
                    {
                        readstr.Close();
                    }
                }
            }
            catch (EllerenException me)
            {
                // メッセージボックスを表示して、強制終了
                me.NtOutwithMode();
            }
            catch (Exception e)
            {
                ellerenExcept.SetParameter(e.Message);
                ellerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                ellerenExcept.NtLogOut(1, XmlParam.XmlParamIO.LOG_STR_METHOD_END);
            }

            // GetSupportLocaleID reads this to decide whether to append the default ID.
            return ret;
        }

        #endregion
    }
}
