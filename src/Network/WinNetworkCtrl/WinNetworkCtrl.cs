/// <summary>
/// ネットワーク情報
/// </summary>
/// <remarks>
/// ネットワーク情報を取得するクラス
/// </remarks>
using System;
using System.Net;
using System.Net.NetworkInformation;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;

namespace NorreRa.Network.WinNetworkCtrl
{
	/// <summary>
	/// Resolves host names and addresses and reads a MAC address, logging each step under the
	/// module name read at construction.
	/// </summary>
	public class WinNetworkCtrl
	{
		#region メンバ変数
		/// <summary>
		/// Prefixed to every message id so log lines name this module.
		/// </summary>
		private string ModuleName;
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// WinNetworkCtrl()(コンストラクタ)
		/// </summary>
		/// <remarks> WinNetworkCtrlクラスのコンストラクタ
		/// </remarks>
		public WinNetworkCtrl()
		{
			// Read once; later configuration changes need a new instance.
			this.ModuleName = XmlPath.ReadXmlInfo("IP_11050201");
		}

		/// <summary>
		/// GetIpAdress
		/// </summary>
		/// <remarks>
		/// IPアドレスを取得する
		/// </remarks>
		/// <param name="checkAddress">IPアドレス/ホスト名</param>
		/// <returns>結果(取得できた場合のみ、IPアドレス)</returns>
		public string GetIpAdress(string checkAddress)
		{
			// IPアドレス文字列を格納
			string NtetWorkAddress = null;

			// ホスト名状態のチェック
			NtetWorkAddress = getHostNameAddress(checkAddress);

			// 処理お終わり
			return NtetWorkAddress;
		}

		/// <summary>
		/// GetMacAddress
		/// </summary>
		/// <remarks>
		/// MACアドレスを取得する
		/// </remarks>
		/// <returns>結果(取得できた場合のみ、MACアドレスの文字列)</returns>
		public string GetMacAddress()
		{
			// MACアドレス文字列を格納
			string macaddress = null;

			// MACアドレスを取得する
			macaddress = getMacAddress();

			// 処理お終わり
			return macaddress;
		}

		/// <summary>
		/// IsNetworkAvailable
		/// </summary>
		/// <remarks>
		/// ネットワークの接続状態を確認する
		/// </remarks>
		/// <returns>結果(true:ネットワーク接続している/false:ネットワーク未接続)</returns>
		public static bool IsNetworkAvailable()
		{
			// ネットワーク接続状態を返す
			return NetworkInterface.GetIsNetworkAvailable();
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// getMacAddress
		/// </summary>
		/// <remarks>
		/// MACアドレスを取得し、文字列を返却
		/// </remarks>
		/// <returns>結果(取得できた場合のみ、MACアドレスの文字列)</returns>
		private string getMacAddress()
		{
			// MACアドレスタグ情報
			string strMacAddressTag = null;

			// 物理アドレス格納
			string strpMacAddress = null;

			// Each private helper opens its own message context, so nested calls log their own
			// start and end pairs.
			EllerenException oMiex = new EllerenException(ModuleName + MESID.MSID_WinPrnCtrl_getMacAddress);

			try
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				// MACアドレス格納用
				NetworkInterface[] netif = NetworkInterface.GetAllNetworkInterfaces();
				// No interfaces is treated as an error and reported through the EllerenException
				// catch, returning null.
				if (netif == null || netif.Length < 1)
				{
					oMiex.SetParameter(EllerenException.OUT_MODE_ERROUT,
						XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress1));
					throw oMiex;
				}

				// Only the first non-loopback interface is used, whatever its state, so the result
				// can come from a disconnected adapter.
				foreach (NetworkInterface nif in netif)
				{
					// ループバック導通をテスト対象から除外
					if (nif.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					{
						// 見つかった情報量分を出力数
						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress2) + nif.Description;

						// Every field is appended to one string and logged once per call.
						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress3) + nif.NetworkInterfaceType;

						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress4) + nif.GetPhysicalAddress().ToString();

						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress5) + nif.OperationalStatus;

						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress6) + nif.Id;

						strMacAddressTag = strMacAddressTag + XmlPath.ReadEllerenMesg(MESID.MSID_WinPrnCtrl_getMacAddress, MESID.SMSID_WinPrnCtrl_getMacAddress7) + nif.Name;

						// ログ出力
						oMiex.NtLogOut(1, strMacAddressTag);

						// 物理アドレスを格納
						strpMacAddress = nif.GetPhysicalAddress().ToString();

