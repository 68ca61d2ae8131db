/*
 * Message string table that reads the culture, resolves its file and loads it through the base
 * class, all at construction. The file is searched from most specific to a default: full culture
 * name, then two-letter language, then no culture part, and the first that exists wins. If none
 * exists, the path is null, setLocalizeID fails, and the table stays empty, so getString returns
 * its not-found value for every key.
 */
using System;
using System.IO;
using System.Reflection;

using NorreRa.XmlParam;

namespace NorreRa.Localize
{
	public class MsgLocalizer : AbStrLocalizer
	{
		//--- プロパティ ---
		// 定義ファイル名
		private string locFileName;

		//--- 初期化 ---
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MsgLocalizer() : base()
		{
			//--- プロパティ初期化 ---
			//	定義ファイル名
			this.locFileName = XmlParam.a.fu();

			//--- システムの言語IDを取得 ---
			base.getLang();

			//--- ローカライズファイル名をセット ---
			string targetFname = getLocalizeFilePath();

			//--- ローカライズIDのハッシュテーブルをセット ---
			base.setLocalizeID(targetFname);
		}

        protected override string getLocalizeFilePath() 
		{
			string result = null;
			string rtnPath = null;				// ローカライズファイルフルパス

			// A null folder is concatenated as an empty string, so the candidates are then checked
			// relative to the working directory.
			string localizeFolderPath = this.getLocalizeFolderPath();
			try {
				//--- ロケールIDでローカライズファイルを作成する。 ---

				result = localizeFolderPath	// ローカライズファイルのディレクトリ
					+ XmlParam.a.fn()
					+ this.locFileName			// プロパティファイルに格納されている名前
					+ XmlParam.a.fo()
					+ base.propLang				// システムのロケールID
					+ XmlParam.a.fp();
				// Example: for "ja-JP" the names tried use "ja-JP", then "ja", then no culture
				// part.
				if (false == File.Exists(result)) {
					//--- ロケールIDで該当するローカライズファイルが存在しないため、上2桁で試す。 ---
					result = localizeFolderPath	// ローカライズファイルのディレクトリ
						+ XmlParam.a.fn()
						+ this.locFileName			// プロパティファイルに格納されている名前
						+ XmlParam.a.fo()
						+ base.propTwoLang			// システムのロケールIDの上2桁
						+ XmlParam.a.fp();
					if (false == File.Exists(result)) {
						//--- 上2桁でも該当するローカライズファイルが存在しないため、デフォルトを使用する。 ---
						result = localizeFolderPath // ローカライズファイルのディレクトリ
							+ XmlParam.a.fn()
							+ this.locFileName		// プロパティファイルに格納されている名前
							+ XmlParam.a.fp();
						if (false == File.Exists(result)) {
							//--- デフォルトも存在しない場合、エラー ---
							string msgErr = String.Format(
								XmlParam.a.fq(),
								MethodBase.GetCurrentMethod().DeclaringType.Name,
								MethodBase.GetCurrentMethod().Name,
								XmlParam.a.fr(),
								this.locFileName);
							throw new Exception(msgErr);
						}
					}
				}
				rtnPath = result;
			}
			catch(Exception ex) {
				// エラーメッセージ表示
				System.Console.WriteLine(XmlParam.a.fs() + ex.Message + XmlParam.a.ft());
				rtnPath = null;
			}
			return rtnPath;
		}

	}
}
