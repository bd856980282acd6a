/*
 * Shared contract for Point, Line, Polyline and Polygon: a one-character type tag used when lists
 * are serialized, versioned binary read/write, map-style JSON output and indexed access to
 * vertices.
 */
using System.IO;

namespace Galmevo.Shotplus.BlisData
{
    public interface IShape
    {
        char ShapeType();
        void WriteToStream(Stream stream);
        void ReadFromStream(Stream stream, int version);
        void WriteToStream(BinaryWriter bw);
        void ReadFromStream(BinaryReader br, int version);
        string ToJSON(string defaultStyle, string name, string description, string markerType);
        Point this[int i] { get; set; }
        int Count { get; }
        string Color { get; }
    }
}