						// ループ処理を終了する
						break;
					}
				}
			}
			catch (EllerenException e)
			{
				// All failures end in a null return; callers cannot tell an error from no adapter.
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			// PhysicalAddress.ToString gives hex digits without separators, for example
			// "001A2B3C4D5E".
			return strpMacAddress;
		}

		/// <summary>
		/// getHostNameAddress
		/// </summary>
		/// <remarks>
		/// IPアドレスの場合は、ホスト名が取得できるなら、そのIPアドレスを返却
		/// ホスト名の場合は、取得できたIPアドレスを返却
		/// </remarks>
		/// <param name="checkAddress">IPアドレス/ホスト名</param>
		/// <returns>結果(取得できた場合のみ、IPアドレス)</returns>
		private string getHostNameAddress(string checkAddress)
		{
			// 戻り値格納変数
			string strReturn = null;

			// ホスト名格納
			string getHostNameAdress = null;

			// Returns null when nothing resolves; errors are reported here and not rethrown.
			EllerenException oMiex = new EllerenException(ModuleName + MESID.MSID_WinPrnCtrl_getHostNameAddress);

			try
			{
				// Every path logs a start and an end marker, including failures.
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				// IPアドレスかを確認する
				if (isIpAdresss(checkAddress))
				{
					// 入力された文字列がIPアドレスの為、そのアドレスから名前の取得を試みる
					getHostNameAdress = getIpAdressToHostName(checkAddress);

					// 正常なアドレス名が取得できる場合
					if (getHostNameAdress != null)
					{
						// 正常終了
						strReturn = checkAddress;
					}
				}
				else
				{
					// 入力された文字列がホスト名の為、その名前からIPアドレスの取得を試みる
					getHostNameAdress = getHostNameToIpAdress(checkAddress);
					// For a host name, the first resolved address is returned as is.
					strReturn = getHostNameAdress;
				}
			}
			catch (EllerenException e)
			{
				// Errors from the nested helpers are already reported inside them, so this catch
				// rarely sees them.
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}

			// 処理お終わり
			return strReturn;
		}

		/// <summary>
		/// isIpAdresss
		/// </summary>
		/// <remarks>
		/// ホスト名もしくはIPアドレス情報を見てIPアドレスかを確かめる
		/// </remarks>
		/// <param name="hostNameAddress">ホスト名もしくはIPアドレス</param>
		/// <returns>結果((IPアドレス:true/ホスト名:false)</returns>
		private bool isIpAdresss(string hostNameAddress)
		{
			// 戻り値格納変数
			bool bReturn = false;

			// A host name is the normal non-address case: it returns false without an error.
			EllerenException oMiex = new EllerenException(ModuleName + MESID.MSID_WinPrnCtrl_isIpAdresss);

			try
			{
				// IPAddress.TryParse accepts IPv4 and IPv6 forms; the parsed value itself is not
				// used.
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				// 入力されているパラメータ(文字列→IPアドレス型に変換処理を実施)
				IPAddress ipAddress;

				// 戻り値にIPアドレスを格納(IPアドレス)
				bReturn = IPAddress.TryParse(hostNameAddress, out ipAddress);
			}
			catch (EllerenException e)
			{
				// Only the true or false result matters to getHostNameAddress.
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			// False also when the input is null or not an address.
			return bReturn;
		}

		/// <summary>
		/// getHostNameToIpAdress
		/// </summary>
		/// <remarks>
		/// ホスト名からIPアドレスを取得する
		/// </remarks>
		/// <param name="hostName">ホスト名</param>
		/// <returns>結果(ホスト名から取得したIPアドレス)</returns>
		private string getHostNameToIpAdress(string hostName)
		{
			// 戻り値格納変数
			string strReturn = null;

			// IPアドレスの情報取得用の変数を初期化
			IPHostEntry getIPHostEntry = null;

			EllerenException oMiex = new EllerenException(ModuleName + MESID.MSID_WinPrnCtrl_getHostNameToIpAdress);

			try
			{
				// AddressList can mix IPv4 and IPv6, so the first entry may be either family.
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				// ホスト名からIPアドレス情報を取得
				getIPHostEntry = Dns.GetHostEntry(hostName);

				// 先頭のIPアドレスを取得
				IPAddress ipAdu = getIPHostEntry.AddressList[0];

				// 戻り値にIPアドレスを格納
				strReturn = ipAdu.ToString();
			}
			catch (EllerenException e)
			{
				// An empty AddressList fails the index and the method returns null.
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			// Null when lookup failed or returned no addresses.
			return strReturn;
		}

		/// <summary>
		/// getIpAdressToHostName
		/// </summary>
		/// <remarks>
		/// IPアドレスからホスト名を取得する
		/// </remarks>
		/// <param name="ipAddress">IPアドレス</param>
		/// <returns>結果(IPアドレスから取得したホスト名)</returns>
		private string getIpAdressToHostName(string ipAddress)
		{
			// 戻り値格納変数
			string strReturn = null;

			// IPアドレスの情報取得用の変数を初期化
			IPHostEntry getIPHostEntry = null;

			// A null result makes getHostNameAddress reject the given address.
			EllerenException oMiex = new EllerenException(ModuleName + MESID.MSID_WinPrnCtrl_getIpAdressToHostName);

			try
			{
				// A reverse lookup that fails shows an error dialog before null is returned.
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				// IPアドレスからホスト情報を取得
				getIPHostEntry = Dns.GetHostEntry(ipAddress);

				// ホスト名の取得
				strReturn = getIPHostEntry.HostName;
			}
			catch (EllerenException e)
			{
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			// Holds the resolved host name, or null after any failure.
			return strReturn;
		}
		#endregion

	}
}
