/*
 * Single lazily created instance holding a cancel key and two format-version strings; the working
 * version starts equal to the instance's own version and callers may change it, while
 * propMyFormatVersion stays read-only.
 */
using NorreRa.ComConst;
using NorreRa.XmlParam;

namespace NorreRa.Properties.Resource
{
	/// <summary>
	/// RIPカットツールプロパティを保持するクラス。
	/// </summary>
	public class PropRipCut
	{
		//--- プロパティ ---
		// キャンセルキー文字列
		private string cancelKey;
		public string propCancelKey 
		{
			get { return cancelKey; }
			set { this.cancelKey = value;}
		}

		// フォーマットバージョン
		private string formatVersion;
		public string propFormatVersion 
		{
			get { return formatVersion; }
			set { this.formatVersion = value;}
		}

		// フォーマットバージョン(自分自身)
		private string myFormatVersion;
		public string propMyFormatVersion 
		{
			get { return myFormatVersion; }
		}


		//--- 初期化 ---
		private PropRipCut()
		{
			this.myFormatVersion = a.hh();
			this.cancelKey = AbComConst.INI_CANCELLEY;
			this.formatVersion = myFormatVersion;
		}

		/// <summary>
		/// シングルトンインスタンス
		/// </summary>
		private static PropRipCut instance;

		/// <summary>
		/// シングルトンインスタンスを取得する。(初回アクセス時に生成)
		/// </summary>
		public static PropRipCut Instance 
		{
			get
			{
				// Every later read returns this same object, so setter changes are seen
				// program-wide.
				if (instance == null) {
					instance = new PropRipCut();
				}
				return instance;
			}
		}

	}
}
