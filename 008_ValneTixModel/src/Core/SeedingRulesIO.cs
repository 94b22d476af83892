/*
 * Loads seeding rules from an XML file into a static list and lets callers look them up by
 * authority or ID. Until Initialize runs, the list is empty, so lookups find nothing. Each rule is
 * a read-only record holding the strategy type, point-list abbreviations and protect count read
 * from one Rule element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using ValneTix.Common;

using log4net;
using Newtonsoft.Json;

namespace ValneTix.Model.Core
{
    public class SeedingRule
    {
        public SeedingRule(string id, string authAbbr, string eventName, SeedStrategyType stratType, string pl1, string pl2, int numProt, FencingEvent SeedFromEvent, FencingEvent SeedFromEvent2)
        {
            m_id = id;
            m_authAbbr = authAbbr;
            m_eventName = eventName;
            m_stratType = stratType;
            m_authListAbbr1 = pl1;
            m_authListAbbr2 = pl2;
            m_numProt = numProt;

            m_seedFromEvent = SeedFromEvent;
            m_seedFromEvent2 = SeedFromEvent2;
        }

        public string ID
        {
            get { return m_id; }
        }

        public string AuthAbbr
        {
            get { return m_authAbbr; }
        }

        public SeedStrategyType StrategyType
        {
            get { return m_stratType; }
        }

        public string AuthListAbbr1
        {
            get { return m_authListAbbr1; }
        }

        public string AuthListAbbr2
        {
            get { return m_authListAbbr2; }
        }

        public int NumProt
        {
            get { return m_numProt; }
        }

        public FencingEvent SeedFromEvent
        {
            get { return m_seedFromEvent; }
        }

        public FencingEvent SeedFromEvent2
        {
            get { return m_seedFromEvent2; }
        }

        /// <summary>
        /// Shows the event name read from the rule's Name attribute.
        /// </summary>
        public override string ToString()
        {
            return m_eventName;
        }

        private string m_id;
        private string m_authAbbr;
        private string m_eventName;
        private SeedStrategyType m_stratType;
        private string m_authListAbbr1;
        private string m_authListAbbr2;
        private int m_numProt;
        private FencingEvent m_seedFromEvent;
        private FencingEvent m_seedFromEvent2;
    }

    public static class SeedingRules
    {
        public static void Initialize(string filename)
        {
            // The old rules are discarded first, so an exception part-way through leaves only the
            // rules read before the failing element.
            m_seedRules = new List<SeedingRule>();

            XNamespace ns = "http://www.valnetix.com";

            // Read the rules from file
            var rulesDoc = XElement.Load(filename);
            // Only direct children named Rule in that namespace are read.
            var rules = rulesDoc.Elements(ns + "Rule");

            foreach(var ruleElement in rules)
            {
                string id = (string)ruleElement.Attribute("ID");
                // Missing Authority and point-list attributes become empty strings; missing ID and
                // Name stay null.
                string authAbbr = (string)ruleElement.Attribute("Authority") ?? string.Empty;

                string evName = (string)ruleElement.Attribute("Name");
                string strategy = (string)ruleElement.Attribute("Strategy");

                string pl1 = (string)ruleElement.Attribute("PointList1") ?? string.Empty;
                string pl2 = (string)ruleElement.Attribute("PointList2") ?? string.Empty;

                int numProt;
                string tmp = (string)ruleElement.Attribute("NumToProtect") ?? "0";
                // A case-insensitive "All" becomes 9999. Any other text must be an integer, or
                // int.Parse throws.
                if (string.Compare(tmp, "All", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // "All" becomes SeedStrategy.kProtectAll.
                    numProt = SeedStrategy.kProtectAll;
                }
                else
                {
                    numProt = int.Parse(tmp);
                }

                // The Strategy attribute must match a SeedStrategyType name exactly; a missing or
                // unknown name makes Enum.Parse throw.
                var st = (SeedStrategyType)Enum.Parse(typeof(SeedStrategyType), strategy);

                // Rules read from the file never carry seed-from events.
                FencingEvent seedFromEventIn = null;
                FencingEvent seedFromEventIn2 = null;

                var rule = new SeedingRule(id, authAbbr, evName, st, pl1, pl2, numProt, seedFromEventIn, seedFromEventIn2);
                m_seedRules.Add(rule);
            }
        }

        public static IEnumerable<SeedingRule> GetRules(Authority auth)
        {
            // A null authority returns the stored list itself; otherwise the result is a copy
            // filtered by exact abbreviation match.
            return auth == null ? m_seedRules : m_seedRules.Where(r => r.AuthAbbr == auth.Abbreviation).ToList();
        }

        public static SeedingRule FindByID(string id)
        {
            // With duplicate IDs the first rule in file order wins; the result is null when none
            // matches.
            return m_seedRules.FirstOrDefault(r => r.ID == id);
        }

        static private List<SeedingRule> m_seedRules = new List<SeedingRule>();
    }
}
