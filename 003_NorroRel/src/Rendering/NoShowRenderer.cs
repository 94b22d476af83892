/*
 * Lists an event's competitors who have not checked in. It fetches all competitors, keeps those
 * whose check-in status is exactly "Absent", sorts them by name and passes them to
 * NoShowList.xslt. It returns null when a specific item is requested or the competitor list is
 * missing, but an empty filtered list is still rendered.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class NoShowRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var competitors = ServiceClient.GetCompetitors(fev.EventID);
            if (competitors == null)
                return null;

            // The status comparison is ordinal and case-sensitive, so any other spelling or casing
            // of the status is not treated as absent.
            var pendingCompetitors = competitors.Where(c => c.CheckInStatus == "Absent")
                                                .OrderBy(c => c.Name)
                                                .ToArray();

            using XmlReader reader = GetSerializedXml(pendingCompetitors);

            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "isTeam", fev.IsTeamEvent.ToString().ToLower() },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },
            };

            return TransformXml(reader, "NoShowList.xslt", transformParams, cfm.Language);
        }
    }
}
