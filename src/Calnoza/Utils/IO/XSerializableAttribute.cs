using System;

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Marks a source class as being Serializable by the XSerial subsystem.
	/// </summary>
	public sealed class XSerializableAttribute : Attribute
	{
		/// <summary>
		/// Constructor default.
		/// </summary>
		public XSerializableAttribute()
		{
		}
	}
}
