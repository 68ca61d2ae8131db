/*
 * Writes a parameter object's element table to its XML settings file. The output is UTF-8 and
 * indented, with a single start element holding one child element per entry. When requested, each
 * non-empty value is encrypted with the parameter key. The same EllerenException object is used
 * both to log the method's start and end and as the exception thrown when encryption fails. The
 * catch blocks report failures, and the method turns every outcome into a return code. The
 * constants cover the LocaleID file layout, the default locale, the agency-authorization XML tags
 * and log texts.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using NorreRa.EllerenExcept;
using NorreRa.Code;

namespace NorreRa.XmlParam
{
	public partial class XmlParamIO
	{
		#region 定数

		/// <summary>メソッド開始・終了ログ</summary>
		public static string LOG_STR_METHOD_START = a.ge();
		/// <summary>
		/// This end marker is logged in the finally block, so it appears on every path, including
		/// failures.
		/// </summary>
		public static string LOG_STR_METHOD_END = a.gf();

		/// <summary>ログ・メッセージ</summary>
		public static string LOG_OUT_NOTFOUND = " not found";
		/// <summary>
		/// These texts go into log lines when locale lookup fails. For example, a missing key gives
		/// "InstallDir of LocaleID key MissingKey not found".
		/// </summary>
		public static string LocaleIDParameter = "InstallDir of LocaleID key ";
		public static string LocaleIDFileParameter = "LocaleID file ";
		public static string LocaleIDDat = "LocaleID list is empty";

		/// <summary>デフォルトのlocaleID</summary>
		public static string LocaleDefDat = "en-US";

		/// <summary>インストールフォルダに付けるLocaleIDフォルダ名とファイル名</summary>
		public static string LOCALEID_FLD_NAME = "/LocaleID";
		/// <summary>
		/// The two names are appended in turn to the install folder, giving install +
		/// "/LocaleID/LocaleID.txt".
		/// </summary>
		public static string LOCALEID_FLD_FILE = "/LocaleID.txt";

		/// <summary>LocaleIDファイル(CSV)：コメント行の先頭、キーと一覧の区切り、一覧の区切り</summary>
		public static string ROW_COMMENT = "#";
		/// <summary>
		/// Both delimiters are commas, so a row such as "Dirs,ja-JP,fr-FR" splits into the key
		/// "Dirs" followed by its list of locales.
		/// </summary>
		public static string FLD_DELIMITER0 = ",";
		public static string FLD_DELIMITER1 = ",";

		/// <summary>LocaleIDファイルのキー</summary>
		public static string LocaleIdDirs = "Dirs";
		/// <summary>
		/// Each of these keys starts a row of the LocaleID file.
		/// </summary>
		public static string LocaleIdProgram = "Program";
		public static string LocaleIdProfile = "Profile";
		public static string LocaleIdFirmware = "Firmware";

		/// <summary>システムドライブの環境変数名</summary>
		public static string ENV_SYSTEM_DRIVE = "SystemDrive";

		/// <summary>代理店認証XMLのルート要素名とタグ名</summary>
		public static string FILE_AGENCY_AUTH_ROOT = "MMJDATA";
		/// <summary>
		/// Child tags read under the MMJDATA root of the agency-authorization XML.
		/// </summary>
		public static string AGENCY_AUTH_TAG_SERIAL = "SERIAL";
		public static string AGENCY_AUTH_TAG_PCID = "PCID";
		public static string AGENCY_AUTH_TAG_LOCALEID = "LOCALSEID";
		public static string AGENCY_AUTH_TAG_PRODUCTNO = "PRODUCTNO";

		// ログ出力用メソッド名
		private static string LOG_STR_WRITE = "XmlParamIOWrite";

		#endregion

		/// <summary>
		/// Writes the start element and, inside it, one element per table entry; with isCode each
		/// non-empty value is encrypted. Returns RET_XMLPM_SUCCESS after a full write and
		/// RET_XMLPM_ERROR otherwise.
		/// </summary>
		private int XmlParamIOWrite(AbXmlParam pr_xmlData, bool isCode)
		{
			// The return value starts as the error code, and only a complete write sets success;
			// every exception path therefore returns RET_XMLPM_ERROR.
			int ret = ComConst.AbComConst.RET_XMLPM_ERROR;
			XmlTextWriter writer = null;
			string value = null;
			string encValue = null;

			// The logger's name joins the module name with the method name, and the same object is
			// thrown when encryption fails.
			EllerenException ellerenLogEx = new EllerenException(moduleName + LOG_STR_WRITE);

			try
			{
				ellerenLogEx.NtLogOut(1, LOG_STR_METHOD_START);

				// Opening the writer creates the file at propFilePath, or overwrites it if it
				// exists.
				writer = new XmlTextWriter(pr_xmlData.propFilePath, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement(pr_xmlData.propStartElement);

				// A key that is not a string fails the cast to string when its element is written.
				// That exception is caught by the general handler, and the method returns the
				// error code.
				foreach (DictionaryEntry element in pr_xmlData.propElementData)
				{
					// Convert.ToString turns a null value into an empty string, so null values are
					// written like empty ones.
					value = Convert.ToString(element.Value);

					// Empty values are written as they are, since there is nothing to encrypt.
					if (isCode == true && ! value.Equals(""))
					{
						// CODE_FLG3_PARAM selects the parameter key. If encryption fails, the
						// logger is set to error-output mode and thrown, so the EllerenException
						// catch reports it.
						if (! CodeCtrl.CodeString(
									true,
									ComConst.AbComConst.CODE_FLG3_PARAM,
									value,
									out encValue))
						{
							ellerenLogEx.SetParameter(
								EllerenException.OUT_MODE_ERROUT,
								a.mk());
							throw ellerenLogEx;
						}
					}
					else
					{
						encValue = value;
					}

					// The element name is the table key, and its content is either the encrypted
					// value or the plain one.
					writer.WriteElementString((string)element.Key, encValue);
				}

				// Success is set only after the root element and the document have both been
				// closed.
				writer.WriteEndElement();
				writer.WriteEndDocument();

				ret = ComConst.AbComConst.RET_XMLPM_SUCCESS;
			}
			catch (EllerenException other)
			{
				// Other
				other.NtOutwithMode();
			}
			catch (Exception ex)
			{
				// System
				ellerenLogEx.SetParameter(ex.Message);
				// System errors, such as IO or XML failures, are reported with the exception
				// message in a dialog.
				ellerenLogEx.NtErrOutWithDialog();
			}
			finally
			{
				// The writer is null if its constructor threw, for example because the path was
				// invalid.
				if (null != writer)
				{
					writer.Close();
				}

				// The end log is written in finally, so it follows every start log.
				ellerenLogEx.NtLogOut(1, LOG_STR_METHOD_END);
			}
			return ret;
		}
	}
}
