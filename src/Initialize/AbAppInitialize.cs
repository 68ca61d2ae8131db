/*
 * Drives a Windows Forms client's startup and shutdown on top of the native log and communication
 * libraries. A caller first runs ArgNativeInitilize, which parses the command-line arguments into
 * the shared InitData singleton and starts both libraries with the registry key taken from them.
 * InitilizeClientApp then loads the XML parameters, prepares the property files and registry
 * copies, and calls the Initialize3 hook for subclasses. These steps report failure by logging and
 * showing dialogs, not by throwing to the caller, and return a bool. FinalizeClientApp shuts the
 * libraries down in reverse order, and the NtLogOut and dialog helpers write through the native
 * log using the log number stored at initialization.
 */
using System;
using System.Windows.Forms;
using NorreRa.EllerenExcept;
using NorreRa.Localize;
using NorreRa.RegFile;
using NorreRa.NtComDll;
using NorreRa.NtLogDll;
using NorreRa.XmlParam;
using NorreRa.XmlParam.EllerenProxy;
using NorreRa.Properties.Resource;
using NorreRa.Env.Locale;
using System.IO ;
using System.Text ;

namespace NorreRa.Initialize
{
	public abstract class AbAppInitialize
	{
		private string moduleName ;
		/// <summary>
		/// Log string ID given to ArgNativeInitilize and passed to every native log call as an
		/// IntPtr; it stays 0 until that method runs.
		/// </summary>
		private int logNumber ;
		/// <summary>
		/// Threshold for NtLogOut: messages at or below this level are written.
		/// </summary>
		private int logLevelNumber ;
		protected string regKey ;

		public abstract void setModuleName() ;
		
		public AbAppInitialize()
		{
			moduleName = XmlParam.a.ni();

			// Default threshold until ArgNativeInitilize reads the configured level.
			logLevelNumber = 1 ;

			// Makes Thread.CurrentPrincipal resolve to the current Windows user for code in this
			// application domain.
			AppDomain.CurrentDomain.SetPrincipalPolicy( System.Security.Principal.PrincipalPolicy.WindowsPrincipal ) ;
		}

		public virtual void FinalizeClientApp()
		{
			EllerenException ellerenLogEx = 
						new EllerenException(moduleName + XmlParam.a.ng()) ;

			ellerenLogEx.NtLogOut(1,
				XmlParam.a.nh() ) ;

			// The communication library is shut down before the log library, the reverse of the
			// order ArgNativeInitilize started them in.
			NtComDllCtrl.NtWebClientCom_Finalize() ;
			NtLogDllCtrl.NtWebClientLog_Finalize() ;
		}

		protected virtual string ArgAnalysis(string[] args)
		{
			string errMsg;
			string[] parseArg ;
			string[] delimiter = { XmlParam.a.nb() } ;

			try
			{
				parseArg =  new string[2];


				// Each argument is split into a name and a value; names matching none of the four
				// known keys are ignored, and a later argument with the same name overwrites an
				// earlier one.
				for ( int i = 0 ; i < args.Length ; i++ )
				{
					// The limit of 2 keeps any further delimiters inside the value. An argument
					// with nothing after the delimiter yields one element, so reading parseArg[1]
					// throws when its name matches a key; an empty argument yields no elements at
					// all. Either exception's message becomes the return value.
					parseArg = args[i].Split(delimiter, 2, StringSplitOptions.RemoveEmptyEntries);

					if (parseArg[0] == XmlParam.a.nc())
					{
						InitData.Instance.ArgBat = parseArg[1].Replace(XmlParam.a.kn(), "");
					}
					else if (parseArg[0] == XmlParam.a.nd())
					{
						InitData.Instance.RegRLP = parseArg[1];
					}
					else if (parseArg[0] == XmlParam.a.ne())
					{
						InitData.Instance.ModeElleren = parseArg[1];
					}
					else if (parseArg[0] == XmlParam.a.nf())
					{
						InitData.Instance.RegWeb = parseArg[1];
					}

				}

				// null means success to ArgNativeInitilize; an empty args array also ends here.
				errMsg = null;
			}
			catch( Exception ex )
			{
				errMsg = ex.Message ;
			}

			return errMsg;
		}

