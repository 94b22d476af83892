/*
 * Builds a read-only display model of one pool from PoolData. The constructor copies event flags,
 * wraps each competitor in a view model, then puts both scores of every bout into a square grid
 * indexed by competitor position. It also wraps any assigned referees. Callers read the grid
 * through GetScore, using the same indices as the Competitors order, and nothing changes after
 * construction.
 */
using ValneTix.Model.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
    public class PoolViewModel
    {
        private List<PoolCompetitorViewModel> m_comps;
        private IEnumerable<RefereeViewModel> m_roundRefs;
        private RefereeViewModel m_referee1;
        private RefereeViewModel m_referee2;
        /// <summary>
        /// Row is the competitor whose score is stored and column is the opponent, so [i,j] and
        /// [j,i] hold the two sides of one bout; pairs without a bout stay null.
        /// </summary>
        private BoutScoreViewModel[,] m_scores;

        public PoolViewModel(PoolData pd, IEnumerable<RefereeViewModel> roundRefs,
            ICompetitorNameBuilder nb, IRefereeNameBuilder rnb, bool bOverrideFIE, string overrideConfed)
        {
            this.PoolNum = pd.PoolNum;
            this.StripNum = pd.StripNum;
            this.IsTeamPool = pd.ParentRound.ParentEvent.Type == EventType.Team;
            this.IsFIE = pd.ParentRound.ParentEvent.Authority.UseFIERules;
            this.IsABCMatch = pd.ParentRound.ParentEvent.TeamType == TeamType.ABC;
            this.Weapon = pd.ParentRound.ParentEvent.Weapon;
            this.Gender = pd.ParentRound.ParentEvent.GenderMix;

            m_comps = new List<PoolCompetitorViewModel>();
            foreach (var item in pd.AllCompetitors)
            {
                WDXReason? wdx = pd.ParentRound.GetWDXReason(item);
                PoolResult pr = pd.GetResult(item);
                m_comps.Add(new PoolCompetitorViewModel(item, nb, wdx, pr));
            }
            // Must follow the competitor loop, because the grid size and the indices looked up
            // below both come from m_comps order.
            m_scores = new BoutScoreViewModel[m_comps.Count, m_comps.Count];
            foreach (var item in pd.Bouts)
            {
                PoolBout pb = item;
                // An ID missing from AllCompetitors gives -1, and the array write below then
                // throws IndexOutOfRangeException.
                int i1 = m_comps.FindIndex((ci) => (ci.ID == pb.Competitor1.ID));
                int i2 = m_comps.FindIndex((ci) => (ci.ID == pb.Competitor2.ID));
                if (IsABCMatch)
                {
                    // Each side of an ABC team match gets its own three scores, while the
                    // NotFenced flags are written identically into both cells.
                    m_scores[i1, i2] = new BoutScoreViewModel(item.ABCTeamMatch.Score1A, item.ABCTeamMatch.Score1B, 
                        item.ABCTeamMatch.Score1C, item.ABCTeamMatch.NotFencedA, 
                        item.ABCTeamMatch.NotFencedB, item.ABCTeamMatch.NotFencedC);
                    m_scores[i2, i1] = new BoutScoreViewModel(item.ABCTeamMatch.Score2A, item.ABCTeamMatch.Score2B, 
                        item.ABCTeamMatch.Score2C, item.ABCTeamMatch.NotFencedA,
                        item.ABCTeamMatch.NotFencedB, item.ABCTeamMatch.NotFencedC);
                }
                else
                {
                    // Example: a bout with Score1 5 and Score2 3 between competitors at indices 0
                    // and 2 puts 5 in [0,2] and 3 in [2,0].
                    m_scores[i1, i2] = new BoutScoreViewModel(item.Score1);
                    m_scores[i2, i1] = new BoutScoreViewModel(item.Score2);
                }
            }

            // Referee view models exist only when a referee is assigned, so Referee1 and Referee2
            // can be null.
            if (pd.Referee1 != null)
            {
                m_referee1 = new RefereeViewModel(pd.Referee1, pd.ParentRound.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
            }
            if (pd.Referee2 != null)
            {
                m_referee2 = new RefereeViewModel(pd.Referee2, pd.ParentRound.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
            }

            // Kept as the caller's reference, so RoundRefs enumerates that same sequence.
            m_roundRefs = roundRefs;
        }


        public int PoolNum { get; }
        public string StripNum { get; }
        public bool IsTeamPool { get; }
        public bool IsFIE { get; }
        public bool IsABCMatch { get; }
        public Weapon Weapon { get; }

        public GenderMix Gender { get; }
        // The competitors in the pool
        public IEnumerable<PoolCompetitorViewModel> Competitors => m_comps;
        public RefereeViewModel Referee1 => m_referee1;
        public RefereeViewModel Referee2 => m_referee2;
        // The list of referees assigned to the round
        public IEnumerable<RefereeViewModel> RoundRefs => m_roundRefs;
        public int PoolSize => m_comps.Count;

        // All bouts fed through the constructor are processed into an NxN table showing all possible bout scores
        public BoutScoreViewModel GetScore(int row, int col)
        {
            // Returns null on the diagonal and for unplayed pairs, and throws for indices outside
            // 0 to PoolSize-1.
            return m_scores[row, col];
        }
    }
}
