/*
 * Holds proxy settings as strings in the inherited hElementData table under keys fixed by the
 * static constructor, seeded with defaults at construction. Init reads an install directory from
 * the local-machine registry and stores the settings file path in sFilePath. GetProxyInfo turns
 * the current values into a WebProxy, adding credentials when the account flag is on. Both methods
 * report failures through EllerenException, log entry and exit, and return false or null instead
 * of throwing.
 */
using System;
using System.Net;
using System.Text;
using System.Collections;

using NorreRa.ComConst;
using NorreRa.NtComDll;
using NorreRa.EllerenExcept;
using NorreRa.Network.WinNetworkCtrl;

namespace NorreRa.XmlParam.EllerenProxy
{
	/// <summary>
	/// proxy.resource から取得される情報を保持するクラス。
	/// </summary>
	public class XmlParamProxy : AbXmlParam
	{
		private string methodName;

		// proxy.resource格納キー
		private static string check;
		private static string use;			// 使用
		private static string address;		// アドレス
		private static string port;			// ポート番号
		private static string account;		// アカウント
		private static string user;			// アカウント設定時のユーザ
		private static string password;		// アカウント設定時のパスワード

		//--- 以下、define系定数格納 ---
		static XmlParamProxy()
		{
			check		= a.sq();
			use			= a.sr();
			address		= a.ss();
			port		= a.st();
			account		= a.su();
			user		= a.sv();
			password	= a.sw();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public XmlParamProxy()
		{
			// Runs before SetDefaultParams, which relies on hElementData already existing.
			methodName = a.ε();

			//--- プロパティ値を先に初期化 ---
			sCurrentVersion = a.fm();
			sStartElement = check;
			hElementData = new System.Collections.Hashtable();
			hElementData.Clear();

			//--- プロパティ値が決まっているパラメータをセット ---
			this.SetDefaultParams();
		}

		/// <summary>
		/// プロパティ値のセットアップ
		/// </summary>
		/// <param name="regkey">レジストリキー</param>
		/// <returns>true:成功, false:失敗</returns>
		public bool Init(string regkey)
		{
			bool rtnStatus = false;
			string strErrMsg;
			// Created before the try so the catch and finally blocks reuse it.
			EllerenException ex = new EllerenException(
				methodName + a.hv());

			try {
				ex.NtLogOut(1, a.hw());

				StringBuilder rtnbuf 
					= new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

				// Any result other than NT_SUCCESS takes the error path and rtnStatus stays false.
				if (NtComDllCtrl.GetSzEntry(AbComConst.REG_LOCAL_MACHINE, 
					regkey, AbComConst.REG_KEY_INSTALLDIR, rtnbuf) 
					!= AbComConst.NT_SUCCESS) {

					strErrMsg = a.kq() 
						+ AbComConst.REG_KEY_INSTALLDIR 
						+ a.ta() + regkey + a.kr();
					// OUT_MODE_ERROUT makes the catch below route this through NtOutwithMode to
					// NtErrOut, with no dialog.
					ex.SetParameter(
						NorreRa.EllerenExcept.EllerenException.OUT_MODE_ERROUT,
						strErrMsg);
					throw ex;
				}

				sFilePath = rtnbuf + a.rk() + AbComConst.PARAM_PROXY_FILE;
				rtnStatus = true;
			}
			catch (EllerenException me) {
				me.NtOutwithMode();
			}
			catch (Exception e) {
				ex.SetParameter(e.Message);
				// Other exceptions show their own message in an error dialog, with buttons left at
				// their zero defaults, MessageBoxButtons.OK and Button1.
				ex.NtErrOutWithDialog();
			}
			finally {
				// Runs on success and failure, pairing each entry log with an exit log.
				ex.NtLogOut(1, a.gf());
			}

			return rtnStatus;
		}

		/// <summary>
		/// Proxyパラメータ情報を返す。
		/// </summary>
		/// <returns>WebProxyクラス([Use]が設定されていない場合にはnull)</returns>
		public WebProxy GetProxyInfo()
		{
			WebProxy proxy = null;
			string ipadress;
			int portnumber;
			EllerenException ex = new EllerenException(
				methodName + a.sx());
            WinNetworkCtrl nwCtrl = null;
			string addr;

			try {
				ex.NtLogOut(1, a.hw());

				// With the use flag off, an error is written through NtErrOut and the method
				// returns null.
				if(propUse == false) {
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, 
						a.sy());
					throw ex;
				}

                nwCtrl = new WinNetworkCtrl();
                addr = nwCtrl.GetIpAdress(propAddress);
                if (addr == null)
                {
					ex.SetParameter(EllerenException.OUT_MODE_ERROUT, 
						a.sz());
					throw ex;

                }
                ipadress = addr;

				// Example: a stored "8080" or 8080 both give 8080; a non-numeric string throws
				// FormatException, which goes to the general catch, showing an error dialog and
				// returning null.
				portnumber = propPortNumber;

				proxy = new WebProxy(ipadress, portnumber);

				// Credentials are attached only when the account flag is on; user and password go
				// in as stored, empty by default.
				if (propAccount == true) {
					NetworkCredential cred 
						= new NetworkCredential(propUser, propPassword);
					proxy.Credentials = cred;
				}
			}
			catch (EllerenException me) {
				me.NtOutwithMode();
			}
			catch (Exception e) {
				ex.SetParameter(e.Message);
				ex.NtErrOutWithDialog();
			}
			finally {
				ex.NtLogOut(1, a.gf());
			}

			return proxy;
		}

