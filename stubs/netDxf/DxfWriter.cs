// Part of the netDxf stand-in (netDxf is not served): writes ASCII DXF group-code/value pairs.
using System.Globalization;
using System.IO;

namespace netDxf
{
    internal class DxfWriter
    {
        private readonly TextWriter _Writer;

        public DxfWriter(TextWriter writer)
        {
            _Writer = writer;
        }

        public void Write(int code, string value)
        {
            _Writer.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            _Writer.WriteLine(value);
        }

        public void Write(int code, double value) => Write(code, value.ToString("R", CultureInfo.InvariantCulture));

        public void Write(int code, short value) => Write(code, value.ToString(CultureInfo.InvariantCulture));

        public void Write(int code, int value) => Write(code, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>A point: code, code + 10, code + 20.</summary>
        public void Write(int code, Vector3 value)
        {
            Write(code, value.X);
            Write(code + 10, value.Y);
            Write(code + 20, value.Z);
        }
    }
}
