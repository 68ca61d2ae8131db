namespace NorreRa.ComConst
{
using System;
/// <summary>
/// 定数宣言を行います。
/// </summary>
public abstract class AbComConst 
{
	/// <summary>
	/// コード化キー暗号キー(for パラメータ通信)
	/// </summary>
	public static String CODE_SEED_KEY1	= NorreRa.XmlParam.StringPool.ReadTextAt5456Len28();
    /// <summary>
    /// コード化キー暗号IV(for パラメータ通信)
    /// </summary>
    public static String CODE_SEED_IV1  = NorreRa.XmlParam.StringPool.ReadTextAt2328Len20();
    /// <summary>
    /// コード化キー暗号キー(for Logのkey&amp;iv)
    /// </summary>
    public static String CODE_SEED_KEY2 = NorreRa.XmlParam.StringPool.ReadTextAt1858Len28();
    /// <summary>
    /// コード化キー暗号IV(Logのkey&amp;iv)
    /// </summary>
    public static String CODE_SEED_IV2	= NorreRa.XmlParam.StringPool.ReadTextAt4090Len20();
    /// <summary>
    /// コード化キー暗号キー(logのパラメータ)
    /// </summary>
    public static String CODE_SEED_KEY3 = NorreRa.XmlParam.StringPool.ReadTextAt924Len28();
    /// <summary>
    /// コード化キー暗号IV(logのパラメータ)
    /// </summary>
    public static String CODE_SEED_IV3	= NorreRa.XmlParam.StringPool.ReadTextAt402Len20();
    /// <summary>
	/// 暗号化モード(1:NW)
	/// </summary>
	public static int CODE_FLG1_NW		= 0;
	/// <summary>
	/// 暗号化モード(2:鍵)
	/// </summary>
	public static int CODE_FLG2_KEY		= 1;
	/// <summary>
	/// 暗号化モード(3:パラメータ)
	/// </summary>
	public static int CODE_FLG3_PARAM	= 2;
	/// <summary>
	/// 最大鍵サイズ
	/// </summary>
	public static int CODE_MAX_KEY_SIZE	= 33;
	/// <summary>
	/// 最大IVサイズ
	/// </summary>
	public static int CODE_MAX_IV_SIZE	= 17;
	/// <summary>
	/// ユーザ名(初回アクセス時)
	/// </summary>
    public static String BASE_AUTH_USER1 = NorreRa.XmlParam.StringPool.ReadTextAt144Len22();
    /// <summary>
    /// ユーザ名(2回目～アクセス時)
    /// </summary>
    public static String BASE_AUTH_USER2 = NorreRa.XmlParam.StringPool.ReadTextAt4350Len26();
    /// <summary>
    /// パスワード(初回)
    /// </summary>
    public static String BASE_AUTH_PASSWD1 = NorreRa.XmlParam.StringPool.ReadTextAt5896Len22();
    /// <summary>
    /// パスワード(２回目～)
    /// </summary>
    public static String BASE_AUTH_PASSWD2 = NorreRa.XmlParam.StringPool.ReadTextAt8656Len26();
    ///////////////////////////////////////
	// 共通定義
	///////////////////////////////////////
	/// <summary>
	/// 成功
	/// </summary>
	public static int NT_SUCCESS			= 0;
	/// <summary>
	/// エラー
	/// </summary>
	public static int NT_FAILED				= -1;
	/// <summary>
	/// JF用鍵(負)
	/// </summary>
	public static int NT_SEC_KEY_CODE_A		= 4266;
	/// <summary>
	/// JF用鍵(正)
	/// </summary>
	public static int NT_SEC_KEY_CODE_B		= 247;
	/// <summary>
	/// JV用鍵(負)
	/// </summary>
	public static int NT_SEC_KEY_CODE_C		= 4000;
	/// <summary>
	/// JV用鍵(正)
	/// </summary>
	public static int NT_SEC_KEY_CODE_D		= 77;
	/// <summary>
	/// JF用暗号PC/CUT用(負)
	/// </summary>
	public static int NT_SEC_KEY_CODE_E		= 3558;
	/// <summary>
	/// JF用暗号PC/CUT用(正)
	/// </summary>
	public static int NT_SEC_KEY_CODE_F		= 8;
	/// <summary>
	/// JF用暗号Win用(負)
	/// </summary>
	public static int NT_SEC_KEY_CODE_G		= 3;
	/// <summary>
	/// JF用暗号Win用(正)
	/// </summary>
	public static int NT_SEC_KEY_CODE_H		= 5;
	/// <summary>
	/// 鍵作成リクエスト：作成
	/// </summary>
	public static int NT_SEC_KEY_CREATE_CREATE	= 0;
	/// <summary>
	/// 鍵作成リクエスト：印刷
	/// </summary>
	public static int NT_SEC_KEY_CREATE_PRN		= 1;
	/// <summary>
	/// 鍵作成リクエスト：カッティング
	/// </summary>
	public static int NT_SEC_KEY_CREATE_CUT		= 2;
	/// <summary>
	/// 鍵作成リクエスト：Win
	/// </summary>
	public static int NT_SEC_KEY_CREATE_WIN		= 3;
	/// <summary>
	/// ログ種別：NTCM
	/// </summary>
	public static int NT_LOG_ST_NTCM			= 0;
	/// <summary>
	/// ログ種別：LANC
	/// </summary>
	public static int NT_LOG_ST_LANC			= 1;
	/// <summary>
	/// ログ種別：LISE
	/// </summary>
	public static int NT_LOG_ST_LISE			= 2;
	/// <summary>
	/// ログ種別：PROG
	/// </summary>
	public static int NT_LOG_ST_PROG			= 3;
	/// <summary>
	/// ログ種別：UPDT
	/// </summary>
	public static int NT_LOG_ST_UPDT			= 4;
	/// <summary>
	/// ログ種別：PRFL
	/// </summary>
	public static int NT_LOG_ST_PRFL			= 5;
	/// <summary>
	/// ログ種別：RESC
	/// </summary>
	public static int NT_LOG_ST_RESC			= 6;
	/// <summary>
	/// ログ種別：FIRM
	/// </summary>
	public static int NT_LOG_ST_FIRM			= 7;
	/// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_CUTDLL_NAME1 = NorreRa.XmlParam.StringPool.ReadTextAt8178Len6();
    /// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_PRNDLL_NAME1 = NorreRa.XmlParam.StringPool.ReadTextAt8178Len6();
    /// <summary>
	/// レジストリ接続先CURRENT_USER
	/// </summary>
	public static int REG_CURRENT_USER	= 0;
	/// <summary>
	/// レジストリ接続先LOCAL_MACHINE
	/// </summary>
	public static int REG_LOCAL_MACHINE	= 1;
	///////////////////////////////////////
	// Firmware INFO
	///////////////////////////////////////
	/// <summary>
	/// インストールパスキー
	/// </summary>
	public static string REG_KEY_INSTALLDIR		= NorreRa.XmlParam.StringPool.ReadTextAt594Len20();
    /// <summary>
    /// バイナリパスキー
    /// </summary>
    public static string REG_KEY_BINDIR = NorreRa.XmlParam.StringPool.ReadTextAt8034Len12();
    /// <summary>
    /// ROOTのパスのキー
    /// </summary>
    public static string REG_KEY_ROOT = NorreRa.XmlParam.StringPool.ReadTextAt7560Len32();
    /// <summary>
    /// デフォルトのrlpキー
    /// </summary>
    public static string REG_KEY_DEF_RLP = NorreRa.XmlParam.StringPool.ReadTextAt7080Len26();
    /// <summary>
    /// デフォルトWebClientキー
    /// </summary>
    public static string REG_KEY_DEF_WEB = NorreRa.XmlParam.StringPool.ReadTextAt2430Len8();
    /// <summary>
    /// デフォルトFW-Upソフトウエアキー
    /// </summary>
    public static string REG_KEY_DEF_FWUP = NorreRa.XmlParam.StringPool.ReadTextAt2520Len16();
    /// <summary>
	/// 更新一時パスキー
	/// </summary>
	public static string REG_KEY_UPDATE_TMP		= NorreRa.XmlParam.StringPool.ReadTextAt8096Len52();
	/// <summary>
	/// 更新バイナリパスキー
	/// </summary>
	public static string REG_KEY_UPDATE_BINDIR	= NorreRa.XmlParam.StringPool.ReadTextAt8034Len12();
	/// <summary>
	/// 更新MIWSパスキー
	/// </summary>
	public static string REG_KEY_ELLEREN_SETTING	= NorreRa.XmlParam.StringPool.ReadTextAt4940Len22();
    /// <summary>
    /// RIPバージョンキー
    /// </summary>
    public static string REG_KEY_RIP_VERSION = NorreRa.XmlParam.StringPool.ReadTextAt4536Len28();
    /// <summary>
    /// プロファイル
    /// </summary>
    public static string REG_KEY_PROFILE = NorreRa.XmlParam.StringPool.ReadTextAt6066Len20();
    /// <summary>
    /// プロファイルサーチ
    /// </summary>
    public static string REG_KEY_PROFILE_SEARCH = NorreRa.XmlParam.StringPool.ReadTextAt3728Len20();
    /// <summary>
    /// fwup インストールモード
    /// </summary>
    public static string REG_KEY_FWUP_INSTALLMODE = NorreRa.XmlParam.StringPool.ReadTextAt3084Len22();

	/// <summary>
	/// fwup インストールモード(WithRLP)
	/// </summary>
    public static string REG_KEY_FWUP_WITH_RLP = NorreRa.XmlParam.StringPool.ReadTextAt2394Len24();
    /// <summary>
    /// インストールモードキー
    /// </summary>
    public static string REG_KEY_INSTALLMODE = NorreRa.XmlParam.StringPool.ReadTextAt3084Len22();

	/// <summary>
	/// fwup インストールモード(1:STANDALONE)
	/// </summary>
	public static int FWUP_INSTALLMODE_STANDALON	= 1;
	/// <summary>
	/// fwup インストールモード(0:WithRLP)
	/// </summary>
	public static int FWUP_INSTALLMODE_WITHRLP	= 0;
	/// <summary>
	/// 最大レジストリキーサイズ
	/// </summary>
	public static int REG_MAX_KEY_SIZE 		= 256;
	/// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_CUTDLL_NAME2 = NorreRa.XmlParam.StringPool.ReadTextAt342Len6();
    /// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_PRNDLL_NAME2 = NorreRa.XmlParam.StringPool.ReadTextAt342Len6();
    /// <summary>
	/// パラメータ領域編集成功
	/// </summary>
	public static int RET_XMLPM_SUCCESS		=  0;
	/// <summary>
	/// ファイル無し
	/// </summary>
	public static int RET_XMLPM_NOTFILE		= 1;
	/// <summary>
	/// その他エラー
	/// </summary>
	public static int RET_XMLPM_ERROR		= -1;
	/// <summary>
	/// PROXYファイル
	/// </summary>
	public static String PARAM_PROXY_FILE	= NorreRa.XmlParam.StringPool.ReadTextAt7960Len44();
    ///////////////////////////////////////
	// ライセンス状態
	///////////////////////////////////////
	/// <summary>
	/// 初期化
	/// </summary>
	public static int LICENSE_STATUS_INIT		= 0;
	/// <summary>
	/// ライセンスfile無し
	/// </summary>
	public static int LICENSE_STATUS_NONE		= 1;
	/// <summary>
	/// ライセンスfile有り
	/// </summary>
	public static int LICENSE_STATUS_OK		= 2;
	/// <summary>
	/// プロキシ指定有り
	/// </summary>
	public static int LICENSE_STATUS_PROXY		= 3;
	/// <summary>
	/// デモ版
	/// </summary>
	public static int LICENSE_STATUS_DEMO		= 4;
	/// <summary>
	/// ライセンスfileエラー
	/// </summary>
	public static int LICENSE_STATUS_ERR		= 5;
	/// <summary>
	/// 認証中状態：error
	/// </summary>
	public static int APP_LICENSE_ERROR				= 0;
	/// <summary>
	/// 認証中
	/// </summary>
	public static int APP_LICENSE_AUTHENTICATING	= 1;
	/// <summary>
	/// キャンセル中
	/// </summary>
	public static int APP_LICENSE_CANCELLING		= 2;
	/// <summary>
	/// 再認証中
	/// </summary>
	public static int APP_LICENSE_RE_AUTHENTICATING	= 3;
	///////////////////////////////////////
	// カット用アプリケーション
	///////////////////////////////////////
	/// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_CUTDLL_NAME3 = NorreRa.XmlParam.StringPool.ReadTextAt796Len6();
    /// <summary>
	/// プリント用デル名称
	/// </summary>
	public static string ZENRAVIK_PRNDLL_NAME3 = NorreRa.XmlParam.StringPool.ReadTextAt348Len6();
    ///////////////////////////////////////
	// ライセンス情報
	///////////////////////////////////////
	/// <summary>
	/// プロダクト番号
	/// </summary>
	public static String INI_PRODUCTNO = (String)NorreRa.XmlParam.StringPool.ReadTextAt614Len48();
    /// <summary>
	/// RIPバージョン
	/// </summary>
    public static String INI_RIPVERSION = (String)NorreRa.XmlParam.StringPool.ReadTextAt1440Len48();
    /// <summary>
	/// 認証日
	/// </summary>
	public static String INI_AUTHDATE = (String)NorreRa.XmlParam.StringPool.ReadTextAt8828Len48();

    /// <summary>
	/// シリアルキー
	/// </summary>
	public static String INI_SERIALKEY = (String)NorreRa.XmlParam.StringPool.ReadTextAt9696Len88();

    /// <summary>
	/// PCID
	/// </summary>
	public static String INI_PCID = (String)NorreRa.XmlParam.StringPool.ReadTextAt6276Len48();
    /// <summary>
	/// ソフトウエアスイッチのキー
	/// </summary>
	public static String INI_CANCELLEY = (String)NorreRa.XmlParam.StringPool.ReadTextAt6276Len48();
    /// <summary>
	/// ローカルキー
	/// </summary>
	public static String INI_LOCALID = (String)NorreRa.XmlParam.StringPool.ReadTextAt5208Len48();
    /// <summary>
	/// 認証モード
	/// </summary>
	public static String INI_AUTHMODE		= (String) NorreRa.XmlParam.StringPool.ReadTextAt9528Len48();
    /// <summary>
	/// 終了日
	/// </summary>
	public static String INI_EXPITYDATE		= (String) NorreRa.XmlParam.StringPool.ReadTextAt4962Len48();
    /// <summary>
	/// 日単位使用
	/// </summary>
	public static String INI_USAGEDATE		= (String) NorreRa.XmlParam.StringPool.ReadTextAt4962Len48();
	/// <summary>
	/// レジストリの最大サイズ
	/// </summary>
	public static int RES_MAX_SIZE			= 256;
	/// <summary>
	/// カットプリント用デル名称
	/// </summary>
	public static string ZENRAVIK_CUTDLL_NAME4 = NorreRa.XmlParam.StringPool.ReadTextAt2088Len8();
    /// <summary>
	/// プリント用デル名称
	/// </summary>
	public static string ZENRAVIK_PRNDLL_NAME4 = NorreRa.XmlParam.StringPool.ReadTextAt2088Len8();
    // 更新処理
	/// <summary>
	/// 更新ファイル名称対応キー
	/// </summary>
	public static String UPDATE_FILE_NAME_KEY	= NorreRa.XmlParam.StringPool.ReadTextAt5484Len26();
	/// <summary>
	/// 更新プロファイル名称対応キー
	/// </summary>
	public static String UPDATE_PROFILE_NAME_KEY	= NorreRa.XmlParam.StringPool.ReadTextAt3340Len26();
	/// <summary>
	/// 対象ファイル名称拡張
	/// </summary>
	public static String UPDATE_FILE_NAME_EXTENSION	= NorreRa.XmlParam.StringPool.ReadTextAt784Len12();
	/// <summary>
	/// プログラムフォルダ
	/// </summary>
	public static String PROGRAM_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt662Len16();
    /// <summary>
	/// プロファイルフォルダ
	/// </summary>
	public static String PROFILE_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt278Len16();
    /// <summary>
	/// ファームウエアフォルダ
	/// </summary>
	public static String FIRMWARE_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt118Len18();
    /// <summary>
	/// バックアップフォルダ
	/// </summary>
	public static String BACKUP_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt2920Len14();
    /// <summary>
	/// ダウンロード対象格納フォルダ
	/// </summary>
	public static String DOWNLOAD_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt766Len18();
    /// <summary>
	/// 保存フォルダ
	/// </summary>
	public static String SAVE_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt8934Len10();
    /// <summary>
	/// テンポラリフォルダ
	/// </summary>
	public static String TMP_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt232Len8();
    /// <summary>
	/// ログフォルダ
	/// </summary>
	public static String LOG_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt8530Len8();
    /// <summary>
	/// ロムフォルダ
	/// </summary>
	public static String ROM_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt0Len8();
    /// <summary>
	/// プリントフォルダ
	/// </summary>
	public static String PRM_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt8184Len8();
    /// <summary>
	/// アップパラメータフォルダ
	/// </summary>
	public static String UPPARM_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt8070Len14();
    /// <summary>
	/// アンドゥパラメータフォルダ
	/// </summary>
	public static String UNDOPARM_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt4110Len18();
    /// <summary>
	/// アンドゥフォルダ
	/// </summary>
	public static String UNDO_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt1736Len10();
	/// <summary>
	/// ダウンロード対象プロファイル格納フォルダ名
	/// </summary>
	public static String DOWNLOAD_FOLDER_PROFILE = AbComConst.SubFolderPath.ConcatProfilePath(DOWNLOAD_FOLDER, PROFILE_FOLDER);

	/// <summary>
	/// ダウンロード対象プログラム格納フォルダ名
	/// </summary>
	public static String DOWNLOAD_FOLDER_PROGRAM = AbComConst.SubFolderPath.ConcatProgramPath(DOWNLOAD_FOLDER, PROGRAM_FOLDER);
	
	/// <summary>
	/// ダウンロード対象ファームウェア格納フォルダ名
	/// </summary>
	public static String DOWNLOAD_FOLDER_FIRMWARE = AbComConst.SubFolderPath.ConcatFirmwarePath(DOWNLOAD_FOLDER, FIRMWARE_FOLDER);

	/// <summary>
	/// テンポラリフォルダ(携帯)
	/// </summary>
	public static String TEMP_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt232Len8();
    /// <summary>
	/// テンポラリ解凍フォルダ
	/// </summary>
	public static String UNZIP_TEMP_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt8538Len18();
    /// <summary>
	/// テンポラリ解凍フォルダ（プログラムとファームウエア用）
	/// </summary>
	public static String UNZIP_TEMP_FOLDER_FIRM_PROG	= NorreRa.XmlParam.StringPool.ReadTextAt6774Len30();
    /// <summary>
	/// テンポラリ解凍フォルダ（ファームウエア用）
	/// </summary>
	public static String UNZIP_TEMP_FOLDER_FIRM	= NorreRa.XmlParam.StringPool.ReadTextAt6256Len20();
    /// <summary>
	/// バックアッププログラム格納フォルダ名
	/// </summary>
	public static String BACKUP_PROGRAM_FOLDER = AbComConst.SubFolderPath.ConcatBackupProgramPath(DOWNLOAD_FOLDER, BACKUP_FOLDER, PROGRAM_FOLDER);
	/// <summary>
	/// バックアッププロファイル格納フォルダ名
	/// </summary>
	public static String BACKUP_PROFILE_FOLDER = AbComConst.SubFolderPath.ConcatBackupProfilePath(DOWNLOAD_FOLDER, BACKUP_FOLDER, PROFILE_FOLDER);
	/// <summary>
	/// プロファイルMDBファイル名
	/// </summary>
	public static String PROFILE_MDB_NAME	= NorreRa.XmlParam.StringPool.ReadTextAt8556Len22();
    /// <summary>
	/// プロファイル配置フォルダ名
	/// </summary>
	public static String PRINTER_FOLDER	= NorreRa.XmlParam.StringPool.ReadTextAt2640Len14();
    /// <summary>
	/// プロファイルインストールリストファイル名
	/// </summary>
	public static String PROFILE_INSTALL_LIST	= NorreRa.XmlParam.StringPool.ReadTextAt6554Len44();
    /// <summary>
	/// コンバーターLOGファイル名称
	/// </summary>
	public static String CONVERTERLOG_FILE_NAME	= NorreRa.XmlParam.StringPool.ReadTextAt8250Len24();
    /// <summary>
	/// InkType ディスチャージ
	/// </summary>
	public static String INKTYPE_DISCHARGE	= NorreRa.XmlParam.StringPool.ReadTextAt3766Len4();
    /// <summary>
	/// InkType ホワイト
	/// </summary>
	public static String INKTYPE_WHITE		= NorreRa.XmlParam.StringPool.ReadTextAt3650Len4();
    // 画面クラス間引き渡し情報
	/// <summary>
	/// テーブルキー:機種リスト
	/// </summary>
	public static String DS_TBLKEY_MODEL	= NorreRa.XmlParam.StringPool.ReadTextAt240Len10();
    /// <summary>
	/// テーブルキー:地域リスト
	/// </summary>
	public static String DS_TBLKEY_AREA		= NorreRa.XmlParam.StringPool.ReadTextAt4516Len16();
    /// <summary>
	/// テーブルキー:カラーセットリスト
	/// </summary>
	public static String DS_TBLKEY_COLORSET	= NorreRa.XmlParam.StringPool.ReadTextAt2560Len24();
    /// <summary>
	/// 機種リスト用カラム名:機種名
	/// </summary>
	public static String DS_CLM_NAME_MODEL	= NorreRa.XmlParam.StringPool.ReadTextAt240Len18();
    /// <summary>
	/// 機種リスト用カラム名:機種サブ名
	/// </summary>
	public static String DS_CLM_NAME_MODELSUB	= NorreRa.XmlParam.StringPool.ReadTextAt1648Len24();
    /// <summary>
	/// 機種リスト用カラム名:機種インク名
	/// </summary>
	public static String DS_CLM_NAME_MODELIN	= NorreRa.XmlParam.StringPool.ReadTextAt2536Len24();
    /// <summary>
	/// 機種リスト用カラム名:機種インク名
	/// </summary>
	public static String DS_CLM_NAME_MODELIN_NAME	= NorreRa.XmlParam.StringPool.ReadTextAt678Len24();
    /// <summary>
	/// 地域リスト用カラム名:地域名
	/// </summary>
	public static String DS_CLM_NAME_NAME	= NorreRa.XmlParam.StringPool.ReadTextAt224Len8();
    /// <summary>
	/// 地域リスト用カラム名:地域コード
	/// </summary>
	public static String DS_CLM_NAME_AREACD	= NorreRa.XmlParam.StringPool.ReadTextAt166Len12();
    /// <summary>
	/// カラーセットリスト用カラム名:カラーセットコード
	/// </summary>
	public static String DS_CLM_NAME_INKVARIATIONCD	= NorreRa.XmlParam.StringPool.ReadTextAt2216Len32();
    // 引数関連
	/// <summary>
	/// ライセンスモード
	/// </summary>
	public static String MODE_LICENSE	= NorreRa.XmlParam.StringPool.ReadTextAt9350Len6();
    /// <summary>
	/// プログラムDLモード
	/// </summary>
	public static String MODE_PROGRAMDL	= NorreRa.XmlParam.StringPool.ReadTextAt1264Len10();
    /// <summary>
	/// プロファイルDLモード
	/// </summary>
	public static String MODE_PROFILEDL	= NorreRa.XmlParam.StringPool.ReadTextAt136Len8();
    /// <summary>
	/// RIP起動モード
	/// </summary>
	public static String MODE_RIPEXE	= NorreRa.XmlParam.StringPool.ReadTextAt1264Len6();
    /// <summary>
	/// プリンタ管理モード
	/// </summary>
	public static String MODE_PRINTERMANAGER	= NorreRa.XmlParam.StringPool.ReadTextAt4778Len4();
    /// <summary>
	/// プロファイル管理モード
	/// </summary>
	public static String MODE_PROFILEMANAGER	= NorreRa.XmlParam.StringPool.ReadTextAt136Len4();
    /// <summary>
	/// プログラム更新モード
	/// </summary>
	public static String MODE_PROGRAMUP	= NorreRa.XmlParam.StringPool.ReadTextAt1836Len10();
    /// <summary>
	/// 左ライセンスキャンセルモード
	/// </summary>
	public static String MODE_AGLICENSEPAGE	= NorreRa.XmlParam.StringPool.ReadTextAt9392Len8();
    /// <summary>
	/// ライセンス確認画面遷移
	/// </summary>
	public static String MODE_CONFIRMLICENSE	= (String) NorreRa.XmlParam.StringPool.ReadTextAt194Len6();
	/// <summary>
	/// FW_UP_State
	/// </summary>
	public static String MODE_FWUP_PRG_UP = NorreRa.XmlParam.StringPool.ReadTextAt8894Len8();
	/// <summary>
	/// Mutex名
	/// </summary>
	public static String MUTEX_NAME			= NorreRa.XmlParam.StringPool.ReadTextAt10008Len24();

	/// <summary>
	/// アップデートプログラム品名No
	/// </summary>
	public static String FIRMWARE_UPDATE_PRODUCT_NO 	= NorreRa.XmlParam.StringPool.ReadTextAt7072Len8();
	/// <summary>
	/// ロムファイル拡張名
	/// </summary>
	public static String FIRMWARE_ROM_FILE_NAME_EXTENSION = 	 NorreRa.XmlParam.StringPool.ReadTextAt1852Len6();
	/// <summary>
	/// パラメータファイル拡張名
	/// </summary>
	public static String FIRMWARE_PRM_FILE_NAME_EXTENSION	  = 	 NorreRa.XmlParam.StringPool.ReadTextAt1530Len6() ;
	/// <summary>
	/// コンバーターファイル拡張名
	/// </summary>
	public static String FIRMWARE_COMVERTER_FILE_NAME_EXTENSION  	  = 	 NorreRa.XmlParam.StringPool.ReadTextAt6684Len6();
	/// <summary>
	/// パラメータファイル拡張名
	/// </summary>
	public static String FIRMWARE_PARAMETER_EXTENSION 	   = 	 NorreRa.XmlParam.StringPool.ReadTextAt1164Len8();
	/// <summary>
	/// UNDOファイル拡張名
	/// </summary>
	public static String FIRMWARE_UNDO_FILE_NAME_EXTENSION   = 	 NorreRa.XmlParam.StringPool.ReadTextAt3122Len16();
    /// <summary>
	/// JF1621機種名
	/// </summary>
	public static String STATUS_MODEL_JF1631	=	NorreRa.XmlParam.StringPool.ReadTextAt5510Len14();
    /// <summary>
	/// JF1610機種名
	/// </summary>
	public static String STATUS_MODEL_JF1610		 =	 NorreRa.XmlParam.StringPool.ReadTextAt5918Len14();
    /// <summary>
	/// ファームウエア更新進捗バー：最大値分割
	/// </summary>
	public static int PROGRESS_STEP1			=  15;
	/// <summary>
	/// ファームウエア更新進捗バー：最大値分割コンバーター
	/// </summary>
	public static int PROGRESS_STEP1_CONV 		= 18;
	/// <summary>
	/// プログラム更新進捗バー：最大値分割
	/// </summary>
	public static int PROGRESS_STEP2 			=  15 ;
	/// <summary>
	/// プログラム更新進捗バー：最大値分割コンバーター
	/// </summary>
	public static int PROGRESS_STEP2_CONV		 = 18 ;
	/// <summary>
	/// JFファームウエア：更新通信タイプ：
	/// </summary>
	public static int FIRMWARE_COMTYPE_MAINTENANCE 	= 	1;
	/// <summary>
	/// JFファームウエア：更新通信タイプ：XP
	/// </summary>
	public static int FIRMWARE_COMTYPE_XP	 	= 	2;
	/// <summary>
	/// JFファームウエア：更新通信タイプ：WIN7
	/// </summary>
	public static int FIRMWARE_COMTYPE_WQ	 	= 	3;
									
	///////////////////////////////////////
	// アップデート用プログラムレジストリキー
	///////////////////////////////////////
	/// <summary>
	/// 1394STAT
	/// </summary>
	public static string FIRMWARE_1394_STAT 		= 	NorreRa.XmlParam.StringPool.ReadTextAt5524Len140();
    /// <summary>
	/// 1394プロッタ
	/// </summary>
	public static string FIRMWARE_1394_PLOT 		 = 	NorreRa.XmlParam.StringPool.ReadTextAt2608Len126();
    /// <summary>
	/// シリアルナンバー未取得時
	/// </summary>
	public static string FIRMWARE_NO_SERIALNUMBER =  NorreRa.XmlParam.StringPool.ReadTextAt3596Len26();
    /// <summary>
	/// パラメータファイルの行数
	/// </summary>
	public static int FIRMWARE_PARAMETER_LINE	= 	 4;
	/// <summary>
	/// 製品名
	/// </summary>
	public static string GALTENEX_PRODUCTS_NAME	= NorreRa.XmlParam.StringPool.ReadTextAt1496Len28();
    //RLP実行時の権限のデフォルト設定
	/// <summary>
	/// 管理者権限
	/// </summary>
	public static int RLP_INSTALL_MODE_ADMIN	= 544;
	/// <summary>
	/// ユーザー権限
	/// </summary>
	public static int RLP_INSTALL_MODE_USER	= 545;
    /// <summary>
	/// RLPの初期projectデフォルト権限
	/// </summary>
	public static string RLP_ARG_G_ADMIN	= NorreRa.XmlParam.StringPool.ReadTextAt178Len12();
    /// <summary>
	/// RLPの初期projectユーザー権限
	/// </summary>
	public static string RLP_ARG_G_USERS		= NorreRa.XmlParam.StringPool.ReadTextAt8924Len10();
    /// <summary>
	/// check機能(通常)
	/// </summary>
	public static int RLP_ADMIN_CHECK_ON		 =	 1;
	/// <summary>
	/// 機能(管理者RIP申請)
	/// </summary>
	public static int RLP_ADMIN_CHECK_ADMIN	=  2	;
	/// <summary>
	/// check機能(ユーザーRIP申請)
	/// </summary>
	public static int RLP_ADMIN_CHECK_USERS	= 	 3;
	/// <summary>
	/// メソッドログの出力レベル
	/// </summary>
	public static int LOG_MODE_OUT	= 1;
	/// <summary>
	/// 処理結果：成功
	/// </summary>
	public static int RESULT_SUCCE	= 0;
	/// <summary>
	/// 処理結果：ライセンスキーエラー
	/// </summary>
	public static int RESULT_LICENSEKEY	= 1;
	/// <summary>
	/// 全角ダッシュ(取得失敗時)
	/// </summary>
	public static String ZEN_MOJI_NO_TO	= "－";
	/// <summary>
	/// 空文字列
	/// </summary>
	public static String STR_NULL	= "";
	/// <summary>
	/// 代理店ライセンスキーXMLのルート要素名
	/// </summary>
	public static String XML_ROOTNAME_V2	= "MMJDATAV2";
	   /// <summary>
    /// サブフォルダ区切り文字生成
    /// </summary>
    internal class SubFolderPath
    {
        /// <summary>
        /// Joins a base folder and a profile sub-folder by plain string concatenation. No separator
        /// is inserted, trimmed or doubled, so the result is a usable path only if the parts
        /// already carry their separators. For example, "A\" and "B\" give "A\B\", but "A" and "B"
        /// give "AB". Callers are the static field initialisers of AbComConst, which run in textual
        /// order. Any field built here must be declared after the fields it joins. Otherwise those
        /// fields are still null when read, and the result silently lacks that part.
        /// </summary>
        internal static String ConcatProfilePath(String basePath, String folder)
        {
            // C# string concatenation treats a null operand as empty and never returns null. A
            // null or empty basePath therefore yields the folder alone, and a null folder yields
            // the basePath alone. Neither case throws, so a bad input only shows up later when the
            // path is used.
            return basePath + folder;
        }

        /// <summary>
        /// Joins a base folder and a program sub-folder. It behaves the same as ConcatProfilePath:
        /// no separator is added and nothing is normalised or checked for existence. The same
        /// declaration-order rule applies to the static fields that call it.
        /// </summary>
        internal static String ConcatProgramPath(String basePath, String folder)
        {
            // Operand order fixes the result: basePath always comes first. With "D\" and "P\" the
            // result is "D\P\". Swapping the arguments gives "P\D\", a different folder, not an
            // error.
            return basePath + folder;
        }

        /// <summary>
        /// Joins a base folder and a firmware sub-folder, again by bare concatenation with no
        /// separator handling. Its result is fixed once, at type initialisation. Changing the
        /// inputs afterwards does not update any field already built from them.
        /// </summary>
        internal static String ConcatFirmwarePath(String basePath, String folder)
        {
            // Null operands count as empty here as well, so a missing folder name collapses the
            // result to basePath. Firmware files would then be looked for directly in the base
            // folder.
            return basePath + folder;
        }

        /// <summary>
        /// Builds a three-level path: basePath, then folder, then subFolder. In the static fields,
        /// basePath is the download folder and folder is the backup folder. The backup tree
        /// therefore sits inside the download tree, with one branch per kind of content. Each part
        /// must already end with whatever separator is needed before the next part, because none is
        /// added here.
        /// </summary>
        internal static String ConcatBackupProgramPath(String basePath, String folder, String subFolder)
        {
            // Example with three parts: "D\", "B\" and "P\" give "D\B\P\". The order of the
            // arguments is the order in the path. Passing the backup and program parts the other
            // way round gives "D\P\B\", a different folder.
            return basePath + folder + subFolder;
        }

        /// <summary>
        /// Same three-level layout as ConcatBackupProgramPath, but ending in the profile
        /// sub-folder. Program and profile backups share the same basePath + folder prefix and
        /// differ only in the last part. Both calling fields must be declared after the three
        /// fields they join.
        /// </summary>
        internal static String ConcatBackupProfilePath(String basePath, String folder, String subFolder)
        {
            // A null or empty part is skipped without any error. An empty folder, for instance,
            // turns "D\" + "" + "P\" into "D\P\". That is the same string as the download program
            // path built by ConcatProgramPath, so backup and download would then point at one
            // place.
            return basePath + folder + subFolder;
        }
    }
}
}
