/*
 * Carries a site-configuration validation failure and turns it into an API Error. The reason code,
 * optional resource id and display name are fixed at construction and are read back only by the
 * Error property.
 */
using Cosmos.Contracts.Api;
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts
{
    public class InvalidSiteConfigException : Exception
    {
        private const string ErrorMessage = "Could not deserialize the specified site configuration. The request body is null or invalid.";
        private readonly string reason;
        private readonly Guid? resourceId;
        private readonly string displayResourceName;

        /// <summary>
        /// Default used when the loaded JSON object is null; it reports InvalidModel with the
        /// generic message.
        /// </summary>
        public InvalidSiteConfigException()
            : this(ErrorMessage, ErrorDetailReason.InvalidModel, null, null)
        {
        }

        public InvalidSiteConfigException(string message, string reason, Guid? resourceId, string displayResourceName)
            : base(message)
        {
            this.reason = reason;
            this.resourceId = resourceId;
            this.displayResourceName = displayResourceName;
        }

        /// <summary>
        /// Builds a new Error on each read: code 400, the fixed text "Validation failed.", and one
        /// ErrorDetail whose message is this exception's Message.
        /// </summary>
        public Error Error
        {
            get
            {
                return new Error
                {
                    Code = 400,
                    Message = "Validation failed.",
                    Errors = new List<ErrorDetail>
                    {
                        new ErrorDetail
                                (
                                    ErrorDomain.Name,
                                    reason,
                                    Message,
                                    resourceId,
                                    displayResourceName
                                )
                    }
                };
            }
        }
    }
}
