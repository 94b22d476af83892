/*
 * Serves read-only HTTP GET endpoints that turn one round's data into DTOs for clients. Each
 * action rejects id 0 with 404, opens a unit of work and loads the round, either through GetRound
 * or through the repository for a specific round type. It then builds every DTO inside the using
 * block, before the unit of work is disposed. A missing round is signalled by throwing
 * FTDatabaseException, which that action's own catch logs and turns into 404. Any other exception
 * is logged and returned as 500, so callers see only the status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
    // GET api/v1/rounds/{id}/seeding
    // GET api/v1/rounds/{id}/strips
    // GET api/v1/rounds/{id}/resultssofar
    // GET api/v1/rounds/{id}/pools
    // GET api/v1/rounds/{id}/temppoolres
    // GET api/v1/rounds/{id}/elimination
    [RoutePrefix("api/v1/rounds")]
    public class RoundsController : ValneTix.Service.FTBaseController
    {
        [HttpGet]
        [Route("{id}/seeding")]
        public IEnumerable<SeededCompetitorDTO> GetSeeding(long id)
        {
            // Id 0 is refused before any unit of work is opened. The throw sits outside the try,
            // so it is neither logged nor turned into a 500.
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                // The list is filled while the unit of work is open and returned after it has been
                // disposed.
                List<SeededCompetitorDTO> sCOs = new List<SeededCompetitorDTO>();

                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // The round type from GetRound's out parameter is not used by this action.
                    RoundType? type;
                    Round round = GetRound(uow, id, out type);
                    if (round == null)
                    {
                        // Thrown only so the FTDatabaseException catch below logs the id and
                        // answers 404.
                        throw new FTDatabaseException();
                    }

                    // The first round (roundnum 0) has no previous round; any later
                    // round looks up the pool results of the round before it
                    Round roundForSeedings = round.RoundNum > 0 ?
                        round.ParentEvent.Rounds.ElementAt(round.RoundNum - 1) : null;

                    // Each tuple holds the competitor, its seed, an optional WDXReason and a flag.
                    // Entries whose flag (Item4) is true get no DTO at all.
                    IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> seedings
                        = round.GetSeeding();
                    // For round 0 this is null, so every DTO below receives a null pool result.
                    IEnumerable<PoolResult> prevResult = roundForSeedings != null ? roundForSeedings.GetPoolResults() : null;

                    foreach (var seed in seedings)
                    {
                        if (!seed.Item4) // Not Elim Alt.
                        {
                            Competitor competitor = seed.Item1;
                            // A linear search per competitor, matched with ==. It gives null when
                            // there is no previous round or the competitor has no pool result in
                            // it.
                            PoolResult pr = prevResult != null ?
                                prevResult.FirstOrDefault(pr2 => pr2.Competitor == competitor) : null;
                            SeededCompetitorDTO sCO = new SeededCompetitorDTO(round, competitor, 
                                seed.Item2, seed.Item3, pr);
                            sCOs.Add(sCO);
                        }
                    }
                }
                return sCOs;
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetSeeding: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                // Covers failures anywhere in the try, including in the DTO constructors. The
                // exception is logged here, and the caller gets only the status code.
                s_log.Error("GetSeeding Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/strips")]
        public IEnumerable<StripAssignmentDTO> GetStrips(long id)
        {
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    RoundType? type;
                    Round round = GetRound(uow, id, out type);
                    if (round == null)
                    {
                        throw new FTDatabaseException();
                    }
                    // Maps each competitor to a string, an optional DateTime and an int, passed to
                    // StripAssignmentDTO in that order.
                    Dictionary<Competitor, Tuple<string, DateTime?, int>> assignments
                        = round.GetStripAssignments();
                    List<StripAssignmentDTO> saDTOs = new List<StripAssignmentDTO>();
                    // Dictionary key order is not meaningful, which is why the result is sorted by
                    // Name afterwards.
                    foreach (Competitor comp in assignments.Keys)
                    {
                        saDTOs.Add(new StripAssignmentDTO(comp, assignments[comp].Item1,
                                                          assignments[comp].Item2, assignments[comp].Item3));
                    }
                    // ToList runs the lazy OrderBy now, while the unit of work is still open,
                    // because the return leaves the using block and disposes it.
                    return saDTOs.OrderBy(dto => dto.Name).ToList();
                }
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetStripAssignments: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                s_log.Error("GetStripAssignments Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/resultssofar")]
        public IEnumerable<ResultDTO> GetResultsSoFar(long id)
        {
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                List<ResultDTO> resultDTOs = new List<ResultDTO>();

                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    RoundType? type;
                    Round round = GetRound(uow, id, out type);
                    // A missing round is handled as in GetSeeding: FTDatabaseException, then a
                    // logged 404.
                    if (round == null)
                    {
                        throw new FTDatabaseException();
                    }

                    // Same tuple shape as GetSeeding, but here the flag in Item4 is ignored and
                    // every entry becomes a ResultDTO.
                    IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> completedSeeds
                        = round.GetResultsSoFar();

                    // Only the competitor, seed and WDXReason are passed, so the flag is dropped.
                    resultDTOs.AddRange(completedSeeds.Select(tup => new ResultDTO(tup.Item1, tup.Item2,
                                                                        tup.Item3)).ToList());
                }
                return resultDTOs;
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetResultsSoFar: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                s_log.Error("GetResultsSoFar Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/pools")]
        public IEnumerable<PoolDTO> GetPools(long id)
        {
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                List<PoolDTO> poolDTOs = new List<PoolDTO>();
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Loads the id through the pool-round repository rather than GetRound; a null
                    // result leads to the 404 path.
                    PoolRound poolRound = GetRepository<IPoolRoundRepository>().GetByID(uow, id);
                    if (poolRound == null)
                    {
                        throw new FTDatabaseException();
                    }
                    // While the pool round is in setup mode, the caller gets an empty list with a
                    // success status rather than 404.
                    if (!poolRound.IsSetupMode)
                        poolDTOs.AddRange(poolRound.Pools.Select(pd => new PoolDTO(pd)).ToList());
                }
                return poolDTOs;
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetPools: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                s_log.Error("GetPools Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/temppoolres")]
        public IEnumerable<TemporaryPoolResultDTO> GetTemporaryPoolResults(long id)
        {
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                List<TemporaryPoolResultDTO> tPRs = new List<TemporaryPoolResultDTO>();

                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    RoundType? type;
                    Round round = GetRound(uow, id, out type);
                    if (round == null)
                    {
                        throw new FTDatabaseException();
                    }
                    // Each temporary pool result becomes exactly one DTO, in the order the round
                    // returns them.
                    foreach (TemporaryPoolResult tpr in round.GetTemporaryPoolResults())
                    {
                        TemporaryPoolResultDTO dto = new TemporaryPoolResultDTO(tpr);
                        tPRs.Add(dto);
                    }
                }
                return tPRs;
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetTemporaryPoolResults: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                s_log.Error("GetTemporaryPoolResults Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        [HttpGet]
        [Route("{id}/elimination")]
        public EliminationDTO GetElimination(long id)
        {
            if (id == 0)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Like GetPools, this loads the id through the repository for its own round
                    // type; null leads to 404.
                    EliminationRound eliminationRound = GetRepository<IElimRoundRepository>().GetByID(uow, id);
                    if (eliminationRound == null)
                    {
                        throw new FTDatabaseException();
                    }
                    // The DTO is built and returned inside the using block, so the round is read
                    // before the unit of work is disposed.
                    return new EliminationDTO(eliminationRound);
                }
            }
            catch (FTDatabaseException)
            {
                s_log.Error("GetElimination: Invalid round ID " + id);
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                s_log.Error("GetElimination Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// One static logger shared by all controller instances. Every catch block writes to it
        /// before turning the failure into a status code.
        /// </summary>
        private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(RoundsController));
    }
}
