/*
 * Lists, uploads and downloads a plan's helix files through the external API. Listing and upload
 * requests send the active login's access token as a bearer header and build their URLs from the
 * configured API root plus the site and plan ids. An upload takes two requests: a POST that sends
 * the file type and byte count and returns a token with a URL and headers, then a PUT of the raw
 * bytes to that URL with those headers. Each call creates and disposes its own HttpClient, and a
 * failed HTTP status is logged and returned as null or false instead of thrown.
 */
using Cosmos.Authentication;
using Cosmos.Files.Contracts;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Galmevo.SPCosmos.Services
{
	public class FileService
	{
		/// <summary>
		/// Format templates: {0} is the site id and {1} the plan id, both written as standard
		/// hyphenated Guid strings by string.Format.
		/// </summary>
		private const string UploadBaseUrl = "/v3/{0}/plans/{1}/files/helix/upload";
		private const string FileListBaseUrl = "/v3/{0}/plans/{1}/files/helix/list";

		private const string DESIGN_FILE_TYPE = "design";
		private const string ACTUAL_FILE_TYPE = "actual";

		public static async Task<HelixFileList> GetDesignHelixFileList(Guid siteId, Guid planId)
		{
			var files = await GetHelixFileList(siteId, planId, DESIGN_FILE_TYPE);
			return files;
		}

		public static async Task<HelixFileList> GetActualHelixFileList(Guid siteId, Guid planId)
		{
			var files = await GetHelixFileList(siteId, planId, ACTUAL_FILE_TYPE);
			return files;
		}

		/// <summary>
		/// Returns false if the upload token could not be obtained or the PUT did not return a
		/// success status.
		/// </summary>
		public static async Task<bool> UploadHelix(Guid siteId, Guid planId, byte[] data)
		{
			var sas = await GetHelixSas(siteId, planId, data);
			if (sas == null)
			{
				return false;
			}

			using (HttpClient httpClient = new HttpClient())
			{
				var content = new ByteArrayContent(data);
				// The token's headers are copied onto the body's content headers so the PUT
				// carries exactly what the token requires.
				foreach(var header in sas.HttpHeaders)
				{
					content.Headers.Add(header.Key, header.Value);
				}

				HttpResponseMessage response = await httpClient.PutAsync(sas.Url, content);
				if (!response.IsSuccessStatusCode)
				{
					Calnoza.WinForms.AppUtils.LogError("GetHelixFileList failed: " + response.ReasonPhrase);
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// The token request always declares the design file type, whatever the data is, and sends
		/// the byte count as size.
		/// </summary>
		private static async Task<HelixFileUploadToken> GetHelixSas(Guid siteId, Guid planId, byte[] data)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri + GetUploadUrl(siteId, planId);
				var reqData = new UploadSas()
				{
					helixFileType = DESIGN_FILE_TYPE,
					size = data.Length
				};
				StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(reqData), System.Text.Encoding.UTF8, "application/json");
				HttpResponseMessage response = await httpClient.PostAsync(requestUri, content);
				if (!response.IsSuccessStatusCode)
				{
					var errorContent = await response.Content.ReadAsStringAsync();
					Calnoza.WinForms.AppUtils.LogError("GetHelixFileList failed: " + response.ReasonPhrase);
					return null;
				}

				var responseContent = await response.Content.ReadAsStringAsync();
				// Deserialization errors are not caught here; ExternalApiService.Deserialize
				// rethrows them as ApiException with status 500.
				return (HelixFileUploadToken)ExternalApiService.Deserialize(responseContent, typeof(HelixFileUploadToken));
			}
		}

		private static async Task<HelixFileList> GetHelixFileList(Guid siteId, Guid planId, string fileType)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri + GetFileListUrl(siteId, planId);
				var builder = new UriBuilder(requestUri);
				// Setting Query replaces any query already on the URI, giving for example
				// "?helixFileType=actual" for the actual list.
				builder.Query = $"helixFileType={fileType}";

				// The list is requested with a POST that has no body; the file type travels only
				// in the query string.
				HttpResponseMessage response = await httpClient.PostAsync(builder.Uri, null);
				if (!response.IsSuccessStatusCode)
				{
					Calnoza.WinForms.AppUtils.LogError("GetHelixFileList failed: " + response.ReasonPhrase);
					return null;
				}

				var responseContent = await response.Content.ReadAsStringAsync();
				return (HelixFileList)ExternalApiService.Deserialize(responseContent, typeof(HelixFileList));
			}
		}

		/// <summary>
		/// No authorization header is set here; the request goes straight to the URL carried in the
		/// list item. siteId and planId are not used.
		/// </summary>
		public static async Task<byte[]> DownloadHelixFile(Guid siteId, Guid planId, HelixFileListItem file)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				var response = await httpClient.GetAsync(file.Url);
				if (!response.IsSuccessStatusCode)
				{
					Calnoza.WinForms.AppUtils.LogError("DownloadHelixFile failed: " + response.ReasonPhrase);
					return null;
				}

				var retVal = await response.Content?.ReadAsByteArrayAsync();
				return retVal;
			}
		}

		private static string GetUploadUrl(Guid siteId, Guid planId)
		{
			return string.Format(UploadBaseUrl, siteId, planId);
		}

		private static string GetFileListUrl(Guid siteId, Guid planId)
		{
			return string.Format(FileListBaseUrl, siteId, planId);
		}

		private class UploadSas
		{
			public string helixFileType { get; set; }
			public int size { get; set; }
		}
	}
}
