/*
 * Submits support tickets to the external API as a multipart form and turns the reply into a
 * SupportTicketResult. The given site id is sent as the ticket's site only if it appears in the
 * site list fetched through SiteService; otherwise the license site id, or an empty string, takes
 * its place. The form carries the request fields, plan and site metadata, a variant label and a
 * stage, plus any log, plan file or screenshot attachments chosen by a flag mask and loaded fully
 * into memory first. A 201 reply gives a ticket id, a 400 or 503 reply gives an error text, and an
 * exception during the POST or reply parsing becomes a failed result instead of propagating.
 */
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts.Get;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Internal;
using Newtonsoft.Json;
using Galmevo.SPCosmos.Classes;
using QuateLio.ZenDesk;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using SPFeatures = QuateLio.SPFeatures;
using Logger = Calnoza.WinForms.AppUtils;
using CalnozaLog = Calnoza.Utils.IO.LogFile;

namespace Galmevo.SPCosmos.Services
{
	/// <summary>
	/// Service to ask the ExternalApi to submit ZenDesk requests
	/// </summary>
	public class NotificationService
	{
		public static readonly int MAX_ATTACHMENT_SIZE = 10 * 1024 * 1024; // 10M
		public static readonly int MAX_TOTAL_ATTACHMENT_SIZE = 20 * 1024 * 1024; // 20M

		static string ExternalApiUri()
		{
			// Always resolves the API root for the Test environment, unlike the other services,
			// which use the default ExternalApiUri overload.
			return CosmosConfiguration.ExternalApiUri(CosmosEnvironment.Test).AbsoluteUri;
		}

		// Check the API, given the guid is that of a valid site
		static async Task<bool> CheckSiteApproval(Guid? guid)
		{
			if (guid == null)
			{
				return false;
			}
			try
			{
				// The list is requested with two filter strings; any exception, including a failed
				// lookup, is treated the same as the site not being found.
				SiteList siteList = await SiteService.GetSiteList(null, new string[] { "control", "blast_management" }, null);
				return siteList.Sites.Select(x => x.Id).Contains(guid.Value);
			}
			catch (Exception)
			{
				// May have the guid of a proper site, but a site list couldn't be found..?
				return false;
			}
		}

		public class SupportTicketResult
		{
			public bool Result;
			public string TicketId;
			public string Error;
		}

		/// <summary>
		/// Various parameters can be passed in. filesToAttach is a mask (CosmosZenDeskConnector.FilesToAttach) for what files should be automatically attached to the ticket.
		/// </summary>
		public static async Task<SupportTicketResult> SupportTicket(
			CosmosZenDeskConnector.RequestType type,
			CosmosZenDeskConnector.RequestPriority priority,
			string subject,
			string description,
			CosmosZenDeskConnector.FilesToAttach filesToAttach,
			CosmosZenDeskConnector.ZenDeskApplication application,
			Version version,
			Guid? siteId,
			Guid? planId,
			string planName,
			Guid? licenseSiteId,
			string spFilename,
			byte[] screenshot)
		{
			var isSiteApproved = await CheckSiteApproval(siteId);
			Logger.LogDebug($"Site {siteId?.ToString() ?? "not set"} OK: {isSiteApproved}");

			// Example: an approved site id is sent as-is; an unapproved one with no license site
			// id sends "". An approved id is never null, because CheckSiteApproval returns false
			// for null.
			var tempSiteId = isSiteApproved ? siteId?.ToString() : (licenseSiteId?.ToString() ?? string.Empty);
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = ExternalApiUri() + "v3/supportTicket";
				using (var formData = new MultipartFormDataContent())
				{
					formData.Add(new StringContent(type.ToString()), "Type");
					formData.Add(new StringContent(priority.ToString()), "Priority");
					formData.Add(new StringContent(subject), "Subject");
					formData.Add(new StringContent(description), "Description");
					formData.Add(new StringContent(application.ToString()), "ApplicationName");
					formData.Add(new StringContent(version.ToString(3)), "ApplicationVersion");
					formData.Add(new StringContent(tempSiteId), "SiteId");
					formData.Add(new StringContent(planId?.ToString() ?? string.Empty), "metadata[planId]");
					formData.Add(new StringContent(planName ?? string.Empty), "metadata[planName]");
					// The original site id is always sent as metadata, even when SiteId above fell
					// back to the license site.
					formData.Add(new StringContent(siteId?.ToString() ?? string.Empty), "metadata[planSiteId]");
					formData.Add(new StringContent(licenseSiteId?.ToString() ?? string.Empty), "metadata[licenseSiteId]");
					formData.Add(new StringContent(GetVersion()), "metadata[variant]");
					formData.Add(new StringContent(GetEnvironment()), "metadata[stage]");

					var attachments = GetAttachments(filesToAttach, spFilename, screenshot);
					if (attachments != null)
					{
						foreach (var attach in attachments)
						{
							using (var stream = new MemoryStream())
							{
								// Each attachment is copied into a byte array. The part's content
								// type comes from the next line, not from the IFormFile's
								// ContentType, and every part shares the field name "Attachments".
								attach.CopyTo(stream);
								var content = new ByteArrayContent(stream.ToArray());
								content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("multipart/form-data");
								formData.Add(content, "Attachments", attach.FileName);
							}
						}
					}

					// Only the POST and reply parsing are inside this try; building the form and
					// reading attachments can still throw to the caller.
					try
					{
						var response = await httpClient.PostAsync(requestUri, formData);
						if (response.StatusCode == System.Net.HttpStatusCode.Created)
						{
							// Only 201 Created counts as success; any other 2xx status goes to the
							// last branch.
							var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
							var support = JsonConvert.DeserializeObject<SupportTicketResponse>(responseBody, GetDeserializationSettings);
							return new SupportTicketResult() { Result = true, TicketId = support.ticketId, Error = "" };
						}
						else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
						{
							var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
							var support = JsonConvert.DeserializeObject<SupportTicketException>(responseBody, GetDeserializationSettings);
							string reason = support.message;
							// Only the first error's reason is appended after the message,
							// separated by a newline.
							if (support.errors.Length > 0)
							{
								reason += Environment.NewLine + support.errors[0].reason;
							}

							return new SupportTicketResult() { Result = false, Error = reason };
						}
						else
						{
							// Example: a 401 reply gives "Unknown response: Unauthorized".
							return new SupportTicketResult() { Result = false, Error = string.Format("Unknown response: {0}", response.StatusCode) };
						}
					}
					catch (Exception x)
					{
						return new SupportTicketResult() { Result = false, Error = "Exception: " + x.Message };
					}
				}
			}
		}

