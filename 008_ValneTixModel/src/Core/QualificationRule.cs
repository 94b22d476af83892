using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// One rule of the qualification rules file: who in which field qualifies for RuleEvent (a
    /// percentage with a minimum, or a number stepped by field size), or what share of the field
    /// earns points. A composite rule applies the rules listed in QualifiesFor.
    /// </summary>
    public class QualificationRule
    {
        private readonly List<Tuple<int, int>> m_steps = new List<Tuple<int, int>>();

        public int ID { get; set; }
        public string Name { get; set; }
        public EventQualFor RuleEvent { get; set; }
        public UsfaEventLevel Field { get; set; }
        public int Percent { get; set; }
        public int Minimum { get; set; }
        public int PointsPercent { get; set; }
        public int PointsMaximum { get; set; }
        public bool AllowForeign { get; set; }
        public bool InRegionOnly { get; set; }
        public bool QualifyVets { get; set; }
        public DateTime EffectiveFrom { get; set; }
        public DateTime EffectiveTo { get; set; }
        public List<int> QualifiesFor { get; } = new List<int>();

        public bool Composite
        {
            get { return QualifiesFor.Any(); }
        }

        public bool IsSteppedRule
        {
            get { return m_steps.Any(); }
        }

        /// <summary>
        /// From a field of minFieldSize or more, numQuals qualify (the largest step that fits).
        /// </summary>
        public void AddStep(int minFieldSize, int numQuals)
        {
            m_steps.Add(Tuple.Create(minFieldSize, numQuals));
        }

        public int GetNumQualsForFieldSize(int fieldSize)
        {
            var step = m_steps.Where(s => fieldSize >= s.Item1).OrderByDescending(s => s.Item1).FirstOrDefault();
            return (step == null) ? 0 : step.Item2;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
