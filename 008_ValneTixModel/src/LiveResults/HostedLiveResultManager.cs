/*
 * Builds the data for hosted live results: CollectHostedData walks a tournament, its events and
 * their rounds and returns a flat list of (owner Guid, payload object) pairs. The tournament entry
 * is added on every call, while events and rounds are added only when NeedsPublish finds a change
 * since the time stored for their Guid in m_hlrLastPublished, or when a forced publish is
 * requested. The Get* builder methods create the payloads and pass type-specific work to the
 * visitor methods: competitor visits fill ratings, ranks and team members, round visits produce
 * strip lists or pool and tree scores, and result visits fill final ratings and qualifications.
 * Visitor arguments travel in params object[] arrays, so each caller and visitor must agree on the
 * position and type of every element. Display flags on LiveResultManager decide which optional
 * columns (clubs, divisions, countries, strips, times, referees) are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;

using ValneTix.Common;
using ValneTix.Model.Core;


namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// Manager that produces data that will ultimately be handled by HostedLiveResults
    /// </summary>
    internal class HostedLiveResultManager : ICompetitorVisitor, IRoundVisitor, IResultVisitor
    {

        /// <summary>
        /// Data paramater codes for VisitCompetitor
        /// </summary>
        private enum CompetitorOpCode : int
        {
            /// <summary>
            /// Used by GetPrelimSeeding and GetRoundSeeding; the competitor visitors then expect
            /// args as [opcode, seed competitor object, IAuthorityData, name builder].
            /// </summary>
            Seeding = 0,
            /// <summary>
            /// Used by GetResults while an event is unfinished; the visitors then expect args as
            /// [opcode, LRResultCompetitor, IAuthorityData, name builder].
            /// </summary>
            ResultSoFar = 1
        }

        /// <summary>
        /// Operation codes for the round visitors, passed as args[0] with the name builder as
        /// args[1]; the visit methods return a different type for each code, and callers cast the
        /// result with as.
        /// </summary>
        enum RoundOpCode : int
        {
            /// <summary>
            /// Asks a round visitor for an LRStripCompetitor array, which GetStripAssignments casts
            /// and stores as its competitor list.
            /// </summary>
            Strips = 0,
            /// <summary>
            /// Asks a round visitor for a list of (Guid, payload) pairs holding pool or tree
            /// scores, which CollectHostedData appends to its output.
            /// </summary>
            Scores = 1
        }


        ///////////////////////////////////////////////////////

        /// <summary>
        /// Collect tournament/event/round data
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ftVer"></param>
        /// <param name="nameBuilder"></param>
        /// <param name="bForceNextPub">True if we want to force the next publish for everything regardless of time (used when the user chooses a different format)</param>
        /// <returns></returns>
        public List<KeyValuePair<Guid, object>> CollectHostedData(Tournament t, Version ftVer,
                                                                  ICompetitorNameBuilder nameBuilder,
                                                                  bool bForceNextPub)
        {
            //Build the list of things to publish
            //Mix of Guid so we can only publish things that were updated,
            //keeping track of when we last published them, and object to be
            //published
            var publishData = new List<KeyValuePair<Guid, object>>();

            //First add the tournament (so NeedsPublish returns true)
            //Always publish this since we don't have a GUID and dates could have changed
            publishData.Add(new KeyValuePair<Guid, object>(t.Guid, GetTournament(t, ftVer)));

            //Loop through the events/rounds doing the same...
            foreach (var ev in t.Events)
            {
                //Is the event data new or updated since last publish?  If so, we always publish
                if (NeedsPublish(ev.Guid, ev.LiveResultsLastChange, bForceNextPub))
                {
                    //Add the event data
                    publishData.Add(new KeyValuePair<Guid, object>(ev.Guid, GetEvent(ev)));

                    //Add fields that are valid up until the fencing starts
                    if (!ev.IsStarted)
                    {
                        //Check in list
                        publishData.Add(new KeyValuePair<Guid, object>(
                                            ev.Guid,
                                            GetCheckInList(ev, nameBuilder)));
                        //Seeding
                        publishData.Add(new KeyValuePair<Guid, object>(
                                            ev.Guid,
                                            GetPrelimSeeding(ev, nameBuilder)));
                    }

                    //Add fields that are valid after the fencing starts
                    if (ev.IsStarted)
                    {
                        //Event Format
                        var lievf = GetEventFormat(ev);
                        // GetEventFormat returns null when no template matches the event's
                        // FormatID or when the template yields no round formats, and in that case
                        // no format entry is added for the event.
                        if (lievf != null)
                        {
                            publishData.Add(new KeyValuePair<Guid, object>(ev.Guid, lievf));
                        }

                        //Results
                        //Will return NULL if no valid results to process
                        var lir = GetResults(ev, nameBuilder);
                        if (lir != null)
                        {
                            publishData.Add(new KeyValuePair<Guid, object>(ev.Guid, lir));
                        }
                    }

                    //Save when last published
                    m_hlrLastPublished[ev.Guid] = DateTime.UtcNow;
                }
                else
                {
                    // The round loop below still runs when the event is skipped, because each
                    // round has its own Guid and change time and is checked on its own.
                    s_log.DebugFormat("Event {0} not changed, skipping pubish", ev.Guid.ToString("N"));
                }

                //Now loop through the rounds
                foreach (Round r in ev.Rounds)
                {
                    //Only add if not complete rounds or report...
                    if (r.RoundType != RoundType.Complete && r.RoundType != RoundType.Results)
                    {
                        //Is the round data new or updated since last publish?  If so, we always publish
                        if (NeedsPublish(r.Guid, r.LiveResultsLastChange, bForceNextPub))
                        {
                            //Round data
                            publishData.Add(new KeyValuePair<Guid, object>(r.Guid, GetRound(r)));

                            //Seeding
                            publishData.Add(new KeyValuePair<Guid, object>(
                                                r.Guid,
                                                GetRoundSeeding(r, r.ParentEvent.Rounds.ElementAt(r.RoundNum-1).GetPoolResults(), nameBuilder)));

                            //Strips and scores only valid for standard rounds
                            if (!r.IsSetupMode)
                            {
                                //Strips
                                if (!ev.IsFinished && r == ev.CurrentRound && LiveResultManager.ShowStrips)
                                {
                                    // Strip assignments go out only for the event's current round,
                                    // only while the event is unfinished and only when strips are
                                    // shown. GetRound sets HasStripsByName with the same test, so
                                    // the round data and the strip payload agree.
                                    publishData.Add(
                                        new KeyValuePair<Guid, object>(
                                            r.Guid,
                                            GetStripAssignments(r, nameBuilder)));
                                }

                                //Scores
                                var scoreRoundPublishData = r.AcceptVisitor(
                                    this,
                                    RoundOpCode.Scores,
                                    nameBuilder) as List<KeyValuePair<Guid, object>>;
                                // AcceptVisitor returns a list only for pool and elimination
                                // rounds; the other round visitors return null, which the as cast
                                // keeps as null and this test skips.
                                if (scoreRoundPublishData != null && scoreRoundPublishData.Any())
                                {
                                    // Pool scores are keyed by the round Guid and elimination
                                    // trees by each tree's own Guid, so one round can add several
                                    // entries here.
                                    publishData.AddRange(scoreRoundPublishData);
                                }
                            }

                            //Save when last published
                            m_hlrLastPublished[r.Guid] = DateTime.UtcNow;
                        }
                        else
                        {
                            // The round's stored time is left unchanged here, so its next change
                            // is still compared against the last time it was really published.
                            s_log.DebugFormat("Round {0} not changed, skipping pubish", r.Guid.ToString("N"));
                        }
                    }
                }
            }

            // The list can hold several entries with the same Guid (an event can add event data,
            // check-in list and seeding under its Guid), so consumers must not treat the Guid as a
            // unique key.
            return publishData;
        }

        /// <summary>
        /// Produce the LRTournament tournament data to publish
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ftVer"></param>
        /// <returns></returns>
        private LRTournament GetTournament(Tournament t, Version ftVer)
        {
            // Logo fields are always sent as null. EventIDs lists every event of the tournament as
            // 32-digit hex Guids (format "N"), whether or not that event is published on this
            // call.
            var lirt = new LRTournament()
            {
                Name = t.Name,
                Location = t.Location,
                Authority = t.Authority.Abbreviation,
                StartDate = t.StartDate,
                EndDate = t.EndDate,
                FTVersion = VersionFormatter.Format(ftVer),
                Logo1Image = null,
                Logo1Url = null,
                Logo2Image = null,
                Logo2Url = null,
                EventIDs = (from e in t.Events select e.Guid.ToString("N")).ToArray()
            };

            return lirt;
        }

        /// <summary>
        /// Produce the LREvent event data to publish
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private LREvent GetEvent(FencingEvent ev)
        {
            // Level is filled only for USFA events and Age is empty when the event has no age
            // limit. IsFencingPools is true only for a pool round past setup mode, FinishedAt
            // takes the start time of the last round once the event is finished, and RoundIDs
            // keeps only pool and elimination rounds in event order.
            var liev = new LREvent()
            {
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                Authority = ev.Authority.Abbreviation,
                IsUSFA = (ev.Authority.Abbreviation == "USFA"),
                IsFIE = ev.Authority.IsFIEOrConfederation,
                Level = ev.Authority.Abbreviation == "USFA" ?
                            ev.RatingLevel.ToString() :
                            "",
                Age = ev.AgeLimit != null ?
                            ev.AgeLimit.ShortName :
                            "",
                Gender = ev.GenderMix.ToString(),
                Weapon = ev.Weapon.ToString(),
                Type = ev.Type.ToString(),
                Chair = ev.Wheelchair.ToString(),
                AltName = ev.AltName,
                DateAndTime = ev.DateAndTime,
                IsCheckingIn = ev.IsRegistrationOpen,
                IsStarted = ev.IsStarted,
                IsFencingPools = ev.CurrentRound.RoundType == RoundType.Pool && !ev.CurrentRound.IsSetupMode,
                IsFencingDEs = ev.CurrentRound.RoundType == RoundType.Elimination,
                IsFinished = ev.IsFinished,
                FinishedAt = ev.IsFinished ? ev.Rounds.Last().StartTime : (DateTime?)null,
                HasRSF = ev.CurrentRound.HasResultsSoFar,
                RoundIDs = (from r in ev.Rounds
                            where r.RoundType == RoundType.Elimination ||
                                  r.RoundType == RoundType.Pool
                            select r.Guid.ToString("N")).ToArray()
            };

            return liev;
        }

        /// <summary>
        /// Produce the LRRound round data to publish
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private LRRound GetRound(Round r)
        {
            // The parent event supplies the event and tournament IDs and the finished and
            // current-round state used for the strip flags.
            var ev = r.ParentEvent;
            // Type uses the elimination subtype name for elimination rounds and the round type
            // name for all others. HasStripsByName repeats the strip test from CollectHostedData,
            // and HasStripsByClub also needs clubs to be shown.
            var lir = new LRRound()
            {
                EventID = ev.Guid.ToString("N"),
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                RoundNum = r.RoundNum,
                Type = r.RoundType == RoundType.Elimination ?
                            r.ElimRoundType.ToString() :
                            r.RoundType.ToString(),
                HasStripsByName =
                    !r.ParentEvent.IsFinished &&
                    r == r.ParentEvent.CurrentRound &&
                    LiveResultManager.ShowStrips,
                HasStripsByClub =
                    !r.ParentEvent.IsFinished &&
                    r == r.ParentEvent.CurrentRound &&
                    LiveResultManager.ShowStrips &&
                    LiveResultManager.ShowClubs
            };
            return lir;
        }

        /// <summary>
        /// Produce the LRCheckInList check-in data to publish
        /// </summary>
        /// <param name="nameBuilder"></param>
        /// <param name="ev"></param>
        /// <returns></returns>
        private LRCheckInList GetCheckInList(FencingEvent ev, ICompetitorNameBuilder nameBuilder)
        {
            // One entry is added per competitor in AllCompetitors, in that collection's order,
            // whatever its check-in state; Status carries the state as its enum name.
            var licomps = new List<LRCheckInCompetitor>();
            foreach (Competitor c in ev.AllCompetitors)
            {
                var c1 = new LRCheckInCompetitor();
                c1.Status = c.CheckInState.ToString();
                c1.Name = nameBuilder.BuildLong(c);
                // Optional columns are null when the matching display flag is off or the
                // competitor has no such value, so the hosted page can leave that cell empty; the
                // check-in list uses full club and division names.
                c1.Club1 = (LiveResultManager.ShowClubs && c.Club1 != null) ? c.Club1.Name : null;
                c1.Club2 = (LiveResultManager.ShowClubs && c.Club2 != null) ? c.Club2.Name : null;
                c1.Division = (LiveResultManager.ShowDivs && c.Division != null) ? c.Division.Name : null;
                c1.Country = (LiveResultManager.ShowCountries && c.Country != null) ? c.Country.Abbreviation : null;

                licomps.Add(c1);
            }

            //Produce the final structure
            var licil = new LRCheckInList()
            {
                //Tournament
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                //Event
                IsUSFA = ev.Authority.Abbreviation == "USFA",
                IsFIE = ev.Authority.IsFIEOrConfederation,
                NumComps = ev.AllCompetitors.Count(),
                NumCheckedIn = ev.CheckedInCompetitors.Count(),
                NumScratched = ev.ScratchedCompetitors.Count(),
                NumAbsent = ev.AbsentCompetitors.Count(),
                ShowClubCol = LiveResultManager.ShowClubs,
                ShowDivisionCol = LiveResultManager.ShowDivs,
                ShowCountryCol = LiveResultManager.ShowCountries,
                //Competitors
                Competitors = licomps.ToArray()
            };

            return licil;
        }

        /// <summary>
        /// Produce the LREventFormat format data to publish
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private LREventFormat GetEventFormat(FencingEvent ev)
        {
            //Fetch the event format
            var template = EventTemplates.GetEventTemplate(ev.FormatID);
            if (template == null)
            {
                //No format template found
                return null;
            }

            //Start with the base round format from the template
            var stdRoundFormats = template.ApplyToEvent(ev, true);

            //No event set if no rounds available
            if (stdRoundFormats == null || stdRoundFormats.Any() == false)
            {
                return null;
            }

            //Event
            var lief = new LREventFormat();
            lief.TournamentID = ev.ParentTournament.Guid.ToString("N");
            // NumCompetitors counts checked-in competitors only, so scratched and absent
            // competitors listed in the check-in data do not count here.
            lief.NumCompetitors = ev.CheckedInCompetitors.Count();
            var lifs = new List<LRRoundFormat>();
            foreach (var rf in stdRoundFormats)
            {
                //Create round format
                var lirf = new LRRoundFormat();
                // The round format is added to the list before its fields are set; the list holds
                // the object itself, so the later assignments still reach the published array.
                lifs.Add(lirf);
                lirf.RoundNum = rf.RoundNum;
                lirf.NumByes = rf.NumByes;
                lirf.NumCompsInRound = rf.NumFencers;

                // For format round 1 the randomized pairing seeds are read from the event round at
                // index 1 of ev.Rounds, not from the round format object.
                if (rf.RoundNum == 1)
                {
                    var r = ev.Rounds.ElementAt(1);
                    lirf.RandomizePairsStartSeed = r.RandomizePairsStartSeed;
                    lirf.RandomizePairsEndSeed = r.RandomizePairsEndSeed;
                }

                //Pool round?
                var prf = rf as PoolRoundFormat;
                // The four type tests below (pool, elim, rep, APF) run one after another without
                // else, so if a format matched more than one of them the last match would decide
                // RoundType and ElimRoundFormat.
                if (prf != null)
                {
                    //Pool vs elim
                    lirf.RoundType = "Pool";
                    // The pool layout and promotion counts are copied field for field into a new
                    // hosted pool format that is attached to the round format.
                    var pf = new LRPoolRoundFormat();
                    lirf.PoolRoundFormat = pf;

                    //Copy over the info
                    pf.NumPoolSize1 = prf.NumPoolSize1;
                    pf.NumPoolSize2 = prf.NumPoolSize2;
                    pf.PoolSize1 = prf.PoolSize1;
                    pf.PoolSize2 = prf.PoolSize2;
                    pf.NumToPromote = prf.NumToPromote;
                    pf.NumToCombine = prf.NumToCombine;
                }

                //Elim round?
                var erf = rf as ElimRoundFormat;
                // Plain elimination, rep and APF round formats all publish as RoundType "Elim"
                // with an LRElimRoundFormat; RepSize and APFSize stay 0 unless the round is of
                // that kind, which lets the receiver tell the three apart.
                if (erf != null)
                {
                    //Pool vs elim
                    lirf.RoundType = "Elim";

                    //Save ElimRoundFormat info
                    var erf2 = new LRElimRoundFormat();
                    lirf.ElimRoundFormat = erf2;

                    //Copy over the info
                    erf2.CompleteTableau = erf.Complete;
                    erf2.TableSize = erf.TableSize;
                    erf2.DETo = erf.DETo;
                    erf2.FenceOff = erf.FenceOff;
                    erf2.RepSize = 0; //No reps in ElimRoundFormat
                    erf2.APFSize = 0; //No APFs in ElimRoundFormat
                }

                //Rep round?
                var rrf = rf as RepRoundFormat;
                // A rep round sends fixed DETo and FenceOff values and fills only RepSize among
                // the two extra sizes.
                if (rrf != null)
                {
                    //Pool vs elim
                    lirf.RoundType = "Elim";

                    //Save ElimRoundFormat info
                    var erf2 = new LRElimRoundFormat();
                    lirf.ElimRoundFormat = erf2;

                    //Copy over the info
                    erf2.CompleteTableau = rrf.Complete;
                    erf2.TableSize = rrf.TableSize;
                    erf2.DETo = 1; //Don't need to send DETO for a rep round
                    erf2.FenceOff = false; //No cleanup in a rep round
                    erf2.RepSize = rrf.RepSize;
                    erf2.APFSize = 0; //No APFs in RepRoundFormat
                }

                //APF round?
                var arf = rf as APFRoundFormat;
                // An APF round sends the same fixed DETo and FenceOff values as a rep round and
                // fills only APFSize.
                if (arf != null)
                {
                    //Pool vs elim
                    lirf.RoundType = "Elim";

                    //Save ElimRoundFormat info
                    var erf2 = new LRElimRoundFormat();
                    lirf.ElimRoundFormat = erf2;

                    //Copy over the info
                    erf2.CompleteTableau = arf.Complete;
                    erf2.TableSize = arf.TableSize;
                    erf2.DETo = 1; //Don't need to send DETO for an APF round
                    erf2.FenceOff = false; //No cleanup in an APF round
                    erf2.RepSize = 0; //No reps in APFRoundFormat;
                    erf2.APFSize = arf.APFSize;
                }
            }
            lief.RoundFormats = lifs.ToArray();

            return lief;
        }

        /// <summary>
        /// Produce the LRPrelimSeeding prelim seeding data to publish
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="nameBuilder"></param>
        /// <returns></returns>
        private LRPrelimSeeding GetPrelimSeeding(
            FencingEvent ev, 
            ICompetitorNameBuilder nameBuilder)
        {
            //Grab the first round (reg round)
            var fr = ev.Rounds.First();

            //Create the structure
            var lipss = new LRPrelimSeeding()
            {
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                IsUSFA = ev.Authority.Abbreviation == "USFA",
                IsFIE = ev.Authority.IsFIEOrConfederation,
                IsTeamEvent = ev.Type == EventType.Team,
                ShowClubCol = LiveResultManager.ShowClubs,
                ShowDivisionCol = LiveResultManager.ShowDivs,
                ShowCountryCol = LiveResultManager.ShowCountries,
                ShowRating = ev.SeedStrategy.UsesRatings,
                ShowTeamPoints = ev.SeedStrategy.UsesTeamPoints,
                ShowTeamRank = ev.SeedStrategy.UsesTeamRank,
                PrimaryPointList = ev.SeedStrategy.PrimaryPointList != null ?
                            ev.SeedStrategy.PrimaryPointList.Abbreviation :
                            null,
                SecondaryPointList = ev.SeedStrategy.SecondaryPointList != null ?
                            ev.SeedStrategy.SecondaryPointList.Abbreviation :
                            null,
            };
            // Authority data is looked up once per call and handed to every competitor visit,
            // which uses its WeaponRatingFactory to produce rating strings.
            var authData = AuthDataFactory.GetAuthData(ev.Authority);
            var licomps = new List<LRPrelimSeedCompetitor>();
            // Only competitors returned by the first round's SeededCompetitors appear, each with
            // the seed that round gives it, in the order the round returns them.
            foreach (Competitor c in fr.SeededCompetitors)
            {
                //Each LRCompetitor
                var licomp = new LRPrelimSeedCompetitor()
                {
                    Seed = fr.GetSeed(c).ToString(),
                    Name = nameBuilder.BuildLong(c),
                    //Visit to add ratings/team info
                };
                // Dispatches to VisitIndividual or VisitTeam with the Seeding code, which adds
                // rating and ranks for an individual or team members and team rank or points for a
                // team.
                c.AcceptVisitor(this,
                    CompetitorOpCode.Seeding,
                    licomp,
                    authData,
                    nameBuilder);

                // Club, division and country are set after the visit, from the competitor itself,
                // under the same display flags as the check-in list.
                licomp.Club1 = (LiveResultManager.ShowClubs && c.Club1 != null) ? c.Club1.Name : null;
                licomp.Club2 = (LiveResultManager.ShowClubs && c.Club2 != null) ? c.Club2.Name : null;
                licomp.Division = (LiveResultManager.ShowDivs && c.Division != null) ? c.Division.Name : null;
                licomp.Country = (LiveResultManager.ShowCountries && c.Country != null) ? c.Country.Abbreviation : null;

                licomps.Add(licomp);
            }
            lipss.Competitors = licomps.ToArray();

            return lipss;
        }

        /// <summary>
        /// Produce the LRRoundSeeding round seeding data to publish
        /// </summary>
        /// <param name="r"></param>
        /// <param name="poolResults">Optional pool results to publish with the final seeding from pools</param>
        /// <param name="nameBuilder"></param>
        /// <returns></returns>
        private LRRoundSeeding GetRoundSeeding(
            Round r,
            IEnumerable<PoolResult> poolResults,
            ICompetitorNameBuilder nameBuilder)
        {
            var ev = r.ParentEvent;

            //Create the structure
            var lirs = new LRRoundSeeding()
            {
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                EventID = ev.Guid.ToString("N"),
                IsUSFA = ev.Authority.Abbreviation == "USFA",
                IsFIE = ev.Authority.IsFIEOrConfederation,
                RoundNum = r.RoundNum,
                IsTeamEvent = ev.Type == EventType.Team,
                ShowClubCol = LiveResultManager.ShowClubs,
                ShowDivisionCol = LiveResultManager.ShowDivs,
                ShowCountryCol = LiveResultManager.ShowCountries,
                ShowRating = ev.SeedStrategy.UsesRatings,
                ShowTeamPoints = ev.SeedStrategy.UsesTeamPoints,
                ShowTeamRank = ev.SeedStrategy.UsesTeamRank,
                PrimaryPointList = ev.SeedStrategy.PrimaryPointList != null ?
                            ev.SeedStrategy.PrimaryPointList.Abbreviation :
                            null,
                SecondaryPointList = ev.SeedStrategy.SecondaryPointList != null ?
                            ev.SeedStrategy.SecondaryPointList.Abbreviation :
                            null,
            };
            // Authority data is fetched once and reused for every competitor visit in this round.
            var authData = AuthDataFactory.GetAuthData(ev.Authority);
            var licomps = new List<LRRoundSeedCompetitor>();
            //Eliminated? WDXes
            var eliminatedComps = r.ParentEvent.GetEliminatedCompetitors(r.RoundNum, false);
            // GetSeeding yields tuples: Item1 the competitor, Item2 its seed, Item3 an optional
            // withdrawal reason and Item4 a hide flag; output order follows this sequence.
            foreach (var seeded in r.GetSeeding())
            {
                //Grab the comp
                var c = seeded.Item1;

                //Skip hidden comps (ie, seeded below exempt where comp inherits spot)
                if (seeded.Item4) continue;

                //Each LRCompetitor
                var licomp = new LRRoundSeedCompetitor()
                {
                    Seed = seeded.Item2.Value.ToString(),
                    Name = nameBuilder.BuildLong(c),
                    //Visit to add team info
                };
                // Same Seeding visit as for prelim seeding; the visitors cast args[1] to
                // LRPrelimSeedCompetitor, so the object passed here must be castable to that type.
                c.AcceptVisitor(this,
                    CompetitorOpCode.Seeding,
                    licomp,
                    authData,
                    nameBuilder);

                licomp.Club1 = (LiveResultManager.ShowClubs && c.Club1 != null) ? c.Club1.Name : null;
                licomp.Club2 = (LiveResultManager.ShowClubs && c.Club2 != null) ? c.Club2.Name : null;
                licomp.Division = (LiveResultManager.ShowDivs && c.Division != null) ? c.Division.Name : null;
                licomp.Country = (LiveResultManager.ShowCountries && c.Country != null) ? c.Country.Abbreviation : null;

                //Exempt?
                licomp.IsExempt = !seeded.Item2.DidNotFinish && seeded.Item2.Value <= r.NumByes;

                //Status
                licomp.IsExcluded = (seeded.Item3.HasValue && seeded.Item3.Value == WDXReason.Exclude);
                // IsExempt above is true for competitors not marked DidNotFinish whose seed value
                // is at most the round's NumByes: with 8 byes, seeds 1 to 8 are exempt and seed 9
                // is not. Excluded and scratched come only from the tuple's withdrawal reason, so
                // a null Item3 gives false for both.
                licomp.IsScratched = (seeded.Item3.HasValue && seeded.Item3.Value == WDXReason.ScratchNoShow);
                // Elimination is looked up in the set fetched once before the loop for this round
                // number.
                licomp.IsEliminated = eliminatedComps.Contains(c);

                //Include pool results in round seeding
                if (poolResults != null)
                {
                    // SingleOrDefault throws if the pool results hold the same competitor twice,
                    // so each competitor must have at most one result; a competitor with none is
                    // published without PoolResult.
                    var pr = poolResults.SingleOrDefault(p => p.Competitor == c);
                    if (pr != null)
                    {
                        //Save
                        licomp.PoolResult = new LRPoolResult();
                        licomp.PoolResult.V = pr.Victories;
                        licomp.PoolResult.VM = pr.WinPercentage;
                        licomp.PoolResult.TS = pr.TouchesScored;
                        licomp.PoolResult.TR = pr.TouchesReceived;
                        licomp.PoolResult.Ind = pr.Indicator;
                    }
                }

                licomps.Add(licomp);
            }
            lirs.Competitors = licomps.ToArray();

            return lirs;
        }

        /// <summary>
        /// Produce the LRStripAssignments strip assignment data to publish
        /// </summary>
        /// <param name="r"></param>
        /// <param name="nameBuilder"></param>
        /// <returns></returns>
        private LRStripAssignments GetStripAssignments(Round r, ICompetitorNameBuilder nameBuilder)
        {
            // Competitors comes from the Strips round visit; the as cast leaves it null for rounds
            // whose visitor does not return an LRStripCompetitor array, such as registration or
            // results rounds.
            var lir = new LRStripAssignments()
            {
                EventID = r.ParentEvent.Guid.ToString("N"),
                TournamentID = r.ParentEvent.ParentTournament.Guid.ToString("N"),
                RoundNum = r.RoundNum,
                IsUSFA = r.ParentEvent.Authority.Abbreviation == "USFA",
                IsFIE = r.ParentEvent.Authority.IsFIEOrConfederation,
                IsPoolRound = r.RoundType == RoundType.Pool,
                ShowTimeCol = LiveResultManager.ShowTimes,
                Competitors = r.AcceptVisitor(
                    this, RoundOpCode.Strips, nameBuilder) as LRStripCompetitor[]
            };
            return lir;
        }

        /// <summary>
        /// Produce the LRResults result data to publish
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="nameBuilder"></param>
        /// <returns></returns>
        private LRResults GetResults(FencingEvent ev, ICompetitorNameBuilder nameBuilder)
        {
            // IsFinal mirrors IsFinished, which also decides which of the two branches below fills
            // the competitor list.
            var lir = new LRResults
            {
                TournamentID = ev.ParentTournament.Guid.ToString("N"),
                EventID = ev.Guid.ToString("N"),
                IsUSFA = ev.Authority.Abbreviation == "USFA",
                IsFIE = ev.Authority.IsFIEOrConfederation,
                IsTeamEvent = ev.Type == EventType.Team,
                IsQualifier = ev.IsQualifier,
                EventClass = ev.EventClassification,
                IsFinal = ev.IsFinished,
                ShowClubCol = LiveResultManager.ShowClubs,
                ShowDivisionCol = LiveResultManager.ShowDivs,
                ShowCountryCol = LiveResultManager.ShowCountries,
            };
            var authData = AuthDataFactory.GetAuthData(ev.Authority);
            var ress = new List<LRResultCompetitor>();
            // Finished events publish final places from GetFinalResults with all genders together
            // and leave out results marked Hide; unfinished events publish results so far from the
            // current round.
            if (ev.IsFinished)
            {
                foreach (var res in ev.GetFinalResults(GenderMix.Mixed))
                {
                    //Each result comp...
                    if (!res.Hide)
                    {
                        var resc = new LRResultCompetitor();
                        resc.Place = res.FinalPlace.ToString();
                        resc.Name = nameBuilder.BuildLong(res.Competitor);

                        // In the final branch club, division and country come from the result
                        // record rather than from the competitor.
                        resc.Club1 = (LiveResultManager.ShowClubs && res.Club1 != null) ? res.Club1.Name : null;
                        resc.Club2 = (LiveResultManager.ShowClubs && res.Club2 != null) ? res.Club2.Name : null;
                        resc.Division = (LiveResultManager.ShowDivs && res.Division != null) ? res.Division.Name : null;
                        resc.Country = (LiveResultManager.ShowCountries && res.Country != null) ? res.Country.Abbreviation : null;

                        resc.IsExcluded = res.BlackCarded;
                        resc.IsScratched = res.ScratchedNoShow;

                        //Ratings and qualifications only populated when event final, not RSF
                        resc.Earned = null;
                        resc.QualFor = null;
                        resc.Rating = null; //Visited below

                        //Team members for team finals (regular team data pushed below)
                        resc.TeamMembers = null;

                        // VisitIndividualResult sets rating, earned rating and qualification
                        // string, and VisitTeamResult sets the team member names; both overwrite
                        // the nulls assigned just above.
                        res.AcceptVisitor(this, resc, authData, nameBuilder);

                        ress.Add(resc);
                    }
                }
            }
            else
            {
                // GetResultsSoFar yields the same tuple shape as GetSeeding: competitor, place,
                // optional withdrawal reason and a hide flag in Item4, and hidden entries are
                // skipped.
                foreach (var seeded in ev.CurrentRound.GetResultsSoFar())
                {
                    if (!seeded.Item4)
                    {
                        //Result published as non-final...
                        var c = seeded.Item1;
                        var resc = new LRResultCompetitor();
                        // Place here is the tuple's Item2 turned to text; the excluded and
                        // scratched flags below come from Item3 as in round seeding.
                        resc.Place = seeded.Item2.ToString();
                        resc.Name = nameBuilder.BuildLong(c);

                        resc.Club1 = (LiveResultManager.ShowClubs && c.Club1 != null) ? c.Club1.Name : null;
                        resc.Club2 = (LiveResultManager.ShowClubs && c.Club2 != null) ? c.Club2.Name : null;
                        resc.Division = (LiveResultManager.ShowDivs && c.Division != null) ? c.Division.Name : null;
                        resc.Country = (LiveResultManager.ShowCountries && c.Country != null) ? c.Country.Abbreviation : null;

                        resc.IsExcluded = (seeded.Item3.HasValue && seeded.Item3.Value == WDXReason.Exclude);
                        resc.IsScratched = (seeded.Item3.HasValue && seeded.Item3.Value == WDXReason.ScratchNoShow);

                        //Ratings and qualifications only populated when event final, not RSF
                        resc.Earned = null;
                        resc.QualFor = null;
                        resc.Rating = null; //Visited below for ind comps...

                        //Team members for team final rounds (regular team data pushed below)
                        resc.TeamMembers = null;

                        //Team members visited below for team rounds...
                        c.AcceptVisitor(this, CompetitorOpCode.ResultSoFar, resc, authData, nameBuilder);

                        // The ResultSoFar visit adds the entry rating for individuals or member
                        // names for teams, so Earned and QualFor stay null until the event
                        // finishes.
                        ress.Add(resc);
                    }
                }
            }

            lir.Competitors = ress.ToArray();

            return lir;
        }

        /// <summary>
        /// Produce the LRReferee referee data to publish
        /// </summary>
        /// <param name="r"></param>
        /// <param name="nameBuilder"></param>
        /// <returns></returns>
        private LRReferee GetReferee(Referee r, ICompetitorNameBuilder nameBuilder)
        {
            // Referees show club, division and country abbreviations rather than full names, under
            // the same display flags as competitors.
            return new LRReferee()
                       {
                           Name = nameBuilder.BuildLong(r),
                           Club1 = (LiveResultManager.ShowClubs && r.Club1 != null) ? r.Club1.Abbreviation : null,
                           Club2 = (LiveResultManager.ShowClubs && r.Club2 != null) ? r.Club2.Abbreviation : null,
                           Division = (LiveResultManager.ShowDivs && r.Division != null) ? r.Division.Abbreviation : null,
                           Country = (LiveResultManager.ShowCountries && r.Country != null) ? r.Country.Abbreviation : null
                       };
        }

        #region Utility methods

        /// <summary>
        /// Helper for determining if we need to publish data or not
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="tLastChange"></param>
        /// <param name="bForceNextPub"></param>
        /// <returns>True if the data needs published</returns>
        private bool NeedsPublish(Guid guid, DateTime tLastChange, bool bForceNextPub)
        {
            //Force?
            if (bForceNextPub == true)
            {
                // A forced publish skips the stored times entirely, so every event and round goes
                // out and all their stored times are refreshed.
                return true;
            }

            //No previous publish?
            if (m_hlrLastPublished.ContainsKey(guid) == false)
            {
                // A Guid never published by this instance is always sent once. After that it goes
                // out only when its last change is strictly later than the stored time: stored
                // 10:00 and changed 10:05 gives true, changed 09:59 or exactly 10:00 gives false.
                return true;
            }

            //Otherwise, publish if changed
            return tLastChange > m_hlrLastPublished[guid];
        }



        #endregion //Utility methods


        #region Visitors


        #region ICompetitorVisitor Members

        /// <summary>
        /// Reads the operation code from args[0] and fills the object in args[1] in place; the
        /// return value is always null and callers ignore it.
        /// </summary>
        public object VisitIndividual(Individual ind, params object[] args)
        {
            //Extract our operation code
            var opcode = (CompetitorOpCode)args[0];

            if (opcode == CompetitorOpCode.Seeding)
            {
                var lic = (LRPrelimSeedCompetitor)args[1];
                var authData = (IAuthorityData)args[2];
                // A rating string goes out only when the event seeds by ratings and the authority
                // has a rating factory; a competitor with no rating gets the factory's unrated
                // string instead.
                if (ind.ParentEvent.SeedStrategy.UsesRatings && authData.WeaponRatingFactory != null)
                {
                    if (ind.RatingInEvent != null)
                    {
                        lic.Rating = ind.RatingInEvent.StrVal; //ToString may need set
                    }
                    else
                    {
                        lic.Rating = authData.WeaponRatingFactory.UnratedStr;
                    }
                }
                // Ranks of zero or below are treated as absent and leave Rank1 and Rank2 unset.
                if (ind.PrimaryRankInEvent > 0)
                {
                    lic.Rank1 = ind.PrimaryRankInEvent;
                }
                if (ind.SecondaryRankInEvent > 0)
                {
                    lic.Rank2 = ind.SecondaryRankInEvent;
                }
            }

            // For results so far only the entry rating is filled, by the same rules as seeding;
            // ranks are not sent.
            if (opcode == CompetitorOpCode.ResultSoFar)
            {
                var lic = (LRResultCompetitor)args[1];
                var authData = (IAuthorityData)args[2];

                //Rating from entering event
                if (ind.ParentEvent.SeedStrategy.UsesRatings && authData.WeaponRatingFactory != null)
                {
                    if (ind.RatingInEvent != null)
                    {
                        lic.Rating = ind.RatingInEvent.StrVal; //ToString may need set
                    }
                    else
                    {
                        lic.Rating = authData.WeaponRatingFactory.UnratedStr;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same argument layout as VisitIndividual, but the Seeding case also reads the name
        /// builder from args[3] to name each team member.
        /// </summary>
        public object VisitTeam(Team t, params object[] args)
        {
            //Extract our operation code
            var opcode = (CompetitorOpCode)args[0];

            if (opcode == CompetitorOpCode.Seeding)
            {
                //Team members and primary
                var lic = (LRPrelimSeedCompetitor)args[1];
                var authData = (IAuthorityData)args[2];
                var nameBuilder = (ICompetitorNameBuilder)args[3];
                var liteams = new List<LRTeamMember>();
                // Each member gets a rating whenever the authority has a rating factory, without
                // the UsesRatings check used for individuals, and both ranks are copied even when
                // zero.
                foreach (var member in t.TeamMembers)
                {
                    var liteam = new LRTeamMember();
                    liteam.Name = nameBuilder.BuildLong(member);
                    if (authData.WeaponRatingFactory != null)
                    {
                        if (member.RatingInEvent != null)
                        {
                            liteam.Rating = member.RatingInEvent.StrVal; //ToString may need set
                        }
                        else
                        {
                            liteam.Rating = authData.WeaponRatingFactory.UnratedStr;
                        }
                    }
                    liteam.Rank1 = member.PrimaryRankInEvent;
                    liteam.Rank2 = member.SecondaryRankInEvent;
                    liteams.Add(liteam);
                }
                lic.TeamMembers = liteams.ToArray();
                // A team publishes either team rank or team points, chosen by the seeding
                // strategy; rank is sent only when above 0.0001, so a zero rank stored as a float
                // leaves TeamRank unset.
                if (t.ParentEvent.SeedStrategy.UsesTeamRank)
                {
                    if (t.TeamRank > 0.0001F)
                    {
                        lic.TeamRank = t.TeamRank;
                    }
                }
                else
                {
                    lic.TeamPoints = t.TeamPoints;
                }
            }

            // For results so far a team gets only its members' long names, in TeamMembers order.
            if (opcode == CompetitorOpCode.ResultSoFar)
            {
                var lic = (LRResultCompetitor)args[1];
                var nameBuilder = (ICompetitorNameBuilder)args[3];

                //Team members for team rounds...
                var teammems = new List<string>();
                foreach (var member in t.TeamMembers)
                {
                    teammems.Add(nameBuilder.BuildLong(member));
                }
                lic.TeamMembers = teammems.ToArray();
            }

            return null;
        }

        #endregion

        #region IRoundVisitor Members

        /// <summary>
        /// Registration rounds have no strips or scores, so every operation yields null.
        /// </summary>
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Returns an LRStripCompetitor array for Strips, a list of per-pool (round Guid, LRPool)
        /// pairs for Scores, and null for any other code.
        /// </summary>
        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            //Extract our operation code
            var opcode = (RoundOpCode)args[0];
            var nameBuilder = (ICompetitorNameBuilder)args[1];

            if (opcode == RoundOpCode.Strips)
            {
                //Assumption: All pools can fence on all strips at once
                var lis = new List<LRStripCompetitor>();
                // Every active competitor of every pool is listed with its pool's number, strip
                // and time; the strip becomes an empty string and the time null when hidden, and
                // the club falls back to an empty string.
                foreach (PoolData pd in pr.Pools)
                {
                    foreach (var c in pd.ActiveCompetitors)
                    {
                        //Each LRStripCompetitor
                        var lisc = new LRStripCompetitor()
                        {
                            Name = nameBuilder.BuildLong(c),
                            PoolNum = pd.PoolNum,
                            Strip = LiveResultManager.ShowStrips ? pd.StripNum : "",
                            Time = LiveResultManager.ShowTimes ? pd.ScheduledTime : null,
                            Club = (LiveResultManager.ShowClubs && c.Club1 != null) ? c.Club1.Name : ""
                        };
                        lis.Add(lisc);
                    }
                }
                return lis.ToArray();
            }
            
            if (opcode == RoundOpCode.Scores)
            {
                // Pools are processed in PoolNum order, so the pool payloads reach the output in
                // that order whatever the order of pr.Pools.
                var liscores = new List<KeyValuePair<Guid, object>>();

                //Loop through pools
                foreach (var pd in pr.Pools.OrderBy(p=>p.PoolNum).ToList())
                {
                    //Score for pool
                    //Create
                    var lip = new LRPool()
                    {
                        RoundID = pr.Guid.ToString("N"),
                        EventID = pr.ParentEvent.Guid.ToString("N"),
                        TournamentID = pr.ParentEvent.ParentTournament.Guid.ToString("N"),
                        IsUSFA = pr.ParentEvent.Authority.Abbreviation == "USFA",
                        IsFIE = pr.ParentEvent.Authority.IsFIEOrConfederation,
                        PoolNum = pd.PoolNum,
                        Strip = LiveResultManager.ShowStrips ? pd.StripNum : "",
                        Time = LiveResultManager.ShowTimes ? pd.ScheduledTime : null,
                    };

                    //Refs
                    if (pd.HasAnyScores && LiveResultManager.ShowRefs)
                    {
                        // Referees are attached only once the pool has some score and referees are
                        // shown, otherwise Referees stays unset; either referee slot may be empty
                        // and is then left out.
                        var refs = new List<LRReferee>();
                        if (pd.Referee1 != null)
                        {
                            refs.Add(GetReferee(pd.Referee1, nameBuilder));
                        }
                        if (pd.Referee2 != null)
                        {
                            refs.Add(GetReferee(pd.Referee2, nameBuilder));
                        }
                        lip.Referees = refs.ToArray();
                    }

                    //Comps
                    var lipcs = new List<LRPoolCompetitor>();
                    // Position is the 1-based index in ActiveCompetitors; the bout loop below maps
                    // competitors to the same numbers, so both must read the collection in the
                    // same order.
                    for (int i = 0; i < pd.ActiveCompetitors.Count(); i++)
                    {
                        var pc = pd.ActiveCompetitors.ElementAt(i);
                        var lipc = new LRPoolCompetitor()
                        {
                            Position = i + 1,
                            Name = nameBuilder.BuildLong(pc),
                            Club1 = (LiveResultManager.ShowClubs && pc.Club1 != null) ? pc.Club1.Abbreviation : null,
                            Club2 = (LiveResultManager.ShowClubs && pc.Club2 != null) ? pc.Club2.Abbreviation : null,
                            Division = (LiveResultManager.ShowDivs && pc.Division != null) ? pc.Division.Abbreviation : null,
                            Country = (LiveResultManager.ShowCountries && pc.Country != null) ? pc.Country.Abbreviation : null,
                        };

                        //Add results
                        var result = pd.GetResult(pc);
                        // Results are sent only when the pool reports a valid result for this
                        // competitor; otherwise Results stays unset.
                        if (result != null && result.Valid)
                        {
                            lipc.Results = new LRPoolResult();
                            lipc.Results.V = result.Victories;
                            lipc.Results.VM = result.WinPercentage;
                            lipc.Results.TS = result.TouchesScored;
                            lipc.Results.TR = result.TouchesReceived;
                            lipc.Results.Ind = result.Indicator;
                        }

                        lipcs.Add(lipc);
                    }
                    lip.Competitors = lipcs.ToArray();

                    //Bouts
                    var pcs = pd.ActiveCompetitors.ToList();
                    // Each bout refers to its fencers by pool position: a competitor at index 2 of
                    // the active list becomes position 3, and one not found in the list gives
                    // IndexOf -1 and so position 0.
                    var bouts = new List<LRPoolBout>();
                    foreach (var bout in pd.Bouts)
                    {
                        // Score values and their states are sent separately, each state as its
                        // enum name.
                        var lib = new LRPoolBout
                                      {
                                          Position1 = pcs.IndexOf(bout.Competitor1) + 1,
                                          Position2 = pcs.IndexOf(bout.Competitor2) + 1,
                                          Score1 = bout.Score1.Score,
                                          Score2 = bout.Score2.Score,
                                          ScoreState1 = bout.Score1.State.ToString(),
                                          ScoreState2 = bout.Score2.State.ToString(),
                                      };
                        bouts.Add(lib);
                    }
                    lip.Bouts = bouts.ToArray();

                    //Save
                    liscores.Add(new KeyValuePair<Guid, object>(pr.Guid, lip));
                }


                return liscores;
            } //end if (opcode == RoundOpCode.Scores)


            return null;
        }

        /// <summary>
        /// Mirrors VisitPoolRound: Strips yields an LRStripCompetitor array from the round's strip
        /// assignments, Scores yields one (tree Guid, LRTree) pair per tree, and other codes give
        /// null.
        /// </summary>
        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            //Extract our operation code
            var opcode = (RoundOpCode)args[0];
            var nameBuilder = (ICompetitorNameBuilder)args[1];

            if (opcode == RoundOpCode.Strips)
            {
                var lis = new List<LRStripCompetitor>();
                // GetStripAssignments maps each competitor to a (strip, time) pair, and the output
                // follows the dictionary's key order.
                var fights = er.GetStripAssignments();
                foreach (var fight in fights.Keys)
                {
                    //Each LRStripCompetitor
                    var lisc = new LRStripCompetitor()
                    {
                        Name = nameBuilder.BuildLong(fight),
                        PoolNum = 0, //Tells hosted results to show as "DE"
                        Strip = LiveResultManager.ShowStrips ? fights[fight].Item1 : "",
                        Time = LiveResultManager.ShowTimes ? fights[fight].Item2 : null,
                        Club = (LiveResultManager.ShowClubs && fight.Club1 != null) ? fight.Club1.Name : ""
                    };
                    lis.Add(lisc);
                }
                return lis.ToArray();
            }


            if (opcode == RoundOpCode.Scores)
            {
                var liscores = new List<KeyValuePair<Guid, object>>();

                // TreeNum is the tree's index in OrderedTrees while the loop walks Trees in its
                // own order, so output order and TreeNum can differ; ElimType falls back to Main
                // when the round has no elimination type.
                var trees = er.OrderedTrees.ToList();
                foreach (var tree in er.Trees)
                {
                    //Tree item
                    var lit = new LRTree
                                  {
                                      RoundID = er.Guid.ToString("N"),
                                      EventID = er.ParentEvent.Guid.ToString("N"),
                                      TournamentID = er.ParentEvent.ParentTournament.Guid.ToString("N"),
                                      ElimType = (er.ElimRoundType??EliminationType.Main).ToString(),
                                      TreeNum = trees.IndexOf(tree),
                                      StartSize = tree.TreeSize,
                                      EndSize = tree.EndSize,
                                      ActiveSize = tree.GetActiveTableSize(),
                                      IsUSFA = er.ParentEvent.Authority.Abbreviation == "USFA",
                                      IsFIE = er.ParentEvent.Authority.IsFIEOrConfederation
                                  };
                    var tables = new List<LRTreeTable>();
                    
                    foreach (var table in tree.Tables)
                    {
                        //Tree table
                        var litt = new LRTreeTable()
                                       {
                                           TableNum = table.TableNum,
                                           TableSize = table.TableSize,
                                           NumParts = table.NumParts
                                       };
                        tables.Add(litt);
                        var bouts = new List<LRElimBout>();
                        //Bouts
                        foreach (var bout in table.Bouts)
                        {
                            var libt = new LRElimBout();

                            //DE bout num
                            libt.BoutNum = bout.BoutIndex;

                            //Strip assignment
                            if (LiveResultManager.ShowStrips)
                            {
                                libt.Strip = bout.StripNum;
                            }
                            if (LiveResultManager.ShowTimes)
                            {
                                libt.StartTime = bout.StartTime;
                            }

                            //Top seed
                            bool bTopBye = false;
                            string sTopSeed = "";
                            // Top seed text: an empty top slot shows the inherent seed only when
                            // it is a bye; for USFA events the bout's seed is shifted down by the
                            // round's byes, so TopSeed 12 with NumByes 8 gives a Seed of 4 with
                            // the same tie; other authorities show the slot's inherent seed.
                            if (bout.Competitor1 == null)
                            {
                                bTopBye = bout.TopBye;
                                if (bout.TopBye)
                                {
                                    sTopSeed = bout.InherentSeedTop.ToString();
                                }
                            }
                            else if (er.ParentEvent.Authority.Abbreviation == "USFA")
                            {
                                sTopSeed = new Seed(
                                    bout.TopSeed.Value - er.NumByes,
                                    bout.TopSeed.Tie).ToString();
                            }
                            else
                            {
                                sTopSeed = bout.InherentSeedTop.ToString();
                            }
                            libt.TopSeed = sTopSeed;
                            libt.TopBye = bTopBye;

                            //Bottom seed
                            bool bBottomBye = false;
                            string sBottomSeed = "";
                            // The bottom seed follows the same three cases as the top seed.
                            if (bout.Competitor2 == null)
                            {
                                bBottomBye = bout.BottomBye;
                                if (bout.BottomBye)
                                {
                                    sBottomSeed = bout.InherentSeedBottom.ToString();
                                }
                            }
                            else if (er.ParentEvent.Authority.Abbreviation == "USFA")
                            {
                                sBottomSeed = new Seed(
                                    bout.BottomSeed.Value - er.NumByes,
                                    bout.BottomSeed.Tie).ToString();
                            }
                            else
                            {
                                sBottomSeed = bout.InherentSeedBottom.ToString();
                            }
                            libt.BottomSeed = sBottomSeed;
                            libt.BottomBye = bBottomBye;

                            //Get winner for outcome
                            string sWDXReason = "", sWinnerSeed = "", sScore = "";
                            bool bWinnerIsBye;
                            bool bCompletedByWDX;
                            // GetWinner also reports through bCompletedByWDX whether the bout
                            // ended by withdrawal; that flag is read only when there is no winner.
                            Competitor winner = bout.GetWinner(out bCompletedByWDX);
                            if (winner != null)
                            {
                                // USFA winner seeds are shifted by the byes like the bout seeds;
                                // other authorities show the inherent seed of the slot the winner
                                // takes in the next bout, top or bottom by IsTopBout, and nothing
                                // when there is no next bout.
                                if (er.ParentEvent.Authority.Abbreviation == "USFA")
                                {
                                    if (bout.WinnerSeed.HasValue)
                                    {
                                        //Trim to match what we show in bouts, eg seed equals position in close-out results too
                                        sWinnerSeed = new Seed(
                                            bout.WinnerSeed.Value.Value - er.NumByes,
                                            bout.WinnerSeed.Value.Tie).ToString();
                                    }
                                }
                                else
                                {
                                    if (bout.WinnerNextBout != null)
                                    {
                                        if (bout.IsTopBout)
                                        {
                                            sWinnerSeed = bout.WinnerNextBout.InherentSeedTop.ToString();
                                        }
                                        else
                                        {
                                            sWinnerSeed = bout.WinnerNextBout.InherentSeedBottom.ToString();
                                        }
                                    }
                                }

                                bWinnerIsBye = false;

                                // No score is shown for byes or double withdrawals even when a
                                // winner exists.
                                if (bout.TopBye || bout.BottomBye || bout.DoubleWDX)
                                {
                                    //Bye or double WDX
                                    sScore = "";
                                }
                                else
                                {
                                    //Loser...
                                    bool bCompletedByWithdrawal;
                                    // The loser is needed to ask the round whether a withdrawal
                                    // decided the bout; when it did, the reason name is sent in
                                    // place of a score.
                                    var loser = bout.GetLoser(false, out bCompletedByWithdrawal);

                                    //Grab the reason for the loser if withdrawn
                                    var wdx = bout.ParentTable.ParentTree.ParentRound.IsWDXInBout(bout, loser);
                                    if (wdx != null)
                                    {
                                        sWDXReason = wdx.Value.ToString();
                                        sScore = "";
                                    }
                                    else
                                    {
                                        // Best of three: up to three score pairs are joined with
                                        // commas, stopping at the first pair where either side is
                                        // undetermined. Each pair puts the bout winner's side
                                        // first, so top 15, 10, 15 against bottom 12, 15, 9 with
                                        // top winning gives "15 - 12, 10 - 15, 15 - 9".
                                        if (bout.ParentTable.ParentTree.ParentRound.ScoreSheet ==
                                            ScoreSheetType.Best2Of3)
                                        {
                                            //Best of 3
                                            IEnumerable<BoutScore> top = bout.TopScores;
                                            IEnumerable<BoutScore> bottom = bout.BottomScores;
                                            var complexScore = new StringBuilder();
                                            for (int i = 0; i < 3; i++)
                                            {
                                                var t = top.ElementAt(i);
                                                var b = bottom.ElementAt(i);
                                                if (t.Undetermined || b.Undetermined)
                                                {
                                                    //Done
                                                    break;
                                                }

                                                //Add
                                                if (i > 0)
                                                {
                                                    complexScore.Append(", ");
                                                }
                                                if (bout.Score1.Victory)
                                                {
                                                    //Top wins
                                                    complexScore.AppendFormat("{0} - {1}", t.Score, b.Score);
                                                }
                                                else
                                                {
                                                    //Bottom wins
                                                    complexScore.AppendFormat("{0} - {1}", b.Score, t.Score);
                                                }
                                            }
                                            sScore = complexScore.ToString();
                                        }
                                        else
                                        {
                                            //Single bout
                                            if (bout.Score1.Victory)
                                            {
                                                //Normal, need to include false victory (-9)
                                                sScore = string.Format("{0} - {1}", bout.Score1, bout.Score2);
                                            }
                                            else
                                            {
                                                //Losing score and points scored by losing comp first for display
                                                sScore = string.Format("{0} - {1}", bout.Score2, bout.Score1);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a winner there is no score. For a double bye or double
                                // withdrawal the winner seed is the lower of the two bout seeds
                                // less the byes: seeds 9 and 24 with 8 byes give "1"; otherwise it
                                // stays empty.
                                sScore = "";
                                bWinnerIsBye = bCompletedByWDX;
                                if ((bout.TopBye && bout.BottomBye) || bout.DoubleWDX)
                                {
                                    sWinnerSeed = (Math.Min(bout.TopSeed.Value, bout.BottomSeed.Value)-er.NumByes).ToString();
                                }
                                else
                                {
                                    sWinnerSeed = "";
                                }
                                if (bout.DoubleWDX)
                                {
                                    //Shortened by double withdrawal
                                    sScore = "";
                                    // A double withdrawal reports WDXReason.Both as its reason.
                                    sWDXReason = WDXReason.Both.ToString();
                                }
                            }
                            libt.WinnerSeed = sWinnerSeed;

                            // WinnerIsTop is true only when a winner exists and is the top
                            // competitor; a bottom winner and no winner both give false.
                            libt.WinnerIsTop = (winner != null && winner == bout.Competitor1);
                            libt.WinnerIsBye = bWinnerIsBye;
                            libt.WDXReason = sWDXReason;
                            libt.Score = sScore;
                            // Competitor details are sent only for occupied slots, using
                            // abbreviations for club, division and country as referees do.
                            if (bout.Competitor1 != null)
                            {
                                //Top comp
                                libt.TopCompetitor = new LRCompetitor();
                                libt.TopCompetitor.Name = nameBuilder.BuildLong(bout.Competitor1);
                                libt.TopCompetitor.Club1 = (LiveResultManager.ShowClubs && bout.Competitor1.Club1 != null) ? bout.Competitor1.Club1.Abbreviation : null;
                                libt.TopCompetitor.Club2 = (LiveResultManager.ShowClubs && bout.Competitor1.Club2 != null) ? bout.Competitor1.Club2.Abbreviation : null;
                                libt.TopCompetitor.Division = (LiveResultManager.ShowDivs && bout.Competitor1.Division != null) ? bout.Competitor1.Division.Abbreviation : null;
                                libt.TopCompetitor.Country = (LiveResultManager.ShowCountries && bout.Competitor1.Country != null) ? bout.Competitor1.Country.Abbreviation : null;
                            }
                            if (bout.Competitor2 != null)
                            {
                                //Bottom comp
                                libt.BottomCompetitor = new LRCompetitor();
                                libt.BottomCompetitor.Name = nameBuilder.BuildLong(bout.Competitor2);
                                libt.BottomCompetitor.Club1 = (LiveResultManager.ShowClubs && bout.Competitor2.Club1 != null) ? bout.Competitor2.Club1.Abbreviation : null;
                                libt.BottomCompetitor.Club2 = (LiveResultManager.ShowClubs && bout.Competitor2.Club2 != null) ? bout.Competitor2.Club2.Abbreviation : null;
                                libt.BottomCompetitor.Division = (LiveResultManager.ShowDivs && bout.Competitor2.Division != null) ? bout.Competitor2.Division.Abbreviation : null;
                                libt.BottomCompetitor.Country = (LiveResultManager.ShowCountries && bout.Competitor2.Country != null) ? bout.Competitor2.Country.Abbreviation : null;
                            }

                            // Referees are listed only for decided bouts and only when referees
                            // are shown.
                            if (winner != null && LiveResultManager.ShowRefs)
                            {
                                libt.Referees = (from r in bout.AllReferees select GetReferee(r, nameBuilder)).ToArray();
                            }

                            bouts.Add(libt);
                        }
                        litt.Bouts = bouts.ToArray();
                    }

                    lit.Tables = tables.ToArray();

                    // Trees are keyed by their own Guid, but they are sent only when the round
                    // passes NeedsPublish, and only the round's time is stored.
                    liscores.Add(new KeyValuePair<Guid, object>(tree.Guid, lit));
                    
                } //end foreach tree...
                
                
                return liscores;
            } //end if (opcode == RoundOpCode.Scores)

            return null;
        }

        /// <summary>
        /// Results rounds produce no strips or scores, so every operation yields null.
        /// </summary>
        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }

        #endregion


        #region IResultVisitor Members

        /// <summary>
        /// args is [LRResultCompetitor, IAuthorityData, name builder] as passed by GetResults;
        /// rating and earned rating need a rating factory, while QualFor is set in every case.
        /// </summary>
        public void VisitIndividualResult(IndividualResult res, params object[] args)
        {
            var lic = (LRResultCompetitor)args[0];
            var authData = (IAuthorityData)args[1];

            //Rating
            if (authData.WeaponRatingFactory != null)
            {
                // Rating shows the rating held before the event, or the unrated string when there
                // was none.
                lic.Rating = (res.OldRating == null)
                           ? authData.WeaponRatingFactory.UnratedStr
                           : res.OldRating.ToString();

                //Any change?
                if (res.NewRating != null && res.NewRating > res.OldRating)
                {
                    // Earned carries the new rating only when it is higher than the old one; an
                    // equal, lower or missing new rating leaves Earned null.
                    lic.Earned = res.NewRating.ToString(); //ToString may need set
                }
                else
                {
                    lic.Earned = null;
                }
            }

            //Qual
            lic.QualFor = res.GetQualificationString(true);
        }

        /// <summary>
        /// Team results list the names of the team's EventFencers, with the name builder read from
        /// args[2].
        /// </summary>
        public void VisitTeamResult(TeamResult res, params object[] args)
        {
            var lic = (LRResultCompetitor)args[0];
            var nameBuilder = (ICompetitorNameBuilder)args[2];

            var teammems = new List<string>();
            foreach (var member in res.Competitor.EventFencers)
            {
                teammems.Add(nameBuilder.BuildLong(member));
            }
            lic.TeamMembers = teammems.ToArray();
            
        }

        #endregion


        #endregion //Visitors

        //Helpers

        //Tracks the time at which we last published each object, keyed by GUID of the object
        private Dictionary<Guid, DateTime> m_hlrLastPublished =
            new Dictionary<Guid, DateTime>();

        /// <summary>
        /// One logger shared by all instances, used for the debug lines about events and rounds
        /// skipped as unchanged.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(HostedLiveResultManager));

    }
}
