/*
 * Exchanges data with the CRS service over one shared static HttpClient: it downloads participant
 * data into a temp file and posts finished ODF messages. Both calls set the bearer token on the
 * shared client before their request, block on the async result, and log failures instead of
 * throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Text;
using log4net;
using Newtonsoft.Json;

namespace ValneTix.Model.Core.ODF
{
	public static class ODFWebClient
	{
		static private HttpClient s_client = new HttpClient();
		static ILog s_log = log4net.LogManager.GetLogger(typeof(ODFWebClient));

		/// <summary>
		/// Shape of the JSON envelope returned by the participant download; code is a string, and
		/// data holds the payload text.
		/// </summary>
		public class ODFDownloadData
		{
			public string code { get; set; }
			public string message { get; set; }
			public string data { get; set; }
		}

		public static string GetParticipantXml(ODFSettings settings)
		{
			if (settings == null)
				return null;
			s_client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", settings.Token);
			string url = settings.CRSUrl + "/DT_PARTIC/FEN";
			try
			{
				HttpResponseMessage response = s_client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode)
				{
					String responseContent = response.Content.ReadAsStringAsync().Result;
					ODFDownloadData data = JsonConvert.DeserializeObject<ODFDownloadData>(responseContent);
					// HTTP success is not enough: the envelope's own code must be the string 200.
					// Otherwise this throws into the catch below, and null is returned.
					if (data.code != "200")
					{
						throw new Exception("CRS response was error code=" + data.code + ", message=" + data.message);
					}
					// Returns the path to the written temp file rather than its content.
					string fn = Path.GetTempFileName();
					File.WriteAllText(fn, data.data, Encoding.UTF8);
					s_log.Info("CRS GET response file: " + fn);
					return fn;
				}
				else
				{
					throw new Exception("Status code " + response.StatusCode.ToString());
				}
			}
			catch (Exception e)
			{
				s_log.Error("Exception getting data from CRS: " + e.Message, e);
			}
			return null;
		}

		public static void PostData(ODFMessage msg)
		{
			// Posting is skipped when there are no settings or when EnablePost is off.
			if (msg.Settings == null || !msg.Settings.EnablePost)
				return;
			s_client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", msg.Settings.Token);
			// The XML is URL-encoded and sent as the single form field msg.
			string postXml = HttpUtility.UrlEncode(msg.Xml);
			HttpContent content = new StringContent("msg=" + postXml, Encoding.UTF8, "application/x-www-form-urlencoded");
			string url = msg.Settings.CRSUrl + "/ODFClient";
			try
			{
				HttpResponseMessage response = s_client.PostAsync(url, content).Result;
				if (!response.IsSuccessStatusCode)
				{
					String responseContent = response.Content.ReadAsStringAsync().Result;
					// The failure message includes the response and the full XML, so the error log
					// shows what was rejected.
					throw new Exception(String.Format("StatusCode={0}, response={1}, xml={2}", response.StatusCode, responseContent, msg.Xml));
				}
				else
				{
					s_log.Info(String.Format("Sent {0} to CRS", msg.GetType().Name));
				}
			}
			catch (Exception e)
			{
				s_log.Error("Exception posting to CRS: " + e.Message, e);
			}
		}
	}
}
