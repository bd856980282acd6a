using System;

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Thrown where the deserializer encounters an XML expression that isn't understood.
	/// </summary>
	[Serializable]
	public class InvldXSerialXmlException : Exception
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public InvldXSerialXmlException()
		{
		}

		/// <summary>
		/// Constructor taking a message.
		/// </summary>
		/// <param name="message">The message.</param>
		public InvldXSerialXmlException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Constructor taking a message and inner exception.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvldXSerialXmlException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Thrown when the deserializer can't find the start of the definition file.
	/// </summary>
	[Serializable]
	public class DocRootNotFoundException : Exception
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DocRootNotFoundException()
		{
		}

		/// <summary>
		/// Constructor taking a message.
		/// </summary>
		/// <param name="message">The message.</param>
		public DocRootNotFoundException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Constructor taking a message and inner exception.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public DocRootNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
