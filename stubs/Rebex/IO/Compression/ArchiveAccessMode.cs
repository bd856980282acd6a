// Stand-in for Rebex ZIP (licensed, not served): whether an archive is read or written.
namespace Rebex.IO.Compression
{
    public enum ArchiveAccessMode { Read, Write, ReadWrite }
}
