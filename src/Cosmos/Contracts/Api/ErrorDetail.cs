using System;

namespace Cosmos.Contracts.Api
{
    [Serializable]
    public class ErrorDetail
    {
        public ErrorDetail()
        { }

        /// <summary>
        /// Only domain, reason and message are required; resource id and display name default to
        /// null.
        /// </summary>
        public ErrorDetail(string domain, string reason, string message, Guid? resourceId = null,
            string displayResourceName = null)
            : this()
        {
            Domain = domain;
            Reason = reason;
            Message = message;
            ResourceId = resourceId;
            DisplayResourceName = displayResourceName;
        }

        public string Domain { get; set; }

        public string Reason { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Null when the error is not tied to one resource.
        /// </summary>
        public Guid? ResourceId { get; set; }

        /// <summary>
        /// The value of this property can be communicated from the client to
        /// users, e.g. "&lt;value&gt; is required."
        /// </summary>
        public string DisplayResourceName { get; set; }
    }
}
