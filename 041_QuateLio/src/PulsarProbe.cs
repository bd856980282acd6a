/*
 * Configures the Pulsar Probe reader for 4800 baud, 8 data bits, no parity and one stop bit, with
 * character code 26 as its end character. It offers .DM4 probe files in the save dialog.
 */
using System.IO.Ports;

namespace QuateLio
{
	/// <summary>
	/// Summary description for PulsarProbe.
	/// </summary>
	internal class PulsarProbe : BaseCommDevice
	{
		public PulsarProbe(IMainForm mainForm)
			: base(mainForm)
		{
			_Name = "Pulsar Probe";
			_DevType = "Pulsar";
            _Baud = 4800;
            _ByteSize = 8;
            _Parity = Parity.None;
            _StopByte = StopBits.One;
            EndChar = (char)26;
		}

		//----------------------------------------------------------------------
		public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
		{
			filter = Utilities.BuildFilter(Properties.StrResources.stReaderProbeFile, "*.DM4");
			fileName = "*.DM4";
			defaultExt = "DM4";
		}
	}

}
