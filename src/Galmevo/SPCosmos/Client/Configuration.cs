using System;
using System.Collections.Generic;
using Cosmos.Authentication;

namespace Galmevo.SPCosmos.Client
{
    /// <summary>
    /// Base path, default headers and access token of the API classes. The default one points at the
    /// external API of the configured Cosmos environment.
    /// </summary>
    public class Configuration
    {
        private static Configuration _default;
        private string _basePath;

        /// <summary>
        /// A status of 400 or above, or no answer at all, becomes an ApiException.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.Content), response.Content);
            }
            if (status == 0)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            }
            return null;
        };

        public static Configuration Default
        {
            get
            {
                if (_default == null)
                    _default = new Configuration { BasePath = CosmosConfiguration.ExternalApiUri().AbsoluteUri };
                return _default;
            }
            set { _default = value; }
        }

        /// <summary>
        /// Setting the base path makes a new ApiClient for it.
        /// </summary>
        public string BasePath
        {
            get { return _basePath; }
            set
            {
                _basePath = value;
                ApiClient = new ApiClient(_basePath);
            }
        }

        public ApiClient ApiClient { get; set; }

        public IDictionary<string, string> DefaultHeader { get; set; } = new Dictionary<string, string>();

        public string AccessToken { get; set; }

        public void AddDefaultHeader(string key, string value)
        {
            DefaultHeader[key] = value;
        }
    }
}
