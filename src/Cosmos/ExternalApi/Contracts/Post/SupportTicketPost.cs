/*
 * Support ticket input: type, priority, subject, description, application, site, free-form
 * metadata and uploaded attachments.
 */
using Cosmos.Contracts.Api.Swagger;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;

namespace Cosmos.ExternalApi.Contracts.Post
{
    [ExcludeFromApiDocument("customer")]
    public class SupportTicketPost
    {
        public SupportTicketType Type { get; set; }
        public SupportTicketPriority Priority { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public SupportTicketApplicationName ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public Guid SiteId { get; set; }
        /// <summary>
        /// Keys compare case-insensitively, so "Build" and "build" are one entry, and calling Add
        /// with both throws.
        /// </summary>
        public Dictionary<string, string> Metadata { get; set; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// IFormFile holds files uploaded with the HTTP request. The list starts empty.
        /// </summary>
        public List<IFormFile> Attachments { get; set; } = new List<IFormFile>();
    }
}
