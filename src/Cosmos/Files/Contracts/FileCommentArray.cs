/*
 * Wraps an array of file comments, which starts out null.
 */
namespace Cosmos.Files.Contracts
{
    public class FileCommentArray
    {
        public FileComment[] Comments { get; set; }
    }
}
