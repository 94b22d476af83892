/*
 * Exports a tournament's finished events as indented UTF-8 XML: final places, pool bouts and
 * single-elimination tables, plus the referees those bouts used. WriteResults builds a
 * UsfaFencingResults object by visiting each final result as an IResultVisitor and each round as
 * an IRoundVisitor. The visitors share state through fields: the event being filled arrives as
 * args[0], referees met in bouts collect in m_usedRefs, and member-number problems collect in
 * m_errors. The file is written only when no errors were recorded, and after a false return Errors
 * explains why.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// The fields hold the state of the current export and are replaced at the start of each
	/// WriteResults call.
	/// </summary>
	public class UsfaResultsExporter : IRoundVisitor, IResultVisitor
	{
		/// <summary>
		/// Returns true only after the file is written. It returns false when no event is finished,
		/// when any exported person lacks a valid member number, or when serialization throws, and
		/// each case leaves a message in Errors.
		/// </summary>
		public bool WriteResults(Tournament t, IEnumerable<FencingEvent> events, string fname, string ftVer)
		{
			// Errors and the used-referee and missing-member lists are reset on each call.
			m_errors = new List<string>();
			m_usedRefs = new List<Referee>();
			m_missingMemberNums = new List<Person>();
			// This flag decides whether tournament and event external IDs are copied, and it also
			// lets team events pass the team filter below.
			m_bWasFromUSFA = (t.ExternalIDType == "USFA");

			// only output results from finished events
			events = events.Where(e => e.IsFinished).ToList();

			// The empty case records an error and returns before fname is opened, so any existing
			// file there is left untouched.
			if (!events.Any())
			{
				m_errors.Add("There are no finished events to export.");
				return false;
			}

			// use the tournament's external ID when the tournament came from USFA
			string strExtIDAsMemNum = null;
			if (m_bWasFromUSFA)
				strExtIDAsMemNum = t.ExternalID.ToString();

			// The result object is rebuilt on every call, and ftVer is passed with an FTv prefix.
			m_resultData = new UsfaFencingResults("FTv" + ftVer, strExtIDAsMemNum);

			// go over all events
			foreach (FencingEvent ev in events)
			{
				UsfaEvent uEvt = new UsfaEvent();
				uEvt.EventCode = ev.GetUsfaEventCode();
				uEvt.IsTeam = (ev.Type == EventType.Team);
				// The list must exist before the results are visited, because both result visitors
				// append to it through args[0].
				uEvt.FinalResults = new List<UsfaResult>();

				// Only USFA-sourced tournaments carry the event's external ID; otherwise EventID
				// stays unset.
				if (m_bWasFromUSFA)
					uEvt.EventID = ev.ExternalID;

				// team results are output in a separate file
				// unless we're expanding them
				if (!ev.IsTeam || m_bWasFromUSFA)
				{
					// Final results are taken for the Mixed gender mix and visited in the order
					// returned, and each visit appends one UsfaResult.
					List<FinalResult> fnlResults = ev.GetFinalResults(GenderMix.Mixed).ToList();
					foreach (FinalResult res in fnlResults)
						res.AcceptVisitor(this, uEvt);

					// now, visit each round, adding it to the outgoing event if it's a recognized type
					uEvt.RoundScores = new List<UsfaRound>();
					foreach (var rnd in ev.Rounds)
					{
						// The pattern match drops null returns, so registration rounds, results
						// rounds, team pool rounds and non-single-elimination rounds never appear.
						if (rnd.AcceptVisitor(this) is UsfaRound uRnd)
							uEvt.RoundScores.Add(uRnd);
					}

					// add this event to the output data
					m_resultData.Events.Add(uEvt);
				}
			}

			// now, add the list of referees that were used to the output data
			foreach (Referee r in m_usedRefs)
			{
				// Each referee is listed once, in the order first met, because GetBoutReferee adds
				// a referee to m_usedRefs only once.
				UsfaPerson upr = new UsfaPerson();
				upr.FirstName = r.Person.FirstName;
				// The last name is upper-cased and a non-empty suffix is appended upper-cased
				// after a space, so Doe with suffix Jr becomes "DOE JR". Fencers use the same
				// rule.
				upr.LastName = r.Person.LastName.ToUpper();
				if (!string.IsNullOrEmpty(r.Person.Suffix))
					upr.LastName += " " + r.Person.Suffix.ToUpper();

				// Passing true only changes the error label to "Referee"; an invalid number still
				// yields an empty string.
				upr.MemberNum = GetAndValidateMemberNum(r.Person, true);

				m_resultData.Referees.Add(upr);
			}

			// DON'T write the XML if we got errors
			if (m_errors.Any())
				return false;

			// otherwise, actually write out the data
			try
			{
				XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
				// Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
				// its default xsi and xsd declarations to the root.
				ns.Add("", "");

				XmlSerializer xs = new XmlSerializer(typeof(UsfaFencingResults));
				// The writer creates or overwrites fname with four-space indentation, and the
				// using block closes it even if Serialize throws.
				using (XmlTextWriter writer = new XmlTextWriter(fname, Encoding.UTF8) { Formatting = Formatting.Indented, Indentation = 4, IndentChar = ' ' })
					xs.Serialize(writer, m_resultData, ns);
			}
			catch (Exception ex)
			{
				// Any exception from opening the file or from serializing becomes an error message
				// and a false return.
				m_errors.Add("Unable to save results: " + ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the live list from the latest call. It is empty after a successful write and
		/// holds every collected message otherwise.
		/// </summary>
		public List<string> Errors => m_errors;

		// implement interface IResultVisitor
		#region IResultVisitor
		public void VisitIndividualResult(IndividualResult res, params object[] args)
		{
			// output event result data
			UsfaResult uRes = new UsfaResult();

			// output USFA fields
			uRes.Place = GetPlace(res);

			// Only the first of the competitor's event fencers is exported.
			Person p = res.Competitor.EventFencers.First().Fencer;
			uRes.FirstName = p.FirstName;
			uRes.LastName = p.LastName.ToUpper();
			if (!string.IsNullOrEmpty(p.Suffix))
				uRes.LastName += " " + p.Suffix.ToUpper();

			// A missing or invalid number leaves MemberNum empty and records an error, which later
			// stops the file from being written.
			uRes.MemberNum = GetAndValidateMemberNum(p, false);

			// Earned is set only when a new rating exists and != reports it differs from the old
			// one.
			if (res.NewRating != null && res.NewRating != res.OldRating)
				uRes.Earned = res.NewRating.StrVal;

			string strQualification = res.GetQualificationString(false);
			// Qualification text is exported unless it is empty or exactly "Auto".
			if (!string.IsNullOrEmpty(strQualification) && strQualification != "Auto")
				uRes.QualifiedFor = res.GetQualificationString(false);

			// add this result to the event
			UsfaEvent ev = (UsfaEvent)args[0];
			// args[0] must be the UsfaEvent under construction, as WriteResults passes it through
			// AcceptVisitor.
			ev.FinalResults.Add(uRes);
		}

		public void VisitTeamResult(TeamResult res, params object[] args)
		{
			// output event result data
			UsfaResult uRes = new UsfaResult();

			// output USFA fields
			uRes.Place = GetPlace(res);
			uRes.TeamName = res.Competitor.ToString();
			// The team's name is its ToString text and the team ID is the result's external ID.
			uRes.TeamID = res.ExternalID.ToString();

			uRes.TeamFencers = new List<UsfaPerson>();
			foreach (EventFencer ef in res.Competitor.EventFencers)
			{
				UsfaPerson upr = new UsfaPerson();

				Person p = ef.Fencer;
				upr.FirstName = p.FirstName;
				upr.LastName = p.LastName.ToUpper();
				if (!string.IsNullOrEmpty(p.Suffix))
					upr.LastName += " " + p.Suffix.ToUpper();

				// Each member is checked separately, so a team with two members lacking numbers
				// adds two errors.
				upr.MemberNum = GetAndValidateMemberNum(p, false);

				uRes.TeamFencers.Add(upr);
			}

			// add this result to the event
			UsfaEvent ev = (UsfaEvent)args[0];
			ev.FinalResults.Add(uRes);
		}
		#endregion

		// implement interface IRoundVisitor
		#region IRoundVisitor
		public object VisitRegRound(RegRound rr, params object[] args) => null;

		/// <summary>
		/// Builds one "Pool" round for an individual event, holding each pool's bouts, positions,
		/// scores and two referees. A team event returns null, which drops the round.
		/// </summary>
		public object VisitPoolRound(PoolRound pr, params object[] args)
		{
			if (pr.ParentEvent.Type == EventType.Team)
				return null;

			UsfaRound uRound = new UsfaRound();
			uRound.RoundNum = pr.RoundNum;
			uRound.RoundType = "Pool";
			uRound.Pools = new List<UsfaPool>();
			uRound.NumPromoted = pr.NumToPromote.ToString();

			foreach (PoolData pool in pr.Pools)
			{
				UsfaPool uPool = new UsfaPool();
				uPool.PoolNum = pool.PoolNum;
				uPool.Bouts = new List<UsfaBout>();

				// save off pool positions
				List<Competitor> poolComps = pool.ActiveCompetitors.ToList();

				foreach (PoolBout bout in pool.Bouts)
				{
					UsfaBout uBout = new UsfaBout();
					uBout.Competitor1 = new UsfaBoutCompetitor();
					// The pool position is the 1-based index among active competitors, so the
					// third active one gives "3". A competitor not among them gives IndexOf -1 and
					// so "0".
					uBout.Competitor1.PoolPosition = (poolComps.IndexOf(bout.Competitor1) + 1).ToString();
					uBout.Competitor1.MemberNum = GetAndValidateMemberNum(bout.Competitor1.EventFencers.First().Fencer, false);
					// An undetermined score exports Score and Status as empty strings. Otherwise
					// Status is the first character of VDScore, which must then be non-empty for
					// Substring.
					if (bout.Score1.Undetermined)
					{
						uBout.Competitor1.Score = "";
						uBout.Competitor1.Status = "";
					}
					else
					{
						uBout.Competitor1.Score = bout.Score1.Score.ToString();
						uBout.Competitor1.Status = bout.Score1.VDScore.Substring(0, 1);
					}

					uBout.Competitor2 = new UsfaBoutCompetitor();
					uBout.Competitor2.PoolPosition = (poolComps.IndexOf(bout.Competitor2) + 1).ToString();
					uBout.Competitor2.MemberNum = GetAndValidateMemberNum(bout.Competitor2.EventFencers.First().Fencer, false);
					// Competitor2 follows the same rules as Competitor1.
					if (bout.Score2.Undetermined)
					{
						uBout.Competitor2.Score = "";
						uBout.Competitor2.Status = "";
					}
					else
					{
						uBout.Competitor2.Score = bout.Score2.Score.ToString();
						uBout.Competitor2.Status = bout.Score2.VDScore.Substring(0, 1);
					}

					uPool.Bouts.Add(uBout);
				}
				// GetBoutReferee also registers each pool referee for the final referee list, and
				// it returns null for QualRuleID 600 to 604.
				uPool.Referee1 = GetBoutReferee(pool.Referee1, pr.ParentEvent);
				uPool.Referee2 = GetBoutReferee(pool.Referee2, pr.ParentEvent);

				uRound.Pools.Add(uPool);
			}
			return uRound;
		}

		/// <summary>
		/// Only a SingleElimination behavior is exported; any other format returns null and the
		/// round is omitted.
		/// </summary>
		public object VisitEliminationRound(EliminationRound er, params object[] args)
		{
			if (!(er.Behavior is SingleElimination elim))
				return null;

			UsfaRound uRound = new UsfaRound();
			uRound.RoundNum = er.RoundNum;
			uRound.RoundType = "DE";
			uRound.DETables = new List<UsfaDETable>();

			foreach (TreeTable tt in elim.SingleElimTree.Tables)
			{
				UsfaDETable uTbl = new UsfaDETable();
				// Tables are named "T" plus their size, so a table of 64 becomes "T64", and they
				// keep the order of SingleElimTree.Tables.
				uTbl.TableName = "T" + tt.TableSize;
				uTbl.Bouts = new List<UsfaBout>();

				foreach (EliminationBout bout in tt.Bouts)
				{
					UsfaBout uBout = GetElimBout(bout, er);

					uTbl.Bouts.Add(uBout);
				}

				uRound.DETables.Add(uTbl);
			}

			// also process the fence-off tree if present
			if (elim.FenceOffTree != null)
			{
				// Only the first table of the fence-off tree is read, and it is exported under the
				// fixed name "FO3".
				TreeTable tt = elim.FenceOffTree.Tables.First();
				UsfaDETable uTbl = new UsfaDETable();
				uTbl.TableName = "FO3";
				uTbl.Bouts = new List<UsfaBout>();

				foreach (EliminationBout bout in tt.Bouts)
				{
					UsfaBout uBout = GetElimBout(bout, er);

					uTbl.Bouts.Add(uBout);
				}

				uRound.DETables.Add(uTbl);
			}
			return uRound;
		}
		#endregion

		// helper method to build a bout
		private UsfaBout GetElimBout(EliminationBout bout, EliminationRound er)
		{
			// A team side is identified by its external ID as TeamID, and an individual side by
			// its first fencer's member number.
			bool bIsTeam = (er.ParentEvent.Type == EventType.Team);

			UsfaBout uBout = new UsfaBout();
			// BoutNum is 1-based text, so BoutIndex 0 becomes "1".
			uBout.BoutNum = (bout.BoutIndex + 1).ToString();

			// Both sides' WDX reasons are looked up first, because a side's score is written only
			// when neither side has one.
			WDXReason? wdxReason = er.IsWDXInBout(bout, bout.Competitor1);
			WDXReason? wdxReason2 = er.IsWDXInBout(bout, bout.Competitor2);

			uBout.Competitor1 = new UsfaBoutCompetitor();
			if (!bout.TopBye)
			{
				if (bIsTeam)
					uBout.Competitor1.TeamID = bout.Competitor1.ExternalID.ToString();
				else uBout.Competitor1.MemberNum = GetAndValidateMemberNum(bout.Competitor1.EventFencers.First().Fencer, false);

				// WDX gets priority over scores
				if (wdxReason != null)
				{
					// A WDX side gets MED for MedicalWithdraw, EXC for Exclude and DNS for any
					// other reason, and it gets no score.
					if (wdxReason == WDXReason.MedicalWithdraw)
						uBout.Competitor1.Status = "MED";
					else if (wdxReason == WDXReason.Exclude)
						uBout.Competitor1.Status = "EXC";
					else uBout.Competitor1.Status = "DNS";
				}
				else if (!bout.BottomBye && wdxReason2 == null)
				{
					// Scores are written only when the opponent is neither a bye nor WDX. Against
					// a bottom bye, for example, Competitor1 keeps only its ID and gets no Score
					// or Status, while Competitor2 gets "BYE".
					uBout.Competitor1.Score = bout.Score1.Score.ToString();
					uBout.Competitor1.Status = bout.Score1.VDScore.Substring(0, 1);
				}
			}
			else uBout.Competitor1.Status = "BYE";

			// Competitor2 mirrors Competitor1's rules with the two sides swapped.
			uBout.Competitor2 = new UsfaBoutCompetitor();
			if (!bout.BottomBye)
			{
				if (bIsTeam)
					uBout.Competitor2.TeamID = bout.Competitor2.ExternalID.ToString();
				else uBout.Competitor2.MemberNum = GetAndValidateMemberNum(bout.Competitor2.EventFencers.First().Fencer, false);

				// WDX gets priority over scores
				if (wdxReason2 != null)
				{
					if (wdxReason2 == WDXReason.MedicalWithdraw)
						uBout.Competitor2.Status = "MED";
					else if (wdxReason2 == WDXReason.Exclude)
						uBout.Competitor2.Status = "EXC";
					else uBout.Competitor2.Status = "DNS";
				}
				else if (!bout.TopBye && wdxReason == null)
				{
					uBout.Competitor2.Score = bout.Score2.Score.ToString();
					uBout.Competitor2.Status = bout.Score2.VDScore.Substring(0, 1);
				}
			}
			else uBout.Competitor2.Status = "BYE";

			// save off referees
			uBout.Referee1 = GetBoutReferee(bout.Referee1, er.ParentEvent);
			// As with Referee1, all four referee slots are exported: a null referee gives a null
			// entry, and each non-null one joins the referee list.
			uBout.Referee2 = GetBoutReferee(bout.Referee2, er.ParentEvent);
			uBout.Referee3 = GetBoutReferee(bout.Referee3, er.ParentEvent);
			uBout.Referee4 = GetBoutReferee(bout.Referee4, er.ParentEvent);

			return uBout;
		}

		/// <summary>
		/// Results rounds produce no round data, and the null return makes WriteResults skip them.
		/// </summary>
		public object VisitResultsRound(ResultsRound rr, params object[] args) => null;

		// this method queries the member number record from the person's USFA membership
		// and returns it.  It also adds an error to the error list if a fencer or referee
		// does not have a proper membership or number assigned.  The error
		// is reported once, and then ignored.
		private string GetAndValidateMemberNum(Person p, bool bReferee)
		{
			// Only the membership under the "USFA" key is consulted.
			Membership mem = p.GetMembership("USFA");
			// A number passes when nine digits end it, so "123456789" and "A123456789" pass while
			// "12345678" fails.
			if (mem == null || !m_memNumRegex.IsMatch(mem.MemberNum))
			{
				// Repeats are detected per Person through List.Contains, which uses the Person
				// type's Equals.
				if (!m_missingMemberNums.Contains(p))
				{
					m_missingMemberNums.Add(p);
					string strRefLabel = bReferee ? "Referee" : "Fencer";
					m_errors.Add(strRefLabel + " " + p.LastName + ", " +
						p.FirstName + " does not have a valid USFA membership number in their ValneTix record.");
				}
				return "";
			}

			return mem.MemberNum;
		}

		private string GetPlace(FinalResult res)
		{
			// The DidNotFinish check comes first, so a black-carded non-finisher exports its
			// FinalPlace text rather than "EXC". Finishers without a black card export
			// FinalPlace.Value.
			if (res.FinalPlace.DidNotFinish)
			{
				return res.FinalPlace.ToString();
			}
			else if (res.BlackCarded)
			{
				return "EXC";
			}
			else return res.FinalPlace.Value.ToString();
		}

		private UsfaBoutReferee GetBoutReferee(Referee r, FencingEvent ev)
		{
			// A null referee returns null without being recorded; so does any referee when
			// QualRuleID is within 600 to 604 inclusive, for example 602.
			if (r == null)
				return null;

			// we don't want any bout referees on referee-only tournaments
			if (ev.QualRuleID >= 600 && ev.QualRuleID <= 604)
				return null;

			// This is the only place referees enter the list WriteResults writes after all events,
			// so referees from skipped rounds never appear.
			if (!m_usedRefs.Contains(r))
				m_usedRefs.Add(r);

			return new UsfaBoutReferee() { MemberNum = GetAndValidateMemberNum(r.Person, true) };
		}

		/// <summary>
		/// The pattern is fixed, so one instance serves every validation.
		/// </summary>
		private readonly Regex m_memNumRegex = new Regex(@"\d{9}$");
		/// <summary>
		/// These initializers make Errors an empty list before the first export; WriteResults
		/// replaces all three lists at its start.
		/// </summary>
		private List<string> m_errors = new List<string>();
		private List<Referee> m_usedRefs = new List<Referee>();
		private List<Person> m_missingMemberNums = new List<Person>();
		/// <summary>
		/// Null until WriteResults is first called with at least one finished event.
		/// </summary>
		private UsfaFencingResults m_resultData;
		/// <summary>
		/// Set from the tournament's ExternalIDType on every call.
		/// </summary>
		private bool m_bWasFromUSFA;
	}
}
