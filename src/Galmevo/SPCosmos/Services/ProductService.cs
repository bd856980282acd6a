/*
 * Fetches site and global product catalogues from the external API, sending the active login's
 * access token as a bearer header. Query strings are built by hand from the optional filters, and
 * any non-success status returns null. The raw reply is deserialized with this class's own
 * settings, and when a debugger is attached and c:\projects exists, a copy of it is also written
 * there.
 */
using Cosmos.Authentication;
using Cosmos.Products.Contracts.Get;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Galmevo.SPCosmos.Classes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using SPFeatures = QuateLio.SPFeatures;
using AppUtils = Calnoza.WinForms.AppUtils;

namespace Galmevo.SPCosmos.Services
{
	public class ProductService
	{
		/// <summary>
		/// C# picks this overload over the optional-parameter one for a single argument, so this
		/// form always sends includeDeleted=False and no product type filter.
		/// </summary>
		public static async Task<SiteProductsArray> GetProducts(Guid? siteId)
		{
			var products = await GetProducts(siteId, null, false);
			return products;
		}

		public static async Task<SiteProductsArray> GetProducts(Guid? siteId, List<string> productTypes = null, bool? includeDeleted = null)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri + $"v3/{siteId}/products";
				List<string> parameters = new List<string>();
				if (productTypes != null)
				{
					foreach(var productType in productTypes)
					{
						// Each type repeats the key, e.g. ["a","b"] gives
						// productTypes=a&productTypes=b.
						parameters.Add("productTypes=" + productType);
					}

				}
				if(includeDeleted != null)
				{
					// A bool formats as "True" or "False", so the query reads includeDeleted=True
					// or includeDeleted=False.
					parameters.Add($"includeDeleted={includeDeleted}");
				}

				// The "?" is added only when at least one filter is present, so an unfiltered call
				// has a bare path.
				if(parameters.Count > 0)
				{
					requestUri += "?" + string.Join("&", parameters);
				}

				HttpResponseMessage response = await httpClient.GetAsync(requestUri);
				if (!response.IsSuccessStatusCode)
				{
					return null;
				}

				var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				// A side copy of the raw reply for inspection; it is overwritten on each call and
				// does not change what is returned.
				if (Debugger.IsAttached && Directory.Exists(@"c:\projects"))
				{
					File.WriteAllText(@"c:\projects\site_products.json", responseContent);
				}
				return JsonConvert.DeserializeObject<SiteProductsArray>(responseContent, GetDeserializationSettings);
			}
		}

		public static async Task<ProductsArray> GetGlobalProducts(string countryCode)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri + $"v3/products";
				List<string> parameters = new List<string>();
				if (countryCode != null)
				{
					// A null country code omits the filter and requests the unfiltered global
					// list.
					parameters.Add("countryCode=" + countryCode);
				}

				if (parameters.Count > 0)
				{
					requestUri += "?" + string.Join("&", parameters);
				}

				HttpResponseMessage response = await httpClient.GetAsync(requestUri);
				if (!response.IsSuccessStatusCode)
				{
					return null;
				}

				var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (Debugger.IsAttached && Directory.Exists(@"c:\projects"))
				{
					File.WriteAllText(@"c:\projects\products.json", responseContent);
				}
				return JsonConvert.DeserializeObject<ProductsArray>(responseContent, GetDeserializationSettings);
			}
		}

		/// <summary>
		/// A new settings object on each read, with the same converters as
		/// NotificationService.GetDeserializationSettings.
		/// </summary>
		public static JsonSerializerSettings GetDeserializationSettings => new JsonSerializerSettings
		{
			DateFormatHandling = DateFormatHandling.IsoDateFormat,
			DateTimeZoneHandling = DateTimeZoneHandling.Utc,
			NullValueHandling = NullValueHandling.Include,
			Converters = new List<JsonConverter>
			{
				new Iso8601TimeSpanConverter(),
				new UnknownStringEnumConverter()
			}
		};
	}
}
