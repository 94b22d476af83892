/*
 * Builds the final ranking table for one event. Club, division and birthdate columns are optional,
 * chosen by the caller's flags and, for divisions, by the authority's rules. The constructor first
 * fixes the column set and then, for each result not hidden, appends values under the same
 * conditions so that every row lines up with the headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Utils;

namespace ValneTix.UI.Reports
{
    class FinalResultsReport : TabularReport
    {
        public FinalResultsReport(FencingEvent ev, bool bShowClubs, bool bShowDivs, bool bShowBirthdate)
            : base(Strings.EventResultsControl_Final_Ranking, "FE_FIE_0012", ev)
        {
            bool bIsIndividual = ev.Type == EventType.Individual;
            // The authority data decides whether a division column can exist at all; the caller's
            // flag alone is not enough.
            IAuthorityData authData = AuthDataFactory.GetAuthData(ev.Authority);

            AddStringColumn(Strings.FinalResultsReport_Place);
            AddStringColumn(Strings.General_Name);
            if (bShowClubs) AddStringColumn(Strings.General_Clubs);
            if (authData.HasDivisions && bShowDivs) AddStringColumn(Strings.General_Division);
            // Only the header wording depends on the tournament's country/region setting; the cell
            // value comes from AINConverter either way.
            AddStringColumn(ev.ParentTournament.UseCountryRegion ? Strings.General_CountryRegion : Strings.General_Country);
            // Birthdate is offered only for individual events, and each row then reads the
            // competitor's event fencer.
            if (bIsIndividual && bShowBirthdate) AddStringColumn(Strings.General_Birthdate);

            // Results come in the order GetFinalResults returns them for mixed gender, and hidden
            // ones are skipped.
            foreach (var res in ev.GetFinalResults(GenderMix.Mixed))
            {
                if (!res.Hide)
                {
                    // Each conditional Add below mirrors a conditional AddStringColumn above.
                    // Changing one without the other shifts cells under the wrong headers.
                    List<string> vals = new List<string>();
                    vals.Add(res.FinalPlace.ToString());
                    vals.Add(NameBuilder.BuildName(res.Competitor, true));
                    if (bShowClubs)
                    {
                        // Clubs are joined as "A / B", with the separator added only when the
                        // second abbreviation is non-empty. With no first club, the cell reads " /
                        // B".
                        string clubs = res.Club1 == null ? "" : res.Club1.Abbreviation;
                        string club2 = res.Club2 == null ? "" : res.Club2.Abbreviation;
                        if (club2.Length > 0) clubs += " / " + club2;
                        vals.Add(clubs);
                    }
                    if (authData.HasDivisions && bShowDivs) vals.Add(res.Division == null ? "" : res.Division.ShortName);
                    vals.Add(AINConverter.Instance.GetCountryAbbr(res));
                    // A null birth date gives an empty cell.
                    if (bIsIndividual && bShowBirthdate) vals.Add(res.Competitor.EventFencers.First().Fencer.BirthDate == null ? "" : res.Competitor.EventFencers.First().Fencer.BirthDate.Value.ToShortDateString());
                    object[] row = vals.ToArray();
                    AddRowData(row);
                }
            }
        }
    }
}
