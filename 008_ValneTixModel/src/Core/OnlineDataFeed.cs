/*
 * Builds several ODF XML documents for a fencing tournament by subclassing ODFMessage:
 * discipline-wide medallists, per-event medallists, event ranking, elimination brackets and pool
 * standings. Each class's Create method first stores the objects it reports on in fields. It then
 * opens the message with BeginMessage and BeginCompetition using a code from RSCBuilder, streams
 * elements through the shared m_writer, and closes with EndCompetition and EndMessage. Finished
 * events are read from GetFinalResults, and running ones from the current round's GetResultsSoFar
 * tuples of competitor, seed, withdrawal reason and hide flag. The GetResultStatus and WriteCustom
 * overrides read the fields set at the start of Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    #region Medals - Main
    /// <summary>
    /// Defines a medals document
    /// </summary>
    public class DT_MEDALLISTS_DISCIPLINE : ODFMessage
    {
        #region Public methods

        /// <summary>
        /// Create
        /// </summary>
        public DT_MEDALLISTS_DISCIPLINE(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }

        /// <summary>
        /// Create
        /// </summary>
        public void Create()
        {
            // Built with no event, no phase and zero numbers; the same code is reused as the
            // Discipline element's Code below.
            var rscLevel1 = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            // The message is dated today rather than by one event, because it reports on every
            // event of the tournament.
            BeginMessage(ODFDocumentType.DT_MEDALLISTS_DISCIPLINE, rscLevel1, DateTime.Today);
            BeginCompetition();

            // Each WriteStartElement must be matched by a WriteEndElement in the same order, or
            // the elements that follow would nest under the wrong parent.
            m_writer.WriteStartElement("ExtendedInfos");
            m_writer.WriteStartElement("SportDescription");
            m_writer.WriteAttributeString("DisciplineName", "Fencing");
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

            // The Discipline element stays open across the event loop so that each Event element
            // nests inside it; it is closed after the loop.
            m_writer.WriteStartElement("Discipline");
            m_writer.WriteAttributeString("Code", rscLevel1);
            // TotalEvents counts every event and FinishedEvents counts those with IsFinished set.
            // Events without medal winners still count in both, even though WriteEvent writes
            // nothing for them.
            m_writer.WriteAttributeString("TotalEvents", Tournament.Events.Count().ToString());
            m_writer.WriteAttributeString("FinishedEvents", Tournament.Events.Count(e => e.IsFinished).ToString());


            // Events are sorted by their second-day date when one is set, else by their main date,
            // so a two-day event is placed by its second day.
            IOrderedEnumerable<FencingEvent> evs = Tournament.Events.OrderBy(e => e.Day2DateAndTime ?? e.DateAndTime);
            foreach (var ev in evs)
            {
                WriteEvent(ev);
            }

            m_writer.WriteEndElement();

            EndCompetition();
            EndMessage();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Collects the medal places of one event and writes an Event element with one Medal per
        /// winner; when nobody holds place 1 to 3, nothing is written. Finished events use final
        /// places and skip hidden and black-carded results, while running events use the current
        /// round's seeds and skip hidden and excluded entries.
        /// </summary>
        private void WriteEvent(FencingEvent ev)
        {
            // Pairs of competitor and place 1, 2 or 3, kept in the order the results arrive, which
            // is also the order the Medal elements are written.
            var medalWinners = new List<Tuple<Competitor, int>>();
            if (ev.IsFinished)
            {
                foreach (var results in ev.GetFinalResults(GenderMix.Mixed))
                {
                    if (results.Hide || results.BlackCarded)
                    {
                        continue;
                    }

                    // Only places 1 to 3 are kept, and shared places each add an entry, e.g. two
                    // results at place 3 both end up as bronze.
                    int place = results.FinalPlace.Value;
                    if (place >= 1 && place <= 3)
                    {
                        medalWinners.Add(new Tuple<Competitor, int>(results.Competitor, place));
                    }
                }
            }
            else
            {
                // Each tuple holds competitor, seed, withdrawal reason and hide flag, in that
                // order.
                var results = ev.CurrentRound.GetResultsSoFar();

                foreach (var r in results)
                {
                    Competitor c = r.Item1;
                    Seed seed = r.Item2;
                    WDXReason? wdxReason = r.Item3;
                    bool bHide = r.Item4;

                    if (bHide)
                    {
                        continue;
                    }

                    // Withdrawal reasons other than Exclude do not skip the entry; the seed alone
                    // then decides.
                    if (wdxReason.HasValue && wdxReason.Value == WDXReason.Exclude)
                    {
                        continue; // Don't report EXC reasons for medal winners
                    }

                    // The seed is used as the place, e.g. seed 2 gives silver while the event is
                    // still running.
                    if (seed.Value >= 1 && seed.Value <= 3)
                    {
                        medalWinners.Add(new Tuple<Competitor, int>(c, seed.Value));
                    }
                }
            }

            if (medalWinners.Any())
            {
                m_writer.WriteStartElement("Event");
                // The event-level code, built from the event with no phase and zero numbers.
                m_writer.WriteAttributeString("Code", RSCBuilder.Build(ev, ODFPhase.None, 0, 0));
                // The name from BuildEventName is limited by ClampLength to 40 characters.
                m_writer.WriteAttributeString("EventName", BuildEventName(ev).ClampLength(40));

                // The date follows the same rule as the sort key above: the second day when set,
                // else the main date, written as yyyy-MM-dd.
                if (ev.Day2DateAndTime.HasValue)
                {
                    m_writer.WriteAttributeString("Date", ev.Day2DateAndTime.Value.ToString("yyyy-MM-dd"));
                }
                else
                {
                    m_writer.WriteAttributeString("Date", ev.DateAndTime.ToString("yyyy-MM-dd"));
                }

                foreach (var medalWinner in medalWinners)
                {
                    string medalType;
                    // Only places 1, 2 and 3 reach this list, so the final else always means place
                    // 3.
                    if (medalWinner.Item2 == 1)
                    {
                        medalType = "ME_GOLD";
                    }
                    else if (medalWinner.Item2 == 2)
                    {
                        medalType = "ME_SILVER";
                    }
                    else
                    {
                        medalType = "ME_BRONZE";
                    }

                    m_writer.WriteStartElement("Medal");
                    m_writer.WriteAttributeString("Code", medalType);

                    WriteCompetitor(medalWinner.Item1, false, ev, null, 1);


                    m_writer.WriteEndElement();
                }

                // Closes the Event element opened above, after all of its Medal children.
                m_writer.WriteEndElement();
            }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Defines a ranking list.
    /// </summary>
    public class DT_RANKING : ODFMessage
    {
        /// <summary>
        /// Set by Create and read by GetResultStatus and WriteResult, so it refers to the event of
        /// the latest Create call.
        /// </summary>
        private FencingEvent m_event;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DT_RANKING(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Create.
        /// </summary>
        public void Create(FencingEvent ev)
        {
            // Stored before anything is written, because WriteResult and the GetResultStatus
            // override read it.
            m_event = ev;

            var rscLevel2 = RSCBuilder.Build(ev, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_RANKING, rscLevel2, ev.DateAndTime);

            BeginCompetition();

            WriteExtendedInfos(ev);

            // Finished events are ranked by their final results, running ones by the current
            // round's results so far.
            if (ev.IsFinished)
            {
                var results = ev.GetFinalResults(GenderMix.Mixed);
                // SortOrder counts only the rows actually written, so hidden rows leave no gap:
                // with the second of three results hidden, the others get orders 1 and 2.
                int nOrder = 1;
                foreach (var r in results)
                {
                    if (r.Hide)
                    {
                        continue;
                    }
                    WDXReason? wdxReason = null;
                    // Not finishing is checked first, so a result that is both unfinished and
                    // black-carded is reported as ScratchNoShow, which WriteResult writes as DNF.
                    if (r.FinalPlace.DidNotFinish)
                    {
                        wdxReason = WDXReason.ScratchNoShow;
                    }
                    else if (r.BlackCarded)
                    {
                        wdxReason = WDXReason.Exclude;
                    }

                    WriteResult(r.Competitor, nOrder, r.FinalPlace, wdxReason);
                    nOrder++;
                }
            }
            else
            {
                // Item2 is the seed used as the rank, Item3 any withdrawal reason, and Item4 hides
                // the entry.
                var results = ev.CurrentRound.GetResultsSoFar();

                int nOrder = 1;
                foreach (var r in results)
                {
                    if (r.Item4)
                    {
                        continue;
                    }
                    WriteResult(r.Item1, nOrder, r.Item2, r.Item3);
                    nOrder++;
                }
            }

            EndCompetition();
            EndMessage();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// PARTIAL while the stored event is running and OFFICIAL once it has finished; it depends
        /// on Create having stored m_event.
        /// </summary>
        protected override string GetResultStatus()
        {
            if (!m_event.IsFinished)
            {
                return "PARTIAL";
            }
            return "OFFICIAL";
        }

        /// <summary>
        /// Writes one Result element. A withdrawal reason gives an IRM code in place of Rank;
        /// otherwise Rank is written, plus RankEqual for ties. SortOrder and the competitor follow
        /// in both cases.
        /// </summary>
        private void WriteResult(Competitor c, int order, Seed place, WDXReason? wdx)
        {
            m_writer.WriteStartElement("Result");

            // A reason other than the three handled here writes neither IRM nor Rank.
            if (wdx != null)
            {
                if (wdx == WDXReason.MedicalWithdraw)
                {
                    m_writer.WriteAttributeString("IRM", "MED");
                }
                else if (wdx == WDXReason.ScratchNoShow)
                {
                    m_writer.WriteAttributeString("IRM", "DNF");
                }
                else if (wdx == WDXReason.Exclude)
                {
                    m_writer.WriteAttributeString("IRM", "EXC");
                }
            }
            else
            {
                // Seed.Value is the rank and Tie marks a shared place, e.g. two competitors at 5
                // both get Rank 5 with RankEqual Y.
                m_writer.WriteAttributeString("Rank", place.Value.ToString());
                if (place.Tie)
                {
                    m_writer.WriteAttributeString("RankEqual", "Y");
                }
            }

            m_writer.WriteAttributeString("SortOrder", order.ToString());

            WriteCompetitor(c, false, m_event, null, null);
            m_writer.WriteEndElement();
        }

        #endregion
    }
    /// <summary>
    /// Defines a brackets document.
    /// </summary>
    public class DT_BRACKETS : ODFMessage
    {
        /// <summary>
        /// Both are set by Create and read by GetResultStatus and WriteBout; m_bStarting marks the
        /// message as a start list.
        /// </summary>
        private EliminationRound m_round;
        private bool m_bStarting;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DT_BRACKETS(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Create.
        /// </summary>
        public void Create(EliminationRound er, bool bStarting)
        {
            // Stored before any writing, because WriteBout and the GetResultStatus override read
            // them.
            m_round = er;
            m_bStarting = bStarting;

            FencingEvent ev = er.ParentEvent;

            var rscLevel2 = RSCBuilder.Build(ev, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_BRACKETS, rscLevel2, ev.DateAndTime);
            BeginCompetition();
            WriteExtendedInfos(ev);

            // Writes one Bracket per tree in OrderedTrees, one BracketItems per table inside it
            // and one BracketItem per bout, nested by the open and close calls.
            foreach (var eTree in er.OrderedTrees)
            {
                m_writer.WriteStartElement("Bracket");
                m_writer.WriteAttributeString("Code", GetBracketCode(eTree));

                foreach (TreeTable tt in eTree.Tables)
                {
                    m_writer.WriteStartElement("BracketItems");
                    // TableSizeToBracketItem turns the table size into the item code.
                    m_writer.WriteAttributeString("Code", TableSizeToBracketItem(tt.TableSize));

                    foreach (EliminationBout bout in tt.Bouts)
                    {
                        WriteBout(bout);
                    }

                    m_writer.WriteEndElement();
                }

                m_writer.WriteEndElement();
            }

            EndCompetition();
            EndMessage();
        }
        #endregion

        #region Private event handlers
        /// <summary>
        /// START_LIST when created as starting. Otherwise OFFICIAL once the size-2 table of the
        /// first tree has all its bouts fenced, and INTERMEDIATE in every other case, including a
        /// round with no trees or no such table.
        /// </summary>
        protected override string GetResultStatus()
        {
            string status = "INTERMEDIATE";
            if (m_bStarting)
            {
                status = "START_LIST";
            }
            else
            {
                // Check if the final bout has been fenced.
                EliminationTree firstTree = m_round.Trees.FirstOrDefault();
                // Uses Trees rather than OrderedTrees, so the first tree is whichever one Trees
                // yields first.
                if (firstTree != null)
                {
                    TreeTable finalTable = firstTree.GetTableOfSize(2);
                    if (finalTable != null && finalTable.AllBoutsFenced)
                    {
                        status = "OFFICIAL";
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Maps a tree to a bracket code by the round's elimination type and the tree's name.
        /// Double elimination gives FNL only for the tree named DE and BRN for any other, while
        /// APF16 and APF8 match fixed names. Any other type, or a name not listed, gives an empty
        /// string.
        /// </summary>
        private string GetBracketCode(EliminationTree tree)
        {
            if (tree.ParentRound.ElimType == EliminationType.DoubleElimination)
            {
                if (tree.Name == "DE")
                {
                    return "FNL";
                }
                return "BRN";
            }
            else if (tree.ParentRound.ElimType == EliminationType.APF16)
            {
                if (tree.Name == "ABCD")
                {
                    return "FNL";
                }
                else if (tree.Name == "H")
                {
                    return "BRN";
                }
                else if (tree.Name == "IJ")
                {
                    return "5_8";
                }
                else if (tree.Name == "K")
                {
                    return "7_8";
                }
                else if (tree.Name == "EFG")
                {
                    return "9-16";
                }
                else if (tree.Name == "L")
                {
                    return "11-12";
                }
                else if (tree.Name == "MN")
                {
                    return "13-16";
                }
                else if (tree.Name == "O")
                {
                    return "15-16";
                }
            }
            else if (tree.ParentRound.ElimType == EliminationType.APF8)
            {
                if (tree.Name == "ABC")
                {
                    return "FNL";
                }
                else if (tree.Name == "F")
                {
                    return "BRN";
                }
                else if (tree.Name == "DE")
                {
                    return "5_8";
                }
                else if (tree.Name == "G")
                {
                    return "7_8";
                }
            }
            return "";
        }

        /// <summary>
        /// Writes one BracketItem for a bout: its position, optional date and time, unit code,
        /// overall score and location. It then writes one CompetitorPlace per side, top as Pos 1
        /// and bottom as Pos 2.
        /// </summary>
        private void WriteBout(EliminationBout bout)
        {
            FencingEvent ev = bout.ParentRound.ParentEvent;

            // BoutIndex is zero-based, so the first bout of a table gets position 1; the same
            // number serves as Code, Order and Position.
            int boutPosition = bout.BoutIndex + 1;
            // A withdrawal reason is looked up only for a side that has a competitor; an empty
            // side gets none.
            WDXReason? topWDX = bout.Competitor1 == null ? null : m_round.IsWDXInBout(bout, bout.Competitor1);
            WDXReason? botWDX = bout.Competitor2 == null ? null : m_round.IsWDXInBout(bout, bout.Competitor2);

            m_writer.WriteStartElement("BracketItem");

            m_writer.WriteAttributeString("Code", boutPosition.ToString());
            m_writer.WriteAttributeString("Order", boutPosition.ToString());
            m_writer.WriteAttributeString("Position", boutPosition.ToString());

            if (bout.StartTime.HasValue)
            {
                // GetStartTimeLogical is given the event's date; if it returns no value, neither
                // Date nor Time is written.
                DateTime? startTime = GetStartTimeLogical(bout.StartTime, ev.DateAndTime.Date);
                if (startTime.HasValue)
                {
                    m_writer.WriteAttributeString("Date", startTime.Value.ToString("yyyy-MM-dd"));
                    m_writer.WriteAttributeString("Time", startTime.Value.ToString("HH:mm"));
                }
            }

            // The unit code combines the event with the phase from GetElimPhase and the number
            // from GetElimBoutSequenceNum.
            m_writer.WriteAttributeString("Unit", RSCBuilder.Build(ev, GetElimPhase(bout), GetElimBoutSequenceNum(bout), 0));

            // The overall score is written only for a completed bout with no bye and no withdrawal
            // on either side.
            if (!(bout.TopBye || bout.BottomBye) && bout.Completed && !topWDX.HasValue && !botWDX.HasValue)
            {
                // Equal scores get a V(T) prefix. The side with Victory set is written first, so a
                // bottom-side win puts Score2 before Score1.
                string victoryIndicator = bout.Score1.Score == bout.Score2.Score ? "V(T) " : "";
                string score;
                if (bout.Score1.Victory)
                {
                    score = string.Format("{0}{1}-{2}", victoryIndicator, bout.Score1, bout.Score2);
                }
                else
                {
                    score = string.Format("{0}{1}-{2}", victoryIndicator, bout.Score2, bout.Score1);
                }

                m_writer.WriteAttributeString("Result", score);
            }

            // The strip is always written as a LOCATION extension through StripToLocationCode,
            // even for byes and unfenced bouts.
            m_writer.WriteStartElement("ExtBracketItems");
            m_writer.WriteStartElement("ExtBracketItem");


            m_writer.WriteAttributeString("Type", "EBI");
            m_writer.WriteAttributeString("Code", "LOCATION");
            m_writer.WriteAttributeString("Value", StripToLocationCode(bout.StripNum));

            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("CompetitorPlace");
            m_writer.WriteAttributeString("Pos", "1");
            // A top bye writes only Code BYE here; no WLT, points or IRM follow for that side.
            if (bout.TopBye)
            {
                m_writer.WriteAttributeString("Code", "BYE");
            }
            else
            {
                // TBD marks an empty top slot unless the bottom side is a bye.
                if (bout.Competitor1 == null && !bout.BottomBye)
                {
                    m_writer.WriteAttributeString("Code", "TBD");
                }

                // Without a withdrawal, WLT is written once GetWinner returns someone: W when that
                // is the top competitor, else L. Points follow only when the bottom side has
                // neither a bye nor a withdrawal.
                if (!topWDX.HasValue)
                {
                    bool bTie;
                    Competitor winner = bout.GetWinner(out bTie);
                    if (winner != null)
                    {
                        m_writer.WriteAttributeString("WLT", winner == bout.Competitor1 ? "W" : "L");

                        if (!bout.BottomBye && !botWDX.HasValue)
                        {
                            m_writer.WriteAttributeString("Result", bout.Score1.ToString());
                            m_writer.WriteAttributeString("ResultType", "POINTS");
                        }
                    }
                }
                else
                {
                    // Withdrawal reasons map to IRM codes, with ScratchNoShow written as DNS here;
                    // any other reason writes no IRM.
                    if (topWDX.Value == WDXReason.Exclude)
                    {
                        m_writer.WriteAttributeString("IRM", "EXC");
                    }
                    else if (topWDX.Value == WDXReason.MedicalWithdraw)
                    {
                        m_writer.WriteAttributeString("IRM", "MED");
                    }
                    else if (topWDX.Value == WDXReason.ScratchNoShow)
                    {
                        m_writer.WriteAttributeString("IRM", "DNS");
                    }
                }
            }

            // A bye side carries its draw position from InherentSeedTop as an ECP DRAW value.
            if (bout.TopBye)
            {
                m_writer.WriteStartElement("ExtCompPlaces");
                m_writer.WriteStartElement("ExtCompPlace");
                m_writer.WriteAttributeString("Type", "ECP");
                m_writer.WriteAttributeString("Code", "DRAW");
                m_writer.WriteAttributeString("Value", bout.InherentSeedTop.ToString());
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }

            // The competitor is written together with its top seed; with no competitor, the place
            // holds only the codes above.
            if (bout.Competitor1 != null)
            {
                WriteCompetitor(bout.Competitor1, false, ev, bout.TopSeed, null);
            }

            // Closes the top CompetitorPlace; the bottom side below mirrors it, using Score2,
            // InherentSeedBottom and BottomSeed.
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("CompetitorPlace");
            m_writer.WriteAttributeString("Pos", "2");

            if (bout.BottomBye)
            {
                m_writer.WriteAttributeString("Code", "BYE");
            }
            else
            {
                if (bout.Competitor2 == null && !bout.TopBye)
                {
                    m_writer.WriteAttributeString("Code", "TBD");
                }

                if (!botWDX.HasValue)
                {
                    bool bTie;
                    Competitor winner = bout.GetWinner(out bTie);
                    if (winner != null)
                    {
                        m_writer.WriteAttributeString("WLT", winner == bout.Competitor2 ? "W" : "L");
                        // Same rule as the top side with the roles swapped: points only when the
                        // top side has no bye and no withdrawal.
                        if (!bout.TopBye && !topWDX.HasValue)
                        {
                            m_writer.WriteAttributeString("Result", bout.Score2.ToString());
                            m_writer.WriteAttributeString("ResultType", "POINTS");
                        }
                    }
                }
                else
                {
                    if (botWDX.Value == WDXReason.Exclude)
                    {
                        m_writer.WriteAttributeString("IRM", "EXC");
                    }
                    else if (botWDX.Value == WDXReason.MedicalWithdraw)
                    {
                        m_writer.WriteAttributeString("IRM", "MED");
                    }
                    else if (botWDX.Value == WDXReason.ScratchNoShow)
                    {
                        m_writer.WriteAttributeString("IRM", "DNS");
                    }
                }
            }

            if (bout.BottomBye)
            {
                m_writer.WriteStartElement("ExtCompPlaces");
                m_writer.WriteStartElement("ExtCompPlace");
                m_writer.WriteAttributeString("Type", "ECP");
                m_writer.WriteAttributeString("Code", "DRAW");
                m_writer.WriteAttributeString("Value", bout.InherentSeedBottom.ToString());
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
            }

            if (bout.Competitor2 != null)
            {
                WriteCompetitor(bout.Competitor2, false, ev, bout.BottomSeed, null);
            }

            m_writer.WriteEndElement();

            // Closes the BracketItem opened at the start of this method.
            m_writer.WriteEndElement();
        }

        #endregion
    }
    /// <summary>
    /// Defines a pool standings document.
    /// </summary>
    public class DT_POOL_STANDING : ODFMessage
    {
        /// <summary>
        /// Set by Create and read by the overrides; m_boutOrder is the pool's ordered bouts, used
        /// to number each bout's unit code.
        /// </summary>
        private PoolData m_pool;
        private FencingEvent m_event;
        private List<PoolBout> m_boutOrder;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DT_POOL_STANDING(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Create
        /// </summary>
        public void Create(PoolData pool, List<Competitor> eliminated)
        {
            m_pool = pool;
            m_event = pool.ParentRound.ParentEvent;

            // GetOrderedBouts returns tuples whose first item is the bout; only the bouts are
            // kept, in their order.
            m_boutOrder = pool.GetOrderedBouts().Select(b => b.Item1).ToList();

            // The code includes the pool phase and pool number, with zero as the bout number.
            var rscLevel3 = RSCBuilder.Build(m_event, ODFPhase.Pools, pool.PoolNum, 0);
            BeginMessage(ODFDocumentType.DT_POOL_STANDING, rscLevel3, m_event.DateAndTime);
            BeginCompetition();
            WriteExtendedInfos(m_event);

            // The 999 fallback sorts competitors without a result after all placed ones, and
            // OrderBy is stable, so those keep their pool order among themselves.
            var orderedComps = pool.AllCompetitors.OrderBy(c => m_pool.GetResult(c)?.Place ?? 999).ToList();
            foreach (var comp in orderedComps)
            {
                m_writer.WriteStartElement("Result");
                // SortOrder is the 1-based position in the sorted list.
                m_writer.WriteAttributeString("SortOrder", (orderedComps.IndexOf(comp) + 1).ToString());

                // A null list writes no QualificationMark at all; otherwise every competitor
                // missing from the list gets Q.
                if (eliminated != null)
                {
                    if (!eliminated.Contains(comp))
                    {
                        m_writer.WriteAttributeString("QualificationMark", "Q");
                    }
                }

                // Withdrawal reasons map to IRM codes; a reason outside these three writes none.
                WDXReason? wdx = m_pool.ParentRound.GetWDXReason(comp);
                if (wdx != null)
                {
                    if (wdx == WDXReason.MedicalWithdraw)
                    {
                        m_writer.WriteAttributeString("IRM", "MED");
                    }
                    else if (wdx == WDXReason.ScratchNoShow)
                    {
                        m_writer.WriteAttributeString("IRM", "DNS");
                    }
                    else if (wdx == WDXReason.Exclude)
                    {
                        m_writer.WriteAttributeString("IRM", "EXC");
                    }
                }

                // Standing figures are written only once every bout in the pool has a score, and
                // never for a withdrawn competitor.
                if (m_pool.HasAllScores && wdx == null)
                {
                    var poolResult = m_pool.GetResult(comp);
                    m_writer.WriteAttributeString("Rank", poolResult.Place.ToString());
                    m_writer.WriteAttributeString("Won", poolResult.Victories.ToString());
                    // Lost is derived as fenced minus won, e.g. 5 bouts with 3 victories gives
                    // Lost 2.
                    m_writer.WriteAttributeString("Lost", (poolResult.BoutsFenced - poolResult.Victories).ToString());
                    m_writer.WriteAttributeString("Played", (poolResult.BoutsFenced).ToString());
                    m_writer.WriteAttributeString("For", poolResult.TouchesScored.ToString());
                    m_writer.WriteAttributeString("Against", poolResult.TouchesReceived.ToString());
                    m_writer.WriteAttributeString("Diff", poolResult.Indicator.ToString());
                    // The invariant culture with 0.00 keeps a dot and two decimals whatever the
                    // machine's culture, e.g. 0.6 becomes 0.60.
                    m_writer.WriteAttributeString("Ratio", poolResult.WinPercentage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                }

                WriteCompetitor(comp, false, m_event, null, null);
                m_writer.WriteEndElement();
            }

            EndCompetition();
            EndMessage();
        }
        #endregion

        #region Private event handlers
        /// <summary>
        /// START_LIST before any score is in, OFFICIAL once all scores are in, and INTERMEDIATE in
        /// between.
        /// </summary>
        protected override string GetResultStatus()
        {
            string status;
            if (!m_pool.HasAnyScores)
            {
                status = "START_LIST";
            }
            else if (m_pool.HasAllScores)
            {
                status = "OFFICIAL";
            }
            else
            {
                status = "INTERMEDIATE";
            }
            return status;
        }

        protected override void WriteCustomSportDescription()
        {
            // The pool number is appended to Pool, e.g. pool 3 gives Pool 3, limited to 40
            // characters by ClampLength.
            m_writer.WriteAttributeString("SubEventName", ("Pool " + m_pool.PoolNum).ClampLength(40));
        }

        /// <summary>
        /// Progress counts each pool bout as a unit and the completed ones as done, e.g. 10 of 15
        /// bouts fenced gives UnitsComplete 10 and UnitsTotal 15.
        /// </summary>
        protected override void WriteCustomExtendedInfos()
        {
            int complete = m_pool.Bouts.Count(b => b.Completed);
            int total = m_pool.Bouts.Count();

            m_writer.WriteStartElement("Progress");
            m_writer.WriteAttributeString("UnitsTotal", total.ToString());
            m_writer.WriteAttributeString("UnitsComplete", complete.ToString());
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Opponent element per other pool member who shares a bout with comp; the
        /// competitor itself and pairs with no bout are skipped.
        /// </summary>
        protected override void WriteCustomCompetitorData(Competitor comp)
        {
            foreach (var opponent in m_pool.AllCompetitors)
            {
                if (opponent == comp)
                {
                    continue;
                }
                var bout = m_pool.GetBout(comp, opponent);
                if (bout == null)
                {
                    continue;
                }

                m_writer.WriteStartElement("Opponent");
                m_writer.WriteAttributeString("Type", "A");
                m_writer.WriteAttributeString("Code", GetParticipantID(opponent));
                m_writer.WriteAttributeString("Pos", m_pool.GetCompetitorPosition(opponent).ToString());
                m_writer.WriteAttributeString("Organisation", GetOrganisation(opponent));
                m_writer.WriteAttributeString("Date", m_event.DateAndTime.ToString("yyyy-MM-dd"));
                // The bout number is the bout's 1-based place in m_boutOrder; a bout missing from
                // that list gives 0.
                m_writer.WriteAttributeString("Unit", RSCBuilder.Build(m_event, ODFPhase.Pools,
                    m_pool.PoolNum, m_boutOrder.IndexOf(bout) + 1));
                // The score is taken from comp's side of the bout as VDScore.
                m_writer.WriteAttributeString("Result", bout.GetScore(comp).VDScore);

                WriteCompetitorComposition(opponent);
               

                m_writer.WriteEndElement();
            }
        }


        #endregion
    }
    #region Medals - Main
    /// <summary>
    /// Defines a medals document
    /// </summary>
    public class DT_MEDALLISTS : ODFMessage
    {
        /// <summary>
        /// Set by Create and read by GetResultStatus and WriteMedal for the status and the dates.
        /// </summary>
        private FencingEvent m_event;

        #region Public methods

        /// <summary>
        /// Create
        /// </summary>
        public DT_MEDALLISTS(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }

        /// <summary>
        /// Create
        /// </summary>
        public void Create(FencingEvent ev)
        {
            m_event = ev;

            // The message is coded at event level, while each Medal points at the final phase
            // through rscLevel3.
            var rscLevel2 = RSCBuilder.Build(ev, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_MEDALLISTS, rscLevel2, ev.DateAndTime);
            var rscLevel3 = RSCBuilder.Build(ev, ODFPhase.Final, 0, 0);

            BeginCompetition();
            WriteExtendedInfos(ev);

            // Same selection as the discipline document. Finished events use final places 1 to 3
            // without hidden or black-carded results; running ones use current seeds 1 to 3
            // without hidden or excluded entries.
            if (ev.IsFinished)
            {
                foreach (var results in ev.GetFinalResults(GenderMix.Mixed))
                {
                    if (results.Hide || results.BlackCarded)
                    {
                        continue;
                    }
                    int place = results.FinalPlace.Value;
                    if (place >= 1 && place <= 3)
                    {
                        WriteMedal(results.Competitor, place, rscLevel3);
                    }
                }
            }
            else
            {
                var results = ev.CurrentRound.GetResultsSoFar();

                foreach (var r in results)
                {
                    Competitor c = r.Item1;
                    Seed seed = r.Item2;
                    WDXReason? wdxReason = r.Item3;
                    bool bHide = r.Item4;

                    if (bHide)
                        continue;
                    if (wdxReason != null && wdxReason == WDXReason.Exclude)
                        continue;  // Don't report EXC reasons for medal winners

                    if (seed.Value >= 1 && seed.Value <= 3)
                    {
                        WriteMedal(c, seed.Value, rscLevel3);
                    }
                }
            }

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// OFFICIAL when the event is finished. While it is running, UNOFFICIAL once the results so
        /// far contain both a seed 1 and a seed 3, else PARTIAL; seed 2 is not checked.
        /// </summary>
        protected override string GetResultStatus()
        {
            string status = "PARTIAL";
            if (m_event.IsFinished)
            {
                status = "OFFICIAL";
            }
            else
            {
                var results = m_event.CurrentRound.GetResultsSoFar();

                bool bHasY3 = results.Any(r => r.Item2.Value == 3);
                bool bHasY1 = results.Any(r => r.Item2.Value == 1);

                if (bHasY1 && bHasY3)
                {
                    status = "UNOFFICIAL";
                }
            }
            return status;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Writes one Medal element: gold for place 1, silver for 2 and bronze for anything else,
        /// since the callers only pass 1 to 3.
        /// </summary>
        private void WriteMedal(Competitor comp, int place, string rsc)
        {
            string medalType;
            if (place == 1)
            {
                medalType = "ME_GOLD";
            }
            else if (place == 2)
            {
                medalType = "ME_SILVER";
            }
            else
            {
                medalType = "ME_BRONZE";
            }

            m_writer.WriteStartElement("Medal");
            m_writer.WriteAttributeString("Code", medalType);
            m_writer.WriteAttributeString("Unit", rsc);
            // The date is always the event's main date, whereas the discipline document prefers
            // the second day when one is set.
            m_writer.WriteAttributeString("Date", m_event.DateAndTime.ToString("yyyy-MM-dd"));

            WriteCompetitor(comp, false, m_event, null, 1);

            m_writer.WriteEndElement();
        }
        #endregion
    }
    #endregion
}
