using Calnoza.WinForms;

namespace QuateLio
{
	// Class to allow notification of library units changes
	public class RMLibraryUnitsChange : NotificationMessage
	{
		public RMLibraryUnitsChange() : base()
		{

		}
	}
}
