/*
 * Produces a flat export of final placings for several events, all under one competition id
 * supplied by the caller and with fixed English headers. In each event, results that are hidden or
 * marked did-not-finish are left out. Every other result becomes one row, read from the
 * competitor's first event fencer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    class LPJSResultsReport : TabularReport
    {
        public LPJSResultsReport(IEnumerable<FencingEvent> events, string compID) : base("LPJS Results")
        {
            AddStringColumn("comp_id");
            AddStringColumn("Category");
            AddStringColumn("Weapon");
            AddStringColumn("Final Position");
            AddStringColumn("Forename");
            AddStringColumn("Surname");
            AddStringColumn("Gender");
            AddStringColumn("LPJS id");
            AddStringColumn("Club");
            AddStringColumn("Nationality");

            foreach (var ev in events)
            {
                foreach (var res in ev.GetFinalResults(GenderMix.Mixed))
                {
                    if (!res.Hide)
                    {
                        if (!res.FinalPlace.DidNotFinish)
                        {
                            var fencer = res.Competitor.EventFencers.First().Fencer;
                            var place = res.FinalPlace.Value.ToString();
                            // The cast requires every result to be an IndividualResult; any other
                            // result type throws InvalidCastException here.
                            var memberNo = ((IndividualResult)res).MemberNum;
                            // A missing club or country gives an empty cell.
                            var club = res.Club1 == null ? "" : res.Club1.Name;
                            var country = res.Country == null ? "" : res.Country.Abbreviation;
                            // Values follow the header order: id, age-limit abbreviation, weapon,
                            // place, forename, upper-cased surname, "Boy" or "Girl" from IsMale,
                            // member number, club name and country abbreviation.
                            object[] row = { compID, ev.AgeLimit.Abbreviation, ev.Weapon.ToString(), place,
                            fencer.FirstName, fencer.LastName.ToUpper(), fencer.IsMale ? "Boy" : "Girl", memberNo, club, country };
                            AddRowData(row);
                        }
                    }
                }
            }
        }
    }
}
