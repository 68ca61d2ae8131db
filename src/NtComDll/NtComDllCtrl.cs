/*
 * Declares the managed signatures for entry points in the native NtWebClientCom.dll; each member
 * is a static extern binding with no managed logic. Strings go to native code as UTF-16 because
 * every import sets CharSet.Unicode. The bindings form groups: an initialize/finalize pair taking
 * a root key, a log level lookup by module name, get/set/exist/delete calls for string and 32-bit
 * unsigned entries addressed by an integer id, subkey and key, paired Set/Get calls for Prn, Cut,
 * Win and EllerenEnv records keyed by two integers, and code, serial key and argument key lookups.
 * Results come back as int or bool, which these declarations do not interpret.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
namespace NorreRa.NtComDll
{
	/// <summary>
	/// NtComDllCtrl の概要の説明です。
	/// </summary>
	public class NtComDllCtrl
	{
		[DllImport("NtWebClientCom.dll", EntryPoint = "NtWebClientCom_Initialize", CharSet = CharSet.Unicode)]
		public static extern void NtWebClientCom_Initialize(string rootkey);

		[DllImport("NtWebClientCom.dll", EntryPoint = "NtWebClientCom_Finalize", CharSet = CharSet.Unicode)]
		public static extern void NtWebClientCom_Finalize();

		[DllImport("NtWebClientCom.dll", EntryPoint = "GetLogLevel", CharSet = CharSet.Unicode)]
		public static extern int GetLogLevel(
			string moduleName);

		/// <summary>
		/// The StringBuilder is an output buffer: the caller must give it enough Capacity for the
		/// native side to write the value, and the marshaller copies the text back after the call.
		/// The same holds for every StringBuilder parameter in this class.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "GetSzEntry", CharSet = CharSet.Unicode)]
		public static extern int GetSzEntry(
			int id,
			string subkey,
			string key,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder value);

		/// <summary>
		/// ref passes the address of a 32-bit unsigned value, so the native side writes the entry
		/// straight into the caller's variable.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "GetDWordEntry", CharSet = CharSet.Unicode)]
		public static extern int GetDWordEntry(int id, string subkey, string key, ref UInt32 value);

		[DllImport("NtWebClientCom.dll", EntryPoint = "SetSzEntry", CharSet = CharSet.Unicode)]
		public static extern int SetSzEntry(int id, string subkey, string key, string value);

		[DllImport("NtWebClientCom.dll", EntryPoint = "SetDWordEntry", CharSet = CharSet.Unicode)]
		public static extern int SetDWordEntry(int id, string subkey, string key, UInt32 value);

		/// <summary>
		/// With no MarshalAs on the return, bool is marshalled as a 4-byte Win32 BOOL, where any
		/// nonzero value reads as true.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "IsExistKey", CharSet = CharSet.Unicode)]
		public static extern bool IsExistKey(int id, string subkey);

		[DllImport("NtWebClientCom.dll", EntryPoint = "IsExistEntry", CharSet = CharSet.Unicode)]
		public static extern bool IsExistEntry(int id, string subkey, string key);

		[DllImport("NtWebClientCom.dll", EntryPoint = "DelKey", CharSet = CharSet.Unicode)]
		public static extern int DelKey(int id, string subkey);

		[DllImport("NtWebClientCom.dll", EntryPoint = "DelEntry", CharSet = CharSet.Unicode)]
		public static extern int DelEntry(
			int id,
			string subkey,
			string key);

		/// <summary>
		/// Arguments map to native parameters by position, not by name, so the order of the eight
		/// val strings must match the native SetPrnInfo and GetPrnInfo exactly.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "SetPrnInfo", CharSet = CharSet.Unicode)]
		public static extern int SetPrnInfo(
			int key1,
			int key2,
			string key,
			string valProNo,
			string valRipVer,
			string valDate,
			string valSerial,
			string valPcId,
			string valCancel,
			string valLocale,
			string valFormatVer);

		/// <summary>
		/// Fills eight buffers in the same order as SetPrnInfo; each needs its own capacity set
		/// before the call.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "GetPrnInfo", CharSet = CharSet.Unicode)]
		public static extern int GetPrnInfo(
			int key1,
			int key2,
			string key,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valProNo,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valRipVer,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valDate,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valSerial,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valPcId,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valCancel,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valLocale,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valFormatVer);

		/// <summary>
		/// Like the Prn pair, the record is addressed by two integers plus a string, here
		/// FolderRip; it carries only the cancel and format version values.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "SetCutInfo", CharSet = CharSet.Unicode)]
		public static extern int SetCutInfo(
			int key1,
			int key2,
			string FolderRip,
			string valCancel,
			string valFormatVer);

		[DllImport("NtWebClientCom.dll", EntryPoint = "GetCutInfo", CharSet = CharSet.Unicode)]
		public static extern int GetCutInfo(
			int key1,
			int key2,
			string FolderRip,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valCancel,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valFormatVer);

		/// <summary>
		/// The Win and EllerenEnv records share one field list, so changes should keep both pairs in
		/// step.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "SetWinInfo", CharSet = CharSet.Unicode)]
		public static extern int SetWinInfo(
			int key1,
			int key2,
			string valStatus,
			string valTimeLimit,
			string valProNo,
			string valRipVer,
			string valDate,
			string valSerial,
			string valPcId,
			string valCancel,
			string valLocale,
			string valLastRun,
			string valFormatVer);

		[DllImport("NtWebClientCom.dll", EntryPoint = "GetWinInfo", CharSet = CharSet.Unicode)]
		public static extern int GetWinInfo(
			int key1,
			int key2,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valStatus,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valTimeLimit,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valProNo,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valRipVer,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valDate,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valSerial,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valPcId,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valCancel,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valLocale,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valLastRun,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valFormatVer);

		/// <summary>
		/// Returns an int rather than bool, so its meaning rests on the native code's values, not
		/// on true/false marshalling.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "IsWinInfo", CharSet = CharSet.Unicode)]
		public static extern int IsWinInfo(
			int key1,
			int key2);

		[DllImport("NtWebClientCom.dll", EntryPoint = "SetEllerenEnvInfo", CharSet = CharSet.Unicode)]
		public static extern int SetEllerenEnvInfo(
			int key1,
			int key2,
			string valStatus,
			string valTimeLimit,
			string valProNo,
			string valRipVer,
			string valDate,
			string valSerial,
			string valPcId,
			string valCancel,
			string valLocale,
			string valLastRun,
			string valFormatVer);

		[DllImport("NtWebClientCom.dll", EntryPoint = "GetEllerenEnvInfo", CharSet = CharSet.Unicode)]
		public static extern int GetEllerenEnvInfo(
			int key1,
			int key2,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valStatus,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valTimeLimit,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valProNo,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valRipVer,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valDate,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valSerial,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valPcId,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valCancel,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valLocale,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valLastRun,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder valFormatVer);

		[DllImport("NtWebClientCom.dll", EntryPoint = "IsEllerenEnvInfo", CharSet = CharSet.Unicode)]
		public static extern int IsEllerenEnvInfo(
			int key1,
			int key2);

		/// <summary>
		/// flg and the two In strings go in; the key and IV results come back through the two Out
		/// buffers, which the caller must size.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "GetCodeInfo", CharSet = CharSet.Unicode)]
		public static extern int GetCodeInfo(
			int key1,
			int key2,
			int flg,
			string codeKeyIn,
			string codeIVIn,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder codeKeyOut,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder codeIVOut);

		/// <summary>
		/// The int return and the ref result are separate outputs; ref lets the native side write
		/// into the caller's int.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "CheckSerialkey", CharSet = CharSet.Unicode)]
		public static extern int CheckSerialkey(string serialKey,
			ref int result);

		/// <summary>
		/// Takes only an output buffer, which the caller sizes before the call.
		/// </summary>
		[DllImport("NtWebClientCom.dll", EntryPoint = "GetRlArgKey", CharSet = CharSet.Unicode)]
		public static extern int GetRlArgKey([MarshalAs(UnmanagedType.LPTStr)] StringBuilder outputval);
	}
}
