/*
 * Formats the affiliation text shown after a name from up to two clubs, a division and a country,
 * skipping any part that is null or has an empty abbreviation. The core Build overload joins the
 * parts. The Competitor, Person and Referee overloads choose the parts through their include
 * flags, and the Person and Referee overloads can show a lone club by name instead. Referee
 * country lists are built separately, joined by "/" without duplicates.
 */
using System;
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI
{
    /// <summary>
    /// Builds the affiliation text shown after a name: club abbreviations, division and country,
    /// separated by " / ", as in "(NYAC/SALLE / MET / USA)".
    /// </summary>
    internal static class AffiliationBuilder
    {
        public static string Build(FencingClub club1, FencingClub club2, Division div, Country country, bool bParens)
        {
            List<string> parts = new List<string>();

            // Example: club abbreviations AB and CD give "AB/CD", and a null club1 gives "CD". The
            // clubs form one part joined with no spaces, while separate parts are joined by " / ".
            string clubs = club1?.Abbreviation ?? "";
            if (club2 != null)
                clubs = clubs.Length > 0 ? clubs + "/" + club2.Abbreviation : club2.Abbreviation;
            if (clubs.Length > 0)
                parts.Add(clubs);
            if (div != null && !String.IsNullOrEmpty(div.Abbreviation))
                parts.Add(div.Abbreviation);
            if (country != null && !String.IsNullOrEmpty(country.Abbreviation))
                parts.Add(country.Abbreviation);

            // With no part left, the result is an empty string, without parentheses even when
            // bParens is set.
            if (parts.Count == 0)
                return "";

            string s = String.Join(" / ", parts);
            return bParens ? "(" + s + ")" : s;
        }

        /// <summary>
        /// Each flag turned off passes null for that part, so the part is dropped just like a
        /// missing affiliation.
        /// </summary>
        public static string Build(Competitor c, bool bParens, bool bClubs = true, bool bDivs = true, bool bCountries = true)
        {
            return Build(bClubs ? c.Club1 : null, bClubs ? c.Club2 : null, bDivs ? c.Division : null, bCountries ? c.Country : null, bParens);
        }

        /// <summary>
        /// Affiliation of a person; with bAbbrOnly false the club is given by name.
        /// </summary>
        public static string Build(Person p, bool bParens, bool bAbbrOnly, bool bClubs, bool bDivs, bool bCountries)
        {
            // Names replace abbreviations only for a single club. With a second club, or with
            // bAbbrOnly set, the abbreviated form below is used. Example: a club named "City Club"
            // with division MET and country USA gives "City Club / MET / USA".
            if (!bAbbrOnly && bClubs && p.Club1 != null && p.Club2 == null)
            {
                // The division and country part is built without parentheses, so they are added
                // only once, around the whole text.
                string rest = Build(null, null, bDivs ? p.Division : null, bCountries ? p.Country : null, false);
                string s = rest.Length > 0 ? p.Club1.Name + " / " + rest : p.Club1.Name;
                return bParens ? "(" + s + ")" : s;
            }
            return Build(bClubs ? p.Club1 : null, bClubs ? p.Club2 : null, bDivs ? p.Division : null, bCountries ? p.Country : null, bParens);
        }

        public static string Build(Referee r, bool bParens, bool bAbbrOnly, bool bClubs, bool bDivs, bool bCountries)
        {
            // Same single-club rule as for a Person, applied to a referee's affiliations.
            if (!bAbbrOnly && bClubs && r.Club1 != null && r.Club2 == null)
            {
                string rest = Build(null, null, bDivs ? r.Division : null, bCountries ? r.Country : null, false);
                string s = rest.Length > 0 ? r.Club1.Name + " / " + rest : r.Club1.Name;
                return bParens ? "(" + s + ")" : s;
            }
            return Build(bClubs ? r.Club1 : null, bClubs ? r.Club2 : null, bDivs ? r.Division : null, bCountries ? r.Country : null, bParens);
        }

        /// <summary>
        /// The referee's country abbreviation, followed by the additional countries when asked,
        /// as "FRA/BEL".
        /// </summary>
        public static string BuildRefereeCountries(Referee r, bool bAdditional)
        {
            // Without bAdditional only the main country is returned, and a missing main country
            // gives an empty string.
            return JoinCountries(r.Country?.Abbreviation, bAdditional ? new[] { r.Country2?.Abbreviation, r.Country3?.Abbreviation, r.Country4?.Abbreviation } : null);
        }

        public static string BuildRefereeCountries(RefereeViewModel r, bool bAdditional)
        {
            return JoinCountries(r.Country?.Abbreviation, bAdditional ? new[] { r.Country2?.Abbreviation, r.Country3?.Abbreviation, r.Country4?.Abbreviation } : null);
        }

        /// <summary>
        /// Skips null or empty abbreviations and repeats of one already added, including a repeat
        /// of the first. Example: FRA, then BEL, null, FRA gives "FRA/BEL".
        /// </summary>
        private static string JoinCountries(string first, string[] more)
        {
            List<string> parts = new List<string>();
            if (!String.IsNullOrEmpty(first))
                parts.Add(first);
            if (more != null)
            {
                foreach (string s in more)
                {
                    if (!String.IsNullOrEmpty(s) && !parts.Contains(s))
                        parts.Add(s);
                }
            }
            return String.Join("/", parts);
        }
    }
}
