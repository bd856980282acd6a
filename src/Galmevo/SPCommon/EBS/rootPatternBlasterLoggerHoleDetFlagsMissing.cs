using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml.Schema;
using System.CodeDom.Compiler;

namespace Galmevo.SPCommon.EBS
{
	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[SerializableAttribute()]
	[XmlTypeAttribute(AnonymousType = true)]
	public enum rootPatternBlasterLoggerHoleDetFlagsMissing
	{
		/// <remarks/>
		NotMissing,

		/// <remarks/>
		Missing,

		/// <remarks/>
		Blocked,

		/// <remarks/>
		NotDrilled,

		/// <remarks/>
		CannotLog,

		/// <remarks/>
		Deleted,

		/// <remarks/>
		NotLogged,
	}
}
