/*
 * One comment on a file, with who created it, their username and when.
 */
using System;

namespace Cosmos.Files.Contracts
{
    public class FileComment
    {
        public string Comment { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedByUsername { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
