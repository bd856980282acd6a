/*
 * Pulsar Probe device settings: 4800 baud, 8 data bits, no parity, one stop bit, an end character
 * of \x1A, and a .DM4 save filter.
 */
using QuateLio.Properties;
using System.IO.Ports;

namespace QuateLio
{
    class PulsarProbe : BaseCommDevice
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
            EndChar = '\x1A';
        }

        public override void SetupCommunication(out string filter, out string fileName, out string defaultExt)
        {
            filter = Utilities.BuildFilter(StrResources.stReaderProbeFile, "*.DM4");
            fileName = "*.DM4";
            defaultExt = "DM4";
        }
    }
}
