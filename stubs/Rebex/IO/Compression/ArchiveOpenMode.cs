// Stand-in for Rebex ZIP (licensed, not served): how an archive file is opened.
namespace Rebex.IO.Compression
{
    public enum ArchiveOpenMode { Open, OpenOrCreate, Create, CreateNew }
}
