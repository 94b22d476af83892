/*
 * Publishes one bout of a pool, with the pool as parent, and decides which competitor is shown on
 * the left. Plain and team bouts carry sides, scores and winner. Team bouts without an ABC match
 * also carry the encounter version, strip, start time and, once completed, referees. ABC bouts set
 * their sides from the match and nest an HLRABCTeamMatch holding every leg. The two competitors
 * are found from the PoolBoutPair's 1-based numbers.
 */
using ValneTix.Model.Core;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    public class HLRPoolBoutDTO : HLRBaseDTO
    {
        /// <summary>
        /// boutNum comes from the caller; the pair gives the two competitors' positions within
        /// bout.Pool.AllCompetitors.
        /// </summary>
        public HLRPoolBoutDTO(int boutNum, PoolBout bout, PoolBoutPair pbp)
            : base(HLR_DTOTypes.kPoolBout, bout, bout.Pool)
        {
            // The version comes from the pool, not the bout, so every bout of a pool reports the
            // same BoutVersion.
            BoutVersion = bout.Pool.BoutVersion;
            BoutNum = boutNum;

            // Only a team encounter without an ABC match enters this branch; an ABC bout takes the
            // else branch and reports its referee through the nested HLRABCTeamMatch.
            if (bout.HasTeamMatch && (bout.ABCTeamMatch == null))
            {
                TeamEncVersion = bout.ITeamMatch.EncounterVersion;
                HasSetupTeamMatch = bout.ITeamMatch.AnyFencersSet;

                StripNum = bout.StripNum;
                StartTime = (bout.StartTime.HasValue) ? (bout.StartTime.Value.ToString("s")) : null;
                // Referees are sent only after the bout is completed; until then both Guids stay
                // null.
                if (bout.Completed)
                {
                    if (bout.Referee1 != null)
                    {
                        Referee1Guid = bout.Referee1.Guid.ToString("N").ToUpper();
                    }
                    if (bout.Referee2 != null)
                    {
                        Referee2Guid = bout.Referee2.Guid.ToString("N").ToUpper();
                    }
                }
            }
            else
            {
                // -1 stands for no team encounter, alongside HasSetupTeamMatch set to false.
                TeamEncVersion = -1;
                HasSetupTeamMatch = false;
            }

            int CompNum1 = pbp.CompetitorNum1;
            int CompNum2 = pbp.CompetitorNum2;

            // Positions are 1-based, so CompetitorNum1 = 3 picks ElementAt(2); a number beyond the
            // pool's size makes ElementAt throw.
            Competitor c1 = bout.Pool.AllCompetitors.ElementAt(CompNum1 - 1);
            Competitor c2 = bout.Pool.AllCompetitors.ElementAt(CompNum2 - 1);

            if (bout.ABCTeamMatch == null)
            {
                BoutScore s1 = bout.GetScore(c1);
                BoutScore s2 = bout.GetScore(c2);

                if (bout.HasTeamMatch)
                {
                    // In a team encounter the left side follows ITeamMatch.TeamLeft: when c1 is
                    // that team it goes left, otherwise the pair is swapped.
                    if (c1 == bout.ITeamMatch.TeamLeft)
                    {
                        LeftCompGuid = c1.Guid.ToString("N").ToUpper();
                        LeftCompNum = CompNum1;

                        RightCompGuid = c2.Guid.ToString("N").ToUpper();
                        RightCompNum = CompNum2;

                        if (bout.Completed)
                        {
                            LeftScore = s1.Score;
                            RightScore = s2.Score;

                            // The winner is judged from c1's score only: if s1 is not a victory,
                            // c2 is named winner.
                            WinnerGuid = (s1.Victory) ? (LeftCompGuid) : (RightCompGuid);
                        }
                    }
                    else // flip around...
                    {
                        RightCompGuid = c1.Guid.ToString("N").ToUpper();
                        RightCompNum = CompNum1;

                        LeftCompGuid = c2.Guid.ToString("N").ToUpper();
                        LeftCompNum = CompNum2;
                        if (bout.Completed)
                        {
                            RightScore = s1.Score;
                            LeftScore = s2.Score;

                            WinnerGuid = (s1.Victory) ? (RightCompGuid) : (LeftCompGuid);
                        }
                    }
                }
                else
                {
                    // The competitor with more left-handed fencers goes on the left.
                    if (c1.NumLeftys > c2.NumLeftys)
                    {
                        RightCompGuid = c2.Guid.ToString("N").ToUpper();
                        RightCompNum = CompNum2;

                        LeftCompGuid = c1.Guid.ToString("N").ToUpper();
                        LeftCompNum = CompNum1;

                        if (bout.Completed)
                        {
                            RightScore = s2.Score;
                            LeftScore = s1.Score;

                            WinnerGuid = (s1.Victory) ? (LeftCompGuid) : (RightCompGuid);
                        }
                    }
                    else
                    {
                        // Equal counts also land here, so with one lefty each, c1 goes right and
                        // c2 goes left.
                        RightCompGuid = c1.Guid.ToString("N").ToUpper();
                        RightCompNum = CompNum1;

                        LeftCompGuid = c2.Guid.ToString("N").ToUpper();
                        LeftCompNum = CompNum2;

                        if (bout.Completed)
                        {
                            RightScore = s1.Score;
                            LeftScore = s2.Score;

                            WinnerGuid = (s1.Victory) ? (RightCompGuid) : (LeftCompGuid);
                        }
                    }
                }
            }
            else
            {
                // We might not know which team is team1 or team2 here, because we could be
                // in a results only situation with no information about the active LR, etc.

                if (bout.ABCTeamMatch.Team1OnLeft)
                {
                    LeftCompGuid = bout.ABCTeamMatch.Team1.Guid.ToString("N").ToUpper();
                    // The number is matched to Team1 by comparing it with c1, falling back to
                    // CompNum2, so Team1 need not be the pair's first competitor.
                    LeftCompNum =
                        (bout.ABCTeamMatch.Team1 == c1) ?
                        (CompNum1) :
                        (CompNum2);

                    RightCompGuid = bout.ABCTeamMatch.Team2.Guid.ToString("N").ToUpper();
                    RightCompNum =
                        (bout.ABCTeamMatch.Team2 == c2) ?
                        (CompNum2) :
                        (CompNum1);
                }
                else
                {
                    LeftCompGuid = bout.ABCTeamMatch.Team2.Guid.ToString("N").ToUpper();
                    LeftCompNum =
                        (bout.ABCTeamMatch.Team2 == c2) ?
                        (CompNum2) :
                        (CompNum1);

                    RightCompGuid = bout.ABCTeamMatch.Team1.Guid.ToString("N").ToUpper();
                    RightCompNum =
                        (bout.ABCTeamMatch.Team1 == c1) ?
                        (CompNum1) :
                        (CompNum2);
                }

                // Summarize the completed scores
                if (bout.Completed)
                {
                    // The winner is whoever has more victories across the ABC scores; a tie, such
                    // as 2 to 2, names c2.
                    BoutScore[] c1Scores = bout.GetABCScores(c1);
                    BoutScore[] c2Scores = bout.GetABCScores(c2);
                    int vics1 = c1Scores.Count(s => s.Victory == true);
                    int vics2 = c2Scores.Count(s => s.Victory == true);
                    WinnerGuid = (vics1 > vics2) ?
                        (c1.Guid.ToString("N").ToUpper()) :
                        (c2.Guid.ToString("N").ToUpper());
                }

                // Send the complete set of dual-team-versus-team match information
                ABCTeamMatch = new HLRABCTeamMatch(bout.ABCTeamMatch);
            }
        }

        #region Public properties (DTO fields)
        public int BoutVersion { get; }

        public int BoutNum { get; }

        public string WinnerGuid { get; }

        public int LeftCompNum { get; }

        public string LeftCompGuid { get; }

        /// <summary>
        /// Null until the bout is completed, and for ABC bouts.
        /// </summary>
        public int? LeftScore { get; }

        public string RightCompGuid { get; }

        public int RightCompNum { get; }

        public int? RightScore { get; }

        public int TeamEncVersion { get; }

        public bool HasSetupTeamMatch { get; }

        public string StripNum { get; }

        public string StartTime { get; }

        public string Referee1Guid { get; }

        public string Referee2Guid { get; }

        /// <summary>
        /// Null for every bout that has no ABC match.
        /// </summary>
        public HLRABCTeamMatch ABCTeamMatch { get; }
        #endregion
    }
}
