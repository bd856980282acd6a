/*
 * Describes the metadata a file carries: text fields such as title and author, an integer
 * revision, and a thumbnail held as raw bytes.
 */
namespace QuateLio
{
    public interface IFileHeader
    {
        string Title { get; set; }

        string Author { get; set; }

        string Description { get; set; }

        string FileVersion { get; set; }

        string ApplicationName { get; set; }

        int Revision { get; set; }

        byte[] Thumbnail { get; set; }
    }
}
