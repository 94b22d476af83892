/*
 * Serves referee devices. A login by numeric PIN returns the tournament and referee, and later
 * calls carry both identities back in an X-Token header. That header holds base64 text that, once
 * decoded, must split on '|' into exactly two parts: the tournament GUID, then the referee GUID.
 * Work lookups resolve the tournament and referee from those GUIDs inside a unit of work. They
 * build a DTO from the referee's current strip use or from a pool. Not-found cases become 404,
 * header problems 400, and other exceptions are logged and returned as 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Http;
using log4net;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;
using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	[RoutePrefix("api/v1/referee")]
	public class RefereeController : FTBaseController
	{
		/// <summary>
		/// Called to log in as a referee and optionally, to deal with missing referees
		/// </summary>
		/// <param name="pinNum"></param>
		[HttpPost]
		[Route("login/{pinNum}")]
		public RefAuthDTO Login(int pinNum)
		{
			try
			{
				/* Search all ongoing tournaments for one with a referee with the matching pin number */
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					// Only tournaments that GetNextByDate returns for today's date are searched,
					// so a PIN from any other tournament gives 404.
					IEnumerable<Tournament> tList = GetRepository<ITournamentRepository>().GetNextByDate(uow, DateTime.Today.Date);
					if (tList == null || !tList.Any())
						throw new HttpResponseException(HttpStatusCode.NotFound);
					foreach (Tournament t in tList)
					{
						// PINs are compared as integers. The first tournament in the returned
						// order with a matching referee wins, and later matches are not checked.
						Referee r = t.Referees.FirstOrDefault((r1) => r1.RefereePin == pinNum);
						if (r != null)
						{
							return new RefAuthDTO(t, r);
						}
					}
					throw new HttpResponseException(HttpStatusCode.NotFound);
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("RefereeLogin: Unable to get tournament", ex);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("RefereeLogin Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Called by the referee updater when tournament has been selected
		/// </summary>
		[HttpGet]
		[Route("work")]
		public RefUseDTO GetRefereeWork()
		{
			/* Split header */
			IEnumerable<string> headers;
			// Only the first X-Token value is used if the header repeats.
			if (!Request.Headers.TryGetValues("X-Token", out headers))
			{
				s_log.Error("Missing X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}
			string headervalue = headers.FirstOrDefault();
			if (string.IsNullOrEmpty(headervalue))
			{
				s_log.Error("Missing X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}

			// The header is decoded with Encoding.Default before splitting. RemoveEmptyEntries
			// means "a||b" still yields two tokens, while "a|b|c" or a single value gives 400.
			string[] tokens = Encoding.Default.GetString(Convert.FromBase64String(headervalue)).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 2)
			{
				s_log.Error("Invalid X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}

			try
			{
				// A token that is not a valid GUID throws FormatException here, inside the try, so
				// it returns 500 rather than 400.
				Guid tournamentGuid = new Guid(tokens[0]);
				Guid refGuid = new Guid(tokens[1]);
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					Tournament t = GetRepository<ITournamentRepository>().GetByGuid(uow, tournamentGuid).FirstOrDefault();
					if (t == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);
					Referee refData = t.Referees.FirstOrDefault((r) => r.Guid == refGuid);
					if (refData == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);
					// Only events that have started but not finished, and whose current round
					// lists this referee, are candidates.
					IList<FencingEvent> events = t.Events.Where((e) => e.IsStarted && !e.IsFinished && e.CurrentRound.RoundRefs.Contains(refData)).ToList();
					foreach (FencingEvent e in events)
					{
						// The first event that reports a current use for the referee decides the
						// response. If none does, the result is 404.
						RefStripUseInfo useInfo = e.GetRefCurrentUse(refData);
						if (useInfo != null)
						{
							return new RefUseDTO(useInfo);
						}
					}
					throw new HttpResponseException(HttpStatusCode.NotFound);
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("GetRefereeWork: Unable to get tournament", ex);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("GetRefereeWork Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Called when pool is updated (score/status) while waiting for ref to free up
		/// </summary>
		/// <param name="pid">Pool being worked on</param>
		[HttpGet]
		[Route("work/refresh/{pid}")]
		public RefUsePool RefreshRefereePool(string pid)
		{
			/* Split header */
			IEnumerable<string> headers;
			if (!Request.Headers.TryGetValues("X-Token", out headers))
			{
				s_log.Error("Missing X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}
			string headervalue = headers.FirstOrDefault();
			if (string.IsNullOrEmpty(headervalue))
			{
				s_log.Error("Missing X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}

			string[] tokens = Encoding.Default.GetString(Convert.FromBase64String(headervalue)).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length != 2)
			{
				s_log.Error("Invalid X-Token");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}
			Guid poolGuid;
			// The pool ID is checked before any database work, and a bad GUID gives 400.
			if (!Guid.TryParse(pid, out poolGuid))
			{
				s_log.Error("Invalid pool ID");
				throw new HttpResponseException(HttpStatusCode.BadRequest);
			}

			try
			{
				Guid tournamentGuid = new Guid(tokens[0]);
				Guid refGuid = new Guid(tokens[1]);
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					Tournament t = GetRepository<ITournamentRepository>().GetByGuid(uow, tournamentGuid).FirstOrDefault();
					if (t == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);
					Referee refData = t.Referees.FirstOrDefault((r) => r.Guid == refGuid);
					if (refData == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);

					// The tournament and referee are only checked for existence; the pool is then
					// looked up by its GUID alone.
					PoolData poolData = GetRepository<IPoolRepository>().GetByGuid(uow, poolGuid);
					if (poolData == null)
					{
						s_log.Error("RefreshPool: Unable to get pool");
						throw new HttpResponseException(HttpStatusCode.NotFound);
					}

					return new RefUsePool(poolData);
				}
			}
			catch (FTDatabaseException ex)
			{
				s_log.Error("GetRefereeWork: Unable to get tournament", ex);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("GetRefereeWork Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Logger used by every handler in this controller to record the failure before the HTTP
		/// error response is thrown.
		/// </summary>
		private ILog s_log = LogManager.GetLogger(typeof(RefereeController));
	}
}