		/// <summary>
		/// Maps the app variant to the label sent as metadata[variant]; any variant not listed
		/// falls back to "Standard".
		/// </summary>
		private static string GetVersion()
		{
			if (SPFeatures.Variant == SPFeatures.SPVariant.Shotplus)
			{
				return "Standard";
			}
			else if (SPFeatures.Variant == SPFeatures.SPVariant.ShotplusPrem)
			{
				return "Premier";
			}
			else if(SPFeatures.Variant == SPFeatures.SPVariant.ShotplusGalmevo)
			{
				return "Galmevo";
			}
			return "Standard"; // Better than nothing, having finished the app should be indicative of this...
		}

		/// <summary>
		/// The stage sent with every ticket is fixed, independent of the environment used by
		/// ExternalApiUri.
		/// </summary>
		private static string GetEnvironment()
		{
			return "Production";
		}

		/// <summary>
		/// Each read builds a new settings object, so a caller that changes one cannot affect other
		/// callers.
		/// </summary>
		public static JsonSerializerSettings GetDeserializationSettings => new JsonSerializerSettings
		{
			DateFormatHandling = DateFormatHandling.IsoDateFormat,
			DateTimeZoneHandling = DateTimeZoneHandling.Utc,
			NullValueHandling = NullValueHandling.Include,
			Converters = new List<JsonConverter>
			{
				new Microsoft.Rest.Serialization.Iso8601TimeSpanConverter(),
				new Galmevo.SPCosmos.Classes.UnknownStringEnumConverter()
			}
		};

		/// <summary>
		/// Returns null for None so the caller skips attachments entirely; otherwise the list can
		/// still be empty, because AddFile skips files that do not exist.
		/// </summary>
		private static List<IFormFile> GetAttachments(CosmosZenDeskConnector.FilesToAttach filesToAttach, string spFilename, byte[] screenshot)
		{
			if (filesToAttach == CosmosZenDeskConnector.FilesToAttach.None)
			{
				return null;
			}

			List<IFormFile> formData = new List<IFormFile>();

			if (filesToAttach.HasFlag(CosmosZenDeskConnector.FilesToAttach.SPFile) && !string.IsNullOrEmpty(spFilename))
			{
				AddFile(formData, spFilename, "shotplus_file", "application/zip");
			}
			if (filesToAttach.HasFlag(CosmosZenDeskConnector.FilesToAttach.ApplicationLog))
			{
				AddFile(formData, CalnozaLog.Instance.FullName(), "application_log", "text/plain");
			}
			if (filesToAttach.HasFlag(CosmosZenDeskConnector.FilesToAttach.SessionLog))
			{
				AddFile(formData, CalnozaLog.Instance.SessionName(), "session_log", "text/plain");
			}
			if (filesToAttach.HasFlag(CosmosZenDeskConnector.FilesToAttach.Screenshot))
			{
				// The screenshot bytes are wrapped as a JPEG form file with a fixed name and file
				// name; unlike AddFile, nothing checks that data is present.
				var stream = new MemoryStream(screenshot);
				var file = new FormFile(stream, 0, stream.Length, "screenshot", "screenshot.jpg");
				file.Headers = new HeaderDictionary();
				file.ContentType = "image/jpeg";
				formData.Add(file);
			}

			return formData;
		}

		/// <summary>
		/// Reads the whole file into memory and closes it before the upload. The stream is rewound
		/// to 0 so the form file reads from the start, and the length comes from FileInfo.
		/// </summary>
		private static void AddFile(List<IFormFile> formData, string origFilename, string name, string contentType)
		{
			if (!File.Exists(origFilename))
			{
				return;
			}

			MemoryStream stream = new MemoryStream();
			using (var fileStream = File.OpenRead(origFilename))
			{
				fileStream.CopyTo(stream);
			}
			stream.Position = 0;
			FileInfo info = new FileInfo(origFilename);
			var file = new FormFile(stream, 0, info.Length, name, Path.GetFileName(origFilename));
			file.Headers = new HeaderDictionary();
			file.ContentType = contentType;
			formData.Add(file);
		}

		/// <summary>
		/// Shape of the 201 reply body; only ticketId is used.
		/// </summary>
		public class SupportTicketResponse
		{
			public string ticketId { get; set; }
			public string status { get; set; }
		}

		/// <summary>
		/// Shape of the 400 and 503 reply bodies, read for message and the first entry of errors.
		/// </summary>
		public class SupportTicketException
		{
			public int code { get; set; }
			public string message { get; set; }
			public SupportTicketExceptionErrors[] errors { get; set; }
		}

		public class SupportTicketExceptionErrors
		{
			public string domain { get; set; }
			public string reason { get; set; }
			public string message { get; set; }
		}
	}
}
