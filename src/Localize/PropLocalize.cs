/*
 * Holds one shared LiteralLocalizer and one shared MsgLocalizer for the whole process. Each is
 * created lazily the first time its static property is read, and that same instance is returned on
 * every later read.
 */
namespace NorreRa.Localize
{
	/// <summary>
	/// 言語情報プロパティ
	/// </summary>
	public class PropLocalize
	{
		#region "プロパティ情報の宣言"
		/// <summary>リテラルローカライズ情報</summary>
		private static NorreRa.Localize.LiteralLocalizer _propLiteral;

		/// <summary>メッセージローカライズ情報</summary>
		private static NorreRa.Localize.MsgLocalizer _propMessage;
		#endregion

		#region "プロパティ情報"
		/// <summary>言語リテラル情報</summary>
		public static NorreRa.Localize.LiteralLocalizer propLiteral
		{
			get
			{
				// Creation happens only while the field is still null, so later reads skip it and
				// return the cached object.
				if (PropLocalize._propLiteral == null)
				{
					PropLocalize._propLiteral = new NorreRa.Localize.LiteralLocalizer();
				}

				return PropLocalize._propLiteral;
			}
		}

		/// <summary>言語メッセージ情報</summary>
		public static NorreRa.Localize.MsgLocalizer propMessage
		{
			get
			{
				if (PropLocalize._propMessage == null)
				{
					PropLocalize._propMessage = new NorreRa.Localize.MsgLocalizer();
				}

				return PropLocalize._propMessage;
			}
		}
		#endregion
	}
}
