using ValneTix.Common;
using log4net;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Net;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// Client class to post data to the configured ODF web services
	/// </summary>
	public static class ODFWebClient
	{
		/// <summary>
		/// A single client is shared by all posts, so the headers set below apply to every later
		/// request until the next post resets them.
		/// </summary>
		private static readonly HttpClient s_client = new HttpClient();
		private static readonly ILog s_log = LogManager.GetLogger(typeof(ODFWebClient));
		private static string s_lastError = "";

		/// <summary>
		/// Gets the last error converted to a message
		/// </summary>
		public static string LastError => s_lastError;

		/// <summary>
		/// Posts a new ODF message to the ODF web service
		/// </summary>
		public static async void PostData(ODFMessage msg)
		{
			// Posting does nothing unless ODF settings exist and posting is enabled.
			if (msg.Tournament.ODFSettings == null || !msg.Tournament.ODFSettings.EnablePost)
			{
				return;
			}

			s_client.DefaultRequestHeaders.Remove("x-micro-odf");
			s_client.DefaultRequestHeaders.Authorization = null;
			if (!String.IsNullOrEmpty(msg.Tournament.ODFSettings.Token))
			{
				if (msg.Tournament.ODFSettings.Branding == "Microplus")
				{
					// The old header value is removed first, because Add would otherwise keep both
					// values.
					s_client.DefaultRequestHeaders.Remove("x-micro-odf");
					s_client.DefaultRequestHeaders.Add("x-micro-odf", msg.Tournament.ODFSettings.Token);
				}
				else
				{
					// When no token is set, no credential header is sent.
					s_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", msg.Tournament.ODFSettings.Token);
				}
			}

			// TLS 1.1 and 1.2 are added to the enabled protocols without removing any.
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			// Several service addresses can be given, separated by ';'; all of them are posted to
			// concurrently.
			var urls = msg.Tournament.ODFSettings.CRSUrl.Split(';');

			s_lastError = "";
			var tasks = urls.Select(async url =>
			{
				using (var content = new StringContent(msg.Xml, Encoding.UTF8, "application/xml"))
				{
					try
					{
						HttpResponseMessage response = await s_client.PostAsync(url, content);
						if (!response.IsSuccessStatusCode)
						{
							string responseString = await response.Content.ReadAsStringAsync();
							// Error text includes the whole XML body, so LastError can grow large.
							return $"Error publishing {msg.DocumentType} to {url}: StatusCode={response.StatusCode}, response={responseString}, xml={msg.Xml}";
						}
						else
						{
							return $"Sent {msg.DocumentType} to {url}";
						}
					}
					catch (Exception ex)
					{
						var errorMessage = $"Exception publishing {msg.DocumentType} to {url}: msg={ex.Message}, xml={msg.Xml}";
						s_log.Error(errorMessage, ex);
						return errorMessage;
					}
				}
			});

			// LastError collects only failures, separated by spaces; successes are only logged.
			foreach (var result in await Task.WhenAll(tasks))
			{
				if (result.StartsWith("Sent", StringComparison.Ordinal))
				{
					s_log.Info(result);
				}
				else
				{
					s_lastError = s_lastError + result + " ";
				}
			}
		}
	}
}
