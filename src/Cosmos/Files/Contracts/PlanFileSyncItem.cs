/*
 * Describes one plan file: its name, URL, uploader, content type, document definition id,
 * modification time and ETag. Unlike the nullable ids in the requests, DocumentDefinitionId always
 * holds a value.
 */
using System;

namespace Cosmos.Files.Contracts
{
    public class PlanFileSyncItem
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string UploadedByUsername { get; set; }
        public string UploadedByFullName { get; set; }
        public string ContentType { get; set; }
        public Guid DocumentDefinitionId { get; set; }
        public DateTime DateModified { get; set; }
        public string ETag { get; set; }
    }
}
