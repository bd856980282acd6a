using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galmevo.SPCosmos.Services;
using RestSharp;

namespace Galmevo.SPCosmos.Client
{
    /// <summary>
    /// Sends the requests of the API classes through RestSharp and turns bodies to and from JSON
    /// with the settings of ExternalApiService.
    /// </summary>
    public class ApiClient
    {
        public RestClient RestClient { get; set; }

        public ApiClient(string basePath)
        {
            if (string.IsNullOrEmpty(basePath))
                throw new ArgumentException("basePath cannot be empty");

            RestClient = new RestClient(basePath);
        }

        private RestRequest PrepareRequest(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType)
        {
            // The base path may carry a path of its own (e.g. "https://host/api/"), so the
            // operation path is joined to it rather than replacing it.
            RestRequest request = ExternalApiService.PrepareRequest(path.TrimStart('/'), method, queryParams, postBody, headerParams, formParams, pathParams, contentType);
            foreach (var param in fileParams)
                request.Files.Add(param.Value);
            return request;
        }

        public object CallApi(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType)
        {
            RestRequest request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return RestClient.Execute(request);
        }

        public async Task<object> CallApiAsync(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType, CancellationToken cancellationToken = default(CancellationToken))
        {
            RestRequest request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return await RestClient.ExecuteTaskAsync(request, cancellationToken);
        }

        /// <summary>
        /// Dates go out in ISO 8601 round-trip form; lists are joined with commas.
        /// </summary>
        public string ParameterToString(object obj)
        {
            if (obj is DateTime)
                return ((DateTime)obj).ToString(ExternalApiService.ISO8601_DATETIME_FORMAT, CultureInfo.InvariantCulture);
            if (obj is DateTimeOffset)
                return ((DateTimeOffset)obj).ToString(ExternalApiService.ISO8601_DATETIME_FORMAT, CultureInfo.InvariantCulture);
            if (obj is bool)
                return (bool)obj ? "true" : "false";
            if (obj is ICollection collection)
                return string.Join(",", collection.Cast<object>().Select(ParameterToString));
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A list under the "multi" format gives one pair per item; anything else gives one pair.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ParameterToKeyValuePairs(string collectionFormat, string name, object value)
        {
            var parameters = new List<KeyValuePair<string, string>>();
            if (value is ICollection collection && collectionFormat == "multi")
            {
                foreach (var item in collection)
                    parameters.Add(new KeyValuePair<string, string>(name, ParameterToString(item)));
            }
            else
            {
                parameters.Add(new KeyValuePair<string, string>(name, ParameterToString(value)));
            }
            return parameters;
        }

        public string SelectHeaderContentType(string[] contentTypes)
        {
            return ExternalApiService.SelectHeaderContentType(contentTypes);
        }

        public string SelectHeaderAccept(string[] accepts)
        {
            return ExternalApiService.SelectHeaderAccept(accepts);
        }

        public string Serialize(object obj)
        {
            return ExternalApiService.Serialize(obj);
        }

        /// <summary>
        /// Raw bytes and text are handed back as they came; JSON goes through ExternalApiService.
        /// An empty body gives null.
        /// </summary>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(byte[]))
                return response.RawBytes;
            if (type == typeof(string))
                return response.Content;
            if (string.IsNullOrEmpty(response.Content))
                return null;
            return ExternalApiService.Deserialize(response.Content, type);
        }
    }
}
