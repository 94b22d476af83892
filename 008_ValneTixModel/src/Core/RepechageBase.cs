/*
 * Supplies the shared behaviour for elimination formats whose closing stage is an eight-competitor
 * tree exposed as Final8Tree, together with an optional fence-off for third. SetBoutScores runs a
 * subclass confirmation, delegates scoring to the base class, and calls SeedDependentTrees only
 * when the bout's winner or its out flag shows a change that later trees may depend on. The
 * fence-off helpers link the two bouts of Final8Tree's table 1 to a separate "FO" tree through
 * LoserNextBout and undo that link on removal. Other helpers prepare seed lists: rematch-avoiding
 * swaps before population and tying the third and fourth eliminated seeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public abstract class RepechageBase : EliminationBehavior
    {
        #region Abstract Members

        /// <summary>
        /// Hook that runs before any score is applied; returning false makes SetBoutScores return
        /// false with the bout left as it was.
        /// </summary>
        protected abstract bool DoPreSetBoutScoresConfirmation(EliminationBout bout, BoutScore bs1,
                                                               IChangeElimBoutScoreResponder responder);

        /// <summary>
        /// Tree holding the last eight competitors; the call-room list and the fence-off wiring
        /// read their tables and semifinal bouts from it.
        /// </summary>
        public abstract EliminationTree Final8Tree { get; }

        #endregion

        #region Constructors

        protected RepechageBase() { }

        protected RepechageBase(EliminationRound parentRound)
            : base(parentRound) { }

        #endregion

        #region Override EliminationBehavior

        public override bool AdvancesSingleCompetitor  // Final 8 DE to 1
        {
            get { return true; }
        }

        public override bool SetBoutScores(EliminationBout bout, BoutScore bs1, BoutScore bs2,
                                           IChangeElimBoutScoreResponder responder, ElimBoutChangeTracker ebcTracker)
        {
            if (!DoPreSetBoutScoresConfirmation(bout, bs1, responder))
                return false;

            // The winner and its out flag are captured before scoring so they can be compared with
            // the values read afterwards.
            var prevWinner = bout.GetWinner(out var rfW);

            if (!base.SetBoutScores(bout, bs1, bs2, responder, ebcTracker))
                return false;

            // if set scores modified the active period, the winner could become different from rfW
            var newWinner = bout.GetWinner(out var rfWNew);

            // if the bout winner didn't change, no seed-dependent actions should be needed
            if (prevWinner != null && prevWinner == newWinner)
                return true;

            // if the bout winner wasn't already known for repechage, then this bout couldn't have
            // been a seed-dependent bout
            if (rfW && rfWNew)
                return true;

            // Reached when the winner changed or was previously null, and at least one of the two
            // out flags is false, so trees seeded from this result must be updated.
            SeedDependentTrees(bout);  // Final 8 DE table to 1

            return true;
        }

        /// <summary>
        /// Ties third place: when one eliminated competitor has seed value 3 and another has 4,
        /// both become Seed(3, true). Example: {A:3, B:4} becomes {A:3 tied, B:3 tied}; if either
        /// value is absent the map is unchanged. The writes happen after the key loop ends, so the
        /// dictionary is not changed while it is being enumerated.
        /// </summary>
        protected static void Adjust3TSeeds(ValueSortedDictionary<Competitor, Seed> eliminated)
        {
            Competitor seed3 = null;
            Competitor seed4 = null;
            foreach (Competitor c in eliminated.Keys)
            {
                Seed s = eliminated[c];
                if (s.Value == 3)
                    seed3 = c;
                if (s.Value == 4)
                    seed4 = c;
            }
            if (seed3 != null && seed4 != null)
            {
                eliminated[seed3] = new Seed(3, true);
                eliminated[seed4] = new Seed(3, true);
            }
        }

        /// <summary>
        /// This behaviour offers no strip-assignment bouts, so callers receive null.
        /// </summary>
        public override List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum) => null;

        #endregion

        #region Repechage Inits and Checks

        /// <summary>
        /// Seeds in each tuple are 1-based positions in comps, and null entries (logged as -BYE-)
        /// are allowed. For a tuple (s1, s2, s3), when any prior tree shows that comps[s1-1] met
        /// comps[s2-1], positions s2 and s3 are exchanged in the caller's list, unless s2 and s3
        /// have also met. Tuples run in order and each sees the swaps already made. Example: for
        /// (1, 8, 7), if seeds 1 and 8 met and seeds 8 and 7 did not, positions 8 and 7 trade
        /// places.
        /// </summary>
        protected void DoCompetitorSwaps(List<Competitor> comps, EliminationTree[] priorTrees,
                                         Tuple<int, int, int>[] checkSwapAndSeeds, log4net.ILog log)
        {
            // Check if the competitors specified in the second element of each tuple have already
            // fenced each other in a prior bout.

            // If so, swap this competitor with the other competitor specified by the 3rd element

            foreach (Tuple<int, int, int> tup in checkSwapAndSeeds)
            {
                int seed1 = tup.Item1;
                int seed2 = tup.Item2;

                // Check fencing history to see if other has met this competitor
                foreach (var tree in priorTrees)
                {
                    if (tree.HaveCompetitorsMet(comps[seed1 - 1], comps[seed2 - 1]))
                    {
                        int thisCompSeed = seed2;  // we'll swap this competitor
                        int otherCompSeed = tup.Item3;  // with this one

                        bool doSwap = true;

                        // See if thisComp has also met otherComp
                        foreach (var tree2 in priorTrees)
                        {
                            // The second check scans every prior tree, not only the one that
                            // reported the first meeting.
                            if (tree2.HaveCompetitorsMet(comps[thisCompSeed - 1], comps[otherCompSeed - 1]))
                            {
                                doSwap = false;
                                break;
                            }
                        }

                        if (doSwap)
                        {
                            log.InfoFormat("({0}){1} and ({2}){3} have met previously, " +
                                            "swapping ({4}){5} with ({6}){7}",
                                            seed1, comps[seed1 - 1] != null ? comps[seed1 - 1].ToString() : "-BYE-",
                                            seed2, comps[seed2 - 1] != null ? comps[seed2 - 1].ToString() : "-BYE-",
                                            thisCompSeed, comps[thisCompSeed - 1] != null ? comps[thisCompSeed - 1].ToString() : "-BYE-",
                                            otherCompSeed, comps[otherCompSeed - 1] != null ? comps[otherCompSeed - 1].ToString() : "-BYE-");
                            CompetitorListUtil.Swap(comps, thisCompSeed - 1, otherCompSeed - 1);
                        }
                        else
                        {
                            log.InfoFormat("({0}){1} and ({2}){3} have met previously, " +
                                            "but not swapping (because ({4}){5} has also already been met",
                                            seed1, comps[seed1 - 1] != null ? comps[seed1 - 1].ToString() : "-BYE-",
                                            seed2, comps[seed2 - 1] != null ? comps[seed2 - 1].ToString() : "-BYE-",
                                            otherCompSeed, comps[otherCompSeed - 1] != null ? comps[otherCompSeed - 1].ToString() : "-BYE-");
                        }
                        // Stops at the first tree that reports the meeting, so one tuple makes at
                        // most one swap.
                        break;
                    }
                }
            }
        }

        #endregion

        #region Queries

        /// <summary>
        /// Collects active bouts and bouts with one competitor from every table of every tree in
        /// the round, and adds a single set only when at least one bout was found.
        /// </summary>
        protected virtual void AddUserSelectedBoutsTableSet(List<TreeTableSet> ttSets)
        {
            var bouts = new List<EliminationBout>();
            foreach (var tree in ParentRound.Trees)
            {
                foreach (var tt in tree.Tables)
                {
                    bouts.AddRange(tt.GetActiveBouts(true));
                    bouts.AddRange(tt.GetBoutsWithOneCompetitor(true));
                }
            }
            if (bouts.Any())
                ttSets.Add(new TreeTableSet(bouts));
        }

        /// <summary>
        /// Requests above 8 are capped at 8 and then halved down to 2, so 16 yields tables of size
        /// 8, 4 and 2 from Final8Tree; sizes the tree lacks are skipped. The fence-off table is
        /// appended last when the request exceeds 2 and a fence-off exists.
        /// </summary>
        public override List<ITreeTable> GetCallRoomTables(int callRoomFrom)
        {
            var rval = new List<ITreeTable>();
            if (callRoomFrom > 8)
                callRoomFrom = 8;
            for (int tableSize = callRoomFrom; tableSize > 1; tableSize /= 2)
            {
                var tt = Final8Tree.GetTableOfSize(tableSize);
                if (tt != null)
                    rval.Add(tt);
            }
            if (callRoomFrom > 2 && FenceOffTree != null)
                rval.Add(FenceOffTree.Tables.First());

            return rval;
        }

        #endregion

        #region Queries and Actions - Fence Off for Third

        public override bool FenceOffForThirdAvailable
        {
            get
            {
                // Byes in the round are the only condition that blocks the fence-off here.
                if (ParentRound.NumByes > 0)
                    return false;

                return true;
            }
        }

        public override bool FenceOffForThird
        {
            get => FenceOffTree != null;
            set
            {
                var foTree = FenceOffTree;
                // Returning early when the state already matches makes repeated sets harmless.
                if (value && foTree != null || !value && foTree == null)
                    return; // Already In the right state

                // A round that cannot be edited silently ignores the change.
                if (!ParentRound.IsEditable)
                    return;

                if (value)  // Add for Third Fence Off
                    AddFenceForThird(Final8Tree);
                else
                    RemoveFenceForThird(Final8Tree, FenceOffTree);
            }
        }

        /// <summary>
        /// Adds an "FO" tree and treats bouts 0 and 1 of Final8Tree's table 1 as the semifinals,
        /// whose losers now feed the single fence bout. Losers already decided are placed at once:
        /// the first semifinal fills the first slot and the second semifinal the second, a set out
        /// flag places a bye instead, and an undecided null loser leaves the slot empty.
        /// </summary>
        protected void AddFenceForThird(EliminationTree final8tree)
        {
            var foTree = ParentRound.AddTree("FO", 2, 1);

            var sf1 = final8tree.GetTableBout(1, 0);
            var sf2 = final8tree.GetTableBout(1, 1);
            var fenceBout = foTree.GetTableBout(0, 0);

            sf1.LoserNextBout = fenceBout;
            sf2.LoserNextBout = fenceBout;

            var comp1 = sf1.GetLoser(true, out var rfW);
            if (rfW)
                fenceBout.SetBye(true);
            else if (comp1 != null)
                fenceBout.SetCompetitor(comp1, true);

            var comp2 = sf2.GetLoser(true, out rfW);
            if (rfW)
                fenceBout.SetBye(false);
            else if (comp2 != null)
                fenceBout.SetCompetitor(comp2, false);
        }

        /// <summary>
        /// Clears the fence bout's scores, unlinks both semifinals and removes the tree by its own
        /// number; nothing happens when the tree or its bout is missing.
        /// </summary>
        private void RemoveFenceForThird(EliminationTree final8tree, EliminationTree foTree)
        {
            if (foTree != null)
            {
                var eliminating = foTree.GetTableBout(0, 0);
                if (eliminating != null)
                {
                    eliminating.ClearScores();

                    var sf1 = final8tree.GetTableBout(1, 0);
                    var sf2 = final8tree.GetTableBout(1, 1);
                    sf1.LoserNextBout = null;
                    sf2.LoserNextBout = null;

                    ParentRound.RemoveTree(foTree.TreeNum);
                }
            }
        }

        #endregion

    }
}
