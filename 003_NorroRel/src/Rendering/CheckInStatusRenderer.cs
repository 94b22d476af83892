/*
 * Renders an event's competitor check-in list as HTML. It fetches the competitors and, if the feed
 * asks for it, keeps only the checked-in ones. It then sorts them by name, serializes them to XML
 * and runs them through CheckInList.xslt with display parameters. It returns null when a specific
 * item is being shown or when no competitor list comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Api.v1;

namespace NorroRel.Rendering
{
    class CheckInStatusRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
            {
                return null;
            }

            IEnumerable<Competitor> comps = ServiceClient.GetCompetitors(fev.EventID);
            if (comps == null)
            {
                return null;
            }

            // The count is taken before the checked-in filter, so numComps reports the whole
            // field: 20 competitors with 12 checked in gives 12 rows but numComps "20".
            int count = comps.Count();

            if (DisplayOptionSet(f, FeedDisplayOption.ShowCheckedInOnly))
            {
                // The match is an exact, case-sensitive string comparison, so any other spelling
                // of the status is filtered out.
                comps = comps.Where(c => c.CheckInStatus == "Checked-In").ToList();
            }

            using (var xml = GetSerializedXml(comps.OrderBy(c => c.Name).ToArray()))
            {
                var paramList = new Dictionary<string, string>();
                paramList.Add("bgClass", cfm.BackgroundClass);
                // Invariant culture keeps a dot as the decimal separator whatever the machine
                // locale, so 1.5 becomes "1.50".
                paramList.Add("fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                // bool.ToString gives "True" or "False", so it is lowercased to "true" or "false"
                // as for the other flag parameters.
                paramList.Add("isTeam", fev.IsTeamEvent.ToString().ToLower());
                paramList.Add("rankType", fev.RankType.ToLower());
                paramList.Add("showClubs", this.DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower());
                paramList.Add("showDivs", this.DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower());
                paramList.Add("showCountries", this.DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower());
                paramList.Add("countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country");
                paramList.Add("numComps", count.ToString());

                // The transform runs inside the using block because the XML reader is disposed
                // when the block exits.
                return TransformXml(xml, "CheckInList.xslt", paramList, cfm.Language);
            }
        }
    }
}
