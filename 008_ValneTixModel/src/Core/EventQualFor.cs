using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Something a result can qualify a fencer for: earning points, a veteran championship, or one
    /// of the events named in the qualification rules file. Each has its own bit, so a fencer's
    /// qualifications are kept as one int.
    /// </summary>
    public class EventQualFor
    {
        public static readonly EventQualFor EarnsPoints = new EventQualFor(1, "Points");
        public static readonly EventQualFor Veteran = new EventQualFor(2, "Veteran");

        private static readonly List<EventQualFor> s_events = new List<EventQualFor> { EarnsPoints, Veteran };

        public EventQualFor(int value, string name)
        {
            Value = value;
            Name = name;
        }

        public int Value { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Events named in the rules file are added once per value; a later name replaces it.
        /// </summary>
        internal static EventQualFor Register(int value, string name)
        {
            lock (s_events)
            {
                s_events.RemoveAll(e => e.Value == value);
                var ev = new EventQualFor(value, name);
                s_events.Add(ev);
                return ev;
            }
        }

        /// <summary>
        /// Names every event whose bit is set, each followed by the gender and weapon, e.g.
        /// "Div I Men's Epee, Veteran Men's Epee". Points are never named, and Veteran only with
        /// bIncludeVets.
        /// </summary>
        public static string BuildQualString(int qualFor, bool bIncludeVets, GenderMix gender, Weapon weapon)
        {
            string genderName = (gender == GenderMix.Mens) ? "Men's" : (gender == GenderMix.Womens) ? "Women's" : "Mixed";
            IEnumerable<string> names;
            lock (s_events)
            {
                names = s_events.Where(e => e != EarnsPoints && (bIncludeVets || e != Veteran) && (qualFor & e.Value) != 0)
                                .OrderBy(e => e.Value)
                                .Select(e => string.Format("{0} {1} {2}", e.Name, genderName, weapon))
                                .ToList();
            }
            return string.Join(", ", names);
        }
    }
}
