using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCosmos.Client;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galmevo.SPCosmos.Services
{
	public class ExternalApiService
	{
		public const string ISO8601_DATETIME_FORMAT = "o";
		/// <summary>
		/// Inbound settings used by Deserialize. Converter order matters to Newtonsoft: the first
		/// converter whose CanConvert accepts a type handles it, so UnknownStringEnumConverter is
		/// consulted before the general StringEnumConverter.
		/// </summary>
		private static JsonSerializerSettings serializerSettings = new JsonSerializerSettings
		{
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			DateFormatHandling = DateFormatHandling.IsoDateFormat,
			DateTimeZoneHandling = DateTimeZoneHandling.Utc,
			NullValueHandling = NullValueHandling.Include,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ContractResolver = new ReadOnlyJsonContractResolver(),
			Converters = new List<JsonConverter>
						{
							new Microsoft.Rest.Serialization.Iso8601TimeSpanConverter(),
							new Cosmos.HoleLogic.DesignAdjustments.Json.HoleActionConverter(),
							new Galmevo.SPCosmos.Classes.UnknownStringEnumConverter(),
							new Newtonsoft.Json.Converters.StringEnumConverter(),
							new Cosmos.Products.Contracts.Serialization.ProductJsonCreationConverter(),
						}
		};

		/// <summary>
		/// Outbound settings: camelCase property names, enums as strings, and defaults written out,
		/// so request bodies differ in shape from what Deserialize expects.
		/// </summary>
		public static JsonSerializerSettings serializerSettingsOut = new JsonSerializerSettings
		{
			DefaultValueHandling = DefaultValueHandling.Include,
			ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
			{
				NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
			},
			DateTimeZoneHandling = DateTimeZoneHandling.Utc,
			Converters = new List<JsonConverter> { new Newtonsoft.Json.Converters.StringEnumConverter() }
		};

		/// <summary>
		/// Serialize an object into JSON string
		/// </summary>
		/// <param name="obj">Object</param>
		/// <returns>JSON string</returns>
		public static string Serialize(object obj)
		{
			try
			{
				// Null input returns null instead of the JSON literal "null".
				return obj != null ? JsonConvert.SerializeObject(obj, serializerSettingsOut) : null;
			}
			catch (Exception ex)
			{
				// Every serializer failure surfaces as ApiException with code 500, so callers
				// cannot tell a bad payload from a server error by the code alone.
				throw new ApiException(500, ex.Message);
			}
		}

		/// <summary>
		/// Deserialize the JSON string into a proper object
		/// </summary>
		/// <param name="content">HTTP body (e.g. string, JSON)</param>
		/// <param name="type">Object type</param>
		/// <returns>Object representation of the JSON string</returns>
		public static object Deserialize(string content, Type type)
		{
			try
			{
				return JsonConvert.DeserializeObject(content, type, serializerSettings);
			}
			catch (Exception ex)
			{
				// Malformed or mismatched JSON is reported as ApiException 500; the original
				// exception type is not kept.
				throw new ApiException(500, ex.Message);
			}
		}

		/// <summary>
		/// Check if the given MIME is a JSON MIME.
		/// JSON MIME examples:
		///   application/json
		///   application/json; charset=UTF8
		///   APPLICATION/JSON
		///   application/vnd.company+json
		/// </summary>
		/// <param name="mime">MIME</param>
		/// <returns>Returns True if MIME type is json.</returns>
		public static bool IsJsonMime(string mime)
		{
			// Case-insensitive; matches application/json or any type/subtype ending in +json,
			// optionally followed by parameters after ";".
			var jsonRegex = new Regex("(?i)^(application/json|[^;/ \t]+/[^;/ \t]+[+]json)[ \t]*(;.*)?$");
			// application/json-patch+json already matches the +json rule; the explicit check only
			// repeats it.
			return mime != null && (jsonRegex.IsMatch(mime) || mime.Equals("application/json-patch+json"));
		}

		/// <summary>
		/// Select the Content-Type header's value from the given content-type array:
		/// if JSON type exists in the given array, use it;
		/// otherwise use the first one defined in 'consumes'
		/// </summary>
		/// <param name="contentTypes"></param>
		/// <returns>The Content-Type header to use.</returns>
		public static string SelectHeaderContentType(string[] contentTypes)
		{
			// An empty list falls back to JSON; a null array throws.
			if (contentTypes.Length == 0)
				return "application/json";

			foreach (var contentType in contentTypes)
			{
				// Returns the entry in its original case even though matching uses the lowered
				// form.
				if (IsJsonMime(contentType.ToLower()))
					return contentType;
			}

			// No JSON type present: the first declared type wins, e.g.
			// {"text/plain","application/xml"} gives "text/plain".
			return contentTypes[0];  // use the first content type specified in 'consumes'
		}

		/// <summary>
		/// Select the Accept header's value from the given accepts array:
		/// if JSON exists in the given array, use it;
		/// otherwise use all of them (joining into a string)
		/// </summary>
		/// <param name="accepts">The accepts array to select from</param>
		/// <returns>The Accept header to use.</returns>
		public static string SelectHeaderAccept(string[] accepts)
		{
			// Null means no Accept header should be sent.
			if (accepts.Length == 0)
				return null;

			if (accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase))
				return "application/json";

			// Without JSON, all types are offered, e.g. {"text/plain","application/xml"} gives
			// "text/plain,application/xml".
			return string.Join(",", accepts);
		}

        /// <summary>
        /// Create request object
        /// </summary>
        /// <param name="path">The endpoint specific path</param>
        /// <param name="method">What type of Http call is being made</param>
        /// <param name="queryParams">List of query/value to be appended to the url</param>
        /// <param name="postBody">Object to be used as the POST body</param>
        /// <param name="headerParams">List of headers to be put on the request object</param>
        /// <param name="formParams">List of formParams</param>
        /// <param name="pathParams">List of params that are to serve as tokens in the url</param>
        /// <param name="contentType">content type to be used for this request</param>
        /// <returns>Request object to be sent off</returns>
        public static RestRequest PrepareRequest(
            string path, Method method,
            List<KeyValuePair<string, string>> queryParams,
            Object postBody, Dictionary<string, string> headerParams,
            Dictionary<string, string> formParams, Dictionary<string, string> pathParams,
            string contentType)
		{
			// All parameter collections must be non-null; each loop throws on null.
			var request = new RestRequest(path, method);

			// add path parameter
			foreach (var param in pathParams)
				request.AddParameter(param.Key, param.Value, ParameterType.UrlSegment);

			// add header parameter
			foreach (var param in headerParams)
				request.AddHeader(param.Key, param.Value);

			// add query parameter
			foreach (var param in queryParams)
				request.AddQueryParameter(param.Key, param.Value);

			// add form parameter
			foreach (var param in formParams)
				request.AddParameter(param.Key, param.Value);

			// add body
			if (postBody != null)
			{
				// The content type is passed as the parameter name, which RestSharp uses as the
				// body's content type.
				request.AddParameter(contentType, postBody, ParameterType.RequestBody);
			}

			return request;
		}
	}
}
