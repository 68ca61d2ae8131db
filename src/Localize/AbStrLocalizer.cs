/*
 * Loads key and value string pairs from a UTF-8 text file into a hashtable and looks them up by
 * key. A subclass supplies the file path through getLocalizeFilePath. The expected order is
 * getLang to capture the culture, then the path lookup, which can use getLocalizeFolderPath and
 * the captured culture names, then setLocalizeID to fill the table, and afterwards getString.
 * Failures in the folder lookup and the load are written to the console and reported as a null
 * path or a false result rather than thrown.
 */
using System;
using System.Collections;
using System.Globalization;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Text;

using NorreRa.Initialize;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;

namespace NorreRa.Localize
{

	public abstract class AbStrLocalizer
	{
		//--------------------------------------------------
		// プロパティ
		//--------------------------------------------------

		// ロケールID
		private string lang;
		public string propLang
		{
			get { return lang; }
		}

		// ローカライズIDの上2桁
		private string twoLang;
		public string propTwoLang
		{
			get { return twoLang; }
		}

		// ローカライズ文字列のハッシュテーブル
		private Hashtable lcDic;


        /// <summary>
        /// Implementations return the full path of the file to load, or null when none exists;
        /// MsgLocalizer calls it after getLang so the culture names are set.
        /// </summary>
        protected abstract string getLocalizeFilePath();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AbStrLocalizer() 
		{
			// These stay empty until getLang runs, so a path built before then has no culture
			// part.
			this.lang = "";
            this.twoLang = "";
			this.lcDic = new Hashtable();
			this.lcDic.Clear();
		}


		//--------------------------------------------------
		// 初期化
		//--------------------------------------------------

		/// <summary>
		/// システムの言語IDを取得・設定する。
		/// </summary>
		public void getLang()
		{
			// Uses the installed OS UI culture, not the thread culture; for example "ja-JP" gives
			// Name "ja-JP" and two-letter name "ja".
			CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
			lang = ci.Name;
			twoLang = ci.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// ローカライズファイルのフルパスを取得する。
		/// </summary>
		/// <returns>フルパス (失敗時null)</returns>
		public string getLocalizeFolderPath()
		{
			string localizeFolderPath = null;
			string WorkDir = null;

			try {
				RegistryKey key;
				string regweb = InitData.Instance.RegWeb;
				// If the key is absent, OpenSubKey returns null and the GetValue call throws; that
				// exception, like the one for a missing value, ends in the catch and null is
				// returned.
				key = Registry.LocalMachine.OpenSubKey(regweb);
				WorkDir = (string)key.GetValue(XmlParam.a.ga());
				key.Close();
				if (null == WorkDir) {
					string errMes = String.Format(XmlParam.a.fx(),
						MethodBase.GetCurrentMethod().DeclaringType.Name,
						MethodBase.GetCurrentMethod().Name,
						XmlParam.a.gb());
					throw new Exception(errMes);
				}
				localizeFolderPath = WorkDir + XmlParam.a.gc();
			}
			catch(Exception ex) {
				System.Console.WriteLine(
					XmlParam.a.fs() + ex.Message + XmlParam.a.ft());
			}
			return localizeFolderPath;
		}

		/// <summary>
		/// ローカライズ文字列をセットアップする。
		/// </summary>
		/// <param name="filePath">フルパス</param>
		/// <returns>true: 成功, false: 失敗</returns>
		public bool setLocalizeID(string filePath)
		{
			bool success = false;
			string[] splitStr = {XmlParam.a.fw()};
			string buf = "";
			string errMes = null;
			StreamReader fp = null;

			try {
				if (false == File.Exists(filePath)) {
					errMes = String.Format(XmlParam.a.fx(),
						MethodBase.GetCurrentMethod().DeclaringType.Name,
						MethodBase.GetCurrentMethod().Name,
						XmlParam.a.fy());
					throw new Exception(errMes);
				}
				fp = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8);
				while ((buf = fp.ReadLine()) != null) {
					if (!buf.StartsWith(XmlParam.a.fz()) && (buf != "")) {
						// Splits into at most two parts, so the value may itself contain the
						// separator or be empty.
						string[] array = buf.Split(splitStr, 2, System.StringSplitOptions.None);
						// Hashtable.Add throws on a repeated key, and a line without the separator
						// gives a one-element array so array[1] throws; either ends the load with
						// false, keeping entries already added.
						this.lcDic.Add(array[0], array[1]);
					}
				}
				success = true;
			}
			catch(Exception ex) {
				System.Console.WriteLine(XmlParam.a.fs() + ex.Message + XmlParam.a.ft());
			}
			finally {
				if (fp != null) {
					fp.Close();
				}
			}
			return success;
		}


		//--------------------------------------------------
		// 文字列取得
		//--------------------------------------------------

		/// <summary>
		/// 文字列を取得する。
		/// </summary>
		/// <param name="keyName">検索キー</param>
		/// <returns>登録されていた文字列</returns>
		public string getString(string keyName)
		{
			//--- キーが登録されているかチェック ---
			// 登録されてなければ、未登録文字列を返し、
			// 登録されていれば、キーに対応する文字列を返す。
			return (null == this.lcDic[keyName])
				? XmlParam.a.fv()
				: (string)this.lcDic[keyName];
		}

	}
}
