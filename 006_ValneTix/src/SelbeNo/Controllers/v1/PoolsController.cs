/*
 * Exposes pool endpoints under api/v1/pools. One reads a pool's ordered bout list; the others
 * change referees, withdrawals and check-in status, then save the pool. Each handler opens its own
 * unit of work and loads the pool through the pool repository. It changes the loaded object in
 * memory and only then wraps Persist in BeginTransaction and EndTransaction. Lookup failures
 * become 404, an unknown withdrawal reason becomes 400, and any other exception is logged and
 * returned as 500. The POST, PUT and DELETE handlers call ValidatePost before looking at their
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using log4net;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;
using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	[RoutePrefix("api/v1/pools")]
	public class PoolsController : FTBaseController
	{
		/// <summary>
		/// Helper method to get the full tournament pool list
		/// </summary>
		/// <param name="id">Pool ID</param>
		/// <returns></returns>
		[HttpGet]
		[Route("{id}/bouts")]
		public IEnumerable<PoolBoutDTO> GetBouts(long id)
		{
			// An FTDatabaseException raised by the repository maps to 404. Anything else,
			// including a failure inside the bout loop, is logged and returned as 500.
			try
			{
				List<PoolBoutDTO> retval = new List<PoolBoutDTO>();
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					PoolData pool = GetRepository<IPoolRepository>().GetByID(uow, id);
					// Bout numbers are 1-based and rise only when a bout is actually added. If the
					// second pair has no stored bout, the third added bout still gets number 2.
					int boutNum = 1;
					// The BoutOrder pairs fix the order in which the bouts are returned.
					foreach (PoolBoutPair b in pool.BoutOrder.Bouts)
					{
						int competitorNum1 = b.CompetitorNum1;
						int competitorNum2 = b.CompetitorNum2;
						// Competitor numbers in a pair are 1-based positions in AllCompetitors, so
						// number 1 maps to ElementAt(0).
						Competitor comp1 = pool.AllCompetitors.ElementAt(competitorNum1 - 1);
						Competitor comp2 = pool.AllCompetitors.ElementAt(competitorNum2 - 1);
						// The competitor with more NumLeftys goes on the right, and a tie keeps
						// comp1 on the left. For example, comp1.NumLeftys = 1 and comp2.NumLeftys
						// = 0 gives left = comp2 and right = comp1.
						Competitor left = comp1.NumLeftys > comp2.NumLeftys ? comp2 : comp1;
						Competitor right = comp1.NumLeftys > comp2.NumLeftys ? comp1 : comp2;
						PoolBout bout = pool.GetBout(left, right);
						if (bout != null)
						{
							// The bout's own first and second referees take priority, and the
							// pool's referees fill in only where they are null. The third and
							// fourth referees come from the bout alone.
							PoolBoutDTO boutDTO = new PoolBoutDTO(bout, right, boutNum, bout.Referee1 ?? pool.Referee1, bout.Referee2 ?? pool.Referee2, bout.Referee3, bout.Referee4);
							retval.Add(boutDTO);
							boutNum++;
						}
					}
				}			
				return retval;
			}
			catch (FTDatabaseException)
			{
				s_log.Error($"GetPoolBouts: Invalid poool ID {id.ToString()}");
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("GetPoolBouts Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

		}

		/// <summary>
		/// Update pool status
		/// </summary>
		/// <param name="id">Pool ID</param>
		/// <param name="req"></param>
		[HttpPost]
		[Route("{id}")]
		public void Post(long id, PoolDTO req)
		{
			ValidatePost();
			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IPoolRepository poolRepo = GetRepository<IPoolRepository>();
					PoolData pool = poolRepo.GetByID(uow, id);
					if (pool == null)
					{
						throw new FTDatabaseException();
					}
					// The first entry in req.Referees sets Referee1. It is looked up by ID among
					// the tournament's referees, not taken from the request object.
					if (req.Referees.Length != 0)
					{
						// SingleOrDefault throws if two tournament referees share the ID, which
						// ends in a 500. An unknown ID yields null.
						Referee r = pool.ParentRound.ParentEvent.ParentTournament.Referees.SingleOrDefault((r1) => r1.ID == req.Referees[0].ID);
						// A referee assigned to the pool is first added to the round's referee
						// list if absent, so the round's RoundRefs stays a superset of its pools'
						// referees.
						if (r != null && !pool.ParentRound.RoundRefs.Contains(r))
						{
							pool.ParentRound.AddReferee(r);
						}
						// This runs even when no match was found, so an unknown ID clears
						// Referee1.
						pool.Referee1 = r;
					}
					// The second entry sets Referee2 under the same rules. Entries after the
					// second are ignored.
					if (req.Referees.Length > 1)
					{
						Referee r = pool.ParentRound.ParentEvent.ParentTournament.Referees.SingleOrDefault((r1) => r1.ID == req.Referees[1].ID);
						if (r != null && !pool.ParentRound.RoundRefs.Contains(r))
						{
							pool.ParentRound.AddReferee(r);
						}
						pool.Referee2 = r;
					}

					// All changes are made before the transaction starts, so the transaction
					// covers only the Persist call.
					uow.BeginTransaction();
					poolRepo.Persist(uow, pool);
					uow.EndTransaction();
				}
			}
			catch(FTDatabaseException)
			{
				s_log.Error($"PostPool: Invalid pool ID {id.ToString()}");
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("PostPool Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Set withdrawal status for a competitor
		/// </summary>
		/// <param name="pid">Pool ID</param>
		/// <param name="cid">Competitor ID</param>
		/// <param name="reason">MED/EXC/FTA</param>
		[HttpPost]
		[Route("{pid}/withdraw/{cid}/{reason}")]
		public void Post(string pid, string cid, string reason)
		{
			ValidatePost();
			// The pool and competitor are addressed by GUID here, unlike the numeric ID used by
			// the other POST.
			if (!Guid.TryParse(pid, out Guid poolGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			if (!Guid.TryParse(cid, out Guid compGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			WDXReason real_reason;
			bool fta;
			// The reason is matched case-insensitively. Only "FTA" sets the fta flag, which goes
			// along with ScratchNoShow into WithdrawParams.
			switch (reason.ToUpper())
			{
				case "MED":
					real_reason = WDXReason.MedicalWithdraw;
					fta = false;
					break;
				case "EXC":
					real_reason = WDXReason.Exclude;
					fta = false;
					break;
				case "FTA":
					real_reason = WDXReason.ScratchNoShow;
					fta = true;
					break;
				default:
					throw new HttpResponseException(HttpStatusCode.BadRequest);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IPoolRepository poolRepo = GetRepository<IPoolRepository>();
					PoolData pool = poolRepo.GetByGuid(uow, poolGuid);
					if (pool == null)
					{
						// This 404 is thrown inside the try and passes through the
						// HttpResponseException catch below unchanged.
						throw new HttpResponseException(HttpStatusCode.NotFound);
					}
					// The competitor must belong to this pool. A GUID that exists elsewhere still
					// gives 404.
					Competitor comp = pool.AllCompetitors.FirstOrDefault((c) => c.Guid == compGuid);
					if (comp == null)
					{
						throw new HttpResponseException(HttpStatusCode.NotFound);
					}
					WithdrawParams p = new WithdrawParams(comp, real_reason, fta);
					pool.WithdrawCompetitor(p);
					uow.BeginTransaction();
					poolRepo.Persist(uow, pool);
					uow.EndTransaction();

				}
			}
			catch (HttpResponseException)
			{
				// Rethrowing keeps the 404 or other status set above; otherwise the general catch
				// would turn it into a 500.
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PoolWithdraw Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Note that a competitor has been checked in
		/// </summary>
		/// <param name="pid">Pool GUID</param>
		/// <param name="cid">Competitor GUID</param>
		[HttpPut]
		[Route("{pid}/competitor/{cid}/present")]
		public void PutPresence(string pid, string cid)
		{
			ValidatePost();
			if (!Guid.TryParse(pid, out Guid poolGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			if (!Guid.TryParse(cid, out Guid compGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IPoolRepository poolRepo = GetRepository<IPoolRepository>();
					PoolData poolData = poolRepo.GetByGuid(uow, poolGuid);
					if (poolData == null)
					{
						throw new FTDatabaseException();
					}
					Competitor competitor = poolData.AllCompetitors.FirstOrDefault((c) => c.Guid == compGuid);
					if (competitor == null)
					{
						throw new HttpResponseException(HttpStatusCode.NotFound);
					}
					// Only the in-memory flag changes here; Persist below writes the whole pool
					// back.
					competitor.PresentInPool = true;
					uow.BeginTransaction();
					poolRepo.Persist(uow, poolData);
					uow.EndTransaction();

				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error($"PutPresence: Invalid pool guid {pid}");
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				// Keeps the competitor-not-found 404 from being rewritten as a 500 by the general
				// catch.
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PutPresence Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Note that a competitor has not been checked in
		/// </summary>
		/// <param name="pid">Pool GUID</param>
		/// <param name="cid">Competitor GUID</param>
		[HttpDelete]
		[Route("{pid}/competitor/{cid}/present")]
		public void ClearPresence(string pid, string cid)
		{
			ValidatePost();
			if (!Guid.TryParse(pid, out Guid poolGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			if (!Guid.TryParse(cid, out Guid compGuid))
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}

			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					IPoolRepository poolRepo = GetRepository<IPoolRepository>();
					PoolData poolData = poolRepo.GetByGuid(uow, poolGuid);
					if (poolData == null)
					{
						throw new FTDatabaseException();
					}
					Competitor competitor = poolData.AllCompetitors.FirstOrDefault((c) => c.Guid == compGuid);
					if (competitor == null)
					{
						throw new HttpResponseException(HttpStatusCode.NotFound);
					}
					// This mirrors PutPresence: same route and lookups, with the flag set to false
					// under HTTP DELETE.
					competitor.PresentInPool = false;
					uow.BeginTransaction();
					poolRepo.Persist(uow, poolData);
					uow.EndTransaction();

				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error($"ClearPresence: Invalid pool guid {pid}");
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("ClearPresence Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		private static ILog s_log = LogManager.GetLogger(typeof(PoolsController));
	}
}
