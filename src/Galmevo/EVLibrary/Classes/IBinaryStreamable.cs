using System.IO;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Data that writes itself to a binary stream and reads itself back.</summary>
    public interface IBinaryStreamable
    {
        void ReadBinary(BinaryReader br);
        void WriteBinary(BinaryWriter bw);
    }
}
