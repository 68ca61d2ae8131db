/*
 * Moves license and environment records between the shared PropResource objects and the store
 * reached through NtComDllCtrl, with one public method for each record kind and direction. Every
 * method takes the same path: it builds an EllerenException tagged with this class's name and a
 * per-method suffix, logs a start marker, derives a pair of security codes with
 * CodeCtrl.CreateCodeNumber, makes one native call, and then either copies results into
 * PropResource or reports the failure. The Setup methods fill propCopyCat, propRipPrn or
 * propRipCut. The matching Save methods write whatever those objects hold at call time, so a Setup
 * call or the caller's own assignments must come first. Exceptions are caught inside each method,
 * which then returns false.
 */
using System;
using System.Text;

using NorreRa.ComConst;
using NorreRa.NtComDll;
using NorreRa.Code;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;
using NorreRa.Properties.Resource;

namespace NorreRa.Properties.Resource {

	/*****************************************************
	 * Implementation of PropResourceIO
	 *****************************************************/
	public class PropResourceIO {
		/*****************************************************
		 * field
		 *****************************************************/
		private string mClassName;

		/*****************************************************
		 * Constructor
		 *****************************************************/
		public PropResourceIO() {
			// The class name is kept so that every EllerenException built here carries it as the
			// prefix of its function name in logs and dialogs.
			this.mClassName = ParamKey.C_LIT_PROP_RES_ClassName;
		}

	/*****************************************************
	 * Public method
	 *****************************************************/
		/*****************************************************
		 * Check Win.Info Function
		 *****************************************************/
		public bool CheckWinInfo() {
			// The G/H constant pair only seeds the two codes; both are passed by ref below, so
			// CreateCodeNumber can replace them before they reach the native check.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_G;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_H;

			// Starts false, and no catch block assigns it, so any exception path returns false.
			bool isRes = false;

			// One exception object does two jobs: it logs the start and end markers, and it
			// carries the error if anything in the try fails.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func01);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref iSecKeyCode01, ref iSecKeyCode02);

				/* レジストリチェック */
				int iRes = NtComDllCtrl.IsWinInfo(iSecKeyCode01, iSecKeyCode02);
				// A non-success result is not reported here, unlike in the Setup and Save methods.
				// If IsWinInfo returns anything other than NT_SUCCESS, the caller just gets false,
				// with no error output from this method.
				if (iRes == AbComConst.NT_SUCCESS) {
					isRes = true;
				} else {
					isRes = false;
				}

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			// Reached after the finally block has logged the end marker, whichever path ran.
			return isRes;
		}

		/*****************************************************
		 * Check EllerenEnvInfo Function
		 *****************************************************/
		public bool CheckEllerenEnvInfo() {
			// Same key pair and WIN creation mode as CheckWinInfo, so both checks pass the same
			// inputs to CreateCodeNumber; only the native query differs.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_G;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_H;

			bool isRes = false;

			// The Func02 suffix keeps this method's log and error entries apart from those of
			// CheckWinInfo.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func02);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref iSecKeyCode01, ref iSecKeyCode02);

				/* レジストリチェック */
				int iRes = NtComDllCtrl.IsEllerenEnvInfo(iSecKeyCode01, iSecKeyCode02);
				// As in CheckWinInfo, a failed check only yields false and is not reported.
				if (iRes == AbComConst.NT_SUCCESS) {
					isRes = true;
				} else {
					isRes = false;
				}

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			// False both for a failed check and for any caught exception, so the caller cannot
			// tell the two apart from the result.
			return isRes;
		}

