/*
 * Publishes live results to the hosted service. PostHLRData wraps an object array with its publish
 * time and GUID into one JSON body and sends it by HTTP POST to /api/ plus the given path,
 * authorised with the token held by LiveResultManager. A post the service accepts returns null; a
 * refused or failed one returns a message ready to show and writes a warning to the log.
 * SerializeObjectList produces JSON for the same items without sending it. The two file-writing
 * members throw, because this serializer makes no files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

using log4net;
using Newtonsoft.Json;

using ValneTix.Model.Core;
using ValneTix.Model.LiveResults;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.LiveResults
{
	/// <summary>
	/// Posts the hosted live-result objects as JSON to the hosted results service, one post per
	/// object type, with the tournament's access key. Returns null when the service took the
	/// post, else the error to show; errCode carries the HTTP status (0 when no answer came).
	/// </summary>
	internal class HostedLiveResultsDataSerializer : ILiveResultDataSerializer
	{
		private static readonly ILog s_log = LogManager.GetLogger(typeof(HostedLiveResultsDataSerializer));

		/// <summary>
		/// Base address of the hosted results service.
		/// </summary>
		public static string FTLiveURL = "https://www.results-live.example";

		/// <summary>
		/// Set as HttpWebRequest.Timeout, 30 seconds for the whole request; a timeout raises a
		/// WebException with no response, which is reported as a connection failure.
		/// </summary>
		private const int kTimeoutMs = 30000;

		public bool Hosted
		{
			get { return true; }
		}

		public string PostHLRData(string urlPath, IHLR_DTO[] objList, DateTime pubTime, Guid pubGuid, out HttpStatusCode errCode)
		{
			// Stays 0 unless an HTTP answer arrives, so the caller can tell "no answer" apart from
			// a status code.
			errCode = 0;
			// Body shape: {"PublishTime":…, "PublishGuid":"8-4-4-4-12 hex digits", "Items":[…]};
			// format "D" gives the hyphenated GUID.
			string body = JsonConvert.SerializeObject(new
			{
				PublishTime = pubTime,
				PublishGuid = pubGuid.ToString("D"),
				Items = objList
			});
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(FTLiveURL + "/api/" + urlPath);
				req.Method = "POST";
				req.ContentType = "application/json";
				req.Timeout = kTimeoutMs;
				req.Headers["Authorization"] = "Token " + LiveResultManager.FTLiveToken;
				// No byte order mark, so the body begins with the JSON itself. ContentLength
				// counts bytes, not characters, because non-ASCII text takes several bytes per
				// character. It must be set before the request stream is opened.
				byte[] data = new UTF8Encoding(false).GetBytes(body);
				req.ContentLength = data.Length;
				using (Stream s = req.GetRequestStream())
					s.Write(data, 0, data.Length);
				// HttpWebRequest throws WebException for 4xx and 5xx answers, so reaching this
				// line means the post was accepted; errCode then holds the success status.
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
					errCode = resp.StatusCode;
				return null;
			}
			catch (WebException ex)
			{
				HttpWebResponse resp = ex.Response as HttpWebResponse;
				// No response object means the server was never reached, as with a failed name
				// lookup, a refused connection or a timeout.
				if (resp == null)
				{
					s_log.Warn("Unable to reach the hosted results service: " + ex.Message);
					return Strings.HostedLiveResultsDataSerializer_ConenctFailure;
				}
				using (resp)
				{
					errCode = resp.StatusCode;
					// A 401 or 403 means the token was refused, so an access-key message is
					// returned without reading the body.
					if (errCode == HttpStatusCode.Forbidden || errCode == HttpStatusCode.Unauthorized)
						return Strings.HostedLiveResultsDataSerializer_InvalidAccessKey;
					string text;
					using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
						text = sr.ReadToEnd();
					// For any other status the body is read as UTF-8 and returned with the numeric
					// code, e.g. 500 followed by the server's text.
					s_log.WarnFormat("Hosted results service returned {0}: {1}", (int)errCode, text);
					return string.Format(Strings.HostedLiveResultsDataSerializer_ServerError, (int)errCode, text);
				}
			}
		}

		public string SerializeObjectList(IHLR_DTO[] objList, bool bIndented)
		{
			return JsonConvert.SerializeObject(objList, bIndented ? Formatting.Indented : Formatting.None);
		}

		public string SerializeIndex(Tournament t, IEnumerable<FencingEvent> events, Dictionary<long, DateTime> lastPublished, string path, Version ftVer)
		{
			throw new NotSupportedException("Hosted live results are posted, not written to files.");
		}

		public string SerializeEvent(FencingEvent ev, string path, Version ftVer, bool bShowClubs, bool bShowDivs, bool bShowCountry, bool bShowStrips, bool bShowTimes, bool bIncludeTempPoolResults)
		{
			throw new NotSupportedException("Hosted live results are posted, not written to files.");
		}
	}
}