		public virtual bool ArgNativeInitilize(int logStringID, string[] arg)
		{
			bool retInit = false;

			string errMsg = null;
			string dialogCaption = null;

			try
			{
				logNumber = logStringID;

				#region ArgAnalysis

				// Arguments must be parsed first because RegWeb, set from them, is the registry
				// key every later step uses.
				errMsg = ArgAnalysis(arg);

				if (errMsg != null)
				{
					dialogCaption = string.Format(XmlParam.a.my(), errMsg);
					throw new Exception(dialogCaption);
				}
				#endregion ArgAnalysis

				#region Initialize for Log

				// The XML parameter reader and the locale lookup get the same registry key before
				// the log library is started with it.
				InitData.Instance.XmlParmIOInstance.setRegKey(InitData.Instance.RegWeb);
				LocaleID.getInstance.propRegKey      = InitData.Instance.RegWeb;
				if (!NtLogDllCtrl.NtWebClientLog_Initialize(
						InitData.Instance.RegWeb))
				{
					dialogCaption = XmlParam.a.mz();
					throw new Exception(dialogCaption);
				}

				// Replaces the default threshold of 1 with the configured level once logging is
				// up.
				logLevelNumber = NtComDllCtrl.GetLogLevel(regKey);

				NtComDllCtrl.NtWebClientCom_Initialize(InitData.Instance.RegWeb); 
				#endregion Initialize for Log

				// Reached only if every step above ran; any failure, including a parse error
				// wrapped in the formatted message, is shown in a warning box and the method
				// returns false.
				retInit = true;

			}
			catch (Exception e)
			{
				string caption = e.Message;

				MessageBox.Show
					(
					caption,
					XmlParam.a.na(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
					);
			}

			return retInit;
		}

		public virtual bool InitilizeClientApp()
		{            
			bool retInit = false;

			// One exception object serves as this method's logger and as the error carried to the
			// catch blocks; its module name is moduleName plus a suffix.
			EllerenException ellerenLogEx = 
						new EllerenException(moduleName + XmlParam.a.mu()) ;

			try
			{
				ellerenLogEx.NtLogOut(
					1,
					XmlParam.a.ge() ) ;

				#region InitParamsXmlFile

				if (! InitParamsXmlFile())
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mv());

					// Thrown in ERROUT mode so the catch below hands output to NtOutwithMode
					// instead of the generic error dialog.
					throw ellerenLogEx;
				}

				#endregion

				#region InitProductsFilePath
				if (! InitProductsFilePath())
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mw());

					throw ellerenLogEx;
				}
				#endregion

				#region InitRegFileTask

				// Returns nothing, so failures inside it are reported there and startup still
				// continues to Initialize3.
				InitRegFileTask();

				#endregion 

				#region Initialize3