		/*****************************************************
		 * Setup Property Function
		 *****************************************************/
		public bool SetupPropCopyCat() {
			// Reading propCopyCat uses the WIN creation mode and G/H pair, the same inputs
			// SavePropCopyCat uses for writing it.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_G;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_H;
			// RES_MAX_SIZE is the capacity given to every output buffer below, so changing it
			// changes how much room each native field has.
			int iResSize = AbComConst.RES_MAX_SIZE;

			bool isRes = false;

			// The Func10 suffix identifies this read in the start and end log entries and in any
			// error output.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func10);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref iSecKeyCode01, ref iSecKeyCode02);

				// Each buffer's capacity is the space the native call may write into. All eleven
				// must stay in the order of the GetEllerenEnvInfo parameters.
				StringBuilder sbAuthMode = new StringBuilder(iResSize);
				StringBuilder sbExpiryDate = new StringBuilder(iResSize);
				StringBuilder sbProductNo = new StringBuilder(iResSize);
				StringBuilder sbRipVersion = new StringBuilder(iResSize);
				StringBuilder sbAuthDate = new StringBuilder(iResSize);
				StringBuilder sbSerialKey = new StringBuilder(iResSize);
				StringBuilder sbPcId = new StringBuilder(iResSize);
				StringBuilder sbCancelKey = new StringBuilder(iResSize);
				StringBuilder sbLocaleID = new StringBuilder(iResSize);
				StringBuilder sbUsageData = new StringBuilder(iResSize);
				StringBuilder sbFormatVersion = new StringBuilder(iResSize);
				
				/* レジストリ情報取得 */
				int iRes = NtComDllCtrl.GetEllerenEnvInfo(iSecKeyCode01, iSecKeyCode02, sbAuthMode, sbExpiryDate, sbProductNo, sbRipVersion, sbAuthDate,
												  sbSerialKey, sbPcId, sbCancelKey, sbLocaleID, sbUsageData, sbFormatVersion);
				// On failure nothing is copied, so propCopyCat keeps its previous values and the
				// method returns false after reporting Info10.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info10);
					// This throw is caught by the EllerenException handler below, which reports it in
					// the mode set just above; the method then returns false.
					throw ex;
				}

				// Each buffer is turned into a string and stored in the shared propCopyCat object,
				// which SavePropCopyCat later reads field by field.
				PropResource.propCopyCat.propAuthMode= sbAuthMode.ToString();               /* 認証モード */
				PropResource.propCopyCat.propExpityDate= sbExpiryDate.ToString();			/* 有効期限 */
				PropResource.propCopyCat.propProductNo= sbProductNo.ToString();				/* バージョン番号 */
				PropResource.propCopyCat.propRipVersion= sbRipVersion.ToString();			/* バージョン情報 */
				PropResource.propCopyCat.propAuthDate= sbAuthDate.ToString();				/* バージョン認証年月日 */
				PropResource.propCopyCat.propSerialKey= sbSerialKey.ToString();				/* シリアルキー */
				PropResource.propCopyCat.propPcID= sbPcId.ToString();						/* PC認証ID */
				PropResource.propCopyCat.propCancelKey= sbCancelKey.ToString();				/* 解除キー */
				PropResource.propCopyCat.propLocaleID= sbLocaleID.ToString();				/* ロケール情報 */
				// The locale value is logged through the same NtLogOut call used for the start and
				// end markers, between the locale and usage-date assignments.
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, sbLocaleID.ToString());
				PropResource.propCopyCat.propUsageDate= sbUsageData.ToString();				/* 使用開始日 */
				PropResource.propCopyCat.propFormatVersion= sbFormatVersion.ToString();		/* Format version */

				// Set only after all eleven fields have been stored.
				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Setup Rip.info Property Function
		 *****************************************************/
		public bool SetupPropRipPrn(string regkey) {
			// Print records use the C/D key pair and the PRN creation mode; SavePropRipPrn uses
			// the same pair and mode.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_C;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_D;
			int iResSize = AbComConst.RES_MAX_SIZE;

			bool isRes = false;

			// The Func06 suffix identifies this read in the log and in error output.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func06);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_PRN, ref iSecKeyCode01, ref iSecKeyCode02);

				// Eight buffers, three fewer than the CopyCat read: this record has no auth mode,
				// expiry date or usage date.
				StringBuilder sbProductNo = new StringBuilder(iResSize);
				StringBuilder sbRipVersion = new StringBuilder(iResSize);
				StringBuilder sbAuthDate = new StringBuilder(iResSize);
				StringBuilder sbSerialKey = new StringBuilder(iResSize);
				StringBuilder sbPcId = new StringBuilder(iResSize);
				StringBuilder sbCancelKey = new StringBuilder(iResSize);
				StringBuilder sbLocaleID = new StringBuilder(iResSize);
				StringBuilder sbFormatVersion = new StringBuilder(iResSize);

				/* レジストリ情報取得 */
				int iRes = NtComDllCtrl.GetPrnInfo(iSecKeyCode01, iSecKeyCode02, regkey,
												  sbProductNo, sbRipVersion, sbAuthDate,
												  sbSerialKey, sbPcId, sbCancelKey, sbLocaleID, sbFormatVersion);

				// Any non-success result from GetPrnInfo, whatever regkey was given, is reported
				// with Info06 and leaves propRipPrn unchanged.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info06);
					// Caught by the EllerenException handler below, which outputs it in the
					// OUT_MODE_ERROUT mode set above.
					throw ex;
				}

