/*
 * Reads an Access profile database through OLE DB. openProfileMDB lazily builds the connection
 * string from a folder read from the local-machine registry and picks a locale-dependent name
 * once; both are cached in fields and reused by every later query. GetModelInfo, GetInkInfo,
 * GetAreaInfo and GetColorsetInfo fill a caller's DataSet through data adapters that open their
 * own connections. GetOutputSettingName and IsInstalled instead use the shared command that
 * ConnectDB creates, so ConnectDB must run first, and DisConnectDB releases it. The query methods
 * catch their exceptions, report them through EllerenException and signal failure only by their
 * return value.
 */
using NorreRa.ComConst;
using NorreRa.Code;
using NorreRa.Properties.Resource;
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using NorreRa.NtComDll;
using NorreRa.EllerenExcept;
using NorreRa.Initialize;

namespace NorreRa.ProfileMDB
{
    public class ProfilemdbCtrl
    {//クラス宣言始め
        // ロガー用
        private string logErrStr;

        // ProfileMDBの管理情報
        private string m_connectString; 			//接続文字列
        /// <summary>
        /// Full path of the database file, set by openProfileMDB from getProfilePath; queries use
        /// m_connectString, not this field.
        /// </summary>
        private string m_profileMDBName;	//ProfileMDBファイル名
        /// <summary>
        /// Locale-dependent name appended into the SQL text; null until openProfileMDB first
        /// resolves it, then reused.
        /// </summary>
        private string m_localeName;		//ロケールに応じた名称

        // データベース操作に関する情報
        // プロファイルMDBへのコネクション
        private OleDbConnection m_oConn;
        //オブジェクトへのSQLコマンド
        private OleDbCommand m_oCmd;

        /// コンストラクタ　
        public ProfilemdbCtrl()
        {
            // Common prefix; each method appends its own configured suffix to name its
            // EllerenException.
            logErrStr = XmlParam.a.kw();

            // ProfileMDBの管理情報
            m_connectString = null; 			//接続文字列
            m_profileMDBName = null;	//ProfileMDBファイル名
            m_localeName = null;		//ロケールに応じた名称

            // データベース操作に関する情報
            // プロファイルMDBへのコネクション
            m_oConn = null;
            //オブジェクトへのSQLコマンド
            m_oCmd = null;
        }

        /// <summary>
        /// Profile.mdbファイルの接続情報を準備する
        /// </summary>
        /// <returns></returns>		
        private bool openProfileMDB()
        {
            // Set true only as the last step of the try, so any exception leaves false.
            bool ret = false;              //コメント上省略不可(VB6との変換の都合上)
            string logErrMsg = null;			//ログ出力メッセージ

            // Created before the try so the same object writes the entry and exit log lines and
            // can itself be thrown once mode and message are set.
            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.hv());   // 例外クラスのインスタンス作成
            try
            {
                // Paired with the call in finally, which runs on every path, including the throws
                // below.
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                //接続文字列が作成されていない場合
                if (m_connectString == null)
                {
                    // Profile.mdbファイルのパスおよびファイル名取得
                    m_profileMDBName = getProfilePath();
                    // A null path means the registry read failed or returned an empty folder.
                    // Throwing here leaves m_connectString null, so the next call tries the
                    // registry again.
                    if (m_profileMDBName == null)
                    {
                        logErrMsg = XmlParam.a.kq() + ComConst.AbComConst.REG_KEY_PROFILE + XmlParam.a.kr();
                        EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                        throw EllerenExcept;
                    }

                    // OLEDB形式で接続文字列を作成
                    m_connectString = XmlParam.a.ks() + m_profileMDBName;
                }
                // If this locale step throws, m_connectString stays cached, so a later call
                // repeats only this step.
                if (m_localeName == null)
                {
                    string localeCDStr = null;
                    CodeCtrl.CodeString(false, ComConst.AbComConst.CODE_FLG3_PARAM, PropResource.propCopyCat.propLocaleID, out localeCDStr);
                    // An exact match with the configured code picks one name; every other code
                    // picks the second.
                    if (localeCDStr.CompareTo(XmlParam.a.kt()) == 0)
                    {
                        //ロケールコードに応じた名称を設定
                        m_localeName = XmlParam.a.ku();
                    }
                    else
                    {
                        //ロケールコードに応じた名称を設定
                        m_localeName = XmlParam.a.kv();
                    }
                }
                // Reached only with both cached values set.
                ret = true;  // 戻り値

            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                // A EllerenException thrown in this method already carries its mode and message, so
                // it is output as it is. Anything else is wrapped and shown in a dialog.
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                // Any other exception is carried into this method's exception object by its
                // message only and shown in a dialog; false is returned.
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// Profile.mdbのModelテーブルより　全てを取得する
        /// </summary>
        /// <param name="pdbDataSet">取得したデータセット</param>
        /// <returns></returns>		
        public bool GetModelInfo(ref DataSet pdbDataSet)
        {
            bool ret = false;
            string sqlstr;              // SQL文用
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.ko());   // 例外クラスのインスタンス作成

            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());

