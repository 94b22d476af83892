/*
 * Serves HTTP endpoints for reading elimination bouts and for recording results against pool and
 * elimination bouts: scores, penalty cards, team encounter results, video appeals and live bout
 * actions. Each public action opens a unit of work, loads the bout through a repository by numeric
 * ID or by guid string, and changes the in-memory model. It then persists the bout inside a
 * BeginTransaction/EndTransaction pair. Both score routes pass through SetPoolBoutScore or
 * SetElimBoutScore, which turn the posted winner and loser into competitor IDs, refuse finished
 * rounds and start follow-up ODFActionManager calls after persisting. FTDatabaseException becomes
 * a 404 response, other unexpected exceptions become 500, and a score update the model refuses is
 * returned as false.
 */
using ValneTix.Service;
using ValneTix.Service.DTO;
using ValneTix.Model.Repository;
using ValneTix.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using log4net;
using System.Web.Http.ModelBinding;

namespace SelbeNo.Controllers.v1
{
    /// <summary>
    /// All routes below sit under api/v1/bouts. Numeric {id} routes load bouts with GetByID. String
    /// {guid} routes call ValidatePost first and load with GetByGuid, checking for null.
    /// </summary>
    [RoutePrefix("api/v1/bouts")]
    public class BoutsController : FTBaseController
    {
		/// <summary>
		/// Returns the elimination bout with the given database ID as a DTO. A repository
		/// FTDatabaseException becomes 404, and any other exception is logged and becomes 500.
		/// </summary>
		[HttpGet, Route("{id}")]
		public ElimBoutDTO GetEliminationBout(long id)
		{
			try
			{
				// The DTO is built while the unit of work is still open, so anything it reads from
				// the loaded bout is read before the unit is disposed.
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByID(uow, id);

					return new ElimBoutDTO(bout);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("GetEliminationBout: Invalid bout ID " + id);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);				
			}
			catch (Exception ex)
			{
				s_log.Error("GetEliminationBout Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Records a score by numeric bout ID. bs.IsPoolBout picks which repository and which score
		/// routine are used, so the same ID is read as a pool bout ID or an elimination bout ID
		/// depending on the flag.
		/// </summary>
		[HttpPost, Route("{id}")]
		public bool PostScores(long id, BoutScoreDTO bs)
		{
			if (bs == null)
			{
				// A missing or unbindable body is rejected before any unit of work is opened.
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				if (bs.IsPoolBout)
				{
					using (IUnitOfWork uow = CreateUnitOfWork())
					{
						IPoolBoutRepository boutRep = GetRepository<IPoolBoutRepository>();
						ValneTix.Model.Core.PoolBout bout = boutRep.GetByID(uow, id);

						// A refused update comes back as a false result, not as an error status.
						// The source label only appears in the info log written on success.
						return SetPoolBoutScore(uow, boutRep, bout, bs, "FTSDM");
					}
				}
				else
				{
					using (IUnitOfWork uow = CreateUnitOfWork())
					{
						IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
						ValneTix.Model.Core.EliminationBout bout = boutRep.GetByID(uow, id);

						// Passing false means that for team events WinnerCompetitorID is read as a
						// fencer ID, unless a winner guid is used instead.
						return SetElimBoutScore(uow, boutRep, bout, bs, false, "FTSDM");
					}
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("SetBoutScores: Invalid bout ID " + id);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);				
			}
			catch (Exception ex)
			{
				s_log.Error("SetBoutScores Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Records a score for the bout with the given guid. bs.IsPoolBout chooses the pool or
		/// elimination repository. Unlike the numeric route, a guid that matches no bout gives 404.
		/// </summary>
		[HttpPost, Route("{guid}/result")]
		public bool PostBoutScore(string guid, BoutScoreDTO bs)
		{
			ValidatePost();

			if (bs == null)
			{
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					if (bs.IsPoolBout)
					{
						IPoolBoutRepository boutRep = GetRepository<IPoolBoutRepository>();
						ValneTix.Model.Core.PoolBout bout = boutRep.GetByGuid(uow, guid);
						if (bout == null)
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
						}
						return SetPoolBoutScore(uow, boutRep, bout, bs, "FencingRef");
					}
					else
					{
						IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
						ValneTix.Model.Core.EliminationBout bout = boutRep.GetByGuid(uow, guid);
						if (bout == null)
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
						}
						// Passing true tells SetElimBoutScore that the posted IDs already name
						// competitors, so the team-event fencer-to-team mapping is skipped.
						return SetElimBoutScore(uow, boutRep, bout, bs, true, "FencingRef");
					}
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("PostBoutScore: Unable to get bout", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostBoutScore Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Replaces every penalty card on a bout. The guid is looked up as a pool bout first and as
		/// an elimination bout only if that fails, so a pool match always wins. An empty array
		/// clears all cards.
		/// </summary>
		[HttpPost, Route("{guid}/cards")]
		public bool PostBoutCards(string guid, PenaltyCardDTO[] cards)
		{
			ValidatePost();

			if (cards == null)
			{
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IPoolBoutRepository poolBoutRep = GetRepository<IPoolBoutRepository>();
					ValneTix.Model.Core.PoolBout poolBout = poolBoutRep.GetByGuid(uow, guid);
					if (poolBout != null)
					{
						// SetBoutCards throws HttpResponseException on a bad card, which skips
						// Persist, so a rejected post writes nothing.
						SetBoutCards(poolBout, cards);
						uow.BeginTransaction();
						poolBoutRep.Persist(uow, poolBout);
						uow.EndTransaction();

						return true;
					}

					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByGuid(uow, guid);
					if (bout != null)
					{
						SetBoutCards(bout, cards);
						uow.BeginTransaction();
						boutRep.Persist(uow, bout);
						uow.EndTransaction();

						return true;
					}

					// Reached only when the guid matches neither a pool bout nor an elimination
					// bout.
					throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("PostBoutCards: Unable to get bout", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostBoutCards Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Stores the fencers and scores of one encounter inside a team match. The posted left and
		/// right fencers may come in either orientation; they are mapped onto the match's own
		/// TeamLeft/TeamRight sides before saving.
		/// </summary>
		[HttpPost, Route("{guid}/teamencounter")]
		public bool PostTeamEncounter(string guid, RefUseTeamEncounterPost dto)
		{
			ValidatePost();

			if (dto == null)
			{
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByGuid(uow, guid);
					if (bout == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					ValneTix.Model.Core.ITeamMatch teamMatch = bout.ITeamMatch;
					if (teamMatch == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// Verify the encounter number is legal
					if (dto.EncounterNum < 1 || dto.EncounterNum > teamMatch.NumEncounters)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// GetEncounter takes a 0-based index, hence the minus one.
					ValneTix.Model.Core.ITeamEncounter te = teamMatch.GetEncounter(dto.EncounterNum - 1);
					if (te == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					Guid leftFenGuid;
					if (!Guid.TryParse(dto.LeftFencerID, out leftFenGuid))
					{
						s_log.Error("PostTeamEncounter: Invalid leftFencerGuid");
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					Guid rightFenGuid;
					if (!Guid.TryParse(dto.RightFencerID, out rightFenGuid))
					{
						s_log.Error("PostTeamEncounter: Invalid rightFencerGuid");
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					// bLeftFirst is true when the posted left fencer belongs to the match's left
					// team. If it is false, the fencer must be on the right team or the post is
					// rejected.
					bool bLeftFirst = (teamMatch.TeamLeft.EventFencers.FirstOrDefault(ef => ef.Guid == leftFenGuid) != null);

					if (!bLeftFirst && null == teamMatch.TeamRight.EventFencers.FirstOrDefault(ef => ef.Guid == leftFenGuid))
					{
						s_log.Error("PostTeamEncounter: Left fencer not found on either team");
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					// bRightLast is true when the posted right fencer belongs to the match's right
					// team. If it is false, the fencer must be on the left team.
					bool bRightLast = (teamMatch.TeamRight.EventFencers.FirstOrDefault(ef => ef.Guid == rightFenGuid) != null);

					if (!bRightLast && null == teamMatch.TeamLeft.EventFencers.FirstOrDefault(ef => ef.Guid == rightFenGuid))
					{
						s_log.Error("PostTeamEncounter: Right fencer not found on either team");
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					// A valid post has both flags true (same orientation as the match) or both
					// false (fully swapped). A mixed pair means both fencers were found on one
					// team.
					if ((bLeftFirst && !bRightLast) || (!bLeftFirst && bRightLast))
					{
						s_log.Error("PostTeamEncounter: Both fencers on same team");
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					if (bLeftFirst)
					{
						te.FencerLeft = teamMatch.TeamLeft.EventFencers.First(ef => ef.Guid == leftFenGuid);
						te.FencerRight = teamMatch.TeamRight.EventFencers.First(ef => ef.Guid == rightFenGuid);
						te.ScoreLeft = dto.LeftFencerScore;
						te.ScoreRight = dto.RightFencerScore;
					}
					else
					{
						te.FencerLeft = teamMatch.TeamLeft.EventFencers.First(ef => ef.Guid == rightFenGuid);
						te.FencerRight = teamMatch.TeamRight.EventFencers.First(ef => ef.Guid == leftFenGuid);
						te.ScoreLeft = dto.RightFencerScore;
						te.ScoreRight = dto.LeftFencerScore;
					}

					// The encounter belongs to the loaded bout's team match, so persisting the
					// bout is what saves the changed encounter.
					uow.BeginTransaction();
					boutRep.Persist(uow, bout);
					uow.EndTransaction();

					return true;
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("PostTeamEncounter: Unable to get bout", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostTeamEncounter Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Replaces the whole list of video appeals on an elimination bout. Unlike the card routes,
		/// an empty array is rejected, so this route cannot clear all appeals.
		/// </summary>
		[HttpPost, Route("{guid}/videoappeals")]
		public bool PostBoutVideoAppeals(string guid, BoutVideoAppealDTO[] dtos)
		{
			ValidatePost();

			if (dtos == null || dtos.Length == 0)
			{
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByGuid(uow, guid);
					if (bout == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// Don't allow appeals updates if bout is already in a finished round
					if (bout.ParentRound.Finished)
					{
						s_log.ErrorFormat("PostBoutVideoAppeals: Failed for bout ID #{0} (QID #{1}), round is marked as finished.", bout.ID, bout.QuickID);
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					// The parent round is cast to EliminationRound to reach IsEditable. Any cast
					// failure lands in the general catch as 500.
					var round = (ValneTix.Model.Core.EliminationRound)bout.ParentRound;
					if (!round.IsEditable)
					{
						s_log.ErrorFormat("PostBoutVideoAppeals: Failed for bout ID #{0} (QID #{1}), round not editable.", bout.ID, bout.QuickID);
						throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
					}

					// Existing appeals are removed before the posted list is built. If a later
					// entry fails to parse, the exception skips Persist, so the stored list is not
					// written.
					bout.VideoAppeals.Clear();

					foreach(var dto in dtos)
					{
						// Each blank text field becomes "NoEntry" before parsing. Enum.TryParse
						// ignores case and fails unless the text names an enum member or is
						// numeric, and a failure gives 400.
						if (String.IsNullOrEmpty(dto.RequestBy)) { dto.RequestBy = "NoEntry"; }
						if (!Enum.TryParse<ValneTix.Model.Core.AppealRequestor>(dto.RequestBy, ignoreCase: true, result: out ValneTix.Model.Core.AppealRequestor requestBy))
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
						}

						if (String.IsNullOrEmpty(dto.RefOpinion)) { dto.RefOpinion = "NoEntry"; }
						if (!Enum.TryParse<ValneTix.Model.Core.VideoOpinion>(dto.RefOpinion, ignoreCase: true, result: out ValneTix.Model.Core.VideoOpinion refOpinion))
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
						}

						if (String.IsNullOrEmpty(dto.VideoRefOpinion)) { dto.VideoRefOpinion = "NoEntry"; }
						if (!Enum.TryParse<ValneTix.Model.Core.VideoOpinion>(dto.VideoRefOpinion, ignoreCase: true, result: out ValneTix.Model.Core.VideoOpinion videoRefOpinion))
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
						}

						if (String.IsNullOrEmpty(dto.FinalDecision)) { dto.FinalDecision = "NoEntry"; }
						if (!Enum.TryParse<ValneTix.Model.Core.VideoOpinion>(dto.FinalDecision, ignoreCase: true, result: out ValneTix.Model.Core.VideoOpinion finalDecision))
						{
							throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
						}

						// The sequence number is the count before adding, so appeals are numbered
						// 0, 1, 2… in posted order. A null Score or Time is stored as an empty
						// string.
						ValneTix.Model.Core.VideoAppeal appeal = new ValneTix.Model.Core.VideoAppeal(
							bout,
							bout.VideoAppeals.Count,
							dto.Score ?? "",
							dto.Time ?? "",
							requestBy, refOpinion, videoRefOpinion, finalDecision);
						bout.VideoAppeals.Add(appeal);
					}

					uow.BeginTransaction();
					boutRep.Persist(uow, bout);
					uow.EndTransaction();

					return true;
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("PostBoutVideoAppeals: Invalid bout ID " + guid);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostBoutVideoAppeals Error: " + ex.Message, ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Replaces all penalty cards of one team encounter, chosen by its 1-based encNum within
		/// the bout's team match. Referees are looked up among the parent bout's referees.
		/// </summary>
		[HttpPost, Route("{guid}/teamencounter/{encNum}/cards")]
		public bool PostTeamEncounterCards(string guid, int encNum, PenaltyCardDTO[] cards)
		{
			ValidatePost();

			if (cards == null)
			{
				throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByGuid(uow, guid);
					if (bout == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					ValneTix.Model.Core.ITeamMatch teamMatch = bout.ITeamMatch;
					if (teamMatch == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// Verify the encounter number is legal
					if (encNum < 1 || encNum > teamMatch.NumEncounters)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// The encounter is cast to TeamEncounterBase because SetEncounterCards needs
					// its Cards collection and fencer properties.
					ValneTix.Model.Core.TeamEncounterBase te = (ValneTix.Model.Core.TeamEncounterBase)teamMatch.GetEncounter(encNum - 1);
					if (te == null)
					{
						throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
					}

					// Persisting the bout saves the encounter's changed cards along with it.
					SetEncounterCards(te, teamMatch.ParentBout.AllReferees, cards);
					uow.BeginTransaction();
					boutRep.Persist(uow, bout);
					uow.EndTransaction();

					return true;
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("PostTeamEncounter: Unable to get bout", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostTeamEncounter Exception", ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Applies a posted score to a pool bout and persists it. It returns false, after logging,
		/// for a finished round, a bad or unmatched guid, a missing competitor, IDs that are not in
		/// the bout, or a refusal from pool.SetScores.
		/// </summary>
		private bool SetPoolBoutScore(IUnitOfWork uow, IPoolBoutRepository rep, ValneTix.Model.Core.PoolBout bout, BoutScoreDTO bs, string source)
		{
			ValneTix.Model.Core.PoolData pool = bout.Pool;

			// Don't allow score updates if it's already in a finished round
			if (pool.ParentRound.Finished)
			{
				s_log.ErrorFormat("SetPoolBoutScore: Failed for bout ID #{0}, round is marked as finished.", bout.ID);
				return false;
			}

			// This flag is set only when the winner is given by guid. It then stops the team-event
			// block below from re-reading WinnerCompetitorID as a fencer ID.
			bool bBoutScoreIDsAreCompetitors = false;
			// A guid is used only when the numeric ID is 0. The matching competitor's ID is
			// written back into the DTO so later checks work on IDs alone.
			if (bs.WinnerCompetitorID == 0 && !string.IsNullOrEmpty(bs.WinnerCompetitorGuid) )
			{
				Guid winnerGuid;
				if (!Guid.TryParse(bs.WinnerCompetitorGuid, out winnerGuid))
				{
					s_log.ErrorFormat("SetPoolBoutScore: Failed for bout ID #{0}, invalid winner guid '{1}'", bout.ID, bs.WinnerCompetitorGuid);
					return false;
				}
				bBoutScoreIDsAreCompetitors = true;

				if (bout.Competitor1.Guid == winnerGuid)
				{
					bs.WinnerCompetitorID = bout.Competitor1.ID;
				}
				else if (bout.Competitor2.Guid == winnerGuid)
				{
					bs.WinnerCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					s_log.ErrorFormat("SetPoolBoutScore: Failed for bout ID #{0}, winner guid '{1}' does not match one of the competitors", bout.ID, bs.WinnerCompetitorGuid);
					return false;
				}
			}

			// Same resolution for the loser. It does not set the flag, so a loser guid alone
			// leaves the team mapping active.
			if (bs.LoserCompetitorID == 0 && !string.IsNullOrEmpty(bs.LoserCompetitorGuid))
			{
				Guid loserGuid;
				if (!Guid.TryParse(bs.LoserCompetitorGuid, out loserGuid))
				{
					s_log.ErrorFormat("SetPoolBoutScore: Failed for bout ID #{0}, invalid loser guid '{1}'", bout.ID, bs.LoserCompetitorGuid);
					return false;
				}

				if (bout.Competitor1.Guid == loserGuid)
				{
					bs.LoserCompetitorID = bout.Competitor1.ID;
				}
				else if (bout.Competitor2.Guid == loserGuid)
				{
					bs.LoserCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					s_log.ErrorFormat("SetPoolBoutScore: Failed for bout ID #{0}, loser guid '{1}' does not match one of the competitors", bout.ID, bs.LoserCompetitorGuid);
					return false;
				}
			}

			// In team events without a winner guid, WinnerCompetitorID holds a fencer ID. If that
			// fencer is on Competitor1, that team wins; otherwise Competitor2 wins, with no check
			// that the fencer is on it.
			if (pool.ParentRound.ParentEvent.Type == ValneTix.Model.Core.EventType.Team && !bBoutScoreIDsAreCompetitors)
			{
				if (bout.Competitor1.EventFencers.SingleOrDefault(f => f.Fencer.ID == bs.WinnerCompetitorID) != null)
				{
					bs.WinnerCompetitorID = bout.Competitor1.ID;
					bs.LoserCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					bs.WinnerCompetitorID = bout.Competitor2.ID;
					bs.LoserCompetitorID = bout.Competitor1.ID;
				}
			}

			if (bout.Competitor1 == null || bout.Competitor2 == null)
			{
				s_log.ErrorFormat("SetPoolBoutScore: Bout (ID #{0}) is missing a competitor", bout.ID);
				return false;
			}

			// Verify bout score IDs are the IDs of competitors in this bout
			if (bout.Competitor1.ID != bs.WinnerCompetitorID && bout.Competitor2.ID != bs.WinnerCompetitorID)
			{
				s_log.ErrorFormat("SetPoolBoutScore: WinnerCompetitor ID#{0} is not in this bout (ID#{1})", bs.WinnerCompetitorID, bout.ID);
				return false;
			}
			// LoserCompetitorID only has to belong to the bout. Only the winner ID decides which
			// side gets the winning score.
			if (bout.Competitor1.ID != bs.LoserCompetitorID && bout.Competitor2.ID != bs.LoserCompetitorID)
			{
				s_log.ErrorFormat("SetPoolBoutScore: LoserCompetitor ID#{0} is not in this bout (ID#{1})", bs.LoserCompetitorID, bout.ID);
				return false;
			}

			var winner = new ValneTix.Model.Core.BoutScore(bs.WinnerScore, true);
			var loser = new ValneTix.Model.Core.BoutScore(bs.LoserScore, false);

			// Remember whether the pool had all scores before this update
			bool bComplete = pool.HasAllScores;

			// Scores are handed over in Competitor1/Competitor2 order. Example: if
			// WinnerCompetitorID equals Competitor2.ID, Competitor1 gets the loser score and
			// Competitor2 the winner score.
			bool bRet = pool.SetScores(bout,
				bout.Competitor1, bs.WinnerCompetitorID == bout.Competitor1.ID ? winner : loser,
				bout.Competitor2, bs.WinnerCompetitorID == bout.Competitor2.ID ? winner : loser);
			if (bRet)
			{
				uow.BeginTransaction();
				rep.Persist(uow, bout);
				uow.EndTransaction();
				// The log line prints each side's VDScore in Competitor1/Competitor2 order, using
				// the same choice as the SetScores call.
				s_log.InfoFormat("Received pool bout score from {0}: {1} vs {2}: {3}-{4}", source,
					bout.Competitor1,
					bout.Competitor2,
					bs.WinnerCompetitorID == bout.Competitor1.ID ? winner.VDScore : loser.VDScore,
					bs.WinnerCompetitorID == bout.Competitor2.ID ? winner.VDScore : loser.VDScore);

				// The bout's pool result is reported every time a score is accepted, and only
				// after it has been persisted.
				ValneTix.Model.Core.ODFActionManager.PoolResult(uow, bout);
				// If the pool's all-scores state changed, update the schedule and standings
				if (pool.HasAllScores != bComplete)
				{
					ValneTix.Model.Core.ODFActionManager.UpdatePoolSchedule(uow, pool, bNew: false);
					ValneTix.Model.Core.ODFActionManager.PoolStandings(uow, pool, null);
				}
			}
			else
			{
				s_log.ErrorFormat("SetPoolBoutScore: Failed in SetScores for bout ID #{0}", bout.ID);
			}

			return bRet;
		}

		/// <summary>
		/// Applies a posted score, withdrawal or exclusion to an elimination bout, sets referees,
		/// persists, and then lets ODFActionManager react to the tracked bout changes.
		/// bBoutScoreIDsAreCompetitors is true when the caller's IDs already name competitors
		/// rather than fencers.
		/// </summary>
		private bool SetElimBoutScore(IUnitOfWork uow, IElimBoutRepository rep, ValneTix.Model.Core.EliminationBout bout, BoutScoreDTO bs, bool bBoutScoreIDsAreCompetitors, string source)
		{
			ValneTix.Model.Core.EliminationRound round = (ValneTix.Model.Core.EliminationRound)bout.ParentRound;

			// Don't allow score updates if it's already in a finished round
			if (round.Finished)
			{
				s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0} (QID #{1}), round is marked as finished.", bout.ID, bout.QuickID);
				return false;
			}

			// Don't allow score updates if the bout is already marked as complete
			if (bout.Completed)
			{
				s_log.WarnFormat("SetElimBoutScore: Attempted to set score for bout ID #{0} (QID #{1}), ignoring since bout is already complete.", bout.ID, bout.QuickID);
				return true;
			}

			if (!round.IsEditable)
			{
				s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0} (QID #{1}), round not editable.", bout.ID, bout.QuickID);
				return false;
			}

			ValneTix.Model.Core.ElimBoutChangeTracker boutChanges = new ValneTix.Model.Core.ElimBoutChangeTracker();
			bool bRet;
			// A positive RefereeID is looked up among the tournament's referees and added to the
			// round if missing. If the lookup finds nothing, Referee1 is set to null.
			if (bs.RefereeID > 0)
			{
				ValneTix.Model.Core.Referee r = round.ParentEvent.ParentTournament.Referees.SingleOrDefault(f => f.ID == bs.RefereeID);
				if ((r != null) && !round.RoundRefs.Contains(r))
				{
					round.AddReferee(r);
				}
				bout.Referee1 = r;
			}
			// The same rule applies to VideoRefereeID, which sets Referee2.
			if (bs.VideoRefereeID > 0)
			{
				ValneTix.Model.Core.Referee r = round.ParentEvent.ParentTournament.Referees.SingleOrDefault(f => f.ID == bs.VideoRefereeID);
				if ((r != null) && !round.RoundRefs.Contains(r))
				{
					round.AddReferee(r);
				}
				bout.Referee2 = r;
			}

			// Winner and loser guids are resolved to competitor IDs the same way as in
			// SetPoolBoutScore. A winner guid also turns off the team fencer-ID mapping below.
			if (bs.WinnerCompetitorID == 0 && !string.IsNullOrEmpty(bs.WinnerCompetitorGuid))
			{
				Guid winnerGuid;
				if (!Guid.TryParse(bs.WinnerCompetitorGuid, out winnerGuid))
				{
					s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0}, invalid winner guid '{1}'", bout.ID, bs.WinnerCompetitorGuid);
					return false;
				}
				bBoutScoreIDsAreCompetitors = true;

				if (bout.Competitor1.Guid == winnerGuid)
				{
					bs.WinnerCompetitorID = bout.Competitor1.ID;
				}
				else if (bout.Competitor2.Guid == winnerGuid)
				{
					bs.WinnerCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0}, winner guid '{1}' does not match one of the competitors", bout.ID, bs.WinnerCompetitorGuid);
					return false;
				}
			}

			if (bs.LoserCompetitorID == 0 && !string.IsNullOrEmpty(bs.LoserCompetitorGuid))
			{
				Guid loserGuid;
				if (!Guid.TryParse(bs.LoserCompetitorGuid, out loserGuid))
				{
					s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0}, invalid loser guid '{1}'", bout.ID, bs.LoserCompetitorGuid);
					return false;
				}

				if (bout.Competitor1.Guid == loserGuid)
				{
					bs.LoserCompetitorID = bout.Competitor1.ID;
				}
				else if (bout.Competitor2.Guid == loserGuid)
				{
					bs.LoserCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0}, loser guid '{1}' does not match one of the competitors", bout.ID, bs.LoserCompetitorGuid);
					return false;
				}
			}

			// Team events whose IDs are fencer IDs are mapped to team competitors. A winner fencer
			// not found on Competitor1 makes Competitor2 the winner.
			if (round.ParentEvent.Type == ValneTix.Model.Core.EventType.Team && bBoutScoreIDsAreCompetitors == false)
			{
				if (bout.Competitor1.EventFencers.SingleOrDefault(f => f.Fencer.ID == bs.WinnerCompetitorID) != null)
				{
					bs.WinnerCompetitorID = bout.Competitor1.ID;
					bs.LoserCompetitorID = bout.Competitor2.ID;
				}
				else
				{
					bs.WinnerCompetitorID = bout.Competitor2.ID;
					bs.LoserCompetitorID = bout.Competitor1.ID;
				}
			}

			// Any abandon or exclude flag takes this branch, and the posted scores are then
			// ignored. It fails if either competitor already has a withdrawal/exclusion reason in
			// this bout.
			if (bs.WinnerAbandon || bs.WinnerExclude || bs.LoserAbandon || bs.LoserExclude)
			{
				ValneTix.Model.Core.WDXReason? fencer1WDX = round.IsWDXInBout(bout, bout.Competitor1);
				ValneTix.Model.Core.WDXReason? fencer2WDX = round.IsWDXInBout(bout, bout.Competitor2);
				if (fencer1WDX != null || fencer2WDX != null)
				{
					s_log.ErrorFormat("SetElimBoutScore: Failed for bout ID #{0} (QID #{1}), one of the fencers is already marked as withdrawn/excluded.", bout.ID, bout.QuickID);
					return false;
				}

				ValneTix.Model.Core.WDXReason? winnerWDX = null;
				// On one side, abandon takes precedence over exclude. For example, WinnerAbandon
				// and WinnerExclude both true give MedicalWithdraw.
				if (bs.WinnerAbandon)
				{
					winnerWDX = ValneTix.Model.Core.WDXReason.MedicalWithdraw;
				}
				else if (bs.WinnerExclude)
				{
					winnerWDX = ValneTix.Model.Core.WDXReason.Exclude;
				}

				ValneTix.Model.Core.WDXReason? loserWDX = null;
				if (bs.LoserAbandon)
				{
					loserWDX = ValneTix.Model.Core.WDXReason.MedicalWithdraw;
				}
				else if (bs.LoserExclude)
				{
					loserWDX = ValneTix.Model.Core.WDXReason.Exclude;
				}

				// SetBoutWDX takes Competitor1's reason first, so the winner and loser reasons are
				// swapped when the winner is Competitor2.
				if (bs.WinnerCompetitorID == bout.Competitor1.ID)
				{
					round.SetBoutWDX(bout, winnerWDX, loserWDX);
				}
				else
				{
					round.SetBoutWDX(bout, loserWDX, winnerWDX);
				}
				bRet = true;
			}
			else
			{
				ValneTix.Model.Core.BoutScore winner;
				ValneTix.Model.Core.BoutScore loser;
				if (bs.WinnerCompetitorID == bout.Competitor1.ID)
				{
					winner = new ValneTix.Model.Core.BoutScore(bs.WinnerScore, true);
					loser = new ValneTix.Model.Core.BoutScore(bs.LoserScore, false);
				}
				else
				{
					winner = new ValneTix.Model.Core.BoutScore(bs.LoserScore, false);
					loser = new ValneTix.Model.Core.BoutScore(bs.WinnerScore, true);
				}

				ValneTix.Service.TimeMarkLogger logElimBoutChanges = new ValneTix.Service.TimeMarkLogger();
				// SetBoutScores fills boutChanges. In the withdrawal branch the tracker is not
				// passed on and reaches ProcessElimBoutChanges as newly constructed.
				bRet = round.SetBoutScores(bout, winner, loser, logElimBoutChanges, boutChanges);
				if (bRet)
				{
					s_log.InfoFormat("Received DE bout score from {0}: {1} vs {2}: {3}-{4}", source,
						bout.Competitor1,
						bout.Competitor2,
						winner.VDScore,
						loser.VDScore);
				}
			}

			// Changes are persisted before ProcessElimBoutChanges runs, and only when the model
			// accepted the update.
			if (bRet)
			{
				uow.BeginTransaction();
				rep.Persist(uow, bout);
				uow.EndTransaction();

				// If round isn't in setup mode and isn't held, check for changes to either que and whether we need to send in a new bout
				if (!round.IsSetupMode && !round.IsHeld)
				{
					ValneTix.Model.Core.ODFActionManager.ProcessElimBoutChanges(uow, boutChanges);
				}
			}
			else
			{
				s_log.ErrorFormat("SetElimBoutScore: Failed in SetScores for bout ID #{0} (QID #{1})", bout.ID, bout.QuickID);
			}

			return bRet;
		}

		/// <summary>
		/// Replaces a bout's cards with the posted list. Each card's FencerID is a competitor guid,
		/// and the card is attached to that competitor's first EventFencer. Any invalid entry
		/// throws a 400 HttpResponseException.
		/// </summary>
		private void SetBoutCards(ValneTix.Model.Core.Bout bout, PenaltyCardDTO[] dtos)
		{
			bout.Cards.Clear();

			foreach (PenaltyCardDTO dto in dtos)
			{
				if (String.IsNullOrEmpty(dto.FencerID))
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}
				ValneTix.Model.Core.CardType type;
				// Card text is matched to CardType ignoring case, and an unknown value gives 400.
				if (!Enum.TryParse<ValneTix.Model.Core.CardType>(dto.Card, ignoreCase: true, result: out type))
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}
				Guid fencerGuid;
				if (!Guid.TryParse(dto.FencerID, out fencerGuid))
				{
					s_log.Error("SetBoutCards: Invalid fencerGuid");
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}

				if (bout.Competitor1 == null || bout.Competitor2 == null)
				{
					s_log.Error("SetBoutCards: Bout missing competitor(s)");
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}

				ValneTix.Model.Core.EventFencer fencer;
				if (fencerGuid == bout.Competitor1.Guid)
				{
					fencer = bout.Competitor1.EventFencers.First();
				}
				else if (fencerGuid == bout.Competitor2.Guid)
				{
					fencer = bout.Competitor2.EventFencers.First();
				}
				else
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}

				// The referee is optional. A RefereeID that does not parse, or matches none of the
				// bout's referees, leaves the card with no referee.
				ValneTix.Model.Core.Referee referee = null;
				Guid refereeGuid;
				if (Guid.TryParse(dto.RefereeID, out refereeGuid))
				{
					foreach (var r in bout.AllReferees)
					{
						if (r.Guid == refereeGuid)
						{
							referee = r;
							break;
						}
					}
				}
				// The card's sequence number is the count before adding, so cards are numbered
				// from 0 in posted order. Passing null as the encounter ties the card to the bout.
				ValneTix.Model.Core.PenaltyCard pc = new ValneTix.Model.Core.PenaltyCard(bout, null, bout.Cards.Count, fencer.Fencer, referee, type, dto.Reason);
				bout.Cards.Add(pc);
			}
		}

		/// <summary>
		/// Replaces one team encounter's cards. FencerID must match the encounter's own left or
		/// right fencer, so the card goes to that exact fencer rather than to a team's first
		/// fencer.
		/// </summary>
		private void SetEncounterCards(ValneTix.Model.Core.TeamEncounterBase enc, IEnumerable<ValneTix.Model.Core.Referee> allRefs, PenaltyCardDTO[] dtos)
		{
			enc.Cards.Clear();

			foreach (PenaltyCardDTO dto in dtos)
			{
				if (String.IsNullOrEmpty(dto.FencerID))
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}
				ValneTix.Model.Core.CardType type;
				if (!Enum.TryParse<ValneTix.Model.Core.CardType>(dto.Card, ignoreCase: true, result: out type))
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}
				Guid fencerGuid;
				if (!Guid.TryParse(dto.FencerID, out fencerGuid))
				{
					s_log.Error("SetEncounterCards: Invalid fencerGuid");
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}

				ValneTix.Model.Core.EventFencer fencer;
				if (fencerGuid == enc.FencerLeft.Guid)
				{
					fencer = enc.FencerLeft;
				}
				else if (fencerGuid == enc.FencerRight.Guid)
				{
					fencer = enc.FencerRight;
				}
				else
				{
					throw new HttpResponseException(System.Net.HttpStatusCode.BadRequest);
				}

				// Referee lookup uses the caller's referee list and stays null when the ID is
				// unusable or not found.
				ValneTix.Model.Core.Referee referee = null;
				Guid refereeGuid;
				if (Guid.TryParse(dto.RefereeID, out refereeGuid))
				{
					foreach (var r in allRefs)
					{
						if (r.Guid == refereeGuid)
						{
							referee = r;
							break;
						}
					}
				}
				// Here the bout argument is null and the encounter is set, the reverse of
				// SetBoutCards.
				ValneTix.Model.Core.PenaltyCard pc = new ValneTix.Model.Core.PenaltyCard(null, enc, enc.Cards.Count, fencer.Fencer, referee, type, dto.Reason);
				enc.Cards.Add(pc);
			}
		}

		/// <summary>
		/// Records one live action on an elimination bout and then sends a live result. Bad input
		/// returns false rather than an error status: an unknown bout, a missing competitor,
		/// competitor IDs not in the bout, or a completed bout (unless the action is "EndingBout").
		/// </summary>
		[HttpPost, Route("{id}/action")]
		public bool PostBoutAction(long id, BoutActionDTO dto)
		{
			try
			{
				// Have to have an open session to post the action record
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();
					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByID(uow, id);
					if (bout == null)
					{
						return false;
					}

					if (bout.Competitor1 == null || bout.Competitor2 == null || (bout.Completed && dto.Action != "EndingBout"))
					{
						return false;
					}

					// In team events CompetitorID1/2 are fencer IDs mapped to the team holding
					// that fencer. Otherwise they are compared with competitor IDs directly.
					bool bIsTeam = bout.ParentRound.ParentEvent.IsTeam;

					ValneTix.Model.Core.Competitor competitor1 = null;
					if (bIsTeam)
					{
						// Both sides are checked without else, so if an ID matches on both sides,
						// Competitor2 is chosen.
						if (bout.Competitor1.EventFencers.FirstOrDefault(ef => ef.Fencer.ID == dto.CompetitorID1) != null)
						{
							competitor1 = bout.Competitor1;
						}
						if (bout.Competitor2.EventFencers.FirstOrDefault(ef => ef.Fencer.ID == dto.CompetitorID1) != null)
						{
							competitor1 = bout.Competitor2;
						}
					}
					else
					{
						if (bout.Competitor1.ID == dto.CompetitorID1)
						{
							competitor1 = bout.Competitor1;
						}
						if (bout.Competitor2.ID == dto.CompetitorID1)
						{
							competitor1 = bout.Competitor2;
						}
					}

					ValneTix.Model.Core.Competitor competitor2 = null;
					if (bIsTeam)
					{
						if (bout.Competitor1.EventFencers.FirstOrDefault(ef => ef.Fencer.ID == dto.CompetitorID2) != null)
						{
							competitor2 = bout.Competitor1;
						}
						if (bout.Competitor2.EventFencers.FirstOrDefault(ef => ef.Fencer.ID == dto.CompetitorID2) != null)
						{
							competitor2 = bout.Competitor2;
						}
					}
					else
					{
						// Example: if CompetitorID2 equals Competitor1.ID, competitor2 is
						// Competitor1, which lets the action store the two sides in the order
						// posted.
						if (bout.Competitor1.ID == dto.CompetitorID2)
						{
							competitor2 = bout.Competitor1;
						}
						if (bout.Competitor2.ID == dto.CompetitorID2)
						{
							competitor2 = bout.Competitor2;
						}
					}

					if (competitor1 == null || competitor2 == null)
					{
						return false;
					}

					// Actions are numbered from 1: the new action gets the current count plus one.
					ValneTix.Model.Core.BoutAction action = new ValneTix.Model.Core.BoutAction(bout, bout.BoutActions.Count + 1,
						competitor1, competitor2,
						dto.SecondsRemaining, dto.Period, dto.Priority, dto.Action,
						dto.Score1, dto.Score2,
						dto.NumYellow1, dto.NumYellow2,
						dto.NumRed1, dto.NumRed2,
						dto.NumPCards1, dto.NumPCards2);

					IBoutActionRepository actionRep = GetRepository<IBoutActionRepository>();
					uow.BeginTransaction();
					actionRep.Persist(uow, action);
					uow.EndTransaction();
				}

				// The first unit of work is disposed after the action is committed. A second unit
				// then loads the bout again, and that copy is what SendLiveResult receives.
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IElimBoutRepository boutRep = GetRepository<IElimBoutRepository>();

					ValneTix.Model.Core.EliminationBout bout = boutRep.GetByID(uow, id);
					ValneTix.Model.Core.ODFActionManager.SendLiveResult(uow, dto.TournamentID, bout, ServiceSettings.LogODF, ServiceSettings.AppDataPath);
					return true;
				}
			}
			catch (FTDatabaseException)
			{
				s_log.ErrorFormat("PostBoutAction: Invalid bout ID " + id);
				throw new HttpResponseException(System.Net.HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("PostBoutAction Error: " + ex.Message, ex);
				throw new HttpResponseException(System.Net.HttpStatusCode.InternalServerError);
			}
		}

		#region Private Vars

		/// <summary>
		/// One log4net logger is shared by all controller instances, keyed to this controller's
		/// type.
		/// </summary>
		private static ILog s_log = log4net.LogManager.GetLogger(typeof(BoutsController));

		#endregion
	}
}
