using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// The qualification rules, loaded from the rules file (UsfaQualRules.xml):
    /// <code>
    /// &lt;QualificationRules xmlns="http://www.valnetix.com" effective="2024-08-01"&gt;
    ///   &lt;Event value="4" name="Div I"/&gt;
    ///   &lt;Rule id="1" name="..." event="4" field="Open" percent="25" minimum="2"
    ///         pointspercent="0" pointsmax="0" allowforeign="false" inregion="true" vets="true"
    ///         from="2024-08-01" to="2025-07-31"&gt;
    ///     &lt;Step fieldsize="10" quals="1"/&gt;  (stepped rules)
    ///     &lt;QualifiesFor rule="2"/&gt;          (composite rules)
    ///   &lt;/Rule&gt;
    /// &lt;/QualificationRules&gt;
    /// </code>
    /// Attributes left out take 0, false, "Open" or no date limit.
    /// </summary>
    public static class QualificationRules
    {
        private static List<QualificationRule> s_rules = new List<QualificationRule>();

        public static DateTime EffectiveDate { get; private set; }

        public static void Initialize(string filename)
        {
            XNamespace ns = "http://www.valnetix.com";
            XElement xe = XElement.Load(filename);
            EffectiveDate = (DateTime?)xe.Attribute("effective") ?? DateTime.MinValue;

            var events = new Dictionary<int, EventQualFor>();
            foreach (XElement e in xe.Elements(ns + "Event"))
            {
                int value = (int)e.Attribute("value");
                events[value] = EventQualFor.Register(value, (string)e.Attribute("name"));
            }

            var rules = new List<QualificationRule>();
            foreach (XElement r in xe.Elements(ns + "Rule"))
            {
                int eventValue = (int?)r.Attribute("event") ?? 0;
                var rule = new QualificationRule
                {
                    ID = (int)r.Attribute("id"),
                    Name = (string)r.Attribute("name"),
                    RuleEvent = events.ContainsKey(eventValue) ? events[eventValue] : null,
                    Field = (UsfaEventLevel)Enum.Parse(typeof(UsfaEventLevel), (string)r.Attribute("field") ?? "Open", true),
                    Percent = (int?)r.Attribute("percent") ?? 0,
                    Minimum = (int?)r.Attribute("minimum") ?? 0,
                    PointsPercent = (int?)r.Attribute("pointspercent") ?? 0,
                    PointsMaximum = (int?)r.Attribute("pointsmax") ?? 0,
                    AllowForeign = (bool?)r.Attribute("allowforeign") ?? false,
                    InRegionOnly = (bool?)r.Attribute("inregion") ?? false,
                    QualifyVets = (bool?)r.Attribute("vets") ?? false,
                    EffectiveFrom = (DateTime?)r.Attribute("from") ?? DateTime.MinValue,
                    EffectiveTo = (DateTime?)r.Attribute("to") ?? DateTime.MaxValue
                };
                foreach (XElement s in r.Elements(ns + "Step"))
                {
                    rule.AddStep((int)s.Attribute("fieldsize"), (int)s.Attribute("quals"));
                }
                foreach (XElement q in r.Elements(ns + "QualifiesFor"))
                {
                    rule.QualifiesFor.Add((int)q.Attribute("rule"));
                }
                rules.Add(rule);
            }
            s_rules = rules;
        }

        /// <summary>
        /// Null when no rule has the ID (0 means the event is no qualifier).
        /// </summary>
        public static QualificationRule GetRule(int id)
        {
            return s_rules.FirstOrDefault(r => r.ID == id);
        }

        /// <summary>
        /// The rules in force on the given date.
        /// </summary>
        public static IEnumerable<QualificationRule> GetAllRules(DateTime date)
        {
            return s_rules.Where(r => r.EffectiveFrom <= date && date <= r.EffectiveTo);
        }
    }
}
