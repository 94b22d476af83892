using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Manages generation of ODF Messages.
    /// This class receives calls from the Tournament class that some data has been created/modified.
    /// It uses that data to generate any necessary ODF messages which then get sent / queued.
    /// It also creates Action messages such as keep-alive and toggling the Local indicator on / off.
    /// </summary>
    public static class ODFActionManager
    {
        /// <summary>
        /// Create/Send a Keep-Alive ODF
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void KeepAlive(IUnitOfWork uow, Tournament t)
        {
            if (ValidateSend(t, ODFDocumentType.DT_KA))
            {
                var dtKA = new DT_KA(uow, t);
                dtKA.Create();
                dtKA.Send();
            }
        }

        /// <summary>
        /// Create/Send a Local On ODF.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void LocalOn(IUnitOfWork uow, Tournament t)
        {
            if (ValidateSend(t, ODFDocumentType.DT_LOCAL_ON))
            {
                var doc = new DT_LOCAL_ON(uow, t);
                doc.Create();
                doc.Send();
            }
        }

        /// <summary>
        /// Create/Send a Local Off ODF.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void LocalOff(IUnitOfWork uow, Tournament t)
        {
            if (ValidateSend(t, ODFDocumentType.DT_LOCAL_OFF))
            {
                var doc = new DT_LOCAL_OFF(uow, t);
                doc.Create();
                doc.Send();
            }
        }

        /// <summary>
        /// Create/Send an ODF PDF Document.
        /// This is called by the Printing code when an ORIS Document is created this way.
        /// </summary>
        /// <param name="tournID">The Tournament ID.</param>
        /// <param name="pdfFilname">The name of the PDF file previously saved by the calling code.</param>
        /// <param name="doc">The Document.</param>
        public static void UploadPDF(long tournID, string pdfFilname, IORISPrintDocument doc)
        {
            try
            {
                var tr = IoC.Resolve<ITournamentRepository>();
                var uof = IoC.Resolve<IUnitOfWorkFactory>();

                // This method resolves its own repository and unit of work because the print
                // caller has only the tournament ID.
                using (var uow = uof.CreateUnitOfWork())
                {
                    var t = tr.GetByID(uow, tournID);
                    if (!ValidateSend(t, ODFDocumentType.DT_PDF))
                        return;
                                            
                    var dtPdf = new DT_PDF(uow, t);
                    // Send runs only if Create reports success.
                    if (dtPdf.Create(pdfFilname, doc.ORISDocNum, doc.Title, doc.RSC))
                    {
                        dtPdf.Send();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so the printing code calling this is never
                // interrupted by an ODF error.
                s_log.Error("Exception when uploading ODF PDF", ex);
            }
        }

        /// <summary>
        /// Create/Send an ODF Schedule.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void Schedule(IUnitOfWork uow, Tournament t)
        {
            if (ValidateSend(t, ODFDocumentType.DT_SCHEDULE))
            {
                var doc = new DT_SCHEDULE(uow, t);
                doc.Create();
                doc.Send();
            }
        }

        /// <summary>
        /// Create/Send an ODF Participants message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void Participants(IUnitOfWork uow, Tournament t)
        {
            if (!ValidateSend(t, ODFDocumentType.DT_PARTIC))
                return;

            var doc = new DT_PARTIC(uow, t);
            doc.Create();
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Participants message for Teams.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="t">The Tournament.</param>
        public static void TeamParticipants(IUnitOfWork uow, Tournament t)
        {
            if (!ValidateSend(t, ODFDocumentType.DT_PARTIC_TEAMS))
                return;

            var doc = new DT_PARTIC_TEAMS(uow, t);
            doc.Create();
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Participants Update message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="fen">The Fencer.</param>
        /// <param name="bIsNew">True if this is a new participant (first creation).</param>
        public static void UpdateParticipant(IUnitOfWork uow, EventFencer fen, bool bIsNew)
        {
            if (fen == null)
                return;

            // The tournament is reached through the competitor and event chain, so those parents
            // must be set or this throws.
            var t = fen.ParentCompetitor.ParentBaseEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_PARTIC))
                return;

            var doc = new DT_PARTIC(uow, t);
            doc.CreateUpdate(fen, bIsNew);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Participants Update message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="r">The Referee.</param>
        /// <param name="bIsNew">True if this is a new participant (first creation).</param>
        /// <param name="bIsCancelled">True if the referee is no longer available.</param>
        public static void UpdateParticipant(IUnitOfWork uow, Referee r, bool bIsNew, bool bIsCancelled)
        {
            if (r == null)
                return;

            var t = r.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_PARTIC))
                return;

            var doc = new DT_PARTIC(uow, t);
            doc.CreateUpdate(r, bIsNew, bIsCancelled);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Participants Update message for Teams.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="team">The Team Competitor.</param>
        /// <param name="bIsNew">True if this is a new participant (first creation).</param>
        public static void UpdateTeamParticipant(IUnitOfWork uow, Competitor team, bool bIsNew)
        {
            if (team == null)
                return;

            var t = team.ParentBaseEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_PARTIC_TEAMS))
                return;

            var doc = new DT_PARTIC_TEAMS(uow, t);
            doc.CreateUpdate(team, bIsNew);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Pool Schedule Update message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="pool">The Pool.</param>
        public static void UpdatePoolSchedule(IUnitOfWork uow, PoolData pool, bool bNew)
        {
            if (pool == null)
                return;

            var t = pool.ParentRound.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_SCHEDULE_UPDATE))
                return;

            var doc = new DT_SCHEDULE(uow, t);
            doc.CreateUpdateWithBouts(pool, bNew);
            doc.Send();

            // When Dorturn was configured (using Bones, not FT Server), when the "New Pools" button is clicked a second time (and the user changes the number of Pools),
            // a Pool Schedule is not generated for the second set of Pools.  But if the FT user then enters scores for the first set of Pools, then the Pool Schedules did get updated after the scores
            // were saved for the first set of Pools.
            // The fix was, after saving the changes to the Pools (as above), generate (and send) the Pool messages again, but this time without the Bouts.  This second SCHEDULE-UPDATE message fixed the
            // problem in Bones.  (Note: It might not be necessary to send the second message, but we're doing it anyhow for completeness.)

            // Only generate the Pools-only Schedule Update message if there are actually scores to transmit. (Message schema requires at least one Bout.)

            if (pool.HasAllScores && !bNew) // We have to omit the Bouts if they exist in this one, which they only do when there aren't any scores for them.
            {
                var doc2 = new DT_SCHEDULE(uow, t);
                doc2.CreateUpdatePoolOnly(pool);
                doc2.Send();
            }
        }

        /// <summary>
        /// Create/Send an ODF Pool Result message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="bout">The Pool Bout.</param>
        public static void PoolResult(IUnitOfWork uow, PoolBout bout)
        {
            if (bout == null)
                return;

            // Team events send no per-bout pool result.
            if (bout.ParentRound.ParentEvent.IsTeam)
                return; // CR-104 decision 8

            if (ValidateSend(bout.ParentRound.ParentEvent.ParentTournament, ODFDocumentType.DT_RESULT))
            {
                var doc = new DT_POOL_RESULT(uow, bout.ParentRound.ParentEvent.ParentTournament);
                doc.Create(bout);
                doc.Send();
            }
        }

        /// <summary>
        /// Create/Send an ODF Pool Standings message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="pool">The Pool.</param>
        /// <param name="eliminated">The List of Eliminated competitors.</param>
        public static void PoolStandings(IUnitOfWork uow, PoolData pool, List<Competitor> eliminated)
        {
            if (pool == null)
                return;

            var t = pool.ParentRound.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_POOL_STANDING))
                return;

            var doc = new DT_POOL_STANDING(uow, t);
            doc.Create(pool, eliminated);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Bracket Set Size message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="ev">The Event.</param>
        /// <param name="treeSize">The tree size.</param>
        public static void BracketSize(IUnitOfWork uow, FencingEvent ev, int treeSize)
        {
            var t = ev.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_CONFIG))
                return;

            var doc = new DT_CONFIG(uow, t);
            doc.Create(ev, treeSize);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Bracket Schedule Update message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="bout">The elimination bout.</param>
        /// <param name="bNew">True if this is a new bout (first creation).</param>
        public static void UpdateElimBoutSchedule(IUnitOfWork uow, EliminationBout bout, bool bNew)
        {
            if (bout == null)
                return;

            // Elimination bouts with an empty competitor slot get no schedule update.
            if (bout.Competitor1 == null || bout.Competitor2 == null) // multiple participants
                return;

            var t = bout.ParentRound.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_SCHEDULE_UPDATE))
                return;

            var doc = new DT_SCHEDULE(uow, t);
            doc.CreateUpdate(bout, bNew, null);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Bracket Information message.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="er">The Elimination Round.</param>
        /// <param name="bStarting">True if the round / phase is starting.</param>
        public static void Brackets(IUnitOfWork uow, EliminationRound er, bool bStarting)
        {
            var t = er.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_BRACKETS))
                return;

            var doc = new DT_BRACKETS(uow, t);
            doc.Create(er, bStarting);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Result message.
        /// This is for exception situations where the Result has to be reported in a way that's different from
        /// the normal Result message.  (For example when a Fencer withdraws.)
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="bout">The elimination bout.</param>
        /// <param name="forcedStatus">The status to report.</param>
        public static void ForceResult(IUnitOfWork uow, EliminationBout bout, string forcedStatus)
        {
            var t = bout.ParentRound.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_RESULT))
                return;

            var doc = new DT_RESULT(uow, t);
            doc.Create(bout, forcedStatus);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Schedule Update message.
        /// This is for exception situations where the Result has to be reported in a way that's different from
        /// the normal Update message.  (For example when a Fencer withdraws.)
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="bout">The elimination bout.</param>
        /// <param name="forcedStatus">The status to report.</param>
        public static void ForceScheduleUpdate(IUnitOfWork uow, EliminationBout bout, string forcedStatus)
        {
            var t = bout.ParentRound.ParentEvent.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_SCHEDULE_UPDATE))
                return;

            var doc = new DT_SCHEDULE(uow, t);
            doc.CreateUpdate(bout, false, forcedStatus);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Schedule Update message.
        /// This is for exception situations where the Update has to be reported at the Event level rather than for
        /// a Bout (or at the pool level).
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="ev">The Event.</param>
        public static void ForceScheduleUpdate(IUnitOfWork uow, FencingEvent ev)
        {
            var t = ev.ParentTournament;
            if (!ValidateSend(t, ODFDocumentType.DT_SCHEDULE_UPDATE))
                return;

            var doc = new DT_SCHEDULE(uow, t);
            doc.CreateUpdate(ev);
            doc.Send();
        }

        /// <summary>
        /// Create/Send an ODF Result message for Live scoring.
        /// This is so that the user doesn't have to wait for the bout to be finished before seeing any results,
        /// e.g. in a bracket, the user can click "Start Bout" and start scoring and get live updates on both the
        /// Bout and the Play-By-Play for the bout.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="tournID">The Tourn ID.</param>
        /// <param name="bout">The Bout.</param>
        /// <param name="bForceLog">Write the ORIS Log file (separate from the Flexi log).</param>
        /// <param name="appDataPath">Path where ORIS log resides, e.g. C:\ProgramData\</param>
        public static void SendLiveResult(IUnitOfWork uow, long tournID, EliminationBout bout, bool bForceLog, string appDataPath)
        {
            var tr = IoC.Resolve<ITournamentRepository>();
            var t = tr.GetByID(uow, tournID);

            //
            // Send a trivial Schedule Update if there aren't any bout actions yet.
            // The reason is that without this, if the user Starts a bout and starts scoring without first moving the three fencers into strips,
            // Bones won't have a bout to put the new results into.  (A Schedule Update will get the Begin and the Call messages to do so.)
            //

            if (ValidateSend(t, ODFDocumentType.DT_SCHEDULE_UPDATE) && bout.BoutActions.Count < 4) // 4 actions are created by CEC well before "Scratches" phase.
            {
                var doc1 = new DT_SCHEDULE(uow, t);
                doc1.CreateUpdate(bout, false, "RUNNING");
                doc1.Send();
            }
            
            if (ValidateSend(t, ODFDocumentType.DT_RESULT))
            {
                var doc2 = new DT_RESULT(uow, t);
                doc2.Create(bout);
                doc2.Send(bForceLog, appDataPath);
            }

            if (ValidateSend(t, ODFDocumentType.DT_PLAY_BY_PLAY))
            {
                var doc3 = new DT_PLAY_BY_PLAY(uow, t);
                // Play-by-play is sent only when Create reports there is something to send.
                if (doc3.Create(bout))
                {
                    doc3.Send(bForceLog, appDataPath);
                }
            }
        }

        /// <summary>
        /// Create/Send an ODF Ranking message for the Event Results So Far.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="ev">The Event.</param>
        public static void ResultsSoFar(IUnitOfWork uow, FencingEvent ev)
        {
            if (ev == null)
                return;

            var t = ev.ParentTournament;
            if (ValidateSend(t, ODFDocumentType.DT_RANKING))
            {
                var doc = new DT_RANKING(uow, t);
                doc.Create(ev);
                doc.Send();
            }
        }

        /// <summary>
        /// Create/Send ODF Ranking/Medallists/Medals messages for a completed Event.
        /// </summary>
        /// <param name="uow">The UoW to create in.</param>
        /// <param name="ev">The Event.</param>
        public static void FinishEvent(IUnitOfWork uow, FencingEvent ev)
        {
            if (ev == null)
                return;

            var t = ev.ParentTournament;
            // Each of the four messages is gated separately, so omitting one type in OmitODF
            // leaves the others flowing.
            if (ValidateSend(t, ODFDocumentType.DT_RANKING))
            {
                var doc = new DT_RANKING(uow, t);
                doc.Create(ev);
                doc.Send();
            }

            if (ValidateSend(t, ODFDocumentType.DT_MEDALLISTS))
            {
                var doc = new DT_MEDALLISTS(uow, t);
                doc.Create(ev);
                doc.Send();
            }

            if (ValidateSend(t, ODFDocumentType.DT_MEDALLISTS_DISCIPLINE))
            {
                var doc = new DT_MEDALLISTS_DISCIPLINE(uow, t);
                doc.Create();
                doc.Send();
            }

            if (ValidateSend(t, ODFDocumentType.DT_MEDALS))
            {
                var doc = new DT_MEDALS(uow, t);
                doc.Create(ev);
                doc.Send();
            }
        }

        /// <summary>
        /// Shared static state used across all tournaments; AddChangedElimBout and
        /// ProcessElimBoutChanges both touch it with no locking.
        /// </summary>
        private static ElimBoutChangeTracker m_elimChanges = new ElimBoutChangeTracker();
        private static ILog s_log = LogManager.GetLogger(typeof(ODFActionManager));

        /// <summary>
        /// Clear the Elim Bout Changed Tracker.
        /// </summary>
        public static void ClearChangedElimBouts()
        {
            m_elimChanges.Clear();
        }

        /// <summary>
        /// Add an Elim Bout Change to the Tracker.
        /// </summary>
        /// <param name="bout">The Bout that was Changed.</param>
        /// <param name="bChangedSchedule">True if was Schedule updates</param>
        /// <param name="bChangedParticipants">True if was Participants updates</param>
        /// <param name="bChangedScore">True if was Score updates</param>
        /// <param name="bFinishedBout">True if was Bout Done updates</param>
        public static void AddChangedElimBout(EliminationBout bout, bool bChangedSchedule, bool bChangedParticipants, bool bChangedScore, bool bFinishedBout)
        {
            m_elimChanges.AddChange(bout, bChangedSchedule, bChangedParticipants, bChangedScore, bFinishedBout);
        }

        /// <summary>
        /// Process the Changed Elim Bouts and produce ODF Messages for them.
        /// </summary>
        /// <param name="uow">The UoW to save in.</param>
        public static void ProcessElimBoutChanges(IUnitOfWork uow, ElimBoutChangeTracker ebcTracker)
        {
            // A null tracker falls back to the shared static tracker, so callers that keep their
            // own tracker can pass it instead; whichever tracker is used is the one cleared at the
            // end.
            if (ebcTracker == null)
                ebcTracker = m_elimChanges;

            if (!ebcTracker.Changes.Any())
                return;

            // Unlike ValidateSend, this dereferences ClientLicenseManager.Instance without a null
            // check, so a null instance throws here rather than being treated as licensed.
            if (!ClientLicenseManager.Instance.GamesVersion)
                return;

            // Messages are collected first and sent after the loop in a fixed order: rankings,
            // brackets, schedule updates, results, then medals. Reordering these changes the
            // sequence the receiver sees.
            var rndList = new List<EliminationRound>();
            var evList = new List<FencingEvent>();
            var schList = new List<DT_SCHEDULE>();
            var rsltList = new List<DT_RESULT>();
            var medaList = new List<FencingEvent>();

            try
            {
                foreach (var kvp in ebcTracker.Changes)
                {
                    var bout = kvp.Key;
                    var chg = kvp.Value;

                    var t = bout.ParentRound.ParentEvent.ParentTournament;
                    // Tournaments not in Games mode are skipped per bout, so one tracker can hold
                    // bouts from several tournaments.
                    if (!t.GamesMode)
                        continue;

                    var ev = bout.ParentRound.ParentEvent;

                    //
                    // Schedule Update
                    //

                    if (chg.ChangedSchedule || chg.FinishedBout)
                    {
                        // Rounds still in setup or on hold get no bout-level schedule update.
                        if (!bout.ParentRound.IsSetupMode && !bout.ParentRound.IsHeld) // bout was modified, create at Bouts level
                        {
                            var sch = new DT_SCHEDULE(uow, t);
                            sch.CreateUpdate(bout, false, null);
                            schList.Add(sch);
                        }
                    }

                    //
                    // Result
                    //

                    if (chg.ChangedParticipants || chg.ChangedScore || chg.FinishedBout)
                    {
                        // A result needs both competitors; a bout with an open slot still counts
                        // toward the bracket refresh below.
                        if (bout.Competitor1 != null && bout.Competitor2 != null)
                        {
                            var res = new DT_RESULT(uow, ev.ParentTournament);
                            res.Create(bout);
                            rsltList.Add(res);
                        }
                    }

                    //
                    // Bracket-updating stuff
                    //

                    if (chg.ChangedSchedule || chg.ChangedParticipants || chg.FinishedBout)
                    {
                        // Lists stand in for sets here: each round, event and medal event appears
                        // once, so several changed bouts in one table produce one Brackets or
                        // Ranking message.
                        if (!rndList.Contains(bout.ParentTable.ParentTree.ParentRound))
                            rndList.Add(bout.ParentTable.ParentTree.ParentRound);
                    }

                    //
                    // Final ranking stuff
                    //

                    if (chg.FinishedBout)
                    {
                        // Rankings and medals are produced only when the bout finishes the last
                        // unfenced bout of its table.
                        if (bout.ParentTable.AllBoutsFenced)
                        {
                            if (!evList.Contains(ev))
                                evList.Add(ev);

                            if ((bout.IsMedalBout) &&
                                 (!medaList.Contains(ev)))
                                medaList.Add(ev);
                        }
                    }
                }

                // These go through the public methods, so ValidateSend still applies per document
                // type; the schedule and result documents built above were created without that
                // check.
                foreach (var ev in evList)
                    ResultsSoFar(uow, ev);

                foreach (var rnd in rndList)
                    Brackets(uow, rnd, false);

                foreach (var sch in schList)
                    sch.Send();

                foreach (var res in rsltList)
                    res.Send();
                
                // Medal messages here are gated separately by ValidateSend, as in FinishEvent.
                foreach (var ev in medaList)
                {
                    if (ValidateSend(ev.ParentTournament, ODFDocumentType.DT_MEDALLISTS))
                    {
                        var doc = new DT_MEDALLISTS(uow, ev.ParentTournament);
                        doc.Create(ev);
                        doc.Send();
                    }

                    if (ValidateSend(ev.ParentTournament, ODFDocumentType.DT_MEDALLISTS_DISCIPLINE))
                    {
                        var doc2 = new DT_MEDALLISTS_DISCIPLINE(uow, ev.ParentTournament);
                        doc2.Create();
                        doc2.Send();
                    }

                    if (ValidateSend(ev.ParentTournament, ODFDocumentType.DT_MEDALS))
                    {
                        var doc3 = new DT_MEDALS(uow, ev.ParentTournament);
                        doc3.Create(ev);
                        doc3.Send();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("ProcessElimBoutChanges exception", ex);
            }

            // The tracker is cleared even after an exception, so changes that failed to send are
            // not retried on the next call.
            ebcTracker.Clear();
        }

        /// <summary>
        /// Validate that we're to send an ORIS document of some kind.
        /// </summary>
        /// <param name="t">The Tournament.</param>
        /// <param name="otype">The Document type to validate.</param>
        /// <returns>True if we want to send the document.</returns>
        private static bool ValidateSend(Tournament t, ODFDocumentType otype)
        {
            // A null license instance is allowed through; only an existing instance without the
            // Games version blocks sending.
            if (ClientLicenseManager.Instance != null)     // if licensed to run the Client
                if (!ClientLicenseManager.Instance.GamesVersion)    // if not Games Version
                    return false;

            if (t == null)  // couldn't look up Tournament
                return false;

            if (!t.GamesMode) // if Games Mode isn't on
                return false;

            if (t.ODFSettings == null)  // Somehow Settings are not set, should never happen
                return false;

            // Matching is exact against the enum name, so entries in OmitODF must have no spaces
            // after commas, e.g. "DT_KA,DT_PDF". An empty OmitODF yields one empty entry, which
            // matches no type.
            var split = t.ODFSettings.OmitODF.Split(','); // if this particular document is blocked from being sent
            if (split.Contains(otype.ToString()))
                return false;
            
            // The global switch is checked last, so it only matters once every other gate has
            // passed.
            return t.ODFSettings.EnablePost; // if Global send switch is on
        }
    }
}
