/*
 * Models one single-elimination bracket as an ordered list of tables whose sizes halve from the
 * first table to the last. Unless the tree is being loaded, the constructor builds the tables from
 * the seed placements made by BuildSeedTables. It then links each bout's winner to a bout in the
 * following table. PopulateTree fills only the first table, then walks the tables in order and
 * pushes byes and the winners of bye bouts forward along those links. Most other members forward
 * to the TreeTable at an index or ask the same question of every table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class EliminationTree : FTPublishableEntity, IEliminationTree
    {
        [UsedImplicitly]
        protected EliminationTree()
        {
            
        }

        /// <summary>
        /// When bLoadingFtx is true, the table list stays empty and no bout links are made,
        /// although numTables is still stored.
        /// </summary>
        public EliminationTree (EliminationRound parentRound, int treeNum, string treeName,
                                int treeSize, int numTables, Guid guid, bool bLoadingFtx) :
            base(guid)
        {
            m_parentRound = parentRound;
            m_treeNum = treeNum;
            m_treeName = treeName;
            m_treeSize = treeSize;
            m_numTables = numTables;
            m_tables = new List<TreeTable>();

            if (!bLoadingFtx)
            {
                // One list of seed placements is built here and shared by every table.
                List<int[]> seedTables = BuildSeedTables(treeSize);

                // Sizes halve by integer division, so treeSize 32 with numTables 3 gives tables of
                // 32, 16 and 8.
                int cur_size = treeSize;
                for (var i = 0; i < numTables; i++)
                {
                    var table = new TreeTable(this, i, cur_size, seedTables);
                    m_tables.Add(table);
                    cur_size /= 2;
                }

                // This must run after every table exists, because links point into the following
                // table.
                SetupBoutLinks();
            }
        }

        public virtual EliminationRound ParentRound
        {
            get { return m_parentRound; }
        }

        public virtual string Name
        {
            get { return m_treeName; }
        }

        public virtual int TreeNum
        {
            get { return m_treeNum; }
        }

        public virtual int TreeSize
        {
            get { return m_treeSize; }
        }

        /// <summary>
        /// For example, a final table of size 8 gives 4. Last() throws when the tree has no tables.
        /// </summary>
        public virtual int EndSize
        {
            get
            {
                var finalTable = m_tables.Last();
                return finalTable.TableSize / 2;
            }
        }
        public virtual IEnumerable<TreeTable> Tables
        {
            get { return m_tables; }
        }

        public virtual IEnumerable<ITreeTable> ITables
        {
            get { return m_tables; }
        }

        public virtual int NumTables
        {
            get { return m_numTables; }
        }

        public virtual bool IsDeTo1
        {
            get
            {
                // This is a first and last as a rep16 has E-G in a tree with three tables
                TreeTable lastTable = m_tables.Last();
                return lastTable.NumBouts == 1;
            }
        }


        /// <summary>
        /// Bout b of one table feeds bout b/2 of the next, so bouts 0 and 1 feed bout 0 and bouts 2
        /// and 3 feed bout 1. Bouts in the last table get no WinnerNextBout, and loser links are
        /// not set here.
        /// </summary>
        private void SetupBoutLinks()
        {
            for (int tableNum = 0; tableNum < m_tables.Count; tableNum++)
            {
                var curTable = m_tables[tableNum];
                var nextTable = (tableNum == m_tables.Count-1 ? null : m_tables[tableNum+1]);

                for (int boutNum = 0; boutNum < curTable.NumBouts; boutNum++)
                {
                    EliminationBout curBout = curTable[boutNum];

                    if (nextTable != null)
                        curBout.WinnerNextBout = nextTable[boutNum / 2];
                }
            }
        }

        /// <summary>
        /// Entry k holds the placement order for a table of size 2^k. Entries are added up to the
        /// largest power of two not above treeSize, and the [1] entry is always present because of
        /// the do-while. Tracing size 4 from [1,2] gives [1,4,3,2]. Size 8 then gives
        /// [1,8,5,4,3,6,7,2].
        /// </summary>
        public static List<int[]> BuildSeedTables (int treeSize)
        {
            var seedTables = new List<int[]>();

            int curNum = 0;
            int curSize = 1;
            do
            {
                var curTable = new int[curSize];
                if (curSize == 1)
                {
                    curTable[0] = 1;
                }
                else
                {
                    var prevTable = seedTables[curNum-1];
                    for (int i = 0; i < curSize; i += 2)
                    {
                        int prevSeed = prevTable[i / 2];
                        // Each pair sums to curSize+1, so the top remaining seed meets the bottom
                        // one.
                        int oppSeed = curSize+1 - prevSeed;
                        // An odd seed from the previous table keeps the upper slot, and an even
                        // seed takes the lower one.
                        if (prevSeed % 2 == 1)
                        {
                            curTable[i] = prevSeed;
                            curTable[i + 1] = oppSeed;
                        }
                        else
                        {
                            curTable[i] = oppSeed;
                            curTable[i+1] = prevSeed;
                        }
                    }
                }

                seedTables.Add(curTable);
                curSize *= 2;
                curNum++;
            } while (curSize <= treeSize);

            return seedTables;
        }

        /// <summary>
        /// Only the first table receives comps. Later tables are reached by propagation, and
        /// because tables are visited in order, a bye pushed into table 1 is seen when table 1 is
        /// visited, so byes cascade down the tree.
        /// </summary>
        public virtual List<ElimSwapLog> PopulateTree (List<Competitor> comps, int randomizeStartSeed = 0, int randomizeEndSeed = 0)
        {
            List<ElimSwapLog> retVal = m_tables[0].PopulateTable(comps, randomizeStartSeed, randomizeEndSeed);

            // Go through all bouts in all tables and if they have byes setup the next bout appropriately
            foreach (TreeTable t in m_tables)
            {
                foreach (EliminationBout b in t.Bouts)
                {
                    if (b.TopBye || b.BottomBye)
                    {
                        if (b.WinnerNextBout != null)
                        {
                            // A bye winner sends a bye forward. A real winner is placed in the
                            // next bout, and a null winner without a bye changes nothing.
                            Competitor winner = b.GetWinner(out bool bByeWinner);
                            if (bByeWinner)
                            {
                                b.WinnerNextBout.SetBye(b.IsTopBout);
                            }
                            else if (winner != null)
                            {
                                b.WinnerNextBout.SetCompetitor(winner, b.IsTopBout);
                            }
                        }
                    }

                    // The winner case is handled above
                    if (b.TopBye && b.LoserNextBout != null)
                        b.LoserNextBout.SetBye(b.IsTopBout);

                    // A bye on either side gives the loser bout a bye in the IsTopBout slot. When
                    // both sides are byes, SetBye is called twice for that slot.
                    if (b.BottomBye && b.LoserNextBout != null)
                        b.LoserNextBout.SetBye(b.IsTopBout);
                }
            }

            // This is recorded once, after all propagation has finished.
            RecordChange(true);

            return retVal;
        }

        /// <summary>
        /// Only table tn is cleared. Later tables keep whatever was propagated into them.
        /// </summary>
        public virtual void ClearTreeTableBouts (int tn)
        {
            m_tables[tn].ClearTableBouts();
            RecordChange(true);
        }

        public virtual void ClearAllBouts()
        {
            foreach (TreeTable tt in m_tables)
                tt.ClearTableBouts();
            RecordChange(true);
        }

        /// <summary>
        /// A null competitor never counts as having met anyone.
        /// </summary>
        public virtual bool HaveCompetitorsMet (Competitor c1, Competitor c2)
        {
            if (c1 == null || c2 == null)
                return false;

            foreach (TreeTable tt in m_tables)
            {
                if (tt.HaveCompetitorsMet(c1, c2))
                    return true;
            }
            return false;
        }

        public virtual int GetTableSize (int tableNum)
        {
            return m_tables[tableNum].TableSize;
        }

        /// <summary>
        /// Only the last table is checked. The tree counts as complete once its final table is
        /// fenced.
        /// </summary>
        public virtual bool AllTreeBoutsFenced => m_tables.Last().AllBoutsFenced;
        public virtual bool AllTableBoutsFenced (int tableNum)
        {
            return m_tables[tableNum].AllBoutsFenced;
        }

        public virtual bool HasStrips => m_tables.Any(t => t.HasStrips);
        public virtual bool AnyTableBoutsFenced (int tableNum)
        {
            return m_tables[tableNum].AnyBoutsFenced;
        }

        public virtual IEnumerable<Competitor> GetTableWinnersSeeded (int tableNum, bool bIncludeByes)
        {
            return m_tables[tableNum].GetTableWinnersSeeded(bIncludeByes);
        }

        public virtual IEnumerable<Competitor> GetTableLosersSeeded (int tableNum, bool bWDXAsByes,
                                                                     bool bIncludeByes, bool bIncludeDoubleWDXLosers)
        {
            return m_tables[tableNum].GetTableLosersSeeded(bWDXAsByes, bIncludeByes, bIncludeDoubleWDXLosers);
        }

        /// <summary>
        /// Returns null when no table has that size.
        /// </summary>
        public virtual TreeTable GetTableOfSize (int size)
        {
            return m_tables.SingleOrDefault(t => t.TableSize == size);
        }

        /// <summary>
        /// Returns -1 when no table has that size.
        /// </summary>
        public virtual int GetTableNumOfSize (int size)
        {
            var tt = m_tables.SingleOrDefault (t => t.TableSize == size);
            return tt != null ? tt.TableNum : -1;
        }

        /// <summary>
        /// True only if every bout has byes on both sides. It is also true when there are no
        /// tables.
        /// </summary>
        public virtual bool EntirelyByes
        {
            get
            {
                foreach (TreeTable t in m_tables)
                {
                    foreach (EliminationBout b in t.Bouts)
                    {
                        if (!b.TopBye || !b.BottomBye)
                            return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The result is the latest of the tree's own change time and every table's LastChange.
        /// </summary>
        public override DateTime LastChangeForSave
        {
            get
            {
                var retVal = base.LastChangeForSave;
                foreach (TreeTable t in m_tables)
                {
                    DateTime change = t.LastChange;
                    if (change > retVal)
                        retVal = change;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Out-of-range indices return null instead of throwing.
        /// </summary>
        public virtual EliminationBout GetTableBout (int tableNum, int boutNum)
        {
            if (tableNum >= m_tables.Count) return null;
            if (tableNum < 0) return null;
            TreeTable tb = m_tables[tableNum];
            if (boutNum >= tb.NumBouts) return null;
            if (boutNum < 0) return null;
            return tb[boutNum];
        }

        /// <summary>
        /// Tables are scanned in order. With bCurTableOnly, scanning stops after the first table
        /// that has active bouts, so only that table's bouts are returned.
        /// </summary>
        public virtual IEnumerable<EliminationBout> GetActiveBouts(bool bCurTableOnly)
        {
            var retVal = new List<EliminationBout>();
            foreach (TreeTable tt in m_tables)
            {
                IEnumerable<EliminationBout> activeBouts = tt.GetActiveBouts(false);
                retVal.AddRange (activeBouts);
                if (bCurTableOnly && activeBouts.Any())
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Returns the size of the first table that is not fully fenced, or 0 when every table is
        /// done.
        /// </summary>
        public virtual int GetActiveTableSize()
        {
            foreach (TreeTable tt in m_tables)
            {
                if (!tt.AllBoutsFenced)
                    return tt.TableSize;
            }
            return 0;
        }
        /// <summary>
        /// Appends matches from each table to the caller's list, in table order.
        /// </summary>
        public virtual void CollectMatchesForTeam (Team t, List<ITeamMatch> matches)
        {
            foreach (TreeTable tb in m_tables)
                tb.CollectMatchesForTeam(t, matches);
        }

        public virtual void CollectUsedReferees (List<Referee> refList)
        {
            foreach (TreeTable tb in m_tables)
                tb.CollectUsedReferees (refList);
        }

        public virtual void CollectRefereedBouts (Referee r, bool bVideo, List<EliminationBout> bouts)
        {
            foreach (TreeTable tb in m_tables)
                tb.CollectRefereedBouts (r, bVideo, bouts);
        }

        public virtual bool IsRefInUse (Referee r)
        {
            return m_tables.Any(t => t.IsRefInUse(r));
        }

        private EliminationRound	m_parentRound;
        private int					m_treeNum;
        private string				m_treeName;
        private int					m_treeSize;
        /// <summary>
        /// This is the count passed to the constructor, not derived from m_tables.
        /// </summary>
        private int					m_numTables;
        private IList<TreeTable>    m_tables;
    }
}
