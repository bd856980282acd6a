/*
 * Configures the Quarryman MK3 with Husky reader by setting its display name and type code. It
 * offers data (.DAT) and Quarryman (.CDU) files in the save dialog, defaulting to DAT.
 */
namespace QuateLio
{
	/// <summary>
	/// Summary description for MDLMK3Type.
	/// </summary>
	class MDLMK3Type : BaseCommDevice
	{

		public MDLMK3Type(IMainForm mainForm)
			: base(mainForm)
		{
			_Name = "Quarryman MK3 with Husky";
			_DevType = "MDLMK3";
		}

		//----------------------------------------------------------------------
		public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
		{

			filter = Utilities.BuildFilter(Properties.StrResources.stReaderDataFile, "*.DAT", Properties.StrResources.stReaderQuarrymanFile, "*.CDU");
			fileName = "*.DAT";
			defaultExt = "DAT";

		}
	}
}
