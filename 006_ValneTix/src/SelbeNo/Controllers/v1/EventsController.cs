/*
 * Serves read-only HTTP GET endpoints for one fencing event under api/v1/events/{id}. Every
 * endpoint goes through FromEvent, which opens a unit of work, loads the event by ID and passes it
 * to a lambda that builds the response. A missing event becomes 404 Not Found and any other
 * failure becomes 500, both logged with the endpoint name. The lambdas end in ToList, ToArray or a
 * single value, so the event data is read while the unit of work is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;

using log4net;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	/// <summary>
	/// Controller for one event: its details, format, rounds, competitors, fencers and final results
	/// </summary>
	[RoutePrefix("api/v1/events")]
	public class EventsController : FTBaseController
	{
		private static readonly ILog s_log = LogManager.GetLogger(typeof(EventsController));

		[HttpGet, Route("{id}")]
		public EventDTO GetEvent(long id)
		{
			return FromEvent(id, "GetEvent", ev => new EventDTO(ev));
		}

		[HttpGet, Route("{id}/format")]
		public EventFormatDTO GetFormat(long id)
		{
			// Only checked-in competitors are counted. The round formats come from applying
			// EventTemplateActual to the event, and null entries are dropped before mapping.
			return FromEvent(id, "GetFormat", ev => new EventFormatDTO
			{
				NumCompetitors = ev.CheckedInCompetitors.Count(),
				RoundFormats = new EventTemplateActual().ApplyToEvent(ev).Where(rf => rf != null).Select(ToRoundFormatDTO).ToArray()
			});
		}

		[HttpGet, Route("{id}/rounds")]
		public IEnumerable<RoundDTO> GetRounds(long id)
		{
			return FromEvent(id, "GetRounds", ev => ev.Rounds.Select(r => new RoundDTO(r)).ToList());
		}

		[HttpGet, Route("{id}/competitors")]
		public IEnumerable<CompetitorDTO> GetCompetitors(long id)
		{
			return FromEvent(id, "GetCompetitors", ev => ev.AllCompetitors.Select(c => new CompetitorDTO(c)).ToList());
		}

		[HttpGet, Route("{id}/fencers")]
		public IEnumerable<FencerDTO> GetFencers(long id)
		{
			return FromEvent(id, "GetFencers", ev =>
			{
				// Ranks computed from other events' results, as the seeding of such team events does.
				IEnumerable<FinalResult> otherResults = null, otherResults2 = null;
				// Only this seeding type needs the other events' results. For every other type
				// both stay null and each FencerDTO receives nulls. The second source event is
				// optional.
				SeedStrategy seedStrat = ev.SeedStrategy;
				if (seedStrat.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
				{
					otherResults = seedStrat.SeedFromEvent.GetFinalResults(GenderMix.Mixed);
					otherResults2 = seedStrat.SeedFromEvent2?.GetFinalResults(GenderMix.Mixed);
				}
				return ev.AllCompetitors.SelectMany(c => c.EventFencers)
					.Select(ef => new FencerDTO(ef, ev, otherResults, otherResults2)).ToList();
			});
		}

		/// <summary>
		/// Hidden results are left out. Any result that is not a TeamResult is cast to
		/// IndividualResult, so a result of another type would fail the cast and be answered with
		/// 500.
		/// </summary>
		[HttpGet, Route("{id}/results")]
		public IEnumerable<ResultDTO> GetFinalResults(long id)
		{
			// An event that is not finished has no final results yet: an empty list.
			return FromEvent(id, "GetFinalResults", ev => (ev.GetFinalResults(GenderMix.Mixed) ?? Enumerable.Empty<FinalResult>())
				.Where(fr => !fr.Hide)
				.Select(fr => fr is TeamResult tr ? new ResultDTO(tr) : new ResultDTO(ev, (IndividualResult)fr)).ToList());
		}

		/// <summary>
		/// Fencers are searched across all competitors in order, and the ID of the first match is
		/// returned.
		/// </summary>
		[HttpGet, Route("{id}/fencerID/{fieID}")]
		public long GetFencerIDFromFIEID(long id, long fieID)
		{
			// 0 when no fencer of the event has this FIE ID.
			return FromEvent(id, "GetFencerIDFromFIEID", ev => ev.AllCompetitors.SelectMany(c => c.EventFencers)
				.Where(ef => ef.Fencer.FIEID == fieID).Select(ef => ef.Fencer.ID).FirstOrDefault());
		}

		/// <summary>
		/// The catch blocks cover the whole try, so an FTDatabaseException raised while building
		/// the response is also answered with 404 and logged as an invalid event ID.
		/// HttpResponseException is thrown from the catch blocks, so it is not caught again here.
		/// </summary>
		private T FromEvent<T>(long id, string name, Func<FencingEvent, T> build)
		{
			try
			{
				using (var uow = CreateUnitOfWork())
				{
					FencingEvent ev = GetRepository<IEventRepository>().GetByID(uow, id);
					if (ev == null)
					{
						throw new FTDatabaseException();
					}

					return build(ev);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error(name + ": Invalid event ID " + id);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error(name + " Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		private static RoundFormatDTO ToRoundFormatDTO(RoundFormat rf)
		{
			var dto = new RoundFormatDTO
			{
				RoundNum = rf.RoundNum,
				RoundType = rf.RoundType.ToString(),
				NumByes = rf.NumByes,
				NumCompsInRound = rf.NumFencers
			};
			// Pool rounds add pool sizes and promotion counts, and the three elimination-type
			// formats each fill an ElimRoundFormatDTO with their own fields. Any other format type
			// gets only the common fields set above.
			if (rf is PoolRoundFormat prf)
			{
				dto.PoolRoundFormat = new PoolRoundFormatDTO
				{
					NumToPromote = prf.NumToPromote,
					NumToCombine = prf.NumToCombine,
					NumPoolSize1 = prf.NumPoolSize1,
					NumPoolSize2 = prf.NumPoolSize2,
					PoolSize1 = prf.PoolSize1,
					PoolSize2 = prf.PoolSize2
				};
			}
			else if (rf is ElimRoundFormat erf)
			{
				// Randomized pairs run from seed 1 to the round's RandTopN.
				dto.RandomizePairsStartSeed = erf.RandTopN > 0 ? 1 : 0;
				// Example: RandTopN 8 gives seeds 1 to 8. RandTopN 0 gives 0 to 0, meaning no
				// randomized pairs.
				dto.RandomizePairsEndSeed = erf.RandTopN;
				dto.ElimRoundFormat = new ElimRoundFormatDTO { CompleteTableau = erf.Complete, TableSize = erf.TableSize, DETo = erf.DETo, FenceOff = erf.FenceOff };
			}
			else if (rf is RepRoundFormat rrf)
			{
				// Repechage rounds set RepSize and leave DETo unset, unlike the plain elimination
				// round.
				dto.ElimRoundFormat = new ElimRoundFormatDTO { CompleteTableau = rrf.Complete, TableSize = rrf.TableSize, FenceOff = rrf.FenceOff, RepSize = rrf.RepSize };
			}
			else if (rf is APFRoundFormat arf)
			{
				dto.ElimRoundFormat = new ElimRoundFormatDTO { CompleteTableau = arf.Complete, TableSize = arf.TableSize, FenceOff = arf.FenceOff, APFSize = arf.APFSize, PartialAPF = arf.PartialAPF };
			}
			return dto;
		}
	}
}
