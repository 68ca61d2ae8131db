/*
 * Exposes one lazily created instance whose only public value is the format identifier from
 * ParamHeader.ID_PROP_RIP_PRN. The private constructor stores that identifier in both fields, and
 * the read-only propMyFormatVersion property returns it.
 */
using System.Xml.Serialization;
using System.Resources;
using System.Windows.Forms;

using NorreRa.Initialize;
using NorreRa.ComConst;
using NorreRa.XmlData;
using NorreRa.XmlParam;
using NorreRa.EllerenExcept;

namespace NorreRa.Properties.Resource
{
	/// <summary>
	/// RIP印刷プロパティ
	/// </summary>
	public class PropRipPrn : AbPropResouece {
		private string				wsMyFormatVersion;
		private string				wsClassName;
		private static PropRipPrn	oPropInstance;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private PropRipPrn() {
			this.wsMyFormatVersion	= ParamHeader.ID_PROP_RIP_PRN;
			this.wsClassName	= this.wsMyFormatVersion;
		}
		/// <summary>
		/// インスタンスのプロパティ
		/// </summary>
		public static PropRipPrn Instance {
			get {
				// The first read of Instance creates the object, and every later read returns that
				// same object.
				if( oPropInstance == null ) {
					oPropInstance	= new PropRipPrn();
				}
				return oPropInstance;
			}
		}

		#region ローカライズ定義
		/// <summary>
		/// set属性は定義しない
		/// </summary>
		public string	propMyFormatVersion {
			get {
				return	this.wsMyFormatVersion;
			}
		}
		#endregion
	}
}
