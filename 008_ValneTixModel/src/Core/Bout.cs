/*
 * Models one bout between two competitors as a change-tracked entity: both sides, their scores,
 * timing, strip, up to four referees with no-signature flags, penalty cards, video appeals and a
 * set of recorded bout actions. Setters compare against the stored value and call RecordChange
 * only on a real change, so the base class sees each edit once. Team-match links sit in one
 * single-slot set per kind, and ITeamMatch, NumTeamEncounters, SetScore and ClearScores each walk
 * those kinds in a fixed order and act on the first one present. Live-scoring queries sort the
 * bout actions by ActionIndex and read the last relevant action as the current state.
 * LastChangeForSave folds each linked team match's LastChange into the bout's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Subclasses supply AcceptVisitor, ParentRound and IsPrinted, and are the only callers of the
    /// protected SetXxxTeamMatch methods that link a bout to its team match.
    /// </summary>
    public abstract class Bout : FTPublishableEntity
    {
        #region Public Members
        #region Construction & Lifetime Management Helpers
        /// <summary>
        /// Marked as used implicitly for callers that create instances without arguments; both
        /// competitors stay null until a subclass assigns the protected fields.
        /// </summary>
        [UsedImplicitly]
        protected Bout()
        {
        }

        /// <summary>
        /// The scores are not taken here; both start as the fresh BoutScore objects from the field
        /// initializers, and the guid goes to the base as the entity identity.
        /// </summary>
        protected Bout(Competitor c1, Competitor c2, Guid guid)
            : base(guid)
        {
            m_competitor1 = c1;
            m_competitor2 = c2;
        }

        #endregion

        #region Visitor
        /// <summary>
        /// Each subclass dispatches to the visitor member for its own type, passing args through
        /// and returning whatever the visitor returns.
        /// </summary>
        public abstract object AcceptVisitor(IBoutVisitor visitor, params object[] args);
        #endregion

        #region Competitor1
        public virtual Competitor Competitor1
        {
            get { return m_competitor1; }
        }
        #endregion

        #region Competitor2
        public virtual Competitor Competitor2
        {
            get { return m_competitor2; }
        }
        #endregion

        #region Score1
        /// <summary>
        /// The backing field is readonly, so the same BoutScore object is returned for the bout's
        /// whole life and SetScore changes it in place through Set.
        /// </summary>
        public virtual BoutScore Score1
        {
            get { return m_score1; }
        }
        #endregion

        #region Score2
        public virtual BoutScore Score2
        {
            get { return m_score2; }
        }
        #endregion

        #region Completed
        /// <summary>
        /// When an ABCTeamMatch is linked its own Completed wins outright; for every other case,
        /// including the other team-match kinds, the bout is complete only once neither side's
        /// score is Undetermined.
        /// </summary>
        public virtual bool Completed
        {
            get
            {
                if (ABCTeamMatch != null)
                {
                    return ABCTeamMatch.Completed;
                }
                return ! m_score1.Undetermined && ! m_score2.Undetermined;
            }
        }
        #endregion

        #region OnStrip
        /// <summary>
        /// Uses the parameterless RecordChange, which the FinishTime comment calls a trivial
        /// change, while StartTime, StripNum, referees and scores pass true.
        /// </summary>
        public virtual bool OnStrip
        {
            get { return m_bOnStrip; }
            set
            {
                if (m_bOnStrip != value)
                {
                    m_bOnStrip = value;
                    RecordChange();
                }
            }
        }
        #endregion

        #region StartTime
        /// <summary>
        /// Nullable comparison treats null versus a value as a change, so clearing or first setting
        /// the time records it; equal values record nothing.
        /// </summary>
        public virtual DateTime? StartTime
        {
            get { return m_startTime; }
            set
            {
                if (m_startTime != value)
                {
                    m_startTime = value;
                    RecordChange(true);
                }
            }
        }
        #endregion

        #region FinishTime
        /// <summary>
        /// Write-once rule: with 10:00 stored, setting 10:05 is silently ignored; to change it, set
        /// null first (recorded) and then 10:05 (recorded, since the field is now null).
        /// </summary>
        public virtual DateTime? FinishTime
        {
            get { return m_finishTime; }
            set
            {
                if (m_finishTime != value)
                {
                    // It may be cleared, but not changed once it has been set.  Trivial change.
                    if (value == null || m_finishTime == null)
                    {
                        m_finishTime = value;
                        RecordChange();
                    }
                }
            }
        }
        #endregion

        #region StripNum
        /// <summary>
        /// The stored value is normalized before the change check: a comma list of three or more
        /// same-prefix, same-length strips with consecutive numbers collapses to a range, and
        /// anything else is stored as clamped.
        /// </summary>
        public virtual string StripNum
        {
            get { return m_stripNum; }
            set
            {
                // Clamping happens first, so both the range detection and the stored value work on
                // the clamped string.
                string sClampVal = value.ClampLength(250);

                // Now, try to clean up any strip ranges
                try
                {
                    if (sClampVal.Contains(","))
                    {
                        // Splitting on both comma and space with RemoveEmptyEntries turns "A1, A2,
                        // A3" into exactly ["A1","A2","A3"], with no blank parts from the space
                        // after each comma.
                        string[] sParts = sClampVal.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Two parts are never collapsed: "A1,A2" is kept as written.
                        if (sParts.Length > 2)
                        {
                            // sParts[0] is never empty thanks to RemoveEmptyEntries, so indexing
                            // its first character cannot go out of range here.
                            char chFirst = sParts[0][0];
                            int iStripLen = sParts[0].Length;

                            // The equal-length check rejects mixes such as "A9,A10,A11", so a
                            // prefix plus fixed-width number is all that is ever collapsed.
                            bool bStripLenWorks = sParts.All(p => (p.Length == iStripLen));
                            bool bStripCharWorks = sParts.All(p => (p[0] == chFirst));

                            if (bStripLenWorks && bStripCharWorks)
                            {
                                // A one-character part gives Substring(1) an empty string and a
                                // non-digit suffix such as "AB" fails to parse; either throws into
                                // the empty catch below, leaving the clamped input unchanged.
                                int[] nums = sParts.Select(p => int.Parse(p.Substring(1))).OrderBy(i => i).ToArray();
                                int nMin = nums.Min();
                                int nMax = nums.Max();

                                // Contiguity is judged by count: "A1,A2,A4" gives 4-1+1=4 against
                                // 3 parts and is kept; duplicates such as "A1,A1,A2" give 2
                                // against 3 and are kept too.
                                if ((nMax - nMin + 1) == nums.Length)
                                {
                                    // Whoo.  Hobbity hobbity.  We found it....
                                    sClampVal = string.Format("{0}{1}-{0}{2}", chFirst, nMin, nMax);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // Compared after normalization, so setting "A1,A2,A3" when "A1-A3" is already
                // stored records no change.
                if (m_stripNum != sClampVal)
                {
                    m_stripNum = sClampVal;
                    RecordChange(true);
                }
            }
        }
        #endregion

        #region LeftySwapped
        public virtual bool LeftySwapped
        {
            // True only when both sides exist and competitor 1 has strictly more NumLeftys; a tie,
            // or either side missing, gives false.
            get { return ((m_competitor1 != null) && (m_competitor2 != null) && (m_competitor1.NumLeftys > m_competitor2.NumLeftys)); }
        }
        #endregion

        #region NumTeamEncounters
        /// <summary>
        /// Checks kinds in a fixed order and returns the first one's count; ABCTeamMatch is not
        /// consulted, so a bout linked only to one returns 0.
        /// </summary>
        public virtual int NumTeamEncounters
        {
            get
            {
                if (TeamMatch != null)
                {
                    return TeamMatch.NumEncounters;
                }
                if (MixedGenderTeamMatch != null)
                {
                    return MixedGenderTeamMatch.NumEncounters;
                }
                if (DiscreteBoutTeamMatch != null)
                {
                    return DiscreteBoutTeamMatch.NumEncounters;
                }
                if (SixWeaponTeamMatch != null)
                {
                    return SixWeaponTeamMatch.NumEncounters;
                }
                if (VetTeamMatch != null)
                {
                    return VetTeamMatch.NumEncounters;
                }
                if (ParaMixedTeamMatch != null)
                {
                    return ParaMixedTeamMatch.NumEncounters;
                }
                if (ParaRelayTeamMatch != null)
                {
                    return ParaRelayTeamMatch.NumEncounters;
                }
                return 0;
            }
        }
        #endregion

        #region HasTeamMatch
        public virtual bool HasTeamMatch
        {
            get
            {
                // Unlike NumTeamEncounters this includes ABCTeamMatch; GetPeriodDuration uses it
                // to choose which period number gets the shorter duration.
                return ((TeamMatch != null) || (MixedGenderTeamMatch != null) || (DiscreteBoutTeamMatch != null) ||
                        (SixWeaponTeamMatch != null) || (VetTeamMatch != null) || (ParaMixedTeamMatch != null) || (ParaRelayTeamMatch != null) || ABCTeamMatch != null);
            }
        }
        #endregion

        #region VideoAppeals
        public virtual IList<VideoAppeal> VideoAppeals
        {
            // Returns the live list itself; ClearScores empties it in place, so references held by
            // callers see the clearing.
            get { return m_videoAppeals; }
        }
        #endregion

        #region Cards
        public virtual IList<PenaltyCard> Cards
        {
            get { return m_cards; }
        }
        #endregion

        #region ScoreVerified
        public virtual bool ScoresVerified
        {
            // ClearScores resets the backing field directly to false, so that reset goes through
            // its single RecordChange(true) rather than this setter.
            get { return m_bScoresVerified; }
            set
            {
                if (m_bScoresVerified != value)
                {
                    m_bScoresVerified = value;
                    RecordChange();
                }
            }
        }
        #endregion

        #region BoutActions
        /// <summary>
        /// Gets the (unordered) collection of BoutAction objects for this extended live bout result
        /// </summary>
        public virtual ISet<BoutAction> BoutActions
        {
            // Returns the live set, so callers add and remove actions directly; nothing here calls
            // RecordChange for such edits.
            get { return m_boutActions; }
        }

        /// <summary>
        /// Gets this collection of bout actions, but ordered, as a List (for easier access)
        /// </summary>
        public virtual List<BoutAction> OrderedBoutActions
        {
            // Builds and sorts a new list on every call, and each live query below calls this
            // again; actions sharing an ActionIndex come out in the set's enumeration order.
            get { return m_boutActions.OrderBy(a => a.ActionIndex).ToList(); }
        }

        /// <summary>
        /// Gets the last BoutAction object amongst time units.
        /// </summary>
        public virtual List<BoutAction> TimeUniqueBoutActions
        {
            get
            {
                List<BoutAction> result = new List<BoutAction>();

                // Key joins period and seconds, e.g. period 2 at 45 gives "2-45"; GroupBy keeps
                // groups in order of first appearance and items in ActionIndex order, so Last is
                // the latest action at that moment.
                var timeGroups = m_boutActions.OrderBy(a => a.ActionIndex).GroupBy(a => a.Period + "-" + a.SecondsRemaining);
                foreach (var timeGroup in timeGroups)
                {
                    // If there are any in this time grouping, stow the last one
                    result.Add(timeGroup.Last());
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the duration of the period
        /// </summary>
        /// <param name="num">The actual period.</param>
        public virtual int GetPeriodDuration(int num)
        {
            // Reads the latest time-unique action of period num; with no action anywhere or none
            // in that period the result is 0.
            List<BoutAction> baList = TimeUniqueBoutActions;
            if (! baList.Any())
            {
                return 0;
            }

            BoutAction baLastInPeriod = baList.LastOrDefault(a => a.Period == num);
            if (baLastInPeriod == null)
            {
                return 0;
            }

            // Non-team period 1 whose last action shows 45 remaining gives 180-45 = 135; non-team
            // period 4 with 20 remaining gives 60-20 = 40; in a team match the 60 applies to
            // period 10 instead.
            int iFullBoutDuration = 180;
            if ((HasTeamMatch && (num == 10)) || (! HasTeamMatch && (num == 4)))
            {
                iFullBoutDuration = 60;
            }

            return (iFullBoutDuration - baLastInPeriod.SecondsRemaining);
        }

        /// <summary>
        /// Gets the last score of the passed competitor in the period.
        /// </summary>
        /// <param name="num">The period.</param>
        /// <param name="c">The competitor.</param>
        /// <param name="lastScore">The default value.  So, could just be current score.</param>
        /// <returns></returns>
        public virtual int GetLastScoreInPeriod(int num, Competitor c, int lastScore)
        {
            // lastScore is the fallback for no actions at all or none in period num, so callers
            // can pass the current score and get it back unchanged.
            List<BoutAction> baList = OrderedBoutActions;
            if (! baList.Any())
            {
                return lastScore;
            }

            BoutAction baLastInPeriod = baList.LastOrDefault(a => a.Period == num);
            if (baLastInPeriod == null)
            {
                return lastScore;
            }

            // Matching is against the action's Competitor1; any other value, including null or an
            // unrelated competitor, gets Score2.
            return ((c == baLastInPeriod.Competitor1) ? baLastInPeriod.Score1 : baLastInPeriod.Score2);
        }

        /// <summary>
        /// Gets the last score of the passed competitor during the bout.
        /// </summary>
        /// <param name="c">The competitor.</param>
        /// <returns></returns>
        public virtual int GetLastLiveScore(Competitor c)
        {
            // -1 marks "no actions recorded", kept apart from a real score of 0.
            BoutAction baLast = OrderedBoutActions.LastOrDefault();
            if (baLast == null)
            {
                return -1;
            }

            return ((c == baLast.Competitor1) ? baLast.Score1 : baLast.Score2);
        }

        /// <summary>
        /// Gets the number of yellow cards the passed competitor has
        /// </summary>
        /// <param name="c">The competitor.</param>
        /// <returns></returns>
        public virtual int GetNumYellowCards(Competitor c)
        {
            // Card counts are read from the last action as running totals, not summed across
            // actions; no actions gives 0.
            BoutAction baLast = OrderedBoutActions.LastOrDefault();
            if (baLast == null)
            {
                return 0;
            }

            return ((c == baLast.Competitor1) ? baLast.NumYellow1 : baLast.NumYellow2);
        }

        /// <summary>
        /// Gets the number of red cards the passed competitor has
        /// </summary>
        /// <param name="c">The competitor.</param>
        /// <returns></returns>
        public virtual int GetNumRedCards(Competitor c)
        {
            BoutAction baLast = OrderedBoutActions.LastOrDefault();
            if (baLast == null)
            {
                return 0;
            }

            return ((c == baLast.Competitor1) ? baLast.NumRed1 : baLast.NumRed2);
        }

        /// <summary>
        /// Gets the number of penalty cards the passed competitor has in the period passed
        /// </summary>
        /// <param name="c">The competitor.</param>
        /// <param name="num">The period.</param>
        /// <returns></returns>
        public virtual int GetNumPCardsInPeriod(Competitor c, int num)
        {
            // Takes the last action of that period only, so the count is the period's running
            // total at its latest action.
            BoutAction baLast = OrderedBoutActions.LastOrDefault(ba => ba.Period == num);
            if (baLast == null)
            {
                return 0;
            }

            return ((c == baLast.Competitor1) ? baLast.NumPCards1 : baLast.NumPCards2);
        }

        /// <summary>
        /// Gets the competitor.
        /// </summary>
        /// <param name="num">The period.</param>
        public virtual string GetLastScorerInPeriod(int num)
        {
            // Walks the period's actions comparing each with the previous one, starting from 0-0
            // for every period; actions (1,0), (1,1), (2,2) yield "A", "B", then "0".
            string sLastPoint = "";
            int lastScore1 = 0;
            int lastScore2 = 0;

            // Scores that carry over between periods make the first action of a later period
            // compare against 0-0, so e.g. 5-4 there counts as both sides rising.
            foreach (BoutAction ba in OrderedBoutActions.Where(a => a.Period == num))
            {
                // A drop in either score matches no branch, so the result stays as it was while
                // the baseline still moves to the new scores.
                if ((ba.Score1 > lastScore1) && (ba.Score2 == lastScore2))
                {
                    sLastPoint = "A";
                }
                else if ((ba.Score2 > lastScore2) && (ba.Score1 == lastScore1))
                {
                    sLastPoint = "B";
                }
                else if ((ba.Score1 > lastScore1) && (ba.Score2 > lastScore2))
                {
                    sLastPoint = "0";  // Wow...did not see that coming.
                }

                lastScore1 = ba.Score1;
                lastScore2 = ba.Score2;
            }

            // Empty when the period has no actions or no action ever raised a score.
            return sLastPoint;
        }


        /// <summary>
        /// Gets the priority user choice of last round
        /// </summary>
        public virtual int GetPriority()
        {
            // Priority 0 counts as "not chosen", so the latest nonzero value is returned even if
            // later actions carry 0; none gives 0.
            BoutAction baLast = OrderedBoutActions.LastOrDefault(ba => ba.Priority != 0);
            if (baLast == null)
            {
                return 0;
            }

            return baLast.Priority;
        }

        #endregion

        #region Referees
        /// <summary>
        /// Referee and no-signature flag in each slot are kept exclusive: assigning a referee
        /// clears the flag, while assigning null leaves the flag as it was.
        /// </summary>
        public virtual Referee Referee1
        {
            get { return m_referee1; }
            set
            {
                if (value != m_referee1)
                {
                    m_referee1 = value;

                    if (value != null)
                    {
                        m_bNoSig1 = false;
                    }

                    RecordChange(true);
                }
            }
        }

        public virtual bool NoSignature1
        {
            get { return m_bNoSig1; }
            set
            {
                if (value != m_bNoSig1)
                {
                    m_bNoSig1 = value;

                    // Setting the flag true drops the referee by writing the field directly, so
                    // only this one RecordChange is made; setting it false leaves the (already
                    // null) referee alone.
                    if (value)
                    {
                        m_referee1 = null;
                    }

                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Same referee/flag pairing as slot 1.
        /// </summary>
        public virtual Referee Referee2
        {
            get { return m_referee2; }
            set
            {
                if (value != m_referee2)
                {
                    m_referee2 = value;

                    if (value != null)
                    {
                        m_bNoSig2 = false;
                    }

                    RecordChange(true);
                }
            }
        }

        public virtual bool NoSignature2
        {
            get { return m_bNoSig2; }
            set
            {
                if (value != m_bNoSig2)
                {
                    m_bNoSig2 = value;

                    if (value)
                    {
                        m_referee2 = null;
                    }

                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Same referee/flag pairing as slot 1.
        /// </summary>
        public virtual Referee Referee3
        {
            get { return m_referee3; }
            set
            {
                if (value != m_referee3)
                {
                    m_referee3 = value;

                    if (value != null)
                    {
                        m_bNoSig3 = false;
                    }

                    RecordChange(true);
                }
            }
        }

        public virtual bool NoSignature3
        {
            get { return m_bNoSig3; }
            set
            {
                if (value != m_bNoSig3)
                {
                    m_bNoSig3 = value;

                    if (value)
                    {
                        m_referee3 = null;
                    }

                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Same referee/flag pairing as slot 1.
        /// </summary>
        public virtual Referee Referee4
        {
            get { return m_referee4; }
            set
            {
                if (value != m_referee4)
                {
                    m_referee4 = value;

                    if (value != null)
                    {
                        m_bNoSig4 = false;
                    }

                    RecordChange(true);
                }
            }
        }

        public virtual bool NoSignature4
        {
            get { return m_bNoSig4; }
            set
            {
                if (value != m_bNoSig4)
                {
                    m_bNoSig4 = value;

                    if (value)
                    {
                        m_referee4 = null;
                    }

                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Non-null referees in slot order with repeats removed by List.Contains, so one referee in
        /// slots 1 and 3 appears once; a new list is built on every call.
        /// </summary>
        public virtual IEnumerable<Referee> AllReferees
        {
            get
            {
                List<Referee> allReferees = new List<Referee>();

                if (m_referee1 != null)
                {
                    allReferees.Add(m_referee1);
                }
                if ((m_referee2 != null) && ! allReferees.Contains(m_referee2))
                {
                    allReferees.Add(m_referee2);
                }
                if ((m_referee3 != null) && ! allReferees.Contains(m_referee3))
                {
                    allReferees.Add(m_referee3);
                }
                if ((m_referee4 != null) && ! allReferees.Contains(m_referee4))
                {
                    allReferees.Add(m_referee4);
                }

                return allReferees;
            }
        }

        /// <summary>
        /// Null never counts as in use; otherwise a referee is in use if seated in any slot or
        /// named on any penalty card, while video appeals are not checked.
        /// </summary>
        public virtual bool IsRefInUse(Referee r)
        {
            if (r == null)
            {
                return false;
            }

            if ((m_referee1 == r) || (m_referee2 == r) || (m_referee3 == r) || (m_referee4 == r))
            {
                return true;
            }

            if ((m_cards != null) && (m_cards.Any(c => c.Referee == r)))
            {
                return true;
            }

            return false;
        }
        #endregion
        #endregion

        #region Protected & Private Members
        #region Variables

        /// <summary>
        /// Protected so subclasses can assign sides; GetScore, SetScore and the ABC score lookups
        /// all decide a side by comparing against these two fields.
        /// </summary>
        protected Competitor m_competitor1;
        protected Competitor m_competitor2;
        /// <summary>
        /// Readonly, so score changes always happen in place through Set and Clear.
        /// </summary>
        protected readonly BoutScore m_score1 = new BoutScore();
        protected readonly BoutScore m_score2 = new BoutScore();
        /// <summary>
        /// Start and finish times are compared by value in their setters with no kind conversion,
        /// so both must already be in UTC.
        /// </summary>
        protected DateTime? m_startTime;       // Must be a UTC date time
        protected DateTime? m_finishTime;      // Must be a UTC date time
        protected bool m_bOnStrip;
        /// <summary>
        /// Starts empty rather than null, so the getter returns "" before any strip is set.
        /// </summary>
        protected string m_stripNum = String.Empty;
        protected Referee m_referee1;
        protected bool m_bNoSig1;
        protected Referee m_referee2;
        protected bool m_bNoSig2;
        protected Referee m_referee3;
        protected bool m_bNoSig3;
        protected Referee m_referee4;
        protected bool m_bNoSig4;

        /// <summary>
        /// Readonly lists that ClearScores empties in place instead of replacing.
        /// </summary>
        private readonly IList<PenaltyCard> m_cards = new List<PenaltyCard>();
        private readonly IList<VideoAppeal> m_videoAppeals = new List<VideoAppeal>();
        protected bool m_bScoresVerified;
        #endregion

        #region Team Match

        public abstract Round ParentRound { get; }

        public abstract bool IsPrinted { get; set; }

        /// <summary>
        /// Same order as NumTeamEncounters with ABCTeamMatch checked last; returns the first kind
        /// present, or null when none is linked.
        /// </summary>
        public virtual ITeamMatch ITeamMatch
        {
            get
            {
                if (TeamMatch != null)
                {
                    return TeamMatch;
                }
                if (MixedGenderTeamMatch != null)
                {
                    return MixedGenderTeamMatch;
                }
                if (DiscreteBoutTeamMatch != null)
                {
                    return DiscreteBoutTeamMatch;
                }
                if (SixWeaponTeamMatch != null)
                {
                    return SixWeaponTeamMatch;
                }
                if (VetTeamMatch != null)
                {
                    return VetTeamMatch;
                }
                if (ParaMixedTeamMatch != null)
                {
                    return ParaMixedTeamMatch;
                }
                if (ParaRelayTeamMatch != null)
                {
                    return ParaRelayTeamMatch;
                }
                if (ABCTeamMatch != null)
                {
                    return ABCTeamMatch;
                }
                return null;
            }
        }

        public virtual TeamMatch TeamMatch
        {
            // The set holds at most one item because SetTeamMatch clears before adding, so
            // FirstOrDefault is that item or null; the other kinds below work the same way.
            get { return m_teamMatchList.FirstOrDefault(); }
        }

        public virtual MixedGenderTeamMatch MixedGenderTeamMatch
        {
            get { return m_mgTeamMatchList.FirstOrDefault(); }
        }

        public virtual DiscreteBoutTeamMatch DiscreteBoutTeamMatch
        {
            get { return m_dbTeamMatchList.FirstOrDefault(); }
        }

        public virtual SixWeaponTeamMatch SixWeaponTeamMatch
        {
            get { return m_swTeamMatchList.FirstOrDefault(); }
        }

        public virtual VetTeamMatch VetTeamMatch
        {
            get { return m_vetTeamMatchList.FirstOrDefault(); }
        }

        public virtual ParaMixedTeamMatch ParaMixedTeamMatch
        {
            get { return m_paraMixedTeamMatchList.FirstOrDefault(); }
        }

        public virtual ParaRelayTeamMatch ParaRelayTeamMatch
        {
            get { return m_paraRelayTeamMatchList.FirstOrDefault(); }
        }

        public virtual ABCTeamMatch ABCTeamMatch
        {
            get { return m_abcTeamMatchList.FirstOrDefault(); }
        }

        /// <summary>
        /// Clearing first keeps the slot single-valued; passing null just detaches. No RecordChange
        /// is made here, so a link change shows in saves only through other recorded edits.
        /// </summary>
        protected virtual void SetTeamMatch(TeamMatch tm)
        {
            m_teamMatchList.Clear();
            if (tm != null)
            {
                m_teamMatchList.Add(tm);
            }
        }

        protected virtual void SetMixedGenderTeamMatch(MixedGenderTeamMatch tm)
        {
            m_mgTeamMatchList.Clear();
            if (tm != null)
            {
                m_mgTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetDiscreteBoutTeamMatch(DiscreteBoutTeamMatch tm)
        {
            m_dbTeamMatchList.Clear();
            if (tm != null)
            {
                m_dbTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetSixWeaponTeamMatch(SixWeaponTeamMatch tm)
        {
            m_swTeamMatchList.Clear();
            if (tm != null)
            {
                m_swTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetVetTeamMatch(VetTeamMatch tm)
        {
            m_vetTeamMatchList.Clear();
            if (tm != null)
            {
                m_vetTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetParaMixedTeamMatch(ParaMixedTeamMatch tm)
        {
            m_paraMixedTeamMatchList.Clear();
            if (tm != null)
            {
                m_paraMixedTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetParaRelayTeamMatch(ParaRelayTeamMatch tm)
        {
            m_paraRelayTeamMatchList.Clear();
            if (tm != null)
            {
                m_paraRelayTeamMatchList.Add(tm);
            }
        }

        protected virtual void SetABCTeamMatch(ABCTeamMatch tm)
        {
            m_abcTeamMatchList.Clear();
            if (tm != null)
            {
                m_abcTeamMatchList.Add(tm);
            }
        }

        /// <summary>
        /// One set per team-match kind, each kept to zero or one item by its setter.
        /// </summary>
        private readonly ISet<TeamMatch> m_teamMatchList = new HashSet<TeamMatch>();
        private readonly ISet<MixedGenderTeamMatch> m_mgTeamMatchList = new HashSet<MixedGenderTeamMatch>();
        private readonly ISet<DiscreteBoutTeamMatch> m_dbTeamMatchList = new HashSet<DiscreteBoutTeamMatch>();
        private readonly ISet<SixWeaponTeamMatch> m_swTeamMatchList = new HashSet<SixWeaponTeamMatch>();
        private readonly ISet<VetTeamMatch> m_vetTeamMatchList = new HashSet<VetTeamMatch>();
        private readonly ISet<ParaMixedTeamMatch> m_paraMixedTeamMatchList = new HashSet<ParaMixedTeamMatch>();
        private readonly ISet<ParaRelayTeamMatch> m_paraRelayTeamMatchList = new HashSet<ParaRelayTeamMatch>();
        private readonly ISet<ABCTeamMatch> m_abcTeamMatchList = new HashSet<ABCTeamMatch>();

        /// <summary>
        /// A HashSet, so adding an action equal to one already present is ignored.
        /// </summary>
        private readonly ISet<BoutAction> m_boutActions = new HashSet<BoutAction>();
        #endregion

        #region Scores

        public virtual BoutScore GetScore(Competitor c)
        {
            // Any competitor other than competitor 1, including null or a stranger, is mapped to
            // the second score.
            return (c == m_competitor1) ? m_score1 : m_score2;
        }

        public virtual BoutScore GetOpponentScore(Competitor c)
        {
            return (c == m_competitor1) ? m_score2 : m_score1;
        }

        /// <summary>
        /// Needs a linked ABCTeamMatch, since it is dereferenced without a check; as in GetScore,
        /// anything other than competitor 1 maps to competitor 2.
        /// </summary>
        public virtual BoutScore[] GetABCScores(Competitor c)
        {
            return (c == m_competitor1) ? ABCTeamMatch.GetScores(m_competitor1) : ABCTeamMatch.GetScores(m_competitor2);
        }

        public virtual BoutScore[] GetABCOpponentScores(Competitor c)
        {
            return (c == m_competitor1) ? ABCTeamMatch.GetScores(m_competitor2) : ABCTeamMatch.GetScores(m_competitor1);
        }

        /// <summary>
        /// Updates the bout's own score first, then forwards to the first linked team-match kind in
        /// the chain, clearing that side there when the new score is Undetermined and setting its
        /// Score otherwise.
        /// </summary>
        public virtual void SetScore(Competitor c, BoutScore newScore)
        {
            if (c == m_competitor1)
            {
                m_score1.Set(newScore);
            }
            else
            {
                m_score2.Set(newScore);
            }

            // DiscreteBoutTeamMatch and ABCTeamMatch are not in this chain, so for those the team
            // match receives nothing from here; the team match gets c as passed, even when c was
            // mapped to score 2.
            if (TeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    TeamMatch.ClearMatchScores(c);
                }
                else
                {
                    TeamMatch.SetMatchScore(c, newScore.Score);
                }
            }
            else if (MixedGenderTeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    MixedGenderTeamMatch.ClearMatchScores(c);
                }
                else
                {
                    MixedGenderTeamMatch.SetMatchScore(c, newScore.Score);
                }
            }
            else if (SixWeaponTeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    SixWeaponTeamMatch.ClearMatchScores(c);
                }
                else
                {
                    SixWeaponTeamMatch.SetMatchScore(c, newScore.Score);
                }
            }
            else if (VetTeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    VetTeamMatch.ClearMatchScores(c);
                }
                else
                {
                    VetTeamMatch.SetMatchScore(c, newScore.Score);
                }
            }
            else if (ParaMixedTeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    ParaMixedTeamMatch.ClearMatchScores(c);
                }
                else
                {
                    ParaMixedTeamMatch.SetMatchScore(c, newScore.Score);
                }
            }
            else if (ParaRelayTeamMatch != null)
            {
                if (newScore.Undetermined)
                {
                    ParaRelayTeamMatch.ClearMatchScores(c);
                }
                else
                {
                    ParaRelayTeamMatch.SetMatchScore(c, newScore.Score);
                }
            }

            RecordChange(true);
        }

        /// <summary>
        /// Resets all result data (scores, cards, appeals, actions, finish time, verification) but
        /// keeps competitors, referees, strip, start time and OnStrip. Fields are written directly,
        /// so one RecordChange(true) at the end covers them all.
        /// </summary>
        public virtual void ClearScores()
        {
            m_score1.Clear();
            m_score2.Clear();
            m_cards.Clear();
            m_videoAppeals.Clear();
            m_boutActions.Clear();
            m_finishTime = null;
            m_bScoresVerified = false;

            if (TeamMatch != null)
            {
                TeamMatch.ClearMatchScores();
            }
            else if (MixedGenderTeamMatch != null)
            {
                MixedGenderTeamMatch.ClearMatchScores();
            }
            else if (DiscreteBoutTeamMatch != null)
            {
                DiscreteBoutTeamMatch.ClearMatchScores();
            }
            else if (SixWeaponTeamMatch != null)
            {
                SixWeaponTeamMatch.ClearMatchScores();
            }
            else if (VetTeamMatch != null)
            {
                VetTeamMatch.ClearMatchScores();
            }
            else if (ParaMixedTeamMatch != null)
            {
                ParaMixedTeamMatch.ClearMatchScores();
            }
            else if (ParaRelayTeamMatch != null)
            {
                ParaRelayTeamMatch.ClearMatchScores();
            }
            else if (ABCTeamMatch != null)
            {
                // The ABC kind is reset through SetDefaults(false) rather than a ClearMatchScores
                // call.
                ABCTeamMatch.SetDefaults(false);
            }

            RecordChange(true);
        }
        #endregion

        #region LastChangeForSave
        public override DateTime LastChangeForSave
        {
            get
            {
                // Takes the latest of the base value and the LastChange of every linked kind, not
                // only the first; e.g. base 10:00 with a team match changed at 10:07 gives 10:07.
                DateTime last = base.LastChangeForSave;

                if (TeamMatch != null)
                {
                    DateTime tmLastChange = TeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (MixedGenderTeamMatch != null)
                {
                    DateTime tmLastChange = MixedGenderTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (DiscreteBoutTeamMatch != null)
                {
                    DateTime tmLastChange = DiscreteBoutTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (SixWeaponTeamMatch != null)
                {
                    DateTime tmLastChange = SixWeaponTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (VetTeamMatch != null)
                {
                    DateTime tmLastChange = VetTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (ParaMixedTeamMatch != null)
                {
                    DateTime tmLastChange = ParaMixedTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (ParaRelayTeamMatch != null)
                {
                    DateTime tmLastChange = ParaRelayTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }
                if (ABCTeamMatch != null)
                {
                    DateTime tmLastChange = ABCTeamMatch.LastChange;
                    if (tmLastChange > last)
                    {
                        last = tmLastChange;
                    }
                }

                return last;
            }
        }
        #endregion
        #endregion
    }
}