                // プロファイルMDBへの接続				
                if (openProfileMDB() == false)
                {
                    // openProfileMDB has already output its own error before returning false, so a
                    // failed open is reported twice: there and again here with this message.
                    logErrMsg = XmlParam.a.kd();
                    EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                    throw EllerenExcept;
                }
                // The query text is entirely configured; no caller input goes into it.
                sqlstr = XmlParam.a.kp();
                //  SELECT文を実行させるデータアダプタの作成
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlstr, m_connectString);

                // The adapter builds its own connection from m_connectString and opens and closes
                // it around Fill, so ConnectDB is not needed. pdbDataSet must already exist; the
                // method never replaces it through ref. This table has no primary key, so filling
                // the same DataSet again appends the rows a second time.
                dataAdapter.Fill(pdbDataSet, ComConst.AbComConst.DS_TBLKEY_MODEL);

                ret = true;                 // 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// インク名を指定してProfile.mdbのInkテーブルから情報を取得
        /// </summary>
        /// <param name="pdbDataSet">取得したデータセット</param>
        /// <returns></returns>
        public bool GetInkInfo(string ModelCode, string ModelSubCode, string InternalCode, ref DataSet pdbDataSet)
        {
            bool ret = false;
            string whereMoto = "";
            string sqlstr = "";
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.ki());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                // プロファイルMDBへの接続				
                if (openProfileMDB() == false)
                {
                    logErrMsg = XmlParam.a.kd();
                    EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                    throw EllerenExcept;
                }

                // Every caller value is passed through escapeSql before it is concatenated.
                // m_localeName comes only from the fixed names chosen in openProfileMDB.
                sqlstr = XmlParam.a.kj() + m_localeName
                    + XmlParam.a.kk() + escapeSql(ModelCode) + XmlParam.a.kl() + escapeSql(ModelSubCode) + XmlParam.a.km() + escapeSql(InternalCode) + XmlParam.a.kn();
                // The DataSet table name is the raw, unescaped concatenation, e.g. "A", "1", "X"
                // gives "A1X"; inputs "AB", "", "C" and "A", "B", "C" both give "ABC" and land in
                // the same table.
                whereMoto = ModelCode + ModelSubCode + InternalCode;

