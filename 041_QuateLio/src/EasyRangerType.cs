/*
 * Describes the Easy Ranger reader for the serial-reading base class. It never detects an end of
 * transfer from a character, and it offers raw (.ODB) and general (.DAT) data files, defaulting to
 * ODB.
 */
using System;

namespace QuateLio
{
	/// <summary>
	/// Summary description for EasyRangerType.
	/// </summary>
	class EasyRangerType : BaseCommDevice
	{
		public EasyRangerType(IMainForm mainForm) : base(mainForm)
		{
			_Name     = "Easy Ranger";
			_DevType  = "EasyRgr";
		}
		public override bool EndOfTran(Char TestChar)
		{
			// Returning false for every character means no single character ends a transfer for
			// this device.
			return false;
		}

		public override bool Filter(Char TestChar)
		{
			switch (TestChar)
			{
				case '\n' :
				case '\r':
					return true;

				default:
					// Returns true for codes 27 to 127 inclusive. For example, 'A' (65) passes,
					// while tab (9) and code 128 do not.
					return (((int)TestChar) >= 27) && !(((int)TestChar) > 127);
			}
		}

		public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
		{
			filter = Utilities.BuildFilter(Properties.StrResources.stReaderRawDataFile, "*.ODB", Properties.StrResources.stReaderGenDataFile, "*.DAT");
			fileName = "*.ODB";
			defaultExt = "ODB";
		}

	}
}
