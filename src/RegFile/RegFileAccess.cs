/*
 * Reads, writes, checks and deletes named string and DWORD entries, picking one of two stores on
 * each call. When iCheck is RLP_ADMIN_CHECK_ON, IsAdmin picks the store; any other iCheck value is
 * compared directly with RLP_ADMIN_CHECK_ADMIN. The admin store is reached through NtComDllCtrl
 * with the key id, key and entry. The other store is a text file whose path GetRegFileName builds
 * from key and entry, with the value kept as the file's first line via Read1Line and Write1Line.
 * Each public method logs a trace entry on entry and on exit, shows caught exceptions and returns
 * a failure value instead of throwing.
 */
using	System;
using	System.Diagnostics;
using	System.Security.Principal;
using	System.Text;
using	System.IO;
using	NorreRa.Initialize;
using	NorreRa.XmlData;
using	NorreRa.XmlParam;
using	NorreRa.EllerenExcept;
using	NorreRa.ComConst;
using	NorreRa.NtComDll;

namespace NorreRa.RegFile
{
	/// <summary>
	/// 設定ファイル操作クラス
	/// </summary>
	public class RegFileAccess
	{
		/// <summary>
		/// Prefix joined with a function ID to name the EllerenException each method creates for
		/// logging and error output.
		/// </summary>
		private string	wsClassName;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RegFileAccess()
		{
			this.wsClassName	= ParamHeader.ID_CLS_REG_FILE_ACCESS;
		}

		/// <summary>
		/// Administurator権限のチェック
		/// </summary>
		/// <returns>true : Administrator権限</returns>
		/// <returns>false : Usersユーザー権限</returns>
		public bool	IsAdmin()
		{
			// Starts true; a CurrentPrincipal that is not a WindowsPrincipal, or any exception
			// raised while reading the principal, reports the caller as a user.
			bool					bRet				= true;
			WindowsPrincipal		oPrincipal;
			EllerenException			oException			= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_IS_ADMIN );

			try
			{
				// oPrincipal is null when the thread principal is not a WindowsPrincipal (for
				// example the default generic principal).
				oPrincipal	= System.Threading.Thread.CurrentPrincipal as WindowsPrincipal;

				if( oPrincipal == null || oPrincipal.IsInRole( WindowsBuiltInRole.Administrator ) == false )
				{
					//Administratorsグループのメンバではない
					bRet	= false;
				}
			}
			catch( EllerenException	oEllerenException)
			{
				// An EllerenException is reported here without changing bRet, so the method
				// returns whatever bRet held when it was thrown.
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				bRet	= false;
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				// Logs the exit trace entry on every path, including after a caught exception.
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return bRet;
		}

		/// <summary>
		/// 文字列型エントリ情報を取得する
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <param name="wsInputEntry">入力エントリ情報</param>
		/// <returns>正常:NT_SUCCESS、異常:NT_ERROR</returns>
		public int	GetSzEntry( int iCheck, int iKeyID, string wsKey, string wsEntry, out string wsInputEntry)
		{
			int						iRet			= ComConst.AbComConst.NT_FAILED;
			EllerenException			oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_GET_SZ_ENTRY );
			string					wsWork;
			int						iAdminChk;
            // Receives the string from the native read, sized to REG_MAX_KEY_SIZE.
            StringBuilder			oRegName        = new StringBuilder( ComConst.AbComConst.REG_MAX_KEY_SIZE );
			// Set before the try so any failure leaves the caller with null.
			wsInputEntry	= null;

			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				// Starting from iCheck lets a caller force a store: passing RLP_ADMIN_CHECK_ADMIN
				// always uses the native call, and any value other than ON or ADMIN always uses
				// the text file.
				iAdminChk	= iCheck;

