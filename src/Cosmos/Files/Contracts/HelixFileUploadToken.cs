/*
 * Upload token holding a request id, URL, an already-exists flag and a header dictionary that
 * starts out null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Files.Contracts
{
    public class HelixFileUploadToken
    {
        public Guid RequestId { get; set; }
        public string Url { get; set; }
        public Dictionary<string, string> HttpHeaders { get; set; }
        public bool AlreadyExists { get; set; }
    }
}