				// Copied into the shared propRipPrn object, in the order SavePropRipPrn reads
				// back.
				PropResource.propRipPrn.propProductNo = sbProductNo.ToString();				/* バージョン番号 */
				PropResource.propRipPrn.propRipVersion = sbRipVersion.ToString();			/* バージョン情報 */
				PropResource.propRipPrn.propAuthDate = sbAuthDate.ToString();				/* バージョン認証年月日 */
				PropResource.propRipPrn.propSerialKey = sbSerialKey.ToString();				/* シリアルキー */
				PropResource.propRipPrn.propPcID = sbPcId.ToString();						/* PC認証ID */
				PropResource.propRipPrn.propCancelKey = sbCancelKey.ToString();				/* 解除キー */
				PropResource.propRipPrn.propLocaleID = sbLocaleID.ToString();				/* ロケール情報 */
				PropResource.propRipPrn.propFormatVersion = sbFormatVersion.ToString();		/* Format version */

				// True only when GetPrnInfo succeeded and all eight fields were stored.
				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Setup Cut.info Property Function
		 *****************************************************/
		public bool SetupPropRipCut(string regkey) {
			// Cut records use the E/F pair and the CUT creation mode, matching SavePropRipCut.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_E;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_F;
			int iResSize = AbComConst.RES_MAX_SIZE;

			bool isRes = false;

			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func07);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* regkey情報取得 */
				StringBuilder sbKey = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);
				// regkey is not passed to the cut call directly. First the REG_KEY_BINDIR entry
				// under regkey in REG_LOCAL_MACHINE is read into sbKey, whose capacity is
				// REG_MAX_KEY_SIZE, and that string becomes the key for GetCutInfo.
				int iRegRes = NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, regkey, AbComConst.REG_KEY_BINDIR, sbKey);
				// The lookup runs before code generation, so a failed lookup ends the method
				// before CreateCodeNumber is called. Its message, Info07, is shared with the
				// lookup in SavePropRipCut.
				if (iRegRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info07);
					// Thrown before any cut buffer exists, so propRipCut is left untouched.
					throw ex;
				}

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_CUT, ref iSecKeyCode01, ref iSecKeyCode02);

				// Only the cancel key and format version are read for this record.
				StringBuilder sbCancelKey = new StringBuilder(iResSize);
				StringBuilder sbFormatVersion = new StringBuilder(iResSize);

				/* レジストリ情報取得 */
				int iRes = NtComDllCtrl.GetCutInfo(iSecKeyCode01, iSecKeyCode02, sbKey.ToString(), sbCancelKey, sbFormatVersion);
				// A successful lookup followed by a failed GetCutInfo is reported with Info08, not
				// the lookup's Info07, so the output shows which of the two steps failed.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info08);
					throw ex;
				}

				// Stored in propRipCut, whose two fields SavePropRipCut writes back.
				PropResource.propRipCut.propCancelKey = sbCancelKey.ToString();				/* 解除キー */
				PropResource.propRipCut.propFormatVersion = sbFormatVersion.ToString();		/* Format version */

				// True only after both native calls succeeded and both fields were stored.
				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Save Property Function
		 *****************************************************/
		public bool SavePropCopyCat() {
			// Writing propCopyCat uses the same G/H pair and WIN mode as reading it.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_G;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_H;

			bool isRes = false;

			// The Func04 suffix identifies this save in the log and in error output.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func04);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref iSecKeyCode01, ref iSecKeyCode02);

				// The eleven values are passed in the same order as the GetEllerenEnvInfo outputs, so
				// a read followed by a save round-trips the fields.
				string sAuthMode = PropResource.propCopyCat.propAuthMode;
				// Whatever propCopyCat currently holds, including values no Setup call has filled,
				// is passed on to SetEllerenEnvInfo unchanged.
				string sExpiryDate = PropResource.propCopyCat.propExpityDate;
				string sProductNo = PropResource.propCopyCat.propProductNo;
				string sRipVersion = PropResource.propCopyCat.propRipVersion;
				string sAuthDate = PropResource.propCopyCat.propAuthDate;
				string sSerialKey = PropResource.propCopyCat.propSerialKey;
				string sPcId = PropResource.propCopyCat.propPcID;
				string sCancelKey = PropResource.propCopyCat.propCancelKey;
				string sLocaleID = PropResource.propCopyCat.propLocaleID;
				string sUsageData = PropResource.propCopyCat.propUsageDate;
				string sFormatVersion = PropResource.propCopyCat.propFormatVersion;

				/* レジストリ情報設定 */
				int iRes = NtComDllCtrl.SetEllerenEnvInfo(iSecKeyCode01, iSecKeyCode02, 
												   sAuthMode, sExpiryDate, sProductNo, sRipVersion, sAuthDate,
												   sSerialKey, sPcId, sCancelKey, sLocaleID, sUsageData, sFormatVersion);
				// No retry is made; a failed write reports Info04 and the method returns false.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info04);
					throw ex;
				}

				// True only when SetEllerenEnvInfo returned NT_SUCCESS.
				isRes = true;
				
			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Save Rip.info Property Function
		 *****************************************************/
		public bool SavePropRipPrn(string regkey) {
			// Same C/D pair and PRN mode as SetupPropRipPrn, so reading and writing a print record
			// start from the same inputs.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_C;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_D;

			bool isRes = false;

			// The Func03 suffix identifies this save in the log and in error output.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func03);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_PRN, ref iSecKeyCode01, ref iSecKeyCode02);

				// Values come from propRipPrn in the order SetupPropRipPrn fills them, which is
				// also the GetPrnInfo buffer order.
				string sProductNo = PropResource.propRipPrn.propProductNo;
				string sRipVersion = PropResource.propRipPrn.propRipVersion;
				string sAuthDate = PropResource.propRipPrn.propAuthDate;
				string sSerialKey = PropResource.propRipPrn.propSerialKey;
				string sPcId = PropResource.propRipPrn.propPcID;
				string sCancelKey = PropResource.propRipPrn.propCancelKey;
				string sLocaleID = PropResource.propRipPrn.propLocaleID;
				string sFormatVersion = PropResource.propRipPrn.propFormatVersion;

				/* レジストリ情報設定 */
				int iRes = NtComDllCtrl.SetPrnInfo(iSecKeyCode01, iSecKeyCode02, regkey, 
													sProductNo, sRipVersion, sAuthDate,
													sSerialKey, sPcId, sCancelKey, sLocaleID, sFormatVersion);

				// Reported with Info03; regkey is passed as given, as in SetupPropRipPrn.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info03);
					throw ex;
				}

				// True only when SetPrnInfo returned NT_SUCCESS.
				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Save Cut.info Property Function
		 *****************************************************/
		public bool SavePropRipCut(string regkey) {
			// Same E/F pair and CUT mode as SetupPropRipCut.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_E;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_F;

			bool isRes = false;

			// The Func05 suffix identifies this save in the log and in error output.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func05);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* regkey情報取得 */
				StringBuilder sbKey = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);
				// Same BINDIR lookup as SetupPropRipCut, so a read and a save on one regkey
				// resolve to the same key string. A failed lookup is reported with the same Info07
				// message.
				int iRegRes = NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, regkey, AbComConst.REG_KEY_BINDIR, sbKey);
				if (iRegRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info07);
					throw ex;
				}

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_CUT, ref iSecKeyCode01, ref iSecKeyCode02);

				// Only these two fields are written, matching the two that SetupPropRipCut reads.
				string sCancelKey = PropResource.propRipCut.propCancelKey;
				string sFormatVersion = PropResource.propRipCut.propFormatVersion;

				/* レジストリ情報設定 */
				int iRes = NtComDllCtrl.SetCutInfo(iSecKeyCode01, iSecKeyCode02, sbKey.ToString(), sCancelKey, sFormatVersion);
				// Reported with Info02, so a failed write can be told apart from a failed lookup.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info02);
					throw ex;
				}

				// True only after both the lookup and SetCutInfo succeeded.
				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			return isRes;
		}

		/*****************************************************
		 * Setup Property for CopyCat.ini
		 *****************************************************/
		public bool SetupPropCopyCatinWinIni() {
			// Same inputs as SetupPropCopyCat; only the native source differs, GetWinInfo instead
			// of GetEllerenEnvInfo.
			int iSecKeyCode01 = AbComConst.NT_SEC_KEY_CODE_G;
			int iSecKeyCode02 = AbComConst.NT_SEC_KEY_CODE_H;
			int iResSize = AbComConst.RES_MAX_SIZE;

			bool isRes = false;

			// The Func11 suffix keeps this read apart from SetupPropCopyCat, which uses Func10.
			EllerenException ex = new EllerenException(this.mClassName + ParamKey.C_LIT_PROP_RES_Func11);

			try {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_S);

				/* コード生成 */
				CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref iSecKeyCode01, ref iSecKeyCode02);

				StringBuilder sbAuthMode = new StringBuilder(iResSize);
				StringBuilder sbExpiryDate = new StringBuilder(iResSize);
				StringBuilder sbProductNo = new StringBuilder(iResSize);
				StringBuilder sbRipVersion = new StringBuilder(iResSize);
				StringBuilder sbAuthDate = new StringBuilder(iResSize);
				StringBuilder sbSerialKey = new StringBuilder(iResSize);
				StringBuilder sbPcId = new StringBuilder(iResSize);
				StringBuilder sbCancelKey = new StringBuilder(iResSize);
				StringBuilder sbLocaleID = new StringBuilder(iResSize);
				StringBuilder sbUsageData = new StringBuilder(iResSize);
				StringBuilder sbFormatVersion = new StringBuilder(iResSize);
				
				/* レジストリ情報取得 */
				int iRes = NtComDllCtrl.GetWinInfo(iSecKeyCode01, iSecKeyCode02, sbAuthMode, sbExpiryDate, sbProductNo, sbRipVersion, sbAuthDate,
												  sbSerialKey, sbPcId, sbCancelKey, sbLocaleID, sbUsageData, sbFormatVersion);
				// Failure is reported with Info09, where SetupPropCopyCat uses Info10, so the two
				// sources can be told apart in the output.
				if (iRes != AbComConst.NT_SUCCESS) {
					/* 自機能の例外情報セット */
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, ParamKey.C_MSG_PROP_RES_Info09);
					throw ex;
				}

				// Fills the same propCopyCat object as SetupPropCopyCat, so whichever of the two
				// runs later decides what SavePropCopyCat writes. SavePropCopyCat always writes
				// through SetEllerenEnvInfo, never back to the GetWinInfo source.
				PropResource.propCopyCat.propAuthMode= sbAuthMode.ToString();               /* 認証モード */
				PropResource.propCopyCat.propExpityDate= sbExpiryDate.ToString();			/* 有効期限 */
				PropResource.propCopyCat.propProductNo= sbProductNo.ToString();				/* バージョン番号 */
				PropResource.propCopyCat.propRipVersion= sbRipVersion.ToString();			/* バージョン情報 */
				PropResource.propCopyCat.propAuthDate= sbAuthDate.ToString();				/* バージョン認証年月日 */
				PropResource.propCopyCat.propSerialKey= sbSerialKey.ToString();				/* シリアルキー */
				PropResource.propCopyCat.propPcID= sbPcId.ToString();						/* PC認証ID */
				PropResource.propCopyCat.propCancelKey= sbCancelKey.ToString();				/* 解除キー */
				PropResource.propCopyCat.propLocaleID= sbLocaleID.ToString();				/* ロケール情報 */
				// Logs the locale value, as SetupPropCopyCat does.
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, sbLocaleID.ToString());
				PropResource.propCopyCat.propUsageDate= sbUsageData.ToString();				/* 使用開始日 */
				PropResource.propCopyCat.propFormatVersion= sbFormatVersion.ToString();		/* Format version */

				isRes = true;

			} catch (EllerenException nwse) {
				/* Out-mode情報 */
				nwse.NtOutwithMode();
			} catch(Exception e) {
				/* 自機能の例外情報セット */
				ex.SetParameter(e.Message);

				/* 自機能の出力情報 */
				ex.NtErrOutWithDialog();
			} finally {
				/* Method ログ出力 */
				ex.NtLogOut(AbComConst.LOG_MODE_OUT, ParamKey.C_LIT_LOG_METHOD_E);
			}

			// False when GetWinInfo failed or any exception was caught; in both cases propCopyCat
			// keeps its previous values.
			return isRes;
		}
	} 
}
