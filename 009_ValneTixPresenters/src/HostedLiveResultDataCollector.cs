/*
 * Builds the batch of live-result data transfer objects for one tournament, grouped into one list
 * per DTO type. Collect loads the tournament and walks it from the top down: the tournament, its
 * referees, each event marked for live results with its competitors, event fencers, rounds,
 * seedings and format, and then team result sets. A DTO is added when publish-all is set or when
 * the object reports NeedsPublish. Pool and elimination rounds are walked through the round
 * visitor methods, which receive the shared output list and the include-unchanged flag in their
 * params array. AddItem keeps exactly one HLRPublishItemList per type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Holds every DTO of one type string gathered in a collection pass; Items starts empty.
    /// </summary>
    public class HLRPublishItemList
    {
        public HLRPublishItemList(string type)
        {
            Type = type;
            Items = new List<ValneTix.Model.LiveResults.IHLR_DTO>();
        }
        public string Type { get; }
        public List<ValneTix.Model.LiveResults.IHLR_DTO> Items { get; }

        /// <summary>
        /// Maps the type string to a fixed rank, from tournament at 1 up to team encounter at 300,
        /// with gaps between the ranks. The comparisons use string equality on values. A type
        /// matching none of the constants gets 9999, which is above every listed rank.
        /// </summary>
        public int Priority
        {
            get
            {
                if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kTournament)
                    return 1;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kReferee)
                    return 10;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kEvent)
                    return 20;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kCompetitor)
                    return 30;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kEventFencer)
                    return 40;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kRound)
                    return 50;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kSeeding)
                    return 60;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kResults)
                    return 70;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kEventFormat)
                    return 80;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kPool)
                    return 100;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kPoolBout)
                    return 110;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kElimTree)
                    return 200;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kElimBout)
                    return 210;
                else if (Type == ValneTix.Model.LiveResults.HLR_DTOTypes.kTeamEncounter)
                    return 300;
                return 9999;
            }
        }
    }
    /// <summary>
    /// Implements IRoundVisitor so that pool and elimination rounds can add their own DTOs. The
    /// registration and results visits return null and add nothing; results rounds are handled
    /// directly in Collect.
    /// </summary>
    class HostedLiveResultDataCollector : UowPresenter, ValneTix.Model.Core.IRoundVisitor
    {
        private long m_tournID;
        private Version m_ftVersion;
        /// <summary>
        /// When true, every object is included whatever its NeedsPublish flag says; when false,
        /// only objects that report a change are included.
        /// </summary>
        private bool m_bPublishAll;

        public HostedLiveResultDataCollector(long tournID, Version ftVer, bool bPublishAll)
        {
            m_tournID = tournID;
            m_ftVersion = ftVer;
            m_bPublishAll = bPublishAll;
        }
        public List<HLRPublishItemList> Collect()
        {
            // let's use get all fencer data even though it could be slower
            bool bReturnAllData = AppInitializer.UseServer;
            // Lists are appended in the order their types are first seen, not in Priority order.
            var listToPublish = new List<HLRPublishItemList>();
            ValneTix.Model.Repository.ITournamentRepository tournRepo = GetRepository<ValneTix.Model.Repository.ITournamentRepository>();
            ValneTix.Model.Core.Tournament tourn = tournRepo.GetByID(UnitOfWork, m_tournID);
            // An ID that matches no tournament yields an empty list rather than an exception.
            if (tourn != null)
            {
                // Fetched once and passed on to the referee, event fencer, results and elimination
                // DTOs. For eliminations it travels as args[2] to the visitor.
                ValneTix.Model.Core.IAuthorityData authData = ValneTix.Model.Core.AuthDataFactory.GetAuthData(tourn.Authority);
                if (m_bPublishAll || tourn.NeedsPublish)
                {
                    var tournItem = new ValneTix.Model.LiveResults.HLRTournamentDTO(tourn, m_ftVersion, LiveResultManager.AltUrl);
                    AddItem(tournItem, listToPublish);
                }
                foreach (ValneTix.Model.Core.Referee referee in tourn.Referees)
                {
                    if (m_bPublishAll || referee.NeedsPublish)
                    {
                        var refItem = new ValneTix.Model.LiveResults.HLRRefereeDTO(referee, authData);
                        AddItem(refItem, listToPublish);
                    }
                }
                foreach (ValneTix.Model.Core.FencingEvent ev in tourn.Events)
                {
                    // determine if we're handling this event - based on PublishingOnLiveResults flag
                    if (ev.PublishOnLiveResults == false)
                        continue;

                    // Starts from the global publish-all flag and is raised for this event alone
                    // when ForcePublishNext is set. It then governs every check below for the
                    // event's competitors, fencers, rounds, pools, bouts and encounters.
                    bool bIncludeUnchanged = m_bPublishAll;
                    if (ev.ForcePublishNext)
                    {
                        s_log.Info("Event " + ev.GetUsfaEventCode() + " marked to publish entire event");
                        bIncludeUnchanged = true;
                    }

                    // The format DTO is added at most once per event, and only if the event DTO or
                    // at least one round DTO was added during this pass.
                    bool bIncludeEventFormat = false;
                    if (bIncludeUnchanged || ev.NeedsPublish)
                    {
                        var eventItem = new ValneTix.Model.LiveResults.HLREventDTO(ev);
                        AddItem(eventItem, listToPublish);
                        bIncludeEventFormat = true;
                    }
                    // Event fencers are checked even when their competitor is unchanged, so an
                    // edit to a single fencer still produces a fencer DTO.
                    foreach (ValneTix.Model.Core.Competitor comp in ev.AllCompetitors)
                    {
                        if (bIncludeUnchanged || comp.NeedsPublish)
                        {
                            var compItem = new ValneTix.Model.LiveResults.HLRCompetitorDTO(comp, ev, bReturnAllData);
                            AddItem(compItem, listToPublish);
                        }

                        foreach (ValneTix.Model.Core.EventFencer fencer in comp.EventFencers)
                        {
                            if (bIncludeUnchanged || fencer.NeedsPublish)
                            {
                                var fencerItem = new ValneTix.Model.LiveResults.HLREventFencerDTO(fencer, authData);
                                AddItem(fencerItem, listToPublish);
                            }
                        }
                    }
                    foreach (ValneTix.Model.Core.Round rd in ev.Rounds)
                    {
                        if (bIncludeUnchanged || rd.NeedsPublish)
                        {
                            var roundItem = new ValneTix.Model.LiveResults.HLRRoundDTO(rd);
                            AddItem(roundItem, listToPublish);
                            bIncludeEventFormat = true;
                            // A results-type round gets a results DTO only together with its round
                            // DTO. Elimination results are added in VisitEliminationRound instead.
                            if (rd.RoundType == ValneTix.Model.Core.RoundType.Results)
                            {
                                var resultsItem = new ValneTix.Model.LiveResults.HLRResultDTO(rd, authData);
                                AddItem(resultsItem, listToPublish);
                            }
                        }
                        // Seeding uses its own timestamps rather than NeedsPublish. It goes out
                        // when SeedingLastChange is later than SeedingLastPublish, or while
                        // SeedingLastPublish still holds the MinDate value. This happens even when
                        // the round DTO itself was skipped.
                        if (bIncludeUnchanged || rd.SeedingLastChange > rd.SeedingLastPublish
                            || rd.SeedingLastPublish == ValneTix.Common.DateTimeUtil.MinDate)
                        {
                            var seedingItem = new ValneTix.Model.LiveResults.HLRSeedingDTO(rd);
                            AddItem(seedingItem, listToPublish);
                        }

                        // Rounds in setup mode add no pool, bout or tree DTOs. The args are
                        // positional and must match the order the visit methods cast them: the
                        // list, then the flag, then the authority data for eliminations.
                        if (rd.RoundType == ValneTix.Model.Core.RoundType.Pool && !rd.IsSetupMode)
                        {
                            rd.AcceptVisitor(this, listToPublish, bIncludeUnchanged);
                        }
                        if (rd.RoundType == ValneTix.Model.Core.RoundType.Elimination && !rd.IsSetupMode)
                        {
                            rd.AcceptVisitor(this, listToPublish, bIncludeUnchanged, authData);
                        }
                    }
                    if (bIncludeEventFormat)
                    {
                        // Some post pool-round edits noted only in Pool DTO, won't know until post ccal.
                        // Since this should be a single DTO, include always with pool DTO.
                        var formatItem = new ValneTix.Model.LiveResults.HLREventFormatDTO(ev);
                        AddItem(formatItem, listToPublish);
                    }
                }

                // Team result sets follow only the tournament-wide publish-all flag; an event's
                // ForcePublishNext does not reach them.
                foreach (ValneTix.Model.Core.ABCTeamResultsSet abcResultSet in tourn.ABCResultSets)
                {
                    if (m_bPublishAll || abcResultSet.NeedsPublish)
                    {
                        var abcResultItem = new ValneTix.Model.LiveResults.HLRResultSetDTO(abcResultSet);
                        AddItem(abcResultItem, listToPublish);
                    }
                }                
            }
            return listToPublish;
        }
        /// <summary>
        /// Finds the list for the DTO's type or appends a new one, so each type has a single list.
        /// SingleOrDefault would throw if two lists shared a type, and this method never creates
        /// such a pair. The lookup is a linear scan over the lists for each item added.
        /// </summary>
        void AddItem(ValneTix.Model.LiveResults.IHLR_DTO dto, List<HLRPublishItemList> toPublish)
        {
            HLRPublishItemList plToPublish = toPublish.SingleOrDefault(i => i.Type == dto.Type);
            if (plToPublish == null)
            {
                plToPublish = new HLRPublishItemList(dto.Type);
                toPublish.Add(plToPublish);
            }
            plToPublish.Items.Add(dto);            
        }
        public object VisitRegRound(ValneTix.Model.Core.RegRound rr, params object[] args)
        {
            return null;
        }
        public object VisitPoolRound(ValneTix.Model.Core.PoolRound pr, params object[] args)
        {
            // Both casts are unchecked. A missing or misordered argument throws here instead of
            // being skipped.
            var toPublish = (List<HLRPublishItemList>)args[0];
            bool bIncludeUnchanged = (bool)args[1];
            foreach (ValneTix.Model.Core.PoolData pd in pr.Pools)
            {
                if (bIncludeUnchanged || pd.NeedsPublish)
                {
                    var plItem = new ValneTix.Model.LiveResults.HLRPoolDTO(pd);
                    AddItem(plItem, toPublish);
                }
                var orderedBouts = pd.GetOrderedBouts();
                // The published bout number is the 1-based position in the ordered list: the third
                // bout has i = 2 and is sent as 3.
                for (int i = 0; i < orderedBouts.Count; i++)
                {
                    var boutItem = orderedBouts[i];// we need the bout index for publish, and don't want to calculate this list for each bout
                    if (bIncludeUnchanged || boutItem.Item1.NeedsPublish)
                    {
                        var poolBout = boutItem.Item1;
                        var plbItem = new ValneTix.Model.LiveResults.HLRPoolBoutDTO(i + 1, poolBout, boutItem.Item2);
                        AddItem(plbItem, toPublish);
                        // Encounters are considered only after this bout's DTO was added, and only
                        // when the team match has at least one fencer set and ABCTeamMatch is
                        // null. Each encounter then follows its own NeedsPublish.
                        if (poolBout.HasTeamMatch && poolBout.ITeamMatch.AnyFencersSet
                            && poolBout.ABCTeamMatch == null)
                        {
                            for (int ienc = 0; ienc < poolBout.ITeamMatch.NumEncounters; ienc++)
                            {
                                var enc = poolBout.ITeamMatch.GetEncounter(ienc);
                                if (bIncludeUnchanged || enc.NeedsPublish)
                                {
                                    var encItem = new ValneTix.Model.LiveResults.HLRTeamEncounter(poolBout.ITeamMatch, enc);
                                    AddItem(encItem, toPublish);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        public object VisitEliminationRound(ValneTix.Model.Core.EliminationRound er, params object[] args)
        {
            List<HLRPublishItemList> toPublish = (List<HLRPublishItemList>)args[0];
            bool bIncludeUnchanged = (bool)args[1];
            ValneTix.Model.Core.IAuthorityData authData = (ValneTix.Model.Core.IAuthorityData)args[2];

            // A held round publishes nothing at all, including its results. The debug and info
            // lines record which branch each round took.
            if (er.IsHeld == false)
            {
                s_log.Debug(string.Format("Round {0} not held, publishing", er.RoundNum));
                // Materialized once, so each tree's index comes from one IndexOf over a list.
                // Trees are visited in Trees order but numbered by their position in OrderedTrees;
                // a tree absent from OrderedTrees would get -1.
                var orderedTrees = er.OrderedTrees.ToList();
                foreach (ValneTix.Model.Core.EliminationTree tree in er.Trees)
                {
                    if (bIncludeUnchanged || tree.NeedsPublish)
                    {
                        int iEle = orderedTrees.IndexOf(tree);
                        var treeItem = new ValneTix.Model.LiveResults.HLRElimTreeDTO(tree, iEle);
                        AddItem(treeItem, toPublish);
                    }

                    foreach (ValneTix.Model.Core.TreeTable tbl in tree.Tables)
                    {
                        foreach (ValneTix.Model.Core.EliminationBout bout in tbl.Bouts)
                        {
                            if (bIncludeUnchanged || bout.NeedsPublish)
                            {
                                var eboutItem = new ValneTix.Model.LiveResults.HLRElimBoutDTO(bout, tree, er);
                                AddItem(eboutItem, toPublish);
                            }
                            // Elimination encounters are checked whether or not the bout DTO was
                            // added, and without the ABC team match condition used for pools.
                            if (bout.HasTeamMatch && bout.ITeamMatch.AnyFencersSet)
                            {
                                for (int ienc = 0; ienc < bout.ITeamMatch.NumEncounters; ienc++)
                                {
                                    var enc = bout.ITeamMatch.GetEncounter(ienc);
                                    if (bIncludeUnchanged || enc.NeedsPublish)
                                    {
                                        var encItem = new ValneTix.Model.LiveResults.HLRTeamEncounter(bout.ITeamMatch, enc);
                                        AddItem(encItem, toPublish);
                                    }
                                }
                            }
                        }
                    }
                }
                // The round's results DTO depends only on the round's own flag, separately from
                // its trees and bouts.
                if (bIncludeUnchanged || er.NeedsPublish)
                {
                    var resultsItem = new ValneTix.Model.LiveResults.HLRResultDTO(er, authData);
                    AddItem(resultsItem, toPublish);
                }
            }
            else
            {
                s_log.Info(string.Format("Round {0} held, not publishing", er.RoundNum));
            }
            return null;
        }
        public object VisitResultsRound(ValneTix.Model.Core.ResultsRound rr, params object[] args)
        {
            return null;
        }
        private void LogElimBout(ValneTix.Model.LiveResults.HLRElimBoutDTO dto)
        {
            var bout = (ValneTix.Model.Core.EliminationBout)dto.SourceObject;
            if (bout.ParentRound.ParentEvent.IsFinished)
                return;
            string sEvent = bout.ParentRound.ParentEvent.GetUsfaEventCode();
            string sTopInfo = GetCompInfo(bout.Competitor1, dto.TopCompGuid, dto.TopSeed, dto.TopBye);
            string sBottomInfo = GetCompInfo(bout.Competitor2, dto.BottomCompGuid, dto.BottomSeed, dto.BottomBye);
            bool bisBye = false;
            var winner = bout.GetWinner(out bisBye);
            string sWinner = GetCompInfo(winner, dto.WinnerGuid, dto.WinnerSeed, dto.WinnerBye);
            var sMsg = string.Format("Publish ElimBout event={0}, guid={1}, table={2}, bout={3}, strip={4}, time={5}, top={6}, bottom={7}, winner={8}",
                sEvent, dto.Guid, dto.TableSize, dto.BoutNum, dto.StripNum, dto.StartTime, sTopInfo, sBottomInfo, sWinner);
            s_log.Info(sMsg);
        }

        private string GetCompInfo(ValneTix.Model.Core.Competitor comp, string guid, string seed, bool bye)
        {
            if (bye)
                return "(" + seed + ") -BYE-";
            
            if (comp == null)
                return "(" + seed + ") -none-";

            ValneTix.Model.Core.Person person = comp.EventFencers.First().Fencer;
            return "(" + seed + ") " + person.LastName.ToUpper() + " " + person.FirstName
                + " [" + guid + "]";
        }
        /// <summary>
        /// One static log4net logger is shared by all instances and named after this type.
        /// </summary>
        private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(HostedLiveResultDataCollector));
    }
}
