/*
 * A cableless 1 m variant of the Boretrak MK2 reader that saves .CDP probe files. It treats the
 * second ':' received as the end of a transfer. The same colon count drives DataProgress, which,
 * after the first colon, reports progress counted from the point where that colon arrived.
 */
namespace QuateLio
{
	/// <summary>
	/// Summary description for BoretrakMK21mClType.
	/// </summary>
	internal class BoretrakMK21mClType : BoreTrakMk2Type
	{
		private int ColonCount;


		public BoretrakMK21mClType(IMainForm mainForm)
			: base(mainForm)
		{
			_Name = "Boretrak MK2 (1m Cableless)";
			_DevType = "BtMK21mCl";
			_SecondExtension = "CDL";
		}

		//----------------------------------------------------------------------
		public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
		{
			filter = Utilities.BuildFilter(Properties.StrResources.stReaderProbeFile, "*.CDP");
			fileName = "*.CDP";
			defaultExt = "CDP";
		}

		public override bool EndOfTran(char TestChar)
		{

			if (TestChar == ':')
			{
				ColonCount++;

				// The count is cleared on the second colon so that the next transfer starts from
				// zero. The status line then reports that the data was received.
				if (ColonCount > 1)
				{
					ColonCount = 0;
					_MainForm.Status = Properties.StrResources.stReaderCDUReceived;

					return true;
				}
			}

			return false;
		}

		public override int DataProgress(int progress)
		{
			if (ColonCount == 1)
			{
				// For example, with one colon seen, a progress of 500 is stored and -1 is
				// returned. A later progress of 800 then returns 300. A negative stored value
				// falls through and returns the raw figure.
				if (this._FirstPassCount == 0)
				{
					this._FirstPassCount = progress;
					return -1;
				}
				else if (this._FirstPassCount > 0)
				{
					return progress - this._FirstPassCount;
				}
			}

			return progress;
		}
	}

}
