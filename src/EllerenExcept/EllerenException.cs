using System;
using System.Windows.Forms;

using NorreRa.Initialize;

namespace NorreRa.EllerenExcept
{
	/// <summary>
	/// MIWS共通の例外クラス.
	/// </summary>
	public class EllerenException
		: System.Exception
     
	{
		/// <summary>
		/// ログを出力する。
		/// </summary>
		public static int OUT_MODE_LOGOUT	  = 0; 
		/// <summary>
		/// アプリケーションを終了する。
		/// </summary>
		public static int OUT_MODE_ERROUT	  = 1; 
		/// <summary>
		/// ミニレコID入力画面で処理を続行。
		/// </summary>
		public static int OUT_MODE_WARNDIALG  =	2;
		/// <summary>
		/// ミニレコID入力画面で処理を終了。
		/// </summary>
		public static int OUT_MODE_ERRDIALG   =	3;

		// 出力モードを格納する
		int outMode						=	OUT_MODE_LOGOUT;
		// メッセージを格納する
		String strErrorMessage			=	null;
		// メソッド名を格納する
		String strMethode				=	null;
		// OUT_MODE_WARNDIALG,OUT_MODE_ERRDIALGのボタンの設定
		System.Windows.Forms.MessageBoxButtons buttons;
		// OUT_MODE_WARNDIALG,OUT_MODE_ERRDIALGのデフォルトボタンの設定
		System.Windows.Forms.MessageBoxDefaultButton	defaultButton;

		/// <summary>
		/// コンストラクター。<br/>
		/// <br/>
		/// <param name="MethodName">メソッド名</param>
		/// </summary>
		/// <returns></returns>
		public EllerenException(string MethodName)
		{
			// With no message set, log output records a null message.
			this.strMethode					=	MethodName;
		}

		/// <summary>
		/// コンストラクター。<br/>
		/// <br/>
		/// <param name="message">メッセージ名</param>
		/// <param name="MethodName">メソッド名</param>
		/// </summary>
		/// <returns></returns>
		public EllerenException(string message,String MethodName)
		{
			this.strErrorMessage				=	message;
			this.strMethode					=	MethodName;
		}

		/// <summary>
		/// コンストラクター。<br/>
		/// <br/>
		/// <param name="outMode">出力モード</param>
		/// <param name="message">メッセージ名</param>
		/// <param name="MethodName">メソッド名</param>
		/// </summary>
		/// <returns></returns>
		public EllerenException(int outMode,String message,String MethodName)
		{
			// Any value other than 1, 2 or 3 falls through to plain logging in NtOutwithMode.
			this.outMode					=	outMode;
			this.strErrorMessage				=	message;
			this.strMethode					=	MethodName;
		}

		/// <summary>
		/// コンストラクター。<br/>
		/// <br/>
		/// <param name="message">メッセージ名</param>
		/// <param name="MethodName">メソッド名</param>
		/// <param name="buttons">ボタンの種類</param>
		/// <param name="defaultButton">デフォルトボタン</param>
		/// </summary>
		/// <returns></returns>
		public EllerenException(String message,String MethodName,MessageBoxButtons buttons,
			MessageBoxDefaultButton defaultButton)
		{
			// Buttons and default button are used only by the two dialog modes; otherwise they
			// keep their enum defaults.
			this.strErrorMessage					=	message;
			this.strMethode						=	MethodName;
			this.buttons						=	buttons;
			this.defaultButton					=	defaultButton;
		}

		/// <summary>
		/// コンストラクター。<br/>
		/// <br/>
		/// <param name="outMode">出力モード</param>
		/// <param name="message">メッセージ名</param>
		/// <param name="MethodName">メソッド名</param>
		/// <param name="buttons">ボタンの種類</param>
		/// <param name="defaultButton">デフォルトボタン</param>
		/// </summary>
		/// <returns></returns>
		public EllerenException(int outMode,String message,String MethodName,MessageBoxButtons buttons,
			MessageBoxDefaultButton defaultButton)
		{
			this.outMode							=	outMode;
			this.strErrorMessage					=	message;
			this.strMethode						=	MethodName;
			this.buttons						=	buttons;
			this.defaultButton					=	defaultButton;
		}

		/// <summary>
		/// 出力モードプロパティ。<br/>
		/// <br/>
		/// </summary>
		public int OutMode
		{
			set
			{
				this.outMode = value;
			}

			get
			{
				return this.outMode;
			}
		}

		/// <summary>
		/// メッセージを設定する。<br/>
		/// <br/>
		/// <param name="message">メッセージ</param>
		/// </summary>
		public void SetParameter(String message)
		{
			this.strErrorMessage	=	message;
		}

		/// <summary>
		/// メッセージを設定する。<br/>
		/// <br/>
		/// <param name="outMode">出力モード</param>
		/// <param name="message">メッセージ</param>
		/// </summary>
		public void SetParameter(int outMode,String message)
		{
			this.outMode			=	outMode;
			this.strErrorMessage	=	message;
		}

		/// <summary>
		/// メッセージを設定する。OUT_MODE_WARNDIALG、OUT_MODE_ERRDIALG用、ボタンの種類(Buttons)とデフォルトボタン(DefaultButton)を<br/>
		/// 設定する。
		/// <br/>
		/// <param name="message">メッセージ</param>
		/// <param name="buttons">ボタン</param>
		/// <param name="defaultButton">デフォルトボタン</param>
		/// </summary>
		public void SetParameter(String message,MessageBoxButtons buttons,
			MessageBoxDefaultButton defaultButton)
		{
			this.strErrorMessage		=	message;
			this.buttons			=	buttons;
			this.defaultButton		=	defaultButton;
		}

		/// <summary>
		/// メッセージを設定する。OUT_MODE_WARNDIALG、OUT_MODE_ERRDIALG用、ボタンの種類(Buttons)とデフォルトボタン(DefaultButton)を<br/>
		/// 設定する。
		/// <br/>
		/// <param name="outMode">出力モード</param>
		/// <param name="message">メッセージ</param>
		/// <param name="buttons">ボタン</param>
		/// <param name="defaultButton">デフォルトボタン</param>
		/// </summary>
		public void SetParameter(int outMode,String message,MessageBoxButtons buttons,
			MessageBoxDefaultButton defaultButton)
		{
			this.outMode				=	outMode;
			this.strErrorMessage		=	message;
			this.buttons			=	buttons;
			this.defaultButton		=	defaultButton;
		}

		/// <summary>
		/// 処理の出力メソッド。<br/>
		/// 出力モード、OUT_MODE_LOGOUT = 0,OUT_MODE_ERROUT = 1,OUT_MODE_WARNDIALG = 2,<br/>
		/// OUT_MODE_ERRDIALG = 3が設定される。
		/// <br/>
		/// <returns>結果
		/// 戻り値はOUT_MODE_LOGOUT、OUT_MODE_ERROUTの場合、
		 /// 常にDialogResult.OKになる。<br/>
		/// OUT_MODE_WARNDIALG、OUT_MODE_ERRDIALGの場合、ダイアログの結果を戻り値とする。</returns>
		/// </summary>
		public DialogResult NtOutwithMode()
		{
			DialogResult dialogResult = DialogResult.OK;

			// Only the dialog modes return the user's choice; logging and error modes always
			// return OK.
			if(this.outMode == OUT_MODE_ERROUT){
				this.NtErrOut();
			}else if(this.outMode == OUT_MODE_WARNDIALG){
				// OUT_MODE_WARNDIALGの場合、dialogResultを戻り値とする。
				dialogResult = this.NtWarnOutWithDialog();
			}else if(this.outMode == OUT_MODE_ERRDIALG)	{
				dialogResult = this.NtErrOutWithDialog();
			}else
			{
				// OUT_MODE_LOGOUTの場合、ログを出力する
				this.NtLogOut(0,this.strErrorMessage);
			}
			return dialogResult;
		}

		/// <summary>
		/// ログを出力する。<br/>
		/// <br/>
		/// <param name="logLvl">0:INFO 1:ERR 2:DEBUG</param>
		/// <param name="message">メッセージ</param>
		/// </summary>
		public void NtLogOut(int logLvl,String message)
		{
			// All output goes through the shared InitData instance, so it must be set up before
			// any of these methods is called.
			InitData.Instance.LogOutInstance.NtLogOut(logLvl,message, this.strMethode);
			return;
		}

		/// <summary>
		/// ログを出力する(TraceEventTypeの値をログレベルとする)。<br/>
		/// </summary>
		public void NtLogOut(System.Diagnostics.TraceEventType logLvl,String message)
		{
			this.NtLogOut((int)logLvl,message);
		}

		/// <summary>
		/// エラーを出力する。<br/>
		/// <br/>
		/// </summary>
		public void NtErrOut()
		{
			InitData.Instance.LogOutInstance.NtErrOut(this.strErrorMessage, this.strMethode);
			return;
		}

		/// <summary>
		/// Warningダイアログを表示する。<br/>
		/// <br/>
		/// <returns>結果
		/// </returns>
		/// </summary>
		public DialogResult NtWarnOutWithDialog()
		{
			// A dialog built with only the message constructors uses the default buttons and
			// default button.
			System.Windows.Forms.DialogResult result= InitData.Instance.LogOutInstance.NtWarnOutWithDialog(
				this.strErrorMessage,this.strMethode,this.buttons,this.defaultButton);
			return result;
		}


		/// <summary>
		/// Errorダイアログを表示する。<br/>
		/// <br/>
		/// <returns>結果
		/// </returns>
		/// </summary>
		public DialogResult NtErrOutWithDialog()
		{
			System.Windows.Forms.DialogResult result = InitData.Instance.LogOutInstance.NtErrOutWithDialog(
				this.strErrorMessage,this.strMethode,this.buttons,this.defaultButton);
			return result;
		}
	}
}