		/// <summary>
		/// プロパティ値が決まっているパラメータをセットする。
		/// </summary>
		private void SetDefaultParams() {

			//--- 初期値をハッシュテーブルに格納 ---
			// The use and account flags both start with the same initial value.
			hElementData.Add(AbXmlParam.STRING_ATTR_VER,	sCurrentVersion);
			// Hashtable.Add throws on a repeated key, so this runs once, right after the
			// constructor creates an empty table.
			hElementData.Add(use,			a.ia());
			hElementData.Add(address,		"");
			hElementData.Add(port,			a.tb());
			hElementData.Add(account,		a.ia());
			hElementData.Add(user,			"");
			hElementData.Add(password,		"");
		}


		/// <summary>
		/// プロパティ[proxyを使う/使わない]
		///  を取得・設定する。
		/// </summary>
		public bool propUse
		{
			get	{
				string proxyOnOff = null;

				//--- [proxy]タグの[use]属性値の取得 ---
				proxyOnOff = (string)hElementData[use];

				// True only when the stored string equals STRING_AUTH_MODE; any other value reads
				// as false.
				return (proxyOnOff.Equals(AbXmlParam.STRING_AUTH_MODE));
			}
			set {
				string onOff = null;
				if (value == true) {
					onOff = AbXmlParam.STRING_AUTH_MODE;
				}
				else {
					onOff = AbXmlParam.STRING_EXPITY_DATE;
				}
				hElementData[use] = onOff;
			}
		}

		/// <summary>
		/// プロパティ[アドレス]
		///  を取得・設定する。
		/// </summary>
		public string propAddress
		{
			get	{
				return (string)hElementData[address];
			}
			set {
				hElementData[address] = value;
			}
		}

		/// <summary>
        /// プロパティ[ポート]
		///  を取得・設定する。
		/// </summary>
		public int propPortNumber
		{
			get	{
				// Converts whatever is stored: the setter stores an int, while other writers may
				// store a string.
				return Convert.ToInt32(hElementData[port]);
			}
			set {
				hElementData[port] = value;
			}
		}

		/// <summary>
		/// プロパティ[アカウントを使う/使わない]
		///  を取得・設定する。
		/// </summary>
		public bool propAccount
		{
			get	{
				string plusMinus = null;

				//--- "account"属性値の取得 ---
				plusMinus = (string)hElementData[account];

				return (plusMinus.Equals(AbXmlParam.STRING_AUTH_MODE));
			}
			set {
				string onOff = null;
				if (value == true) {
					onOff = AbXmlParam.STRING_AUTH_MODE;
				}
				else {
					onOff = AbXmlParam.STRING_EXPITY_DATE;
				}
				hElementData[account] = onOff;
			}
		}


		/// <summary>
		/// プロパティ[アカウントを使う場合のユーザ]
		///  を取得・設定する。
		/// </summary>
		public string propUser
		{
			get	{
				return (string)hElementData[user];
			}
			set {
				hElementData[user] = value;
			}
		}

		/// <summary>
		/// プロパティ[アカウントを使う場合のパスワード]
		///  を取得・設定する。
		/// </summary>
		public string propPassword
		{
			get	{
				return (string)hElementData[password];
			}
			set {
				hElementData[password] = value;
			}
		}

	}
}
