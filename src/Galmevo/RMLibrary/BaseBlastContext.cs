namespace Galmevo.RMLibrary
{
	/// <summary>
	/// A static context reference to be used by this (non-UI) component
	/// when needed, as it does not have direct access to the forms code.
	/// </summary>
	public class BaseBlastContext
	{
		/// <summary>
		/// Static holder for the context object
		/// </summary>
		private static IBaseBlastContext _Context;

		/// <summary>
		/// Static holder for the context object
		/// </summary>
		public static IBaseBlastContext Context { get => _Context; set => _Context = value; }
	}
}
