/*
 * Implements the client contract over HTTP: each public method builds a relative api/v1 URL from
 * its IDs and hands it to a private helper that blocks on HttpClient, turns a non-success status
 * into SelbeNoException and deserializes the body. One HttpClient, built in the constructor with
 * the base address and API key header, serves every request of an instance. A few methods make
 * several requests and combine the results client-side: the current-round pool and elimination
 * lookups fetch the event's rounds and take the last one, and the today's-unfenced-bouts lookup
 * repeats that for each qualifying event.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Linq;
namespace ValneTix.Api.v1
{
	// ***************************** ISelbeNo Implementation ** Start*********************************************
	internal class SelbeNoProxy : ISelbeNoV1
	{
		/// <summary>
		/// Created once per proxy and used by every request; its base address and default headers
		/// are set only in the constructor.
		/// </summary>
		HttpClient m_client;
		/// <summary>
		/// Every relative path such as api/v1/tournaments resolves against baseUri by standard URI
		/// rules, so a base with a path part must end in '/': a base path of /app loses that
		/// segment, while /app/ keeps it and yields /app/api/v1/tournaments. The API key goes into
		/// the X-ApiKey header of every later request.
		/// </summary>
		public SelbeNoProxy(string baseUri, string apiKey)
		{
			m_client = new HttpClient();
			m_client.BaseAddress = new System.Uri(baseUri);
			m_client.DefaultRequestHeaders.Add("X-ApiKey", apiKey);
		}

		//#############################################################################
		//  General routines
		//#############################################################################

		public string GetServerStatus()
		{
			return GetFromService<string>("api/v1/serverstatus");
		}

		public string GetApiVersion()
		{
			return GetFromService<string>("api/v1/serverstatus/apiversion");
		}

		public IEnumerable<Tournament> GetTournaments()
		{
			return GetFromService<IEnumerable<Tournament>>("api/v1/tournaments");
		}

		public Tournament GetTournament(long tournID)
		{
			// The ID is formatted into the path, e.g. tournID 42 gives api/v1/tournaments/42.
			string suburl = string.Format("api/v1/tournaments/{0}", tournID);
			return GetFromService<Tournament>(suburl);
		}

		public IEnumerable<Event> GetEvents(long tournID)
		{
			string suburl = string.Format("api/v1/tournaments/{0}/events", tournID);
			return GetFromService<IEnumerable<Event>>(suburl);
		}

		public IEnumerable<Referee> GetReferees(long tournID)
		{
			string suburl = string.Format("api/v1/tournaments/{0}/referees", tournID);
			return GetFromService<IEnumerable<Referee>>(suburl);
		}

		public CheckInResult CheckIn(long tournID, string memNum, string computerName, bool bSkipBirthdateCheck, bool bCheckPayment, bool bInversePayment)
		{
			// The boolean arguments map one-to-one onto CheckInRequest fields; giving two type
			// arguments selects the PostToService overload that reads a CheckInResult back from
			// the body.
			CheckInRequest request = new CheckInRequest { MemberNum = memNum, SourceName = computerName, SkipBirthdateCheck = bSkipBirthdateCheck, DoPaymentCheck = bCheckPayment, InversePayment = bInversePayment };
			return PostToService<CheckInRequest, CheckInResult>(string.Format("api/v1/tournaments/{0}/checkin", tournID), request);
		}


		//#############################################################################
		//  Feed routines
		//#############################################################################

		public IEnumerable<RefereeStripAssignment> GetRefereeStrips(long tournID)
		{
			string suburl = string.Format("api/v1/tournaments/{0}/refstrips", tournID);
			return GetFromService<IEnumerable<RefereeStripAssignment>>(suburl);
		}

		public IEnumerable<StripUse> GetStripUsage(long tournID)
		{
			string suburl = string.Format("api/v1/tournaments/{0}/stripusage", tournID);
			return GetFromService<IEnumerable<StripUse>>(suburl);
		}

		public IEnumerable<CallRoomBout> GetCallRoomBouts(long tournID)
		{
			string suburl = string.Format("api/v1/tournaments/{0}/callroom", tournID);
			return GetFromService<IEnumerable<CallRoomBout>>(suburl);
		}

		public Feed GetFeed(long feedID)
		{
			string suburl = string.Format("api/v1/feeds/{0}", feedID);
			return GetFromService<Feed>(suburl);
		}

		//#############################################################################
		//  Entry routines
		//#############################################################################

		public Event GetEvent(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}", eventID);
			return GetFromService<Event>(suburl);
		}
		
		public EventFormat GetFormat(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}/format", eventID);
			return GetFromService<EventFormat>(suburl);
		}

		public IEnumerable<Round> GetRounds(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}/rounds", eventID);
			return GetFromService<IEnumerable<Round>>(suburl);
		}

		public IEnumerable<Competitor> GetCompetitors(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}/competitors", eventID);
			return GetFromService<IEnumerable<Competitor>>(suburl);
		}

		public IEnumerable<Fencer> GetFencers(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}/fencers", eventID);
			return GetFromService<IEnumerable<Fencer>>(suburl);
		}

		public IEnumerable<Result> GetFinalResults(long eventID)
		{
			string suburl = string.Format("api/v1/events/{0}/results", eventID);
			return GetFromService<IEnumerable<Result>>(suburl);
		}

		public long GetFencerIDFromFIEID(long eventID, long fieID)
		{
			string suburl = string.Format("api/v1/events/{0}/fencerID/{1}", eventID, fieID);
			// The response body is deserialized as a long.
			return GetFromService<long>(suburl);
		}

		//#############################################################################
		//  Scorekeeper Routines
		//#############################################################################

		public IEnumerable<Pool> GetCurrentRoundPools(long eventID)
		{
			// The last round in the order the server returns is taken as the current one; Last()
			// throws InvalidOperationException when the event has no rounds.
			Round roundObj = GetRounds(eventID).Last();
			// Any other round type yields null rather than an empty sequence, unlike
			// GetCurrentRoundEliminationBouts.
			if (roundObj.RoundType != "Pool") return null;
			return GetPools(roundObj.ID);
		}

		public IEnumerable<ElimBout> GetCurrentRoundEliminationBouts(long eventID)
		{
			// Makes the same current-round choice as GetCurrentRoundPools, but every early exit
			// returns an empty list, so callers can chain LINQ without a null check.
			Round roundObj = GetRounds(eventID).Last();
			List<ElimBout> boutList = new List<ElimBout>();
			// Seven round type strings count as elimination rounds; the comparison is exact and
			// case-sensitive, so any other string, e.g. "Pool", returns the empty list without a
			// further request.
			if (roundObj.RoundType != "Direct Elimination" && roundObj.RoundType != "Repechage from 64" && roundObj.RoundType != "Repechage from 32" && roundObj.RoundType != "Repechage from 16" && roundObj.RoundType != "All Places Fenced from 16" && roundObj.RoundType != "All Places Fenced from 8" && roundObj.RoundType != "Elimination") return boutList;
			Elimination elim = GetElimination(roundObj.ID);
			// A null elimination body also gives the empty list.
			if (elim == null) return boutList;
			// Walks every tableau, table and bout of the round and flattens them in that order.
			foreach (Tableau tableau in elim.Tableaus)
			{
				foreach (Table t in tableau.Tables)
				{
					foreach (ElimBout bout in t.Bouts)
					{
						// Only bouts with both competitors set are kept; a bout with either side
						// null is dropped.
						if (bout.TopCompetitor != null && bout.BottomCompetitor != null)
							boutList.Add(bout);
					}
				}
			}
			return boutList;
		}

		public IEnumerable<ElimBout> GetTodayUnfencedEliminationBouts(long tournID)
		{
			// Costs one events request plus, for each qualifying event, a rounds request and
			// usually an elimination request; e.g. two qualifying events mean up to five calls.
			List<ElimBout> boutList = new List<ElimBout>();
			// The null-conditional stops a null event list from throwing; in that case the result
			// is the empty list.
			List<Event> todaysEvents = GetEvents(tournID)?.ToList();
			if (todaysEvents != null)
			{
				todaysEvents = todaysEvents.Where(e => e.IsToday && !e.IsFinished && e.IsStarted).ToList();
				foreach (Event e in todaysEvents)
				{
					// GetCurrentRoundEliminationBouts returns a list on every path, so Where
					// always has a source; only bouts without a Winner are added, event by event
					// in server order. An event with no rounds makes Last() throw, which ends the
					// whole call.
					boutList.AddRange(GetCurrentRoundEliminationBouts(e.ID).Where(b => b.Winner == null));
				}
			}
			return boutList;
		}

		public ElimBout GetEliminationBout(long boutID)
		{
			return GetFromService<ElimBout>(string.Format("api/v1/bouts/{0}", boutID));
		}


		//#############################################################################
		//  Round routines
		//#############################################################################

		public IEnumerable<Seeding> GetSeeding(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/seeding", roundID);
			return GetFromService<IEnumerable<Seeding>>(suburl);
		}

		public IEnumerable<Result> GetResultsSoFar(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/resultssofar", roundID);
			return GetFromService<IEnumerable<Result>>(suburl);
		}

		public IEnumerable<StripAssignment> GetStripAssignments(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/strips", roundID);
			return GetFromService<IEnumerable<StripAssignment>>(suburl);
		}

		public IEnumerable<Pool> GetPools(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/pools", roundID);
			return GetFromService<IEnumerable<Pool>>(suburl);
		}

		public IEnumerable<TemporaryPoolResult> GetTemporaryPoolResults(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/temppoolres", roundID);
			return GetFromService<IEnumerable<TemporaryPoolResult>>(suburl);
		}

		public Elimination GetElimination(long roundID)
		{
			string suburl = string.Format("api/v1/rounds/{0}/elimination", roundID);
			return GetFromService<Elimination>(suburl);
		}

		public TeamMatch GetTeamMatch(long matchID)
		{
			string suburl = string.Format("api/v1/teammatches/{0}", matchID);
			return GetFromService<TeamMatch>(suburl);
		}

		public TeamMatch GetTeamMatchByQuickID(int quickID, long tournID)
		{
			// Shares the teammatches path with GetTeamMatch; here the number is a quick ID and the
			// tournament goes in the query string, e.g. quick ID 7 in tournament 3 gives
			// api/v1/teammatches/7?tournID=3.
			string suburl = string.Format("api/v1/teammatches/{0}?tournID={1}", quickID, tournID);
			return GetFromService<TeamMatch>(suburl);
		}


		public TeamEncounter GetReserveFencer(long matchID, long curFencerID, int encNum)
		{
			// Match ID goes in the path; the current fencer and the encounter number go in the
			// query string.
			string suburl = string.Format("api/v1/teamreserve/{0}?fid={1}&encNum={2}", matchID, curFencerID, encNum);
			return GetFromService<TeamEncounter>(suburl);
		}

		//#############################################################################
		//  Pool routines
		//#############################################################################

		public IEnumerable<PoolBout> GetPoolBouts(long poolID)
		{
			string suburl = string.Format("api/v1/pools/{0}/bouts", poolID);
			return GetFromService<IEnumerable<PoolBout>>(suburl);
		}

		public void SetPoolReferees(long poolID, long referee1ID, long referee2ID)
		{
			// Only Referees is filled; the other Pool members keep their defaults, and the two
			// referees carry nothing but their IDs.
			Pool pool = new Pool();
			pool.Referees = new Referee[2];
			pool.Referees[0] = new Referee() { ID = referee1ID };
			pool.Referees[1] = new Referee() { ID = referee2ID };
			// Uses the overload without a result: the body is ignored, but a non-success status
			// still throws.
			PostToService<Pool>(string.Format("api/v1/pools/{0}", poolID), pool);
		}

		public VSMPool GetVSMPoolData(long eventID, int roundNum, int poolNum)
		{
			// Event ID goes in the path; the round and pool numbers go in the query string.
			return GetFromService<VSMPool>(string.Format("api/v1/vsm/{0}/pools?roundNum={1}&poolNum={2}", eventID, roundNum, poolNum));
		}

		//#############################################################################
		//  Bout routines
		//#############################################################################
		public VSMElimBout GetVSMEliminationBout(long tournID, int quickID)
		{
			return GetFromService<VSMElimBout>(string.Format("api/v1/vsm/{0}/bout?qid={1}", tournID, quickID));
		}

		public QuickInfo GetQuickInfo(long tournID, int quickID)
		{
			return GetFromService<QuickInfo>(string.Format("api/v1/tournaments/{0}/quick/{1}", tournID, quickID));
		}

		public bool SetPoolBoutScores(long boutID, long winnerCompetitorID, long loserCompetitorID, int winnerScore, int loserScore)
		{
			// Differs from SetElimBoutScores only in IsPoolBout; both post to api/v1/bouts/{id},
			// send referee IDs as 0 and set all abandon and exclude flags to false.
			BoutScore scoreInfo = new BoutScore() { IsPoolBout = true, WinnerCompetitorID = winnerCompetitorID, LoserCompetitorID = loserCompetitorID, WinnerScore = winnerScore, LoserScore = loserScore, RefereeID = 0, VideoRefereeID = 0, WinnerAbandon = false, WinnerExclude = false, LoserAbandon = false, LoserExclude = false };
			return PostToService<BoutScore,bool>(string.Format("api/v1/bouts/{0}", boutID), scoreInfo);
		}

		public bool SetElimBoutScores(long boutID, long winnerCompetitorID, long loserCompetitorID, int winnerScore, int loserScore)
		{
			BoutScore scoreInfo = new BoutScore() { IsPoolBout = false, WinnerCompetitorID = winnerCompetitorID, LoserCompetitorID = loserCompetitorID, WinnerScore = winnerScore, LoserScore = loserScore, RefereeID = 0, VideoRefereeID = 0, WinnerAbandon = false, WinnerExclude = false, LoserAbandon = false, LoserExclude = false };
			return PostToService<BoutScore,bool>(string.Format("api/v1/bouts/{0}", boutID), scoreInfo);
		}

		public bool SetTeamMatchScores(TeamMatch match)
		{
			// The URL takes its ID from match.TeamMatchID and the whole match is the body, so a
			// null match throws NullReferenceException here.
			return PostToService<TeamMatch,bool>(string.Format("api/v1/teammatches/{0}", match.TeamMatchID), match);
		}

		public void PostBoutAction(long boutID, BoutAction action)
		{
			// Returns as soon as the POST has started, so neither a failure status nor
			// SelbeNoException reaches the caller.
			PostToServiceAsync(string.Format("api/v1/bouts/{0}/action", boutID), action);
		}


		public MonitorConfig GetMonitorConfig(string code)
		{
			return GetFromService<MonitorConfig>(string.Format("api/v1/monitors/{0}/config", code));
		}

		//#############################################################################
		//  Team Draw routines
		//#############################################################################

		public TeamDrawMatchSet GetTeamDrawMatchSet(long eventID)
		{
			return GetFromService<TeamDrawMatchSet>(string.Format("api/v1/teamdraw/{0}/matchsets", eventID));
		}

		public IEnumerable<TeamDrawTeamMatch> GetTeamDrawMatches(long roundID, long treeID, int tableSize)
		{
			// Three path segments in the order round, tree, table size, e.g. 10, 2, 16 gives
			// api/v1/teamdraw/10/2/16/matches.
			return GetFromService<IEnumerable<TeamDrawTeamMatch>>(string.Format("api/v1/teamdraw/{0}/{1}/{2}/matches", roundID, treeID, tableSize));
		}

		public bool SetTeamDrawSides(long roundID, List<TeamDrawTeamMatch> matches)
		{
			// Posts the whole list as a JSON array and reads a bool back.
			return PostToService<List<TeamDrawTeamMatch>, bool>(string.Format("api/v1/teamdraw/{0}/setsides", roundID), matches);
		}

		//#############################################################################
		//  Lower-level routines
		//#############################################################################

		private T GetFromService<T>(string url)
		{
			// Blocks on .Result. On a thread with a single-threaded synchronization context, such
			// as a UI thread, this can deadlock. A transport failure surfaces as
			// AggregateException, not SelbeNoException.
			HttpResponseMessage response = m_client.GetAsync(url).Result;
			// Any non-2xx status becomes an SelbeNoException carrying the status code and reason
			// phrase. The body is not read.
			if (!response.IsSuccessStatusCode)
				throw new SelbeNoException(response.StatusCode, response.ReasonPhrase);
			// ReadAsAsync picks a formatter from the response content type and also blocks until
			// the body has been read.
			return response.Content.ReadAsAsync<T>().Result;
		}

		private void PostToService<IN>(string url, IN obj)
		{
			// PostAsJsonAsync serializes obj as the JSON body; the call blocks like
			// GetFromService, and the response body is never read.
			HttpResponseMessage response = m_client.PostAsJsonAsync(url, obj).Result;
			if (!response.IsSuccessStatusCode)
				throw new SelbeNoException(response.StatusCode, response.ReasonPhrase);
		}

		private void PostToServiceAsync<IN>(string url, IN obj)
		{
			// The returned task is dropped unobserved, so this method returns before the server
			// answers.
			m_client.PostAsJsonAsync(url, obj);
		}

		//as above but wtih a return type
		private OUT PostToService<IN, OUT>(string url, IN obj)
		{
			// Same flow as the one-argument PostToService, then deserializes the success body as
			// OUT, e.g. OUT is bool for the score setters.
			HttpResponseMessage response = m_client.PostAsJsonAsync(url, obj).Result;
			if (!response.IsSuccessStatusCode)
				throw new SelbeNoException(response.StatusCode, response.ReasonPhrase);
			return response.Content.ReadAsAsync<OUT>().Result;

		}

	}
}
