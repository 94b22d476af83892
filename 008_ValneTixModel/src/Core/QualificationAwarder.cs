using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Works out from the final placings of a USFA qualifier who qualifies (or earns points) under
    /// a qualification rule. Fencers tied across the last qualifying place must fence off; the
    /// winners are set with SetFenceOffWinner. Sibling of RatingAwarder.
    /// </summary>
    public class QualificationAwarder
    {
        private const int kVeteranAge = 40;

        private readonly ResultsRound m_round;
        private readonly List<Competitor> m_comps;
        private readonly List<Competitor> m_excluded;
        private readonly Dictionary<Competitor, int> m_results = new Dictionary<Competitor, int>();
        private readonly List<Competitor> m_mustFenceOff = new List<Competitor>();
        private int m_winningListSize;

        /// <summary>
        /// seededComps are in final place order; wdx (excluded) fencers neither qualify nor count
        /// in the field.
        /// </summary>
        public QualificationAwarder(IUnitOfWork uow, ResultsRound round, List<Competitor> seededComps,
            IEnumerable<Competitor> wdx, IEnumerable<Competitor> medWdx, bool bInitial)
        {
            m_round = round;
            m_comps = seededComps;
            m_excluded = wdx.ToList();
            Rule = QualificationRules.GetRule(Event.QualRuleID);
        }

        public FencingEvent Event
        {
            get { return m_round.ParentEvent; }
        }

        public GenderMix Gender
        {
            get { return Event.GenderMix; }
        }

        public Weapon Weapon
        {
            get { return Event.Weapon; }
        }

        public IEnumerable<Competitor> Competitors
        {
            get { return m_comps; }
        }

        public QualificationRule Rule { get; private set; }

        /// <summary>
        /// The event the pending fence-off is for.
        /// </summary>
        public EventQualFor CurQualEvent { get; private set; }

        public List<Competitor> MustFenceOff
        {
            get { return m_mustFenceOff; }
        }

        public int QualSlotsRemaining { get; private set; }

        public void ComputeQualifiers(QualificationRule rule)
        {
            Rule = rule;
            m_results.Clear();
            m_mustFenceOff.Clear();
            CurQualEvent = null;
            QualSlotsRemaining = 0;
            m_winningListSize = 0;
            if (rule == null)
                return;

            if (rule.Composite)
            {
                foreach (int id in rule.QualifiesFor)
                {
                    QualificationRule child = QualificationRules.GetRule(id);
                    if (child != null)
                        Award(child);
                }
            }
            else
            {
                Award(rule);
            }
        }

        /// <summary>
        /// Competitor to qualification bits. winningListSize is the place (counted from 0) of the
        /// last fencer to earn points.
        /// </summary>
        public IDictionary<Competitor, int> GetQualifierResults(out int winningListSize)
        {
            winningListSize = m_winningListSize;
            return m_results;
        }

        /// <summary>
        /// The fencers of the rule's field: everyone not excluded whose rating fits the level.
        /// </summary>
        public int GetFieldSize(QualificationRule rule)
        {
            return m_comps.Count(c => !m_excluded.Contains(c) && IsInField(c, rule.Field));
        }

        public int GetNumQualsForSteppedRule(int fieldSize)
        {
            return (Rule == null) ? 0 : Rule.GetNumQualsForFieldSize(fieldSize);
        }

        public void SetFenceOffWinner(Competitor c)
        {
            if (CurQualEvent == null || !m_mustFenceOff.Remove(c))
                return;

            AddQual(c, CurQualEvent);
            QualSlotsRemaining--;
            if (QualSlotsRemaining <= 0)
                m_mustFenceOff.Clear();
        }

        private void Award(QualificationRule rule)
        {
            List<Competitor> field = m_comps.Where(c => !m_excluded.Contains(c) && IsInField(c, rule.Field)).ToList();

            if (rule.PointsPercent > 0)
            {
                int numPoints = (int)Math.Ceiling(field.Count * rule.PointsPercent / 100.0);
                if (rule.PointsMaximum > 0)
                    numPoints = Math.Min(numPoints, rule.PointsMaximum);
                List<Competitor> earners = TakeTop(field, numPoints, true);
                earners.ForEach(c => AddQual(c, EventQualFor.EarnsPoints));
                m_winningListSize = Math.Max(0, earners.Count - 1);
            }
            else if (rule.RuleEvent != null)
            {
                int numQuals = rule.IsSteppedRule ? rule.GetNumQualsForFieldSize(field.Count)
                    : Math.Max(rule.Minimum, (int)Math.Ceiling(field.Count * rule.Percent / 100.0));

                // Pre-qualified fencers take no place except under stepped rules; foreign
                // fencers take none unless the rule allows them.
                List<Competitor> candidates = field.Where(c => (rule.IsSteppedRule || !c.PreQualified) &&
                    (rule.AllowForeign || c.Country == Event.Authority.Country)).ToList();
                List<Competitor> quals = TakeTop(candidates, numQuals, rule.IsSteppedRule && numQuals > 4);
                quals.ForEach(c => AddQual(c, rule.RuleEvent));

                // Those tied for the last places left over must fence off for them (one fence-off
                // at a time, so a composite rule settles its first one first).
                if (quals.Count < numQuals && quals.Count < candidates.Count && !m_mustFenceOff.Any())
                {
                    int tiedPlace = m_round.GetSeed(candidates[quals.Count]).Value;
                    m_mustFenceOff.AddRange(candidates.Skip(quals.Count).TakeWhile(c => m_round.GetSeed(c).Value == tiedPlace));
                    QualSlotsRemaining = numQuals - quals.Count;
                    CurQualEvent = rule.RuleEvent;
                }
            }

            if (rule.QualifyVets)
            {
                // Veterans qualify by the same share, counted among the veterans of the field.
                List<Competitor> vets = field.Where(IsVeteran).ToList();
                int numVets = Math.Max(rule.Minimum, (int)Math.Ceiling(vets.Count * rule.Percent / 100.0));
                TakeTop(vets, numVets, true).ForEach(c => AddQual(c, EventQualFor.Veteran));
            }
        }

        /// <summary>
        /// The first num competitors by place. Fencers tied across the cut are all taken with
        /// bTiesIn, otherwise none of them.
        /// </summary>
        private List<Competitor> TakeTop(List<Competitor> comps, int num, bool bTiesIn)
        {
            var ret = comps.Take(num).ToList();
            if (num <= 0 || comps.Count <= num)
                return ret;

            int cutPlace = m_round.GetSeed(comps[num - 1]).Value;
            if (m_round.GetSeed(comps[num]).Value != cutPlace)
                return ret;
            if (bTiesIn)
                return ret.Concat(comps.Skip(num).TakeWhile(c => m_round.GetSeed(c).Value == cutPlace)).ToList();
            return ret.Where(c => m_round.GetSeed(c).Value != cutPlace).ToList();
        }

        private void AddQual(Competitor c, EventQualFor ev)
        {
            int cur;
            m_results.TryGetValue(c, out cur);
            m_results[c] = cur | ev.Value;
        }

        private bool IsVeteran(Competitor c)
        {
            var ind = c as Individual;
            int? age = (ind == null || ind.Fencer == null) ? null : ind.Fencer.GetAge(Event.DateAndTime.Year);
            return age >= kVeteranAge;
        }

        /// <summary>
        /// Levels below Div I take fencers rated up to their ceiling; Open, Div I and Div I-A
        /// fields take everyone.
        /// </summary>
        private bool IsInField(Competitor c, UsfaEventLevel level)
        {
            string allowed;
            switch (level)
            {
                case UsfaEventLevel.Unrated: allowed = "U"; break;
                case UsfaEventLevel.EAndUnder: allowed = "UE"; break;
                case UsfaEventLevel.DivIII: allowed = "UED"; break;
                case UsfaEventLevel.DivII: allowed = "UEDC"; break;
                default: return true;
            }
            var ind = c as Individual;
            if (ind == null || ind.Fencer == null)
                return true;
            char rating = LetterRatingFactory.GetLetterFromRating(ind.Fencer.GetWeaponRating(Event.Weapon, Event.Authority));
            return allowed.IndexOf(rating) >= 0;
        }
    }
}
