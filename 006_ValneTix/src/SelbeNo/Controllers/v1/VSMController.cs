/*
 * Serves pool and elimination-bout data for individual (non-team) events over two GET routes. Each
 * action opens a unit of work and loads the entity through a repository from the base controller.
 * Bad lookups are rejected with 404, and the DTO is built before the unit of work is disposed. A
 * pool lookup dispatches through the round's visitor: the controller passes itself plus the event
 * and pool number, and only VisitPoolRound builds a result. Database errors become 404, deliberate
 * HTTP errors pass through unchanged, and anything else is logged and returned as 500.
 */
using System;
using System.Linq;
using System.Net;
using System.Web.Http;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service;
using ValneTix.Service.DTO;
using log4net;

namespace SelbeNo.Controllers.v1
{
    [RoutePrefix("api/v1/vsm")]
    public class VSMController : FTBaseController, IRoundVisitor
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof (VSMController));

        [HttpGet]
        [Route("{id}/pools")]
        public VSMPoolDTO GetVSMPool(long id, int roundNum, int poolNum)
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var fevent = GetRepository<IEventRepository>().GetByID(uow, id);
                    if (fevent == null)
                    {
                        s_log.Error("GetVSMPool: Invalid event ID " + id);
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    if (fevent.TeamType != TeamType.None)
                    {
                        s_log.Error("GetVSMPool: Team events not supported");
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    // roundNum is a zero-based index into the event's rounds; an out-of-range
                    // value yields null rather than throwing, so it falls into the 404 branch
                    // below.
                    var round = fevent.Rounds.ElementAtOrDefault(roundNum);
                    if (round == null)
                    {
                        s_log.Error("GetVSMPool: Invalid round num " + roundNum);
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    // Checked here so the visitor below is only reached for a pool round; the
                    // other visit methods return null, which the cast would pass through as a null
                    // result.
                    if (round.RoundType != RoundType.Pool)
                    {
                        s_log.Error("GetVSMPool: Round " + roundNum + " is not a pool round!");
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }

                    // AcceptVisitor gets the event and poolNum as args in that order, and
                    // VisitPoolRound reads them back by position, so the two orders must match.
                    return (VSMPoolDTO) round.AcceptVisitor(this, fevent, poolNum);
                }
            }
            catch (FTDatabaseException)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (HttpResponseException)
            {
                // Rethrown as-is so the 404s raised inside the try keep their status instead of
                // reaching the general handler below and becoming 500.
                throw;
            }
            catch (Exception e)
            {
                s_log.Error("GetVSMPool Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/bout")]
        public VSMElimBoutDTO GetVSMElimBout(long id, int qid)
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    // The bout is found by id and qid together; the log message below reports only
                    // id.
                    var bout = GetRepository<IElimBoutRepository>().GetByQuickID(uow, id, qid);
                    if (bout == null)
                    {
                        s_log.Error("GetVSMElimBout: Invalid bout ID " + id);
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    if (bout.ParentRound.ParentEvent.TeamType != TeamType.None)
                    {
                        s_log.Error("GetVSMElimBout: Team events not supported");
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    // The DTO is only built once both competitor slots are filled; a bout with
                    // either slot empty gives 404.
                    if (bout.Competitor1 == null || bout.Competitor2 == null)
                    {
                        s_log.Error("GetVSMElimBout: Bout does not have both competitors");
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }

                    return new VSMElimBoutDTO(bout);
                }
            }
            catch (FTDatabaseException)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (HttpResponseException)
            {
                throw;
            }
            catch (Exception e)
            {
                s_log.Error("GetVSMElimBout Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Non-pool rounds return null; GetVSMPool filters them out by RoundType before
        /// dispatching, so it does not reach these.
        /// </summary>
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            var fevent = (FencingEvent)args[0];
            int poolNum = (int) args[1];
            // poolNum is one-based: poolNum 1 selects Pools[0], while 0, a negative number or one
            // past the last pool gives null and a 404.
            var pool = pr.Pools.ElementAtOrDefault(poolNum - 1);
            if (pool == null)
            {
                s_log.Error("GetVSMPool: Invalid pool num " + poolNum);
                // If this reaches GetVSMPool, its HttpResponseException handler rethrows it
                // unchanged, so the client sees 404 rather than 500.
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }

            return new VSMPoolDTO(fevent, pool);
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            return null;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
    }
}
