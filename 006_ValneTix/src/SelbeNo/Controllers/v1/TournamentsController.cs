/*
 * Serves a versioned HTTP API over tournament data: read endpoints load a tournament or related
 * records through a unit of work and repositories and map the domain objects to DTOs; a POST
 * endpoint validates and records a fencer's check-in; and further endpoints build call-room bout
 * listings and resolve quick IDs. Each action opens its own unit of work in a using block and
 * resolves repositories from the base controller. Most actions signal a missing record by throwing
 * FTDatabaseException, which their catch turns into a 404 or a null result, while any other
 * exception is logged and becomes a 500. CheckIn runs a fixed chain of checks, and most rejections
 * record the attempt on the tournament and store it through PersistTournament before returning a
 * status DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using log4net;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	[RoutePrefix("api/v1/tournaments")]
	public class TournamentsController : FTBaseController
	{
		/// <summary>
		/// Static logger shared by all requests; every catch block in this controller writes here
		/// before returning or throwing.
		/// </summary>
		private static readonly ILog s_log = LogManager.GetLogger(typeof(TournamentsController));

		/// <summary>
		/// Route() with no template binds this action to the bare prefix. The repository is asked
		/// with a hide state of false, and the results are ordered newest start date first.
		/// </summary>
		[HttpGet, Route()]
		public IEnumerable<TournamentDTO> GetAllTournaments()
		{
			IEnumerable<TournamentDTO> tournaments = null;

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var ret = rep.GetByHideState(uow, false);
					// Only a null result is treated as a failure and mapped to 404 by the first
					// catch; an empty sequence passes and yields an empty list.
					if (ret == null)
					{
						throw new FTDatabaseException();
					}

					// ToList forces the projection while still inside the using block, so
					// enumeration finishes before the unit of work is disposed.
					tournaments = ret.OrderByDescending(t => t.StartDate).Select(t => new TournamentDTO(t)).ToList();
				}
			}
			catch (FTDatabaseException e1)
			{
				s_log.Error("GetAllTournaments: Unable to get tournaments", e1);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("GetAllTournaments Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return tournaments;
		}

		[HttpGet, Route("{id}")]
		public TournamentDTO GetTournament(long id)
		{
			TournamentDTO tournament = null;

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					// An unknown ID is turned into FTDatabaseException so the catch below logs the
					// ID and answers 404.
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					tournament = new TournamentDTO(t);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetTournament: Invalid tournament ID " + id);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("GetTournament Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return tournament;
		}

		[HttpGet, Route("{id}/events")]
		public IEnumerable<EventDTO> GetEvents(long id)
		{
			// Pre-allocated so a tournament with no events still returns an empty list.
			var events = new List<EventDTO>();

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					// One EventDTO per entry in the order t.Events yields them; no sorting is
					// applied.
					foreach (FencingEvent ev in t.Events)
					{
						events.Add(new EventDTO(ev));
					}
				}
			}
			catch (FTDatabaseException)
			{
				// Unlike GetTournament, an unknown ID here gives the caller a null result instead
				// of an HTTP error.
				s_log.Error("GetEvents: Invalid tournament ID " + id);
				return null;
			}
			catch (Exception e)
			{
				s_log.Error("GetEvents Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return events;
		}

		/// <summary>
		/// Keyed by tournament Guid rather than numeric ID. A malformed Guid string makes new Guid
		/// throw FormatException, which lands in the general catch and becomes 500, not 404.
		/// </summary>
		[HttpGet, Route("{tournGuid}/fencer/{licNum}")]
		public FencerInfoDTO GetFencer(string tournGuid, string licNum)
		{
			FencerInfoDTO fencerInfo = null;

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var tournRep = GetRepository<ITournamentRepository>();
					// GetByGuid yields a sequence; FirstOrDefault takes the first match or null
					// when there is none.
					Tournament tourn = tournRep.GetByGuid(uow, new Guid(tournGuid)).FirstOrDefault();
					if (tourn == null)
					{
						s_log.Error("GetFencer: Invalid tournament ID " + tournGuid);
						throw new FTDatabaseException();
					}

					var fRep = GetRepository<IPersonRepository>();
					// The member number is looked up within the tournament's Authority, not on its
					// own.
					Person fencer = fRep.GetByMemberNum(uow, tourn.Authority, licNum);
					if (fencer == null)
					{
						s_log.Error("GetFencer: Fencer not found for " + licNum + " license #" + licNum);
						throw new FTDatabaseException();
					}

					// Collects the authority-independent code of each event in this tournament the
					// fencer is entered in; a fencer in no events still gets a FencerInfoDTO with
					// an empty list.
					var eventCodes = new List<string>();
					foreach (FencingEvent ev in tourn.Events)
					{
						if (ev.IsFencerInEvent(fencer))
						{
							eventCodes.Add(ev.GetAuthIndependentEventCode());
						}
					}

					fencerInfo = new FencerInfoDTO(fencer, eventCodes);
				}
			}
			catch (FTDatabaseException)
			{
				// Both not-found paths log their own message before throwing, so this catch only
				// maps to 404.
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("GetFencer Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return fencerInfo;
		}

		[HttpGet, Route("{id}/referees")]
		public IEnumerable<RefereeDTO> GetReferees(long id)
		{
			var refs = new List<RefereeDTO>();

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					// One RefereeDTO per referee on the tournament, in collection order; an
					// unknown ID returns null through the catch below.
					foreach (Referee referee in t.Referees)
					{
						refs.Add(new RefereeDTO(referee));
					}
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetReferees: Invalid tournament ID " + id);
				return null;
			}
			catch (Exception e)
			{
				s_log.Error("GetReferees Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return refs;
		}

		[HttpGet, Route("{id}/refstrips")]
		public IEnumerable<RefStripAssignmentDTO> GetRefStrips(long id)
		{
			var refStrips = new List<RefStripAssignmentDTO>();

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					// Each assignment contributes at most one DTO, chosen by precedence: pool
					// first, then pool bout, then the first elimination bout. An assignment with
					// none of these, or an empty elimination list, is dropped.
					foreach (RefStripUseInfo r in t.GetRefAssignments())
					{
						if (r.Pool != null)
						{
							refStrips.Add(new RefStripAssignmentDTO(r.Referee, r.Pool));
						}
						else if (r.PoolBout != null)
						{
							refStrips.Add(new RefStripAssignmentDTO(r.Referee, r.PoolBout));
						}
                        else if (r.ElimBouts != null && r.ElimBouts.Any())
						{
                            refStrips.Add(new RefStripAssignmentDTO(r.Referee, r.ElimBouts.First()));
						}
					}

                    // Sorted by referee name, then start time, where a missing start time counts
                    // as the current moment. Example: with entries at 09:00, none and 14:00 and
                    // the clock at 10:30, the unset one sorts between them.
                    return refStrips.OrderBy(r => r.RefName).ThenBy(r => r.StartTime ?? DateTime.Now).ToList();
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetRefStrips: Invalid tournament ID " + id);
				return null;
			}
			catch (Exception e)
			{
				s_log.Error("GetRefStrips Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		[HttpGet, Route("{id}/stripusage")]
		public IEnumerable<StripUseDTO> GetStripUsage(long id)
		{
			var stripUsage = new List<StripUseDTO>();

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					// One StripUseDTO per entry from GetStripUsage, in the order it returns them.
					foreach (StripUse s in t.GetStripUsage())
					{
						stripUsage.Add(new StripUseDTO(s));
					}
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetStripUsage: Invalid tournament ID " + id);
				return null;
			}
			catch (Exception e)
			{
				s_log.Error("GetStripUsage Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return stripUsage;
		}

        /// <summary>
        /// The request body carries the member number, source name and check options. A null body
        /// or member number makes the first dereference throw, which the general catch turns into
        /// 500.
        /// </summary>
        [HttpPost, Route("{id}/checkin")]
        public CheckInResultDTO CheckIn(long id, CheckInRequestDTO req)
		{
			CheckInResultDTO result = null;

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

                    // The member number is either "FT" followed by a competitor ID, or a
                    // membership number under the tournament's authority.
                    var memNum = req.MemberNum;
                    var srcName = req.SourceName;

					// Pairs of event and competitor the fencer may check in to today; both
					// branches fill it, and later steps pick one pair.
					var events = new List<Tuple<FencingEvent, Competitor>>();
					Person fencer;
					string lastName;

					// Ordinal comparison keeps the prefix match independent of culture. Example:
					// "FT123" gives idStr "123" and compID 123.
					if (memNum.StartsWith("FT", StringComparison.Ordinal))
					{
                        var idStr = memNum.Substring(2);
                        var compID = 0L;
						// A non-numeric remainder such as "FTabc" ends with MemberNotFound, and
						// nothing is recorded on the tournament.
						if (! Int64.TryParse(idStr, out compID))
						{
							s_log.InfoFormat("Unable to parse competitorID '{0}'", idStr);
							result = new CheckInResultDTO(CheckInStatusDTO.MemberNotFound);
							return result;
						}

						var compRep = GetRepository<ICompetitorRepository>();
						var competitor = compRep.GetByID(uow, compID);
						// The competitor must have at least one event fencer, since the fencer is
						// read from EventFencers.First() below.
						if (competitor == null || competitor.EventFencers.FirstOrDefault() == null)
						{
							s_log.InfoFormat("Unable to find competitor with ID {0}", compID);
							result = new CheckInResultDTO(CheckInStatusDTO.MemberNotFound);
							return result;
						}

						// Team entries are refused with MemberNotFound; only individual
						// competitors can check in through this prefix.
						if (competitor.ParentBaseEvent.IsTeam)
						{
							s_log.InfoFormat("Competitor ID {0} is a team", compID);
							result = new CheckInResultDTO(CheckInStatusDTO.MemberNotFound);
							return result;
						}

                        fencer = competitor.EventFencers.First().Fencer;

						// A competitor from a different tournament than t is refused with
						// NoEventsToday, again without recording the attempt.
						if (competitor.ParentBaseEvent.ParentTournament != t)
						{
							s_log.InfoFormat("Attempted check-in by competitorID={0} ({1}, {2}) - Rejected, wrong tournament.", memNum, fencer.LastName, fencer.FirstName);
							result = new CheckInResultDTO(CheckInStatusDTO.NoEventsToday);
							return result;
						}

						lastName = fencer.LastName + ", " + fencer.FirstName;

                        // Here now is the event's date, not today, so yesterday is the day before
                        // the event. An event on day D accepts check-in on day D, or on day D-1
                        // when PriorDayCheckIn is set; any other day leaves events empty.
                        var now = competitor.ParentBaseEvent.DateAndTime.Date;
						var yesterday = now.AddDays(-1);

                        if (competitor.ParentBaseEvent.DateAndTime.Date == DateTime.Now.Date || (competitor.ParentBaseEvent.PriorDayCheckIn && DateTime.Now.Date == yesterday))
                        {
                            events.Add(new Tuple<FencingEvent, Competitor>(competitor.ParentBaseEvent, competitor));
                        }
					}
					else
					{
						var fRep = GetRepository<IPersonRepository>();
                        // Membership numbers are resolved within the tournament's authority, as in
                        // GetFencer.
                        fencer = fRep.GetByMemberNum(uow, t.Authority, memNum);
						if (fencer == null)
						{
							s_log.InfoFormat("Attempted check-in by member #{0} - Rejected, unknown member number.", memNum);
							// An unknown member is recorded with the name "Unknown" and no event;
							// the tournament is stored only when RecordCheckIn returns true.
							if (t.RecordCheckIn(null, "Unknown", memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.MemberNotFound))
							{
								PersistTournament(uow, rep, t);
							}
							result = new CheckInResultDTO(CheckInStatusDTO.MemberNotFound);
							return result;
						}

						lastName = fencer.LastName + ", " + fencer.FirstName;

						// Takes individual events fenced today, or tomorrow when PriorDayCheckIn
						// allows the day before, sorted by start time so the pairs are
						// chronological. Every competitor entry that contains this fencer adds one
						// pair.
						foreach (FencingEvent ev in t.Events.Where(e => (e.Type == EventType.Individual && ((e.DateAndTime.Date == DateTime.Now.Date) || (e.PriorDayCheckIn && e.DateAndTime.Date.AddDays(-1) == DateTime.Now.Date)))).OrderBy(e => e.DateAndTime).ToList())
						{
							foreach (Competitor c in ev.AllCompetitors)
							{
								if (c.EventFencers.Select(ef => ef.Fencer).Contains(fencer))
								{
									events.Add(new Tuple<FencingEvent, Competitor>(ev, c));
								}
							}
						}
					}

					// This rejection records and stores the attempt unconditionally, without
					// checking RecordCheckIn's return value as the others do.
					if (! events.Any())
					{
						t.RecordCheckIn(null, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.NoEventsToday);
						PersistTournament(uow, rep, t);
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, not fencing today.", memNum, fencer.LastName, fencer.FirstName);
						result = new CheckInResultDTO(CheckInStatusDTO.NoEventsToday, fencer);
						return result;
					}

					// Find the event/comp from the first event/comp that:
					//   is startlist or (postcheck and not started), and not already checked in or withdrawn, or
					//   is poststart and started and not already checked in (use post start state)
					var evComp = events.FirstOrDefault(tup => (! tup.Item1.PostStartCheckIn || (tup.Item1.PostStartCheckIn && ! tup.Item1.IsStarted)) && tup.Item2.CheckInState == CheckInState.Absent ||
                                                              (tup.Item1.PostStartCheckIn && tup.Item1.IsStarted && tup.Item2.PostStartCheckInState == CheckInState.Absent));

                    // Otherwise we'll take the last event of the day, which will then report any issues
					if (evComp == null)
					{
						// Reached when no pair is still Absent in the relevant state. The FT
						// branch adds at most one pair, and the member branch is sorted by time,
						// so this is the latest candidate.
						evComp = events.Last();
					}

					var theEvent = evComp.Item1;
					var comp = evComp.Item2;

					// The checks run in a fixed order (registration closed, already checked in,
					// scratched, membership, notes, payment, birthdate), and the first one that
					// fails decides the reported status.
					if (IsRegistrationClosed(theEvent, comp))
					{
						if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.RegistrationClosed))
						{
							PersistTournament(uow, rep, t);
						}
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, registration closed.", memNum, fencer.LastName, fencer.FirstName);
						result = new CheckInResultDTO(CheckInStatusDTO.RegistrationClosed, fencer, theEvent);
						return result;
					}

					// The state read depends on whether the event uses post-start check-in and has
					// started; the write further down makes the same choice, so both touch the
					// same field.
					var checkInState = theEvent.PostStartCheckIn && theEvent.IsStarted ? comp.PostStartCheckInState : comp.CheckInState;
					if (checkInState == CheckInState.CheckedIn)
					{
						if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.AlreadyCheckedIn))
						{
							PersistTournament(uow, rep, t);
						}
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, already checked in.", memNum, fencer.LastName, fencer.FirstName);
						result = new CheckInResultDTO(CheckInStatusDTO.AlreadyCheckedIn, fencer, theEvent);
						return result;
					}

					// The record stores Scratched, but the caller only sees OtherIssue.
					if (checkInState == CheckInState.Scratched)
					{
						if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.Scratched))
						{
							PersistTournament(uow, rep, t);
						}
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, marked as scratched.", memNum, fencer.LastName, fencer.FirstName);
						result = new CheckInResultDTO(CheckInStatusDTO.OtherIssue, fencer, theEvent);
						return result;
					}
					
					// Membership is read from the competitor's first event fencer for the event's
					// authority. It is enforced only when the authority abbreviation is "USFA",
					// and a missing membership or one not current for the event's date gives
					// MembershipIssue.
					var mbr = comp.EventFencers.First().Fencer.GetMembership(theEvent.Authority);
					if (theEvent.Authority.Abbreviation == "USFA" && (mbr == null || ! mbr.IsCurrent(theEvent.DateAndTime, theEvent)))
					{
						if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.MembershipIssue))
						{
							PersistTournament(uow, rep, t);
						}
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, membership not current.", memNum, fencer.LastName, fencer.FirstName);
						result = new CheckInResultDTO(CheckInStatusDTO.MembershipIssue, fencer, theEvent);
						return result;
					}

                    // Any non-empty registration note blocks check-in. The note text goes to the
                    // log, while the caller sees OtherIssue.
                    var notes = t.GetRegNotes(fencer);
                    if (! String.IsNullOrEmpty(notes))
				    {
						if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.NotePresent))
						{
							PersistTournament(uow, rep, t);
						}
						s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, note '{3}' present.", memNum, fencer.LastName, fencer.FirstName, notes);
						result = new CheckInResultDTO(CheckInStatusDTO.OtherIssue, fencer, theEvent);
						return result;
					}

					// Optional per request. Normally, an entry fee of 40 with 35 paid leaves 5 >
					// .01 and fails. With InversePayment, any payment above .01 fails instead, so
					// 0 paid passes and 40 paid fails.
					if (req.DoPaymentCheck)
					{
						var hasPaymentIssue = false;
						if (req.InversePayment)
						{
							if (comp.EventFeePaid > .01f) hasPaymentIssue = true;
						}
						else
						{
							if ((comp.ParentBaseEvent.EntryFee - comp.EventFeePaid) > .01f) hasPaymentIssue = true;
						}

						if (hasPaymentIssue)
						{
							if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.PaymentIssue))
							{
								PersistTournament(uow, rep, t);
							}
							s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, payment issue.", memNum, fencer.LastName, fencer.FirstName);
							result = new CheckInResultDTO(CheckInStatusDTO.PaymenteIssue, fencer, theEvent);
							return result;
						}
					}

					// Applies only under the "USFA" authority, when the request does not skip it
					// and QualRuleID lies in 500..509 inclusive. The fencer then needs both a
					// birth date and BirthdateVerified.
					if (theEvent.Authority.Abbreviation == "USFA" && ! req.SkipBirthdateCheck)
					{
                        if (theEvent.QualRuleID >= 500 && theEvent.QualRuleID <= 509)
                        {
							if (! fencer.BirthDate.HasValue || ! fencer.BirthdateVerified)
							{
								if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.BirthdateIssue))
								{
									PersistTournament(uow, rep, t);
								}
								s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Rejected, birthdate missing or not verified.", memNum, fencer.LastName, fencer.FirstName);
								result = new CheckInResultDTO(CheckInStatusDTO.BirthdateIssue, fencer, theEvent);
								return result;
							}
						}
					}

					// The new state goes into the same field that was tested above: the post-start
					// state for started post-start events, otherwise the normal state.
					if (theEvent.PostStartCheckIn && theEvent.IsStarted)
					{
						comp.PostStartCheckInState = CheckInState.CheckedIn;
					}
					else
					{
						comp.CheckInState = CheckInState.CheckedIn;
					}

					theEvent.RecordChange(true);

					var compRepository = GetRepository<ICompetitorRepository>();

					// The competitor is stored in its own transaction before the tournament record
					// is written. If Persist throws, the accepted record below is never written
					// and the request ends as 500.
					uow.BeginTransaction();
					compRepository.Persist(uow, comp);
					uow.EndTransaction();

					if (t.RecordCheckIn(theEvent, lastName, memNum, srcName, true, CheckInState.CheckedIn, CheckInResult.CheckedIn))
					{
						PersistTournament(uow, rep, t);
					}
					s_log.InfoFormat("Attempted check-in by member #{0} ({1}, {2}) - Accepted.", memNum, fencer.LastName, fencer.FirstName);
					result = new CheckInResultDTO(CheckInStatusDTO.CheckedIn, fencer, theEvent);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("CheckIn: Invalid tournament ID " + id);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("CheckIn Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}

			return result;
		}

		[HttpGet, Route("{id}/callroom")]
		public IEnumerable<CallRoomBoutDTO> GetCallRoomBouts(long id)
		{
			var tableCount = new Dictionary<string, int>();

			try
			{
				var resultBouts = new List<CallRoomBoutDTO>();

				using (var uow = CreateUnitOfWork())
				{
					var rep = GetRepository<ITournamentRepository>();
					var t = rep.GetByID(uow, id);
					if (t == null)
					{
						throw new FTDatabaseException();
					}

					var allBouts = new List<EliminationBout>();

					// Only events fenced today that have started, are unfinished and are currently
					// in an elimination round contribute; a null from GetCallRoomData is skipped.
					foreach (FencingEvent ev in t.Events.Where(e => e.IsFencedToday && e.IsStarted && ! e.IsFinished && e.CurrentRound.RoundType == RoundType.Elimination).ToList())
					{
						var bouts = ev.GetCallRoomData();
						if (bouts != null)
						{
							allBouts.AddRange(bouts);
						}
					}

					// Sorting uses only the time of day, so dates are ignored. A null start time
					// maps to midnight and sorts first, e.g. 14:00, none, 09:30 becomes none,
					// 09:30, 14:00; ties fall back to event Guid and then bout index.
					foreach (var b in allBouts.OrderBy(b => b.StartTime == null ? DateTime.MinValue.TimeOfDay : b.StartTime.Value.TimeOfDay).ThenBy(b => b.ParentRound.ParentEvent.Guid).ThenBy(b => b.BoutIndex).ToList())
					{
						var ev = b.ParentRound.ParentEvent;

						var tnum = b.StripNum.ToUpper();
						if (! tableCount.ContainsKey(tnum))
						{
							tableCount.Add(tnum, 0);
						}
						tableCount[tnum]++;

						var dto = new CallRoomBoutDTO();

						dto.EventID = ev.ID;
						dto.BoutID = b.ID;
						// An event with no age limit gives an empty string; two short names are
						// replaced by longer display labels and all others pass through.
						dto.Age = ev.AgeLimit == null ? "" : ev.AgeLimit.ShortName;
						if (dto.Age == "U-19") dto.Age = "Junior (U19)";
                        if (dto.Age == "U-16") dto.Age = "Cadet (U16)";
						dto.Gender = ev.GenderMix.ToString();
						dto.Weapon = ev.Weapon.ToString();
						dto.TableSize = b.ParentTable.TableSize;
						dto.TableName = TreeTableNameBuilder.GetTableName(b.ParentTable);
						// BoutIndex is zero-based and shown one-based: index 0 is displayed as
						// bout 1.
						dto.BoutNum = b.BoutIndex + 1;
						dto.StripNum = b.StripNum;
						dto.StartTime = b.StartTime?.ToShortTimeString();
						dto.IsTeam = ev.IsTeam;
						dto.Level = ev.RatingLevel.ToString();

					    // Referee names and countries are filled only once the bout is printed;
					    // otherwise they stay unset.
					    if (b.IsPrinted)
					    {
					        if (b.Referee1 != null)
					        {
					            dto.RefereeName1 = PersonNameBuilder.Build(b.Referee1.Person);
                                dto.RefereeCountry1 = b.Referee1.Country?.Abbreviation;
					        }
					        if (b.Referee2 != null)
					        {
					            dto.RefereeName2 = PersonNameBuilder.Build(b.Referee2.Person);
					            dto.RefereeCountry2 = b.Referee2.Country?.Abbreviation;
					        }
					    }

						if (ev.IsTeam)
						{
							var compNameLeft  = b.Competitor1.ToString();
							var compNameRight = b.Competitor2.ToString();

							var countryLeft  = b.Competitor1.Country?.Abbreviation;
							var countryRight = b.Competitor2.Country?.Abbreviation;

							var teamFencersLeft = new List<string>();
							var teamFencersRight = new List<string>();
							// Orders fencers by team position: 1 or 4 goes to slot 0, 2 or 5 to
							// slot 1, 3 or 6 to slot 2, and 0 to slot 3; other positions are
							// dropped. Example: positions 1, 2 and 0 fill slots [p1, p2, empty,
							// p0], which the loop below compacts to three names. A later fencer in
							// an occupied slot overwrites the earlier one.
							if (b.ITeamMatch.AnyFencersSet)
							{
								var fencers = new EventFencer[4];

								foreach (EventFencer ef in b.Competitor1.EventFencers)
								{
									if (ef == null) continue;
									switch (b.ITeamMatch.GetFencerPosition(ef))
									{
										case 0: fencers[3] = ef; break;
										case 1:
										case 4: fencers[0] = ef; break;
										case 2:
										case 5: fencers[1] = ef; break;
										case 3:  // Several in case someone gets confused
										case 6: fencers[2] = ef; break;
										default: break;
									}
								}

								foreach (EventFencer ef in fencers)
								{
									if (ef == null) continue;
									teamFencersLeft.Add(PersonNameBuilder.Build(ef.Fencer));
								}

								// A fresh array keeps the left team's slots from leaking into the
								// right team's list.
								fencers = new EventFencer[4];
								foreach (EventFencer ef in b.Competitor2.EventFencers)
								{
									if (ef == null) continue;
									switch (b.ITeamMatch.GetFencerPosition(ef))
									{
										case 0: fencers[3] = ef; break;
										case 1:
										case 4: fencers[0] = ef; break;
										case 2:
										case 5: fencers[1] = ef; break;
										case 3:  // Several in case someone gets confused
										case 6: fencers[2] = ef; break;
										default: break;
									}
								}

								foreach (EventFencer ef in fencers)
								{
									if (ef == null) continue;
									teamFencersRight.Add(PersonNameBuilder.Build(ef.Fencer));
								}
							}

							// With LeftySwapped set, Competitor1 is shown on the left; otherwise
							// the sides are exchanged, and each name, country and fencer list
							// follows its competitor.
							if (b.LeftySwapped)
							{
								dto.CompetitorNameLeft  = compNameLeft;
								dto.CompetitorCountryLeft = countryLeft;
								dto.CompetitorNameRight = compNameRight;
								dto.CompetitorCountryRight = countryRight;

								// Count guards leave the remaining fields unset when a team lists
								// fewer than four fencers.
								if (teamFencersLeft.Count > 0) dto.TeamFencerLeft1 = teamFencersLeft[0];
								if (teamFencersLeft.Count > 1) dto.TeamFencerLeft2 = teamFencersLeft[1];
								if (teamFencersLeft.Count > 2) dto.TeamFencerLeft3 = teamFencersLeft[2];
								if (teamFencersLeft.Count > 3) dto.TeamFencerLeft4 = teamFencersLeft[3];

								if (teamFencersRight.Count > 0) dto.TeamFencerRight1 = teamFencersRight[0];
								if (teamFencersRight.Count > 1) dto.TeamFencerRight2 = teamFencersRight[1];
								if (teamFencersRight.Count > 2) dto.TeamFencerRight3 = teamFencersRight[2];
								if (teamFencersRight.Count > 3) dto.TeamFencerRight4 = teamFencersRight[3];
							}
							else
							{
								dto.CompetitorNameLeft  = compNameRight;
								dto.CompetitorCountryLeft = countryRight;
								dto.CompetitorNameRight = compNameLeft;
								dto.CompetitorCountryRight = countryLeft;

								if (teamFencersRight.Count > 0) dto.TeamFencerLeft1 = teamFencersRight[0];
								if (teamFencersRight.Count > 1) dto.TeamFencerLeft2 = teamFencersRight[1];
								if (teamFencersRight.Count > 2) dto.TeamFencerLeft3 = teamFencersRight[2];
								if (teamFencersRight.Count > 3) dto.TeamFencerLeft4 = teamFencersRight[3];

								if (teamFencersLeft.Count > 0) dto.TeamFencerRight1 = teamFencersLeft[0];
								if (teamFencersLeft.Count > 1) dto.TeamFencerRight2 = teamFencersLeft[1];
								if (teamFencersLeft.Count > 2) dto.TeamFencerRight3 = teamFencersLeft[2];
								if (teamFencersLeft.Count > 3) dto.TeamFencerRight4 = teamFencersLeft[3];
							}
						}
						else
						{
							// Individual bouts use each competitor's first event fencer; a
							// competitor with none makes First() throw, which becomes 500. Last
							// names are upper-cased separately for display.
							var nameLeft  = PersonNameBuilder.Build(b.Competitor1.EventFencers.First().Fencer);
							var nameRight = PersonNameBuilder.Build(b.Competitor2.EventFencers.First().Fencer);

							var countryLeft  = b.Competitor1.Country?.Abbreviation;
							var countryRight = b.Competitor2.Country?.Abbreviation;

							if (b.LeftySwapped)
							{
								dto.CompetitorNameLeft         = nameLeft;
								dto.CompetitorLastNameLeft     = b.Competitor1.EventFencers.FirstOrDefault().Fencer.LastName.ToUpper();
								dto.CompetitorCountryLeft      = countryLeft;
								dto.CompetitorNameRight        = nameRight;
								dto.CompetitorLastNameRight    = b.Competitor2.EventFencers.FirstOrDefault().Fencer.LastName.ToUpper();
								dto.CompetitorCountryRight     = countryRight;
							}
							else
							{
								dto.CompetitorNameLeft         = nameRight;
								dto.CompetitorLastNameLeft     = b.Competitor2.EventFencers.FirstOrDefault().Fencer.LastName.ToUpper();
								dto.CompetitorCountryLeft      = countryRight;
								dto.CompetitorNameRight        = nameLeft;
								dto.CompetitorLastNameRight    = b.Competitor1.EventFencers.FirstOrDefault().Fencer.LastName.ToUpper();
								dto.CompetitorCountryRight     = countryLeft;
							}
						}

						resultBouts.Add(dto);
					}

					// Returned from inside the using block, so the unit of work is disposed after
					// the list is complete.
					return resultBouts;
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetCallRoomBouts: Invalid tournament ID " + id);
				// As in the other listing endpoints, an unknown tournament gives the caller null
				// rather than an HTTP error.
				return null;
			}
			catch (Exception e)
			{
				s_log.Error("GetCallRoomBouts Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// The quick ID is tried as an elimination bout first and as a pool only when no bout
		/// matches. Lookup problems are reported through the DTO's error code, not through an HTTP
		/// status.
		/// </summary>
		[HttpGet, Route("{id}/quick/{qid}")]
		public QuickInfoDTO GetQuickInfo(long id, int qid)
		{
			try
			{
				using (var uow = CreateUnitOfWork())
				{
					PoolData pool = null;

					FencingEvent ev = null;
					QuickInfoErrorCode errcode = QuickInfoErrorCode.None;

					var elimBoutRep = GetRepository<IElimBoutRepository>();
					var bout = elimBoutRep.GetByQuickID(uow, id, qid);
					if (bout == null)
					{
						var poolRep = GetRepository<IPoolRepository>();
						pool = poolRep.GetByQuickID(uow, id, qid);
						if (pool == null)
						{
							s_log.Error("GetQuickInfo: Invalid quick ID " + id);
                            errcode = QuickInfoErrorCode.InvalidQuickID;
						}
						else if (pool.HasAllScores)
						{
							s_log.Error("GetQuickInfo: Pool quick ID " + id + " is finished");
                            errcode = QuickInfoErrorCode.PoolOrBoutAlreadyFinished;
						}
						else
						{
							ev = pool.ParentRound.ParentEvent;
						}
					}
					else
					{
						// A bout missing either competitor gets MissingCompetitors and no event.
						if (bout.Competitor1 == null || bout.Competitor2 == null)
						{
							s_log.Error("GetQuickInfo: Bout does not have both competitors");
                            errcode = QuickInfoErrorCode.MissingCompetitors;
						}
						else
						{
							ev = bout.ParentRound.ParentEvent;
						}
					}

					// Whichever of pool or bout was not found stays null, and ev stays null
					// whenever errcode is set.
					return new QuickInfoDTO(ev, pool, bout, errcode);
				}
			}
			catch (FTDatabaseException)
			{
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("GetQuickInfo Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Without post-start check-in, the event's flag decides. With it, an open registration is
		/// open, and a closed one is re-decided for this competitor by PostStartCheckInManager.
		/// </summary>
		private static bool IsRegistrationClosed(FencingEvent ev, Competitor c)
		{
			if (! ev.PostStartCheckIn) return ev.IsRegistrationClosed;

			if (! ev.IsRegistrationClosed) return false;

			var mgr = new PostStartCheckInManager(ev, c);
			return mgr.IsRegistrationClosed();
		}

		/// <summary>
		/// Wraps the save in a begin/end pair on the caller's unit of work; CheckIn uses it to
		/// store every recorded check-in attempt.
		/// </summary>
		private static void PersistTournament(IUnitOfWork uow, ITournamentRepository rep, Tournament t)
		{
			uow.BeginTransaction();
			rep.Persist(uow, t);
			uow.EndTransaction();
		}
	}
}
