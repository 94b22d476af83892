/*
 * Flattens an ABCTeamMatch into read-only strings and flags that are published inside a pool bout
 * DTO. The constructor copies the side and completion flags and the event Guid, which it reaches
 * through the bout, round and event parents. For each of legs A, B and C it also copies the two
 * fencer Guids and both scores, skipping any leg flagged as not fenced. Guids are written as 32
 * uppercase hex digits without hyphens, and anything not copied stays null.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// This is all the fields of the ABCTeamMatch model object which need to go up
    /// on the server. This DTO is nested as part of the HLRPoolBoutDTO in the
    /// 'ABCTeamMatch' optional field.
    /// </summary>
    public class HLRABCTeamMatch
    {
        /// <summary>
        /// Reads match.ParentBout, its ParentRound and that round's ParentEvent without null
        /// checks, so the match must already be attached to a bout inside an event.
        /// </summary>
        public HLRABCTeamMatch(ABCTeamMatch match)
        {
            Team1OnLeft = match.Team1OnLeft;
            Completed = match.Completed;
            EventGuid = match.ParentBout.ParentRound.ParentEvent.Guid.ToString("N").ToUpper();

            // A leg marked NotFencedA leaves all four of its fields null, so the receiver gets no
            // fencers and no scores for it; legs B and C follow the same pattern.
            if (!match.NotFencedA)
            {
                if (match.Fencer1A != null)
                {
                    Fencer1AGuid = match.Fencer1A.Guid.ToString("N").ToUpper();
                }
                if (match.Fencer2A != null)
                {
                    Fencer2AGuid = match.Fencer2A.Guid.ToString("N").ToUpper();
                }
                // The scores are copied from VDScore whether or not the fencers above were set.
                Score1A = match.Score1A.VDScore;
                Score2A = match.Score2A.VDScore;
            }

            if (!match.NotFencedB)
            {
                if (match.Fencer1B != null)
                {
                    Fencer1BGuid = match.Fencer1B.Guid.ToString("N").ToUpper();
                }
                if (match.Fencer2B != null)
                {
                    Fencer2BGuid = match.Fencer2B.Guid.ToString("N").ToUpper();
                }
                Score1B = match.Score1B.VDScore;
                Score2B = match.Score2B.VDScore;
            }

            if (!match.NotFencedC)
            {
                if (match.Fencer1C != null)
                {
                    Fencer1CGuid = match.Fencer1C.Guid.ToString("N").ToUpper();
                }
                if (match.Fencer2C != null)
                {
                    Fencer2CGuid = match.Fencer2C.Guid.ToString("N").ToUpper();
                }
                Score1C = match.Score1C.VDScore;
                Score2C = match.Score2C.VDScore;
            }

            if (match.ParentBout.Referee1 != null)
            {
                RefereeGuid = match.ParentBout.Referee1.Guid.ToString("N").ToUpper();
            }
        }

        #region Public properties (DTO fields)
        public string EventGuid { get; }

        public bool Team1OnLeft { get; }

        public bool Completed { get; }

        public string Fencer1AGuid { get; }

        public string Fencer1BGuid { get; }

        public string Fencer1CGuid { get; }

        public string Fencer2AGuid { get; }

        public string Fencer2BGuid { get; }

        public string Fencer2CGuid { get; }

        public string Score1A { get; }

        public string Score1B { get; }

        public string Score1C { get; }

        public string Score2A { get; }

        public string Score2B { get; }

        public string Score2C { get; }

        public string RefereeGuid { get; }
        #endregion
    }
}
