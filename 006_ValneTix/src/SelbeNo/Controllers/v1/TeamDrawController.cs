using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service;
using ValneTix.Service.DTO;
using log4net;

namespace SelbeNo.Controllers.v1
{
	/// <summary>
	/// Every draw operation refuses events that are not started, are finished, are not team events,
	/// or whose team type is not dual or individual-discrete; refused calls return an empty or
	/// false result rather than an error.
	/// </summary>
	[RoutePrefix("api/v1/teamdraw")]
	public class TeamDrawController : FTBaseController, IRoundVisitor
	{
		private static ILog s_log = LogManager.GetLogger(typeof(TeamDrawController));

		#region Public Methods

		/// <summary>
		///     Get the list of match sets for team drawing, produce brackets/pools for the user to choose
		/// </summary>
		/// <param name="evid">The event to get match sets for</param>
		/// <returns>The constructed match set</returns>
		[HttpGet]
		[Route("{evid}/matchsets")]
		public TeamDrawMatchSetDTO GetMatchSets(long evid)
		{
			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var ev = GetRepository<IEventRepository>().GetByID(uow, evid);
					if (ev == null)
						throw new FTDatabaseException();

					// Null round here because only the event's state is checked; the current
					// round's finished state is not tested for this call.
					if (!CanDoDraw(ev, null))
						return new TeamDrawMatchSetDTO(null, null);

					// The visitor returns null for any round that is not an elimination round, so
					// the cast yields null for registration, pool or results rounds.
					return (TeamDrawMatchSetDTO) ev.CurrentRound.AcceptVisitor(this, "GetTablesOrPools");
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("GetMatchSets: Invalid event ID " + evid);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("GetMatchSets Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		///     Get the list of matches for a specific tree and table size (or all)
		/// </summary>
		/// <param name="rid">The elimination round id to use</param>
		/// <param name="tid">The tree in the round, or 0 for all</param>
		/// <param name="tsize">The table size for the tree, or 0 for all</param>
		/// <returns>The constructed list of matches to return</returns>
		[HttpGet]
		[Route("{rid}/{tid}/{tsize}/matches")]
		public List<TeamDrawTeamMatchDTO> GetMatchesForDraw(long rid, long tid, int tsize)
		{
			var dtos = new List<TeamDrawTeamMatchDTO>();
			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var round = GetRepository<IRoundRepository>().GetByID(uow, rid);
					if (round == null)
						throw new FTDatabaseException();

					if (!CanDoDraw(round.ParentEvent, round))
						return dtos;

					// The visitor fills the passed list in place, so the list is returned even
					// when the round is not an elimination round and nothing was added.
					round.AcceptVisitor(this, "GetMatches", uow, dtos, tid, tsize);
					return dtos;
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("GetMatchesForDraw: Invalid round ID " + rid);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("GetMatchesForDraw Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		///     Set the match sides on some group of matches
		/// </summary>
		/// <param name="rid">The round id of the set</param>
		/// <param name="matches">The matches to set sides for</param>
		/// <returns>Return true if the operation succeeds, false otherwise</returns>
		[HttpPost]
		[Route("{rid}/setsides")]
		public bool SetMatchSides(long rid, [FromBody] List<TeamDrawTeamMatchDTO> matches)
		{
			ValidatePost();

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var round = GetRepository<IRoundRepository>().GetByID(uow, rid);
					if (round == null)
						throw new FTDatabaseException();

					if (!CanDoDraw(round.ParentEvent, round))
						return false;

					var type = round.ParentEvent.TeamType;
					// Each match is saved in its own transaction, so a failure part way leaves
					// earlier matches saved and the call reports an error.
					if (type == TeamType.Relay)
					{
						var repo = GetRepository<ITeamMatchRepository>();
						foreach (var dto in matches)
						{
							// Unknown match IDs are skipped silently and the call still returns
							// true.
							var tm = repo.GetByID(uow, dto.TeamMatchID);
							if (tm != null)
							{
								tm.SetEncounterSides(dto.RightIs123);
								tm.DidSideDraw = true;
								uow.BeginTransaction();
								repo.Persist(uow, tm);
								uow.EndTransaction();
							}
						}
					}
					else if (type == TeamType.DiscreteBout)
					{
						var repo = GetRepository<IDBTeamMatchRepository>();
						foreach (var dto in matches)
						{
							var tm = repo.GetByID(uow, dto.TeamMatchID);
							if (tm != null)
							{
								tm.SetEncounterSides(dto.RightIs123);
								tm.DidSideDraw = true;
								uow.BeginTransaction();
								repo.Persist(uow, tm);
								uow.EndTransaction();
							}
						}
					}
					else
						return false; // only dual or discrete team types supported
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("SetMatchSides: Invalid round ID " + rid);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("SetMatchSides Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return true;
		}
		#endregion

		#region Visitors

		public object VisitRegRound(RegRound rr, params object[] args)
		{
			return null;
		}

		public object VisitPoolRound(PoolRound pr, params object[] args)
		{
			return null;
		}

		/// <summary>
		/// Arguments are positional: op, then for "GetMatches" the unit of work, target list, tree
		/// id and table size, in that order; a different order fails the casts.
		/// </summary>
		public object VisitEliminationRound(EliminationRound er, params object[] args)
		{
			// This visitor gets called from GetMatchSets or GetMatches
			var op = (string) args[0];
			if (op == "GetTablesOrPools")
			{
				var tables = er.GetTablesForMatchOrdering().ToList();

				// Create the DTO
				return new TeamDrawMatchSetDTO(er, tables);
			}

			if (op == "GetMatches")
			{
				var uow = (IUnitOfWork) args[1];
				var dtos = (List<TeamDrawTeamMatchDTO>) args[2];
				var tid = (long) args[3];
				var tsize = (int) args[4];

				var bouts = new List<EliminationBout>();
				// A zero in either the tree id or the table size selects ready bouts from every
				// table of every tree, not just one.
				if (tid == 0 || tsize == 0)
				{
					bouts = GetReadyBouts(er);
				}
				else
				{
					var tree = GetRepository<IElimTreeRepository>().GetByID(uow, tid);
					// A missing tree or a tree without a table of that size yields an empty list
					// rather than an error.
					if (tree != null)
					{
						var table = tree.GetTableOfSize(tsize);
						if (table != null)
							bouts = GetBoutsToDraw(er, table);
					}
				}

				// Create the desired DTOs
				foreach (var tm in bouts)
					dtos.Add(new TeamDrawTeamMatchDTO(tm));
				return dtos;
			}

			return null;
		}

		public object VisitResultsRound(ResultsRound rr, params object[] args)
		{
			return null;
		}

		#endregion Visitors

		#region Private Methods

		/// <summary>
		/// Helper method for determining if we can draw sides for this event and round
		/// </summary>
		/// <param name="ev">The event</param>
		/// <param name="r">The round, which should be the elimination round, or null for various reasons</param>
		/// <returns>True if we can draw the sides, false otherwise</returns>
		private static bool CanDoDraw(FencingEvent ev, Round r)
		{
			var types = new[] {TeamType.Relay, TeamType.DiscreteBout}; // We only do manual team sides here
			return !ev.IsFinished && ev.IsStarted && ev.IsTeam && types.Contains(ev.TeamType) && (r == null || !r.Finished);
		}

		/// <summary>
		/// Given an elimination round, walk tables and return all the bouts that are "ready", meaning
		/// they have teams in them, and no bye (null fencer on one end) or WDX/P (null on one side)
		/// </summary>
		/// <param name="er">The elimination round to get bouts to draw for</param>
		/// <returns>The list of bouts ready to be drawn</returns>
		private static List<EliminationBout> GetReadyBouts(EliminationRound er)
		{
			var ready = new List<EliminationBout>();
			// A bout can be reached from more than one table, so duplicates are filtered to keep
			// each bout once, in first-seen order.
			foreach (var t in er.OrderedTrees)
			foreach (var tt in t.Tables)
			{
				var tready = GetBoutsToDraw(er, tt);
				foreach (var b in tready)
					if (!ready.Contains(b))
						ready.Add(b);
			}

			return ready;
		}

		/// <summary>
		/// Given some selected table in elimination round, get all the bouts that are "ready"
		/// to be drawn, meaning they have real athletes in them (not a P, WDX, or empty team seed)
		/// </summary>
		/// <param name="er">The elimination round to get bouts to draw for</param>
		/// <param name="selTable">The table the user selected</param>
		/// <returns>A list of elimination bouts ready to be drawn</returns>
		private static List<EliminationBout> GetBoutsToDraw(EliminationRound er, TreeTable selTable)
		{
			var tables = new List<TreeTable>();
			// Outside repechage every table of the same size across trees is taken, so picking a
			// table of 8 in one tree also returns the table-of-8 bouts of the other trees.
			if (er.IsRepechage)
				tables.Add(selTable); // We don't show a table selection for repechage, and we need to filter teams out
			else
				tables.AddRange(er.GetTablesOfSize(selTable.TableSize));

			// Now get the matches in the right order, skipping P, WDX, and D matches
			var order = new List<EliminationBout>();
			foreach (var tt in tables)
			foreach (var eb in tt.Bouts)
			{
				// A bout is excluded if either side is withdrawn or excluded, if either competitor
				// slot is empty (a bye), or if it has no team match yet.
				var isWDXP = er.IsWDXInBout(eb, eb.Competitor1) != null || er.IsWDXInBout(eb, eb.Competitor2) != null;
				if (eb.Competitor1 != null && eb.Competitor2 != null && !isWDXP && eb.HasTeamMatch)
					order.Add(eb);
			}

			return order;
		}
		#endregion Private Methods
	}
}
