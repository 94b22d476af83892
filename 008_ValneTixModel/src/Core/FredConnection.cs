using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using HtmlAgilityPack;

namespace ValneTix.Model.Core
{
	///<summary>Connects with FreD, and retrieves tournament lists and prereg files.</summary>
	public class FredConnection
	{
		/// <summary>
		/// bDemoSite picks the demo host; both URLs are fixed here for the lifetime of the
		/// connection.
		/// </summary>
		public FredConnection(string username, string password, bool bDemoSite)
		{
			m_user = username;
			m_password = password;

			if( bDemoSite )
			{
				m_myTournamentsUrl = new Uri("http://demo.askfred.net/Myfred/myTournaments.php");
				m_downloadPreregUrl = new Uri("http://demo.askfred.net/Committee/FT/download.php");
			}
			else
			{
				m_myTournamentsUrl = new Uri("https://askfred.net/Myfred/myTournaments.php");
				m_downloadPreregUrl = new Uri("https://askfred.net/Committee/FT/download.php");
			}
		}

		///<summary>Checks access to the AskFRED website.</summary>
		///<returns>True, if online. False, if either offline or an error occurs.</returns>
		public static bool IsOnline()
		{
			try
			{
				var webRequest = (HttpWebRequest) WebRequest.Create("http://askfred.net");
				webRequest.Timeout = 3000; // 3 second timeout...
				// GetResponse throws on timeouts and error status codes, so those end up in the
				// catch and give false.
				var objResponse = (HttpWebResponse) webRequest.GetResponse();
				objResponse.Close();
				// We aren't interested in the response, just whether it gives us an OK
				if (HttpStatusCode.OK == objResponse.StatusCode)
					return true;
			}
			catch
			{
				// that's okay
			}
			return false;
		}

		///<summary>Get a list of tournaments.</summary>
		///<param name="numTourn">Number of tournaments to get.</param>
		///<returns>List of tournaments.</returns>
		public IEnumerable<FredTournament> GetTournaments(int numTourn)
		{
			var list = new List<FredTournament>();
			// Rounds up to whole pages of 20: 45 gives 3 pages and 0 gives none, which returns an
			// empty list. The list is not trimmed, so 45 can yield up to 60 entries.
			var pageCount = (numTourn + 19) / 20;
			for( var pageIndex = 0; pageIndex < pageCount; pageIndex++ )
			{
				// A fresh client per page; the credentials and the login function go on each
				// page's query string.
				var client = new WebClient();
				// Login name, and secure password
				client.QueryString.Add("username", m_user);
				client.QueryString.Add("password", m_password);

				// The ensemble asks the site do a log in
				client.QueryString.Add("func", "Core::ssUser->login");
				client.QueryString.Add("page_id", (pageIndex+1).ToString(CultureInfo.InvariantCulture));

				var doc = new HtmlDocument();
				var strRet = client.DownloadString(m_myTournamentsUrl);
				doc.LoadHtml(strRet);

				// Getting the login form back means the credentials were rejected, and the whole
				// call returns null rather than a partial list.
				var loginForm = doc.DocumentNode.SelectSingleNode("//form[@name='loginform']");
				if(loginForm != null)
				{
					// Oops, login error
					return null;
				}

				var nodeCollection = doc.DocumentNode.SelectNodes("//table[@class='box']/tr[@class='evenrow' or @class='oddrow']");
				// An empty page ends paging early and keeps what was already collected.
				if(nodeCollection == null || !nodeCollection.Any())
					break;

				foreach (var node in nodeCollection)
				{
					var tournNameNode = node.SelectSingleNode("td/a");
					System.Diagnostics.Debug.Assert(tournNameNode != null);
					if (tournNameNode == null) continue;

					// Get name of tournament.
					var tournamentName = tournNameNode.InnerText.Trim();

					// extract tournament number from href.
					var strHref = tournNameNode.GetAttributeValue("href", string.Empty);
					if (string.IsNullOrEmpty(strHref)) continue;
							
					var idStart = strHref.IndexOf("tournament_id=", StringComparison.Ordinal);
					if (idStart == -1) continue;
					// Skips the 14 characters of "tournament_id=", so "...tournament_id=123&x=1"
					// yields "123".
					idStart += 14;
					var idEnd = strHref.IndexOf("&", idStart, StringComparison.Ordinal);
					// With no parameter after it, the id runs to the end of the href.
					if (idEnd == -1) idEnd = strHref.Length;
					var tournId = strHref.Substring(idStart, idEnd - idStart);

					// Location (City, State)
					var locationNode = node.SelectSingleNode("td[2]");
					System.Diagnostics.Debug.Assert(locationNode != null);
					if (locationNode == null) continue;
					var tournamentLocation = locationNode.InnerText.Trim();

					var ft = new FredTournament(tournId, tournamentName, tournamentLocation);
					list.Add(ft);
				}
			}

			return list;
		}

		///<summary>Get a pre-registration list from FreD.</summary>
		///<param name="ft">FreD tournament to get pre-registration for.</param>
		///<returns>Returns the pre-registration string.</returns>
		public string DownloadPrereg(FredTournament ft)
		{
			var client = new WebClient();
			// Login name, and secure password
			client.QueryString.Add("username", m_user);
			client.QueryString.Add("password", m_password);

			// The ensemble asks the site do a log in
			client.QueryString.Add("func", "Core::ssUser->login");

			// Select the tournament to set up
			client.QueryString.Add("tournament_id", ft.ID);
			client.QueryString.Add("apiversion", "4.0");

			// Returns the raw body; network or HTTP errors propagate from WebClient as exceptions.
			return client.DownloadString(m_downloadPreregUrl);
		}

		private readonly string m_user;
		private readonly string m_password;
		private readonly Uri m_myTournamentsUrl;
		private readonly Uri m_downloadPreregUrl;
	}
}
