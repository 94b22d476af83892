/*
 * Picks the country abbreviation to show for referees, persons, event fencers, final results and
 * competitors. When the recorded abbreviation is "AIN" and the person's TrueCountry is non-empty,
 * TrueCountry is returned; otherwise the recorded abbreviation is. Competitors go through the
 * visitor interface, where individuals get this substitution and teams do not.
 */
using ValneTix.Model.Core;

namespace ValneTix.UI.Utils
{
    public class AINConverter : ICompetitorVisitor
    {
        /// <summary>
        /// The converter keeps no state, so this one shared instance serves every caller.
        /// </summary>
        private static AINConverter s_instance = new AINConverter();
        
        public static AINConverter Instance
        {
            get { return s_instance; }
        }

        public string GetCountryAbbr(Referee r)
        {
            // Person is required up front even though it is only read when the abbreviation is
            // "AIN".
            if(r == null || r.Country == null || r.Person == null)
            {
                return string.Empty;
            }

            if (r.Country.Abbreviation != "AIN")
            {
                return r.Country.Abbreviation;
            }

            if(!string.IsNullOrEmpty(r.Person.TrueCountry))
            {
                return r.Person.TrueCountry;
            }

            // Falls back to "AIN" itself, e.g. Country "AIN" with TrueCountry "" gives "AIN".
            return r.Country.Abbreviation;
        }

        public string GetCountryAbbr(Person per)
        {
            if (per == null || per.Country == null)
            {
                return string.Empty;
            }

            if (per.Country.Abbreviation != "AIN")
            {
                return per.Country.Abbreviation;
            }

            if (!string.IsNullOrEmpty(per.TrueCountry))
            {
                return per.TrueCountry;
            }

            return per.Country.Abbreviation;
        }

        public string GetCountryAbbr(EventFencer ef)
        {
            if (ef == null || ef.CountryInEvent == null || ef.Fencer == null)
            {
                return string.Empty;
            }

            if (ef.CountryInEvent.Abbreviation != "AIN")
            {
                return ef.CountryInEvent.Abbreviation;
            }

            if (!string.IsNullOrEmpty(ef.Fencer.TrueCountry))
            {
                return ef.Fencer.TrueCountry;
            }

            return ef.CountryInEvent.Abbreviation;
        }


        public string GetCountryAbbr(FinalResult res)
        {
            if (res == null || res.Country == null)
            {
                // Only res.Country is checked here; a null Competitor still yields an empty string
                // in the overload below.
                return string.Empty;
            }

            return GetCountryAbbr(res.Competitor);
        }
        public string GetCountryAbbr(Competitor c)
        {
            if (c == null || c.Country == null)
            {
                return string.Empty;
            }

            // AcceptVisitor calls back into VisitIndividual or VisitTeam, and the cast relies on
            // those returning strings.
            return (string)c.AcceptVisitor(this);
        }

        public object VisitIndividual(Individual ind, params object[] args)
        {
            // Reached through GetCountryAbbr(Competitor), which has already ruled out a null
            // Country.
            if (ind.Country.Abbreviation != "AIN")
            {
                return ind.Country.Abbreviation;
            }

            if (!string.IsNullOrEmpty(ind.Fencer.TrueCountry))
            {
                return ind.Fencer.TrueCountry;
            }

            return ind.Country.Abbreviation;
        }

        public object VisitTeam(Team t, params object[] args)
        {
            // Teams get no substitution, so an "AIN" team returns "AIN".
            return t.Country.Abbreviation;
        }
    }
}
