/*
 * Static wrapper around one ISelbeNoV1 proxy. Initialize must run first to build the service URL
 * and obtain the proxy; after that, each getter forwards a single call to it. No getter lets an
 * exception escape. Failures, including calls made before Initialize, are logged with the method
 * name and mapped to a fallback: "ERROR" for the two string queries and null for everything else,
 * so callers must check for null. A few getters also skip the call for an ID of zero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValneTix.Api;
using ValneTix.Api.v1;
using ValneTix.Common;
using log4net;

namespace NorroRel
{
	/// <summary>
	/// This class handles communication with the SelbeNo Windows Service.
	/// </summary>
	static class ServiceClient
	{
        #region Member vars

        // Since service classes can throw a variety of exceptions, and we don't want this class
        // to throw any, we don't support any constructor/initializer.
        private static ISelbeNoV1 s_selbeNo;

        // Info from the service
        private static String s_serverName;

        /// <summary>
        /// Port used to build the localhost URL when no server name is given.
        /// </summary>
        [FTPreference("Server", "ServerLocalPort")]
        private static int s_serverLocalPort = 50711;
        /// <summary>
        /// Composite format string whose {0} receives the server name passed to Initialize.
        /// </summary>
        [FTPreference("Server", "ServerRemoteUrl")]
		private static String s_serverRemoteUrl = "http://{0}/FTWeb/";

        /// <summary>
        /// Shared by all getters; each log line starts with the method name, then the IDs where
        /// there are any.
        /// </summary>
        private static ILog s_log = LogManager.GetLogger(typeof(ServiceClient));

        #endregion

        #region Service interface

        /// <summary>
        /// A null serverName selects the localhost URL on s_serverLocalPort, which is 50711 by
        /// default. Any other value, including an empty string, fills the {0} slot of
        /// s_serverRemoteUrl. Calling again replaces both the proxy and the stored name.
        /// </summary>
        public static void Initialize(String serverName)
		{
			String url;
			if (serverName == null)
				url = String.Format("http://localhost:{0}/", s_serverLocalPort);
			else
				url = String.Format(s_serverRemoteUrl, serverName);
			// Kept exactly as given, so ServerName is null in local mode.
			s_serverName = serverName; // Save the server name so we can pass it to other monitors
			s_selbeNo = SelbeNoFactory.GetServiceV1(url, "13345bf0-28cb-4096-af00-89a76ba201f9");
		}

        public static String ServerName
        {
            get { return s_serverName; }
        }

		/// <summary>
		/// Any exception, including one from a proxy that was never created, is logged and replaced
		/// by the literal "ERROR".
		/// </summary>
		public static String GetServerStatus()
		{
			try
			{
				return s_selbeNo.GetServerStatus();
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetServerStatus: {0}", e.Message);
				return "ERROR";
			}
		}

		/// <summary>
		/// Uses the same "ERROR" fallback as GetServerStatus.
		/// </summary>
		public static String GetApiVersion()
		{
			try
			{
				return s_selbeNo.GetApiVersion();
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetApiVersion: {0}", e.Message);
				return "ERROR";
			}
		}

		/// <summary>
		/// Null means the call failed; the exception message goes only to the log.
		/// </summary>
		public static MonitorConfig GetMonitorConfig(String code)
		{
			try
			{
				return s_selbeNo.GetMonitorConfig(code);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetMonitorConfig: {0}", e.Message);
				return null;
			}
		}

		/// <summary>
		/// The returned sequence is passed through without being enumerated here, so only
		/// exceptions thrown by the call itself are caught.
		/// </summary>
		public static IEnumerable<Tournament> GetTournaments()
		{
			try
			{
				return s_selbeNo.GetTournaments();
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetTournaments: {0}", e.Message);
				return null;
			}
		}

		public static Tournament GetTournament(long tournID)
		{
			Tournament track = null;
			try
			{
				track = s_selbeNo.GetTournament(tournID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetTournament: {0}", e.Message);
			}
			return track;
		}

        /// <summary>
        /// An ID of zero returns null without calling the service. GetEvent, GetFormat,
        /// GetCompetitors and GetFencers have the same guard, while the other ID-taking getters
        /// forward zero to the service.
        /// </summary>
        public static Feed GetFeed(long feedID)
        {
			Feed track = null;
			try
			{
				if (feedID != 0)
	                track = s_selbeNo.GetFeed(feedID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetFeed({0}): {1}", feedID, e.Message);
			}
			return track;
        }

		public static Event GetEvent(long eventID)
		{
			Event track = null;
			try
			{
				if (eventID != 0)
					track = s_selbeNo.GetEvent(eventID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetEvent({0}): {1}", eventID, e.Message);
			}
			return track;
		}

		public static EventFormat GetFormat(long eventID)
		{
			EventFormat track = null;
			try
			{
				if (eventID != 0)
					track = s_selbeNo.GetFormat(eventID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetFormat({0}): {1}", eventID, e.Message);
			}
			return track;
		}

		public static IEnumerable<Competitor> GetCompetitors(long eventID)
		{
			IEnumerable<Competitor> track = null;
			try
			{
				if (eventID != 0)
					track = s_selbeNo.GetCompetitors(eventID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetCompetitors({0}): {1}", eventID, e.Message);
			}
			return track;
		}

		public static IEnumerable<Fencer> GetFencers(long eventID)
		{
			IEnumerable<Fencer> track = null;
			try
			{
				if (eventID != 0)
					track = s_selbeNo.GetFencers(eventID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetFencers({0}): {1}", eventID, e.Message);
			}
			return track;
		}

		public static IEnumerable<Result> GetFinalResults(long eventID)
		{
			IEnumerable<Result> results = null;
			try
			{
				results = s_selbeNo.GetFinalResults(eventID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetFinalResults({0}): {1}", eventID, e.Message);
			}
			return results;
		}

		/// <summary>
		/// Takes a round ID, as do the getters down to GetElimination; the getters from
		/// GetTeamMatch onward are keyed by tournament.
		/// </summary>
		public static IEnumerable<Result> GetResultsSoFar(long roundID)
		{
			IEnumerable<Result> results = null;
			try
			{
				results = s_selbeNo.GetResultsSoFar(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetResultsSoFar({0}): {1}", roundID, e.Message);
			}
			return results;
		}

		public static IEnumerable<StripAssignment> GetStripAssignments(long roundID)
		{
			IEnumerable<StripAssignment> list = null;
			try
			{
				list = s_selbeNo.GetStripAssignments(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetStripAssignments({0}): {1}", roundID, e.Message);
			}
			return list;
		}

		public static IEnumerable<Seeding> GetSeeding(long roundID)
		{
			IEnumerable<Seeding> list = null;
			try
			{
				list = s_selbeNo.GetSeeding(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetSeeding({0}): {1}", roundID, e.Message);
			}
			return list;
		}

		public static IEnumerable<TemporaryPoolResult> GetTemporaryPoolResults(long roundID)
		{
			IEnumerable<TemporaryPoolResult> list = null;
			try
			{
				list = s_selbeNo.GetTemporaryPoolResults(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetTemporaryPoolResults({0}): {1}", roundID, e.Message);
			}
			return list;
		}

		public static IEnumerable<Pool> GetPools(long roundID)
		{
			IEnumerable<Pool> list = null;
			try
			{
				list = s_selbeNo.GetPools(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetPools({0}): {1}", roundID, e.Message);
			}
			return list;
		}

		public static Elimination GetElimination(long roundID)
		{
			Elimination list = null;
			try
			{
				list = s_selbeNo.GetElimination(roundID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetElimination({0}): {1}", roundID, e.Message);
			}
			return list;
		}

		/// <summary>
		/// Unlike the other getters, this one checks for a missing proxy explicitly, so before
		/// Initialize it returns null without throwing or logging.
		/// </summary>
		public static ElimBout GetElimBout(long boutID)
		{
			ElimBout bout = null;
			try
			{
				if (s_selbeNo != null)
					bout = s_selbeNo.GetEliminationBout(boutID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetElimBout: {0}", e.Message);
				bout = null;
			}
			return bout;
		}

		/// <summary>
		/// Both IDs go into the log line, separated by a slash, before the exception message.
		/// </summary>
		public static TeamMatch GetTeamMatch(int quickID, long tournID)
		{
			TeamMatch match = null;
			try
			{
				match = s_selbeNo.GetTeamMatchByQuickID(quickID, tournID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetTeamMatch({0}/{1}): {2}", quickID, tournID, e.Message);
			}
			return match;
		}

		public static IEnumerable<RefereeStripAssignment> GetRefereeStrips(long tournID)
		{
			IEnumerable<RefereeStripAssignment> list = null;
			try
			{
				list = s_selbeNo.GetRefereeStrips(tournID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetRefereeStrips({0}): {1}", tournID, e.Message);
			}
			return list;
		}

		public static IEnumerable<StripUse> GetStripUsage(long tournID)
		{
			IEnumerable<StripUse> list = null;
			try
			{
				list = s_selbeNo.GetStripUsage(tournID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetStripUsage({0}): {1}", tournID, e.Message);
			}
			return list;
		}

		/// <summary>
		/// As with every tournament-scoped getter here, a failure is logged with the ID and yields
		/// null rather than an empty sequence.
		/// </summary>
		public static IEnumerable<CallRoomBout> GetCallRoomBouts(long tournID)
		{
			IEnumerable<CallRoomBout> list = null;
			try
			{
				list = s_selbeNo.GetCallRoomBouts(tournID);
			}
			catch (Exception e)
			{
				s_log.ErrorFormat("GetCallRoomBouts({0}): {1}", tournID, e.Message);
			}
			return list;
		}

		#endregion
	}
}