                // Hook for subclasses; the base version always succeeds.
                if (!Initialize3())
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mx());

					throw ellerenLogEx;
				}

				#endregion

				retInit = true ;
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
				// The closing log entry is written whether initialization succeeded or not.
				ellerenLogEx.NtLogOut(
					1, 
					XmlParam.a.gf() ) ;
			}
			return retInit;
		}

		protected virtual bool InitParamsXmlFile()
		{
			bool retInit = false;
			int retXml = ComConst.AbComConst.RET_XMLPM_ERROR;
			int readElementCount = 0;
			XmlParamProxy paramProxy = null;
			AbXmlParam xmlParam = null;

			EllerenException ellerenLogEx = 
					new EllerenException(moduleName + XmlParam.a.ms()) ;

			try
			{
				ellerenLogEx.NtLogOut(
					1,
					XmlParam.a.ge() ) ;

				paramProxy = InitData.Instance.ParamProxyInstance;

				// The proxy is bound to the registry key parsed from the arguments before it is
				// loaded.
				if (! paramProxy.Init(InitData.Instance.RegWeb))
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mt());

					throw ellerenLogEx;
				}

				xmlParam = paramProxy;

				// Fills the proxy's element table in place, decoding coded values because isCode
				// is true.
				retXml = InitData.Instance.XmlParmIOInstance.LoadXmlParam(ref xmlParam, ref readElementCount, true);

				if (retXml == ComConst.AbComConst.RET_XMLPM_ERROR)
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mt());

					throw ellerenLogEx;
				}

				// A missing file is not an error: the proxy's current values are saved to create
				// it, and only a failed save stops initialization.
				if (retXml == ComConst.AbComConst.RET_XMLPM_NOTFILE
					&& InitData.Instance.XmlParmIOInstance.SaveXmlParam(xmlParam, true) == ComConst.AbComConst.RET_XMLPM_ERROR)
				{
					ellerenLogEx.SetParameter( 
						EllerenException.OUT_MODE_ERROUT, 
						XmlParam.a.mt());

					throw ellerenLogEx;
				}

				retInit = true ;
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
				ellerenLogEx.NtErrOutWithDialog() ;
			}
			finally
			{
				ellerenLogEx.NtLogOut(
					1,
					XmlParam.a.gf() ) ;
			}
			return retInit;
		}

		protected bool InitProductsFilePath()
		{
			bool retInit = false;
			string propFilePath;
			string propPersonalFilePath;
			bool addInitFlag = false;
			
			EllerenException ellerenLogEx = 
					new EllerenException(moduleName + XmlParam.a.mp()) ;

			try
			{
				// Path of the property file
				propFilePath
					= string.Format( XmlParam.a.mq(),
					InitData.Instance.GaltenexProductsPath );

				// Path of the personal property file
				propPersonalFilePath = string.Format( 
					XmlParam.a.mr(), 
					InitData.Instance.GaltenexProductsPath );

				PropResourceIO propResIO = new PropResourceIO();

				// Only when CheckWinInfo passes is the copy set up and saved, and only if the
				// property file is missing, or exists while the personal file does not; with both
				// files present nothing is copied.
				if( propResIO.CheckWinInfo() == true )
				{
					if (File.Exists(propFilePath) == true)
					{
						if( File.Exists(propPersonalFilePath) == false )
						{
							addInitFlag = true ;
						}
					}
					else
					{
						addInitFlag = true ;
					}

					if (addInitFlag == true)
					{
						propResIO.SetupPropCopyCatinWinIni();
						propResIO.SavePropCopyCat();
					}
				}

				// The personal property file is deleted
				if( File.Exists(propPersonalFilePath) == true )
				{
					// The personal file is removed on every run, after it has served in the check
					// above.
					File.Delete( propPersonalFilePath ) ;
				}

				// SearchPath: read from the local machine
				StringBuilder czSearch = new StringBuilder(ComConst.AbComConst.REG_MAX_KEY_SIZE);
				// Buffer sized to the largest registry value the native read may write into it.
				RegFileAccess regAccess = new RegFileAccess();

				// The profile search path is copied to the users' settings file only when the
				// local-machine read returns NT_SUCCESS; otherwise the copy is skipped and the
				// method still returns true.
				if (NtComDllCtrl.GetSzEntry(
								ComConst.AbComConst.REG_LOCAL_MACHINE,
								InitData.Instance.RegWeb,
								ComConst.AbComConst.REG_KEY_PROFILE_SEARCH,
								czSearch )
								== ComConst.AbComConst.NT_SUCCESS)
				{
					// SearchPath: written to the users' settings text file
					regAccess.SetSzEntry(
										ComConst.AbComConst.RLP_ADMIN_CHECK_USERS, 
										ComConst.AbComConst.REG_LOCAL_MACHINE,
										InitData.Instance.RegWeb,
										ComConst.AbComConst.REG_KEY_PROFILE_SEARCH,
										czSearch.ToString());
				}

				retInit = true ;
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
				ellerenLogEx.NtErrOutWithDialog() ;
			}
			finally
			{
				ellerenLogEx.NtLogOut(
					1,
					XmlParam.a.gf() ) ;
			}
			return retInit;
		}

		protected virtual void InitRegFileTask()
		{
			EllerenException ellerenLogEx = 
						new EllerenException(moduleName + XmlParam.a.mo()) ;

			try
			{
				// Records of this machine and of the RLP print queue
				PropResourceIO propRes = new PropResourceIO();
				propRes.SetupPropCopyCat();
				// The print-queue and cut records are both keyed by the RLP value taken from the
				// command line.
				propRes.SetupPropRipPrn(
										InitData.Instance.RegRLP
										);
				// RLP cut records
				propRes.SetupPropRipCut(
										InitData.Instance.RegRLP
										);
			}
			catch (EllerenException other)
			{
				// Other
				other.NtOutwithMode() ;
			}
			catch (Exception ex)
			{
				// System
				ellerenLogEx.SetParameter(ex.Message) ;
				ellerenLogEx.NtErrOutWithDialog() ;
			}
			finally
			{
				ellerenLogEx.NtLogOut(
						1,
						XmlParam.a.gf() ) ;
			}

		}

		protected virtual bool Initialize3()
		{
			return true ;
		}

		public void NtLogOut(
							int logLevelNumber,
							string message,
							string MethodName)
		{
			// Example: with the threshold at 1, a level-2 message is dropped and a level-1 message
			// is written.
			if (logLevelNumber <= this.logLevelNumber)
			{
				NtLogDllCtrl.WebClientMsgLogW(
											logLevelNumber,
											message,
											MethodName,
											0,
											new IntPtr(logNumber)
											);
			}
		}

		public void NtErrOut(string message, string MethodName)
		{
			NtLogDllCtrl.WebClientMsgErrW(
										0, 
										0, 
										message, 
										MethodName, 
										0, 
										new IntPtr(logNumber)
										);
		}

		public DialogResult NtErrOutWithDialog(
											string message, 
											string MethodName, 
											MessageBoxButtons buttons, 
											MessageBoxDefaultButton defaultButton)
		{
			NtLogDllCtrl.WebClientMsgErrW(
										0, 
										0, 
										message, 
										MethodName, 
										0, 
										new IntPtr(logNumber)
										);

			DialogResult result ;

			// The caption comes from the localized literal table.
			string dialogCaption = PropLocalize.propLiteral.getString(XmlParam.a.mn()) ;

			result = MessageBox.Show(
									message, 
									dialogCaption, 
									buttons, 
									MessageBoxIcon.Error, 
									defaultButton
									);

			return result ;
		}

		public DialogResult NtWarnOutWithDialog(
										string message, 
										string MethodName, 
										MessageBoxButtons buttons, 
										MessageBoxDefaultButton defaultButton)
		{
			// Logged through the same error call as NtErrOutWithDialog; only the dialog's icon and
			// caption differ.
			NtLogDllCtrl.WebClientMsgErrW(
							0, 
							0, 
							message, 
							MethodName, 
							0, 
							new IntPtr(logNumber)
							);

			DialogResult result ;
			
			string dialogCaption = PropLocalize.propLiteral.getString(XmlParam.a.mm()) ;
			
			result = MessageBox.Show(
									message, 
									dialogCaption, 
									buttons, 
									MessageBoxIcon.Warning, 
									defaultButton
									);

			return result ;
		}
	}		
}
