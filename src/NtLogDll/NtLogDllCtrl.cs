/*
 * Declares bindings into the native NtWebClientLog.dll: an initialize/finalize pair and two
 * Unicode message writers, one taking a log level and one an error ID and detail code.
 */
using System;
using System.Runtime.InteropServices;

namespace NorreRa.NtLogDll
{
	/// <summary>
	/// NtLogDllCtrl の概要の説明です。
	/// </summary>
	public class NtLogDllCtrl
	{
		[DllImport("NtWebClientLog.dll", EntryPoint="NtWebClientLog_Initialize", CharSet=CharSet.Unicode)]
		public static extern bool NtWebClientLog_Initialize(string Rootkey);

		[DllImport("NtWebClientLog.dll", EntryPoint="NtWebClientLog_Finalize", CharSet=CharSet.Unicode)]
		public static extern void NtWebClientLog_Finalize();

		/// <summary>
		/// RootObj goes over as a raw pointer; IntPtr.Zero passes null.
		/// </summary>
		[DllImport("NtWebClientLog.dll", EntryPoint="WebClientMsgLogW", CharSet=CharSet.Unicode)]
		public static extern void WebClientMsgLogW(
			int LogLvl,
			string Msg,
			string FileName,
			int LineNumber,
			IntPtr RootObj);

		[DllImport("NtWebClientLog.dll", EntryPoint="WebClientMsgErrW", CharSet=CharSet.Unicode)]
		public static extern void WebClientMsgErrW(
			int ErrMsgId,
			int ErrDetailCode,
			string Msg,
			string FileName,
			int LineNumber,
			IntPtr RootObj);

	}
}
