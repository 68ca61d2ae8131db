/*
 * Reads a parameter XML file into the element table of an AbXmlParam object and forwards saves to
 * a writer. Loading scans the file with a streaming reader and begins collecting only after the
 * configured start element. It fills only keys the table already holds, decoding non-empty values
 * when isCode is set. Results come back as RET_XMLPM codes; failures are logged and reported
 * rather than thrown.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using NorreRa.XmlParam;
using NorreRa.EllerenExcept;
using NorreRa.ComConst;
using NorreRa.Code;

namespace NorreRa.XmlParam
{
	#region GenericClassAbstract

	public partial class XmlParamIO
	{
		private string moduleName ;
		/// <summary>
		/// Registry key held for reading and writing; ArgNativeInitilize replaces it through
		/// setRegKey.
		/// </summary>
		protected string regkey;

		public XmlParamIO( string regkey )
		{
			moduleName = a.ml() ;
			this.regkey = regkey;
		}

		public int LoadXmlParam(ref AbXmlParam pr_xmlData, ref int pr_readElementCount, bool isCode)
		{
			return XmlParamIORead(ref pr_xmlData, ref pr_readElementCount, isCode);
		}

		public int SaveXmlParam(AbXmlParam pr_xmlData, bool isCode)
		{
			return XmlParamIOWrite(pr_xmlData, isCode);
		}
		
		public string getRegkey()
		{
			return this.regkey;
		}

		public void setRegKey(string regkey)
		{
			this.regkey = regkey;
		}

        #region XmlParamIOManager_private_method


		#region XmlParamIORead

		private int XmlParamIORead(ref AbXmlParam pr_xmlData, ref int pr_readElementCount, bool isCode)
		{
			int ret = ComConst.AbComConst.RET_XMLPM_ERROR;
			bool startValidFlag = false;
			string errMsg;
			Hashtable pr_element;
			XmlTextReader reader = null;
			string value = null;
			string decValue = null;

			EllerenException ellerenLogEx = new EllerenException(moduleName + a.mi());
			
			try
			{
				ellerenLogEx.NtLogOut(1,
					a.ge());

				#region File existence check
				if (!System.IO.File.Exists(pr_xmlData.propFilePath))
				{
					// NOTFILE is set before the throw and the catch leaves it intact, so callers
					// can tell a missing file from other failures, which return ERROR.
					ret = ComConst.AbComConst.RET_XMLPM_NOTFILE;
					errMsg = a.mj() + pr_xmlData.propFilePath + 
						a.kr();
					
					ellerenLogEx.SetParameter(
						EllerenException.OUT_MODE_ERROUT,
						errMsg );
					throw ellerenLogEx;
				}
				#endregion 

				// Reset so the count covers only this load.
				pr_readElementCount = 0;
				reader = new XmlTextReader(pr_xmlData.propFilePath);
				// With no resolver, external resources such as DTDs referenced by the file are not
				// fetched.
				reader.XmlResolver = null;
				pr_element = pr_xmlData.propElementData;

				while (reader.Read())
				{
					if(reader.NodeType == XmlNodeType.Element)
					{
						// Elements are matched by LocalName, so namespace prefixes are ignored;
						// everything before the start element is skipped.
						if(reader.LocalName.Equals(pr_xmlData.propStartElement))
						{
							startValidFlag = true;
						}
						else if(startValidFlag == true)
						{
							if (isCode == true)
							{
								// Keys absent from the table are ignored, and a repeated element
								// overwrites the earlier value and is counted again.
								if ( pr_element.ContainsKey(reader.LocalName) )
								{
									value = reader.ReadString();

									// Empty text is stored unchanged, since there is nothing to
									// decode.
									if ((! (value == null)) && (! value.Equals("")))
									{
										// A value that fails decoding ends the whole load with
										// ERROR, leaving already-filled entries in the table.
										if (! CodeCtrl.CodeString(
													false,
													ComConst.AbComConst.CODE_FLG3_PARAM,
													value,
													out decValue))
										{
											ellerenLogEx.SetParameter(
												EllerenException.OUT_MODE_ERROUT,
												a.mk());
											throw ellerenLogEx;
										}
									}
									else
									{
										decValue = value;
									}

									pr_element[reader.LocalName] = decValue;

									pr_readElementCount++;
								}
							}
							else
							{
								if ( pr_element.ContainsKey(reader.LocalName) )
								{
									pr_element[reader.LocalName] = reader.ReadString();
									pr_readElementCount++;
								}
							}
						}
					}
				}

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
				ellerenLogEx.NtErrOutWithDialog();
			}
			finally
			{
				if (null != reader)
				{
					// The reader is closed on every path, including a failed decode.
					reader.Close();
				}
				
				ellerenLogEx.NtLogOut(1,
					a.gf() );
			}
			return ret;
		}
		#endregion 
        #endregion 
    }

	#endregion 
}
