/*
 * Lists Helix files; Files defaults to an empty array rather than null.
 */
using System;

namespace Cosmos.Files.Contracts
{
    public class HelixFileList
    {
        public HelixFileListItem[] Files { get; set; } = Array.Empty<HelixFileListItem>();
    }
}
