using System.Collections.Generic;
using ValneTix.Presenters;

namespace ValneTix.UI
{
    /// <summary>
    /// The text of a referee in a referee list: the name, the chosen affiliations in parentheses
    /// and, when asked, the referee's rating, as "SMITH John (NYAC / MET / USA) 2018A".
    /// </summary>
    internal static class RefereeFormatter
    {
        /// <param name="bAllCountries">With the countries, also the referee's additional countries ("FRA/BEL").</param>
        public static string Format(RefereeViewModel r, bool bClubs, bool bDivs, bool bCountries, bool bAllCountries, bool bRating)
        {
            List<string> affils = new List<string>();
            if (bClubs && !string.IsNullOrEmpty(r.Club.Abbreviation))
                affils.Add(r.Club.Abbreviation);
            if (bDivs && !string.IsNullOrEmpty(r.Division.Abbreviation))
                affils.Add(r.Division.Abbreviation);
            if (bCountries)
            {
                string countries = AffiliationBuilder.BuildRefereeCountries(r, bAllCountries);
                if (countries.Length > 0)
                    affils.Add(countries);
            }

            string s = r.Name;
            if (affils.Count > 0)
                s += " (" + string.Join(" / ", affils) + ")";
            if (bRating && !string.IsNullOrEmpty(r.Rating))
                s += " " + r.Rating;
            return s;
        }
    }
}