				// For example, iCheck = RLP_ADMIN_CHECK_ON run by a member of Administrators
				// becomes RLP_ADMIN_CHECK_ADMIN and takes the native branch. A non-member becomes
				// RLP_ADMIN_CHECK_USERS and takes the file branch.
				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}
				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					iRet	= NtComDll.NtComDllCtrl.GetSzEntry( iKeyID, wsKey, wsEntry, oRegName );
					// The buffer is copied out only on NT_SUCCESS, so a failed native read keeps
					// wsInputEntry null.
					if( iRet == AbComConst.NT_SUCCESS ) {
						wsInputEntry	= oRegName.ToString();
					}
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					if (this.Read1Line( this.GetRegFileName( wsKey, wsEntry ), out wsWork ) == true) {
						// Read1Line also succeeds on an empty file, so this can report NT_SUCCESS
						// with wsInputEntry still null. A missing file makes Read1Line return
						// false, leaving NT_FAILED.
						wsInputEntry	=wsWork;
						iRet			= AbComConst.NT_SUCCESS;
					}
				}
				
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return iRet;
		}

		/// <summary>
		/// 文字列型エントリ情報を設定する。
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <param name="wsOutputEntry">出力エントリ情報</param>
		/// <returns>正常:NT_SUCCESS、異常:NT_ERROR</returns>
		public int	SetSzEntry( int iCheck, int iKeyID, string wsKey, string wsEntry, string wsOutputEntry)
		{
			int						iRet			= ComConst.AbComConst.NT_FAILED;
			EllerenException			oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_SET_SZ_ENTRY );
			int						iAdminChk;
			
			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				iAdminChk	= iCheck;

				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					// The native call's return code is passed straight back to the caller.
					iRet	= NtComDll.NtComDllCtrl.SetSzEntry( iKeyID, wsKey, wsEntry, wsOutputEntry );
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					if (this.Write1Line( this.GetRegFileName( wsKey, wsEntry ), wsOutputEntry) == true) {
						// Write1Line returns true for a null wsOutputEntry without touching the
						// file, so a null value reports success and leaves any earlier value in
						// place.
						iRet			= AbComConst.NT_SUCCESS;
					}
				}
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return iRet;
		}

		/// <summary>
		/// DWORD型エントリ情報を取得する
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <param name="dwInputEntry">入力エントリ情報</param>
		/// <returns>正常:NT_SUCCESS、異常:NT_ERROR</returns>
		public int	GetDWordEntry( int iCheck, int iKeyID, string wsKey, string wsEntry, out uint dwInputEntry)
		{
			int						iRet					= ComConst.AbComConst.NT_FAILED;
			EllerenException			oException				= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_GET_DWORT_ENTRY );
			string					wsWork;
			int						iAdminChk;
			// Stays 0 when the native call or the file read fails before a value is stored.
			dwInputEntry	= 0;

			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				iAdminChk	= iCheck;
				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					// The native call writes the value through the ref parameter and its return
					// code becomes the result.
					iRet	= NtComDll.NtComDllCtrl.GetDWordEntry( iKeyID, wsKey, wsEntry, ref dwInputEntry );
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					if (this.Read1Line( this.GetRegFileName( wsKey, wsEntry ), out wsWork ) == true) {
						// The first line must be plain decimal text; for example, "4096" gives
						// 4096. An empty file (null), non-numeric text, or a value outside
						// 0..4294967295 makes uint.Parse throw. The general catch then handles it,
						// so the result stays NT_FAILED and dwInputEntry stays 0.
						dwInputEntry	= uint.Parse( wsWork);
						iRet			= AbComConst.NT_SUCCESS;
					}
				}
				
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return iRet;
		}

		/// <summary>
		/// DWORD型エントリ情報を設定する。
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <param name="dwOutputEntry">出力エントリ情報</param>
		/// <returns>正常:NT_SUCCESS、異常:NT_ERROR</returns>
		public int	SetDWordEntry( int iCheck, int iKeyID, string wsKey, string wsEntry, uint dwOutputEntry)
		{
			int						iRet			= ComConst.AbComConst.NT_FAILED;
			EllerenException			oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_SET_DWORT_ENTRY );
			int						iAdminChk;
			
			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				iAdminChk	= iCheck;
				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					// The native call's return code is passed straight back to the caller.
					iRet	= NtComDll.NtComDllCtrl.SetDWordEntry( iKeyID, wsKey, wsEntry, dwOutputEntry );
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					if (this.Write1Line( this.GetRegFileName( wsKey, wsEntry ), dwOutputEntry.ToString() ) == true) {
						// The value is stored as decimal text, e.g. 4096 becomes the line "4096",
						// which uint.Parse in GetDWordEntry reads back.
						iRet			= AbComConst.NT_SUCCESS;
					}
				}
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return iRet;
		}


		/// <summary>
		/// エントリ情報を存在情報を取得する。
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <returns>true : 存在する、false : 存在しない</returns>
		public bool	IsExistEntry( int iCheck, int iKeyID, string wsKey, string wsEntry)
		{
			// Starts false, so a caught exception reports the entry as missing.
			bool					bRet			= false;
			EllerenException			oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_IS_EXIST_ENTRY );
			int						iAdminChk;
			
			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				iAdminChk	= iCheck;
				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					// On the file branch, existence means only that the mapped file is present;
					// its content is not checked.
					bRet	= NtComDll.NtComDllCtrl.IsExistEntry( iKeyID, wsKey, wsEntry );
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					bRet	= File.Exists( this.GetRegFileName( wsKey, wsEntry ) );
				}
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return bRet;
		}

		/// <summary>
		/// エントリを削除する。
		/// </summary>
		/// <param name="iCheck">パラメータチェック有無</param>
		/// <param name="iKeyID">管理キー[RLP_IN_xxx]</param>
		/// <param name="wsKey">キー名[REG_KEY_OUT]</param>
		/// <param name="wsEntry">要素名</param>
		/// <returns>正常:NT_SUCCESS、異常:NT_ERROR</returns>
		public int	DelEntry( int iCheck, int iKeyID, string wsKey, string wsEntry)
		{
			int						iRet			= ComConst.AbComConst.NT_FAILED;
			EllerenException			oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_DEL_ENTRY );
			int						iAdminChk;
			
			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );

				iAdminChk	= iCheck;
				if (iCheck == ComConst.AbComConst.RLP_ADMIN_CHECK_ON)
				{
					if (this.IsAdmin() == true) {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN;
					}else {
						iAdminChk	= ComConst.AbComConst.RLP_ADMIN_CHECK_USERS;
					}
				}

				if (iAdminChk == ComConst.AbComConst.RLP_ADMIN_CHECK_ADMIN)
				{
					// The native call's return code is passed straight back to the caller.
					iRet	= NtComDll.NtComDllCtrl.DelEntry( iKeyID, wsKey, wsEntry );
				}
				else
				{
					//権限がUsersユーザーはテキストファイルアクセス
					File.Delete( this.GetRegFileName( wsKey, wsEntry ) );
					// File.Delete does not throw when the file is absent, so deleting a missing
					// entry reports NT_SUCCESS. A missing directory or a locked file throws
					// instead, and the catch leaves NT_FAILED.
					iRet	= ComConst.AbComConst.NT_SUCCESS;
				}
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return iRet;
		}

		/// <summary>
		/// テキストファイルから1行読み込みする(リード)
		/// </summary>
		/// <param name="filePath">ファイル名(フルパス)</param>
		/// <param name="dataLine">読み込んだデータ</param>
		/// <returns>true : 読み込み成功、false : ファイルなしまたは異常</returns>
		public bool Read1Line(string filePath, out string dataLine)
		{
			bool				bRet			= false;
			EllerenException		oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_READ_1LINE );
			string				wsReadData;
			byte[]				abTmpBuf;
			dataLine	= null;

			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );
				// A missing file returns false with dataLine null and shows no error dialog.
				if( File.Exists( filePath ) ) {
					StreamReader		sr;

					sr				= new StreamReader( filePath, Encoding.GetEncoding( EncConst.ENCODE_UTF8 ) );
					// Only text up to the first line terminator is read, and the terminator is
					// dropped; any later lines are ignored.
					wsReadData		= sr.ReadLine();
					sr.Close();

					if ( wsReadData != null) {
						// Round-tripping through UTF-8 bytes keeps well-formed text unchanged,
						// while an unpaired surrogate comes back as the replacement character
						// U+FFFD.
						abTmpBuf		= Encoding.UTF8.GetBytes( wsReadData);
						dataLine		= Encoding.UTF8.GetString( abTmpBuf );
					}else {
						// An empty file still counts as a successful read, with dataLine null.
						dataLine		= null;
					}
					bRet				= true;
				}
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return bRet;
		}

		/// <summary>
		/// テキストファイルへ1行書き込みする(ライト)
		/// </summary>
		/// <param name="filePath">ファイル名(フルパス)</param>
		/// <param name="dataLine">書き込むデータ</param>
		/// <returns>true : 正常、false : 異常</returns>
		public bool Write1Line(string filePath, string dataLine)
		{
			bool				bRet			= false;
			EllerenException		oException		= new EllerenException( this.wsClassName + ParamHeader.ID_FUNC_WRITE_1LINE );
			string				wsWriteData;
			byte[]				abTmpBuf;

			try
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_600 );
				// A null dataLine skips the write entirely but still reaches bRet = true below.
				if( dataLine != null) {
					abTmpBuf		= Encoding.GetEncoding(EncConst.ENCODE_UTF8).GetBytes( dataLine);
					// Same UTF-8 round trip as in Read1Line, so a string read back later matches
					// what was written for well-formed text.
					wsWriteData		= Encoding.GetEncoding(EncConst.ENCODE_UTF8).GetString( abTmpBuf);

					StreamWriter		sw;

					// The false argument overwrites any existing file rather than appending, so
					// each entry file holds only the latest value.
					sw				= new StreamWriter( filePath, false, Encoding.GetEncoding(EncConst.ENCODE_UTF8));
					// WriteLine appends a line terminator, which ReadLine strips when the value is
					// read back.
					sw.WriteLine( wsWriteData);
					sw.Close();
				}

				bRet				= true;
			}
			catch( EllerenException	oEllerenException)
			{
				oEllerenException.NtOutwithMode( );
			}
			catch( Exception	oExcep )
			{
				oException.SetParameter( oExcep.Message );
				oException.NtErrOutWithDialog( );
			}
			finally
			{
				oException.NtLogOut( TraceEventType.Critical, NtComRegFile.AB_LOG_TRC_INFO_601 );
			}
			return bRet;
		}

		/// <summary>
		///  キー、エントリからRegFileのファイル名を作る。
		/// </summary>
		/// <param name="wsKey">キー名</param>
		/// <param name="wsEntry">要素名</param>
		/// <returns>生成したファイル名</returns>
		public string GetRegFileName( string wsKey, string wsEntry) {
			string				wsFullRet			= null;
			int					iRootKeyLen			= 0;
			int					iWorkLen			= 0;

			// The exact root key maps to a file named from the products path and the entry alone.
			// Other keys add the part after the root as an extra segment.
			if ( wsKey.Equals( ComConst.AbComConst.REG_KEY_ROOT ) ) {
				wsFullRet		= System.String.Format( FileConst.REG_TEXT_FILE_NAME, Initialize.InitData.Instance.GaltenexProductsPath, wsEntry);
			}else {
				// The prefix is removed by length only, without checking that wsKey starts with
				// REG_KEY_ROOT. For example, with a root of length 10 and a key of length 15,
				// Substring(10, 5) keeps the key's last 5 characters. A key shorter than the root
				// gives a negative length, and Substring throws. A null wsKey also throws. This
				// method has no catch, so these exceptions reach the calling method's general
				// catch.
				iRootKeyLen		= ComConst.AbComConst.REG_KEY_ROOT.Length;
				iWorkLen		= wsKey.Length - ComConst.AbComConst.REG_KEY_ROOT.Length;
				
				wsFullRet		= System.String.Format( FileConst.REG_TEXT_FILE_NAME_KEY, Initialize.InitData.Instance.GaltenexProductsPath, wsKey.Substring(iRootKeyLen, iWorkLen), wsEntry);
			}

			return wsFullRet;
		}
	}
}
