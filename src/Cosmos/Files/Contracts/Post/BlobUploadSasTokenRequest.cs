/*
 * Request for a blob upload token, giving a blob name, a long size, a content type, and nullable
 * plan and defined-document ids.
 */
using System;

namespace Cosmos.Files.Contracts.Post
{
    public class BlobUploadSasTokenRequest
    {
        public Guid? PlanId { get; set; }
        public string BlobName { get; set; }
        public long BlobSize { get; set; }
        public string ContentType { get; set; }
        public Guid? DefinedDocumentId { get; set; }
    }
}