                //  SELECT文を実行させるデータアダプタの作成
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlstr, m_connectString);
                dataAdapter.Fill(pdbDataSet, whereMoto);
                ret = true;                 // 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return (ret);
        }

        /// <summary>
        /// Profile.mdbのAreaテーブルから情報を取得
        /// </summary>
        /// <param name="pdbDataSet">取得したデータセット</param>
        /// <returns></returns>		
        public bool GetAreaInfo(ref DataSet pdbDataSet)
        {
            bool ret = false;
            string sqlstr;
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.kg());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                // プロファイルMDBへの接続				
                if (openProfileMDB() == false)
                {
                    logErrMsg = XmlParam.a.kd();
                    EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                    throw EllerenExcept;
                }
                // Configured text followed directly by the locale name; no caller input is
                // involved.
                sqlstr = XmlParam.a.kh() + m_localeName;
                //  SELECT文を実行させるデータアダプタの作成
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlstr, m_connectString);
                dataAdapter.Fill(pdbDataSet, ComConst.AbComConst.DS_TBLKEY_AREA);

                ret = true;                 // 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// Profile.mdbのColorsetテーブルから全データを取得
        /// </summary>
        /// <param name="pdbDataSet">取得したデータセット</param>
        /// <returns></returns>		
        public bool GetColorsetInfo(ref DataSet pdbDataSet)
        {
            bool ret = false;
            string sqlstr;
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.ke());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                // プロファイルMDBへの接続				
                if (openProfileMDB() == false)
                {
                    logErrMsg = XmlParam.a.kd();
                    EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                    throw EllerenExcept;
                }
                sqlstr = XmlParam.a.kf() + m_localeName;
                //  SELECT文を実行させるデータアダプタの作成
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlstr, m_connectString);
                dataAdapter.Fill(pdbDataSet, ComConst.AbComConst.DS_TBLKEY_COLORSET);
                // "Colorset"表データセット
                DataColumn[] dcArray = new DataColumn[1];
                // The first returned column becomes the primary key, so a later Fill of the same
                // DataSet updates rows with matching keys instead of adding them again. If that
                // column holds duplicate or null values, setting the key throws, false is returned
                // and the filled rows stay in the DataSet.
                dcArray[0] = pdbDataSet.Tables[ComConst.AbComConst.DS_TBLKEY_COLORSET].Columns[0];
                //主キーの追加
                pdbDataSet.Tables[ComConst.AbComConst.DS_TBLKEY_COLORSET].PrimaryKey = dcArray;
                ret = true;                 // 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// ﾌﾟﾛﾌｧｲﾙMDBへの接続
        /// </summary>
        /// <returns></returns>					
        public bool ConnectDB()
        {
            bool ret = false;              //コメント上省略不可(VB6との変換の都合上)
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.kc());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                //m_profileMDBNameはopenProfileMDBにて、情報を書き込む為、ここでは使用しない		
                if (m_oConn == null)
                {
                    // プロファイルMDBへの接続				
                    if (openProfileMDB() == false)
                    {
                        logErrMsg = XmlParam.a.kd();
                        EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                        throw EllerenExcept;
                    }

                    // The command is created before Open. If Open throws, the catch below clears
                    // m_oConn and m_oCmd, so the next call tries again.
                    m_oConn = new OleDbConnection(m_connectString);

                    // コマンドを作成
                    m_oCmd = (OleDbCommand)m_oConn.CreateCommand();

                    // コネクションオープン
                    m_oConn.Open();
                }

                // Also true when a connection already existed; repeated calls keep the same
                // connection and command.
                ret = true;	// 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                // openProfileMDB failed before any connection object was made, so both fields stay
                // as they were.
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                m_oConn = null;
                m_oCmd = null;
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// ﾌﾟﾛﾌｧｲﾙMDBへの切断
        /// </summary>
        /// <returns></returns>						
        public bool DisConnectDB()
        {
            bool ret = false;              //コメント上省略不可(VB6との変換の都合上)

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.kb());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                // The command is released only by dropping the reference; GetOutputSettingName and
                // IsInstalled need ConnectDB again afterwards.
                if (m_oCmd != null)
                {
                    // コマンド削除
                    m_oCmd = null;
                }

                // If Close throws, m_oConn is left set and the method returns false.
                if (m_oConn != null)
                {
                    // Profile.mdbとの接続を解除
                    m_oConn.Close();
                    m_oConn = null;
                }

                // Also true when nothing was connected, so a second call returns true as well.
                ret = true;         // 戻り値
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// ウインドウコードを指定して印刷方法名取得処理
        /// </summary>
        /// <param name="machineCD">機種コード</param>
        /// <param name="machineSubCD">機種サブコード</param>
        /// <param name="outputsettingcd">印刷方法コード</param>
        /// <returns>印刷方法名を返す（存在しない場合空白）</returns>
        public string GetOutputSettingName(string machineCD, string machineSubCD, string outputsettingcd)
        {
            // Returned unchanged when the open fails or an exception occurs before a row is read.
            string RetStrName = ComConst.AbComConst.ZEN_MOJI_NO_TO;     // 戻り値（失敗時は'－'）
            string setting_Name = "";           // Outputsetting名称
            string sqlcomstr;                   // SQL文(select name user)
            string whereMoto;						// Where句文
            string logErrMsg;			//ログ出力メッセージ

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.kx());   // 例外クラスのインスタンス作成
            try
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                // プロファイルMDBへの接続				
                if (openProfileMDB() == false)
                {
                    logErrMsg = XmlParam.a.kd();
                    EllerenExcept.SetParameter(EllerenException.OUT_MODE_ERROUT, logErrMsg);
                    throw EllerenExcept;
                }
                // Every caller value is escaped, and the statement ends with a semicolon.
                whereMoto = XmlParam.a.mw() + escapeSql(machineCD) + XmlParam.a.mx() + escapeSql(machineSubCD) + XmlParam.a.my() + escapeSql(outputsettingcd) + ";";
                sqlcomstr = XmlParam.a.mz() + m_localeName + whereMoto;

                // 文(セレクト)を実行
                //セレクト文を作る
                m_oCmd.CommandText = sqlcomstr;

                // Uses the shared command from ConnectDB; without an earlier ConnectDB, m_oCmd is
                // null, this call throws, and the default above is returned after the dialog.
                OleDbDataReader resultOledr = (OleDbDataReader)m_oCmd.ExecuteReader();
                // Only the first matching row is read.
                if (resultOledr.Read() == true)
                {
                    //Nullデータが入っているときにエラーになるため、Null及び空白文字列もだめにする。
                    setting_Name = System.Convert.ToString(resultOledr["outputsetting_name"]);
                    // Convert.ToString turns a DBNull column into an empty string, so a null name
                    // and a blank name both take the empty-string branch.
                    if (string.Compare(setting_Name, "") != 0)
                    {
                        RetStrName = setting_Name;	// ＤＢから取り出す
                    }
                    else
                    {
                        RetStrName = "";
                    }
                }
                else
                {
                    //ヒットしない場合は''を返す
                    RetStrName = ComConst.AbComConst.STR_NULL;		//デフォルトが''
                }
                // OLE DB allows one open reader per connection, so closing it lets the shared
                // command run the next query.
                resultOledr.Close();
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }
            return (RetStrName);
        }

        /// <summary>
        /// 指定したプロファイルがProfile.mdbに登録されているか判定する。
        /// </summary>
        /// <param name="profilename">プロファイル名</param>
        /// <returns>登録されている場合true</returns>
        public bool IsInstalled(string profilename)
        {
            bool ret = false;							//この関数が成功したか？

            EllerenException EllerenExcept = new EllerenException(logErrStr + XmlParam.a.js());   // 例外クラスのインスタンス作成
            try
            {
                // Unlike the other query methods, this one does not call openProfileMDB; it relies
                // on ConnectDB having set m_oCmd.
                EllerenExcept.NtLogOut(1, XmlParam.a.ge());
                //プロファイルMDB接続状態取得
                string sqlstr = XmlParam.a.jt() + escapeSql(profilename) + XmlParam.a.ju();  // SQL文宣言
                m_oCmd.CommandText = sqlstr;// SQL文セット

                // SQL文を実行
                OleDbDataReader resultOledr = (OleDbDataReader)m_oCmd.ExecuteReader();

                // 結果検索
                if (resultOledr.Read() == true)
                {
                    // Any returned row counts as installed; false covers both no match and any
                    // error, which is reported separately.
                    ret = true;
                }

                resultOledr.Close();
            }
            //エラー例外処理
            catch (EllerenException wsEx)
            {
                wsEx.NtOutwithMode();
            }
            catch (Exception ex)
            {
                EllerenExcept.SetParameter(ex.Message);
                EllerenExcept.NtErrOutWithDialog();
            }
            finally
            {
                EllerenExcept.NtLogOut(1, XmlParam.a.gf());
            }

            return ret;
        }

        /// <summary>
        /// Profile.mdbのあるフォルダ名を指定レジストリから取得するメソッド。
        /// 正常終了のときはPathを、異常時はnullを返す。
        /// </summary>
        /// <returns>Profile.mdbのフルパスを返却する</returns>
        private string getProfilePath()
        {
            string retStr = null;
            // Buffer sized by REG_MAX_KEY_SIZE that receives the registry value.
            StringBuilder sb = new StringBuilder(ComConst.AbComConst.REG_MAX_KEY_SIZE);

            //Profile保存ディレクトリ取得
            if (NtComDllCtrl.GetSzEntry(ComConst.AbComConst.REG_LOCAL_MACHINE,
                InitData.Instance.RegRLP, ComConst.AbComConst.REG_KEY_PROFILE, sb) == ComConst.AbComConst.NT_SUCCESS)
            {
                // An empty registry value is treated like a failed read.
                if (sb != null &&
                    sb.ToString().CompareTo("") != 0)
                {
                    // Folder, a configured piece, then the fixed database file name.
                    retStr = sb.ToString() + XmlParam.a.fn() + ComConst.AbComConst.PROFILE_MDB_NAME;
                }
            }

            return retStr;
        }

        /// <summary>
        /// Profile.mdbの存在チェック処理
        /// </summary>
        /// <returns></returns>			
        public bool IsMDBExist()
        {
            bool ret = false;
            string profilepath;
            // Reads the registry on every call instead of using the cached path, and writes no
            // log.
            profilepath = getProfilePath();
            // A null path skips File.Exists.
            if (profilepath != null && System.IO.File.Exists(profilepath) == true)
            {
                ret = true;
            }

            return (ret);
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <returns>エスケープ後の文字列（nullの場合null）</returns>
        private static string escapeSql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Doubling each single quote keeps the value inside one SQL string literal, e.g.
            // O'Neil becomes O''Neil. A null returns null, and concatenating null in C# adds
            // nothing between the surrounding pieces.
            return value.Replace("'", "''");
        }

    }
}//クラス宣言終わり
