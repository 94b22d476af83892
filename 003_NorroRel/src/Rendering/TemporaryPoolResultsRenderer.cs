/*
 * Renders provisional pool results for the current round. Results are fetched by round, serialized
 * and transformed with TempPoolResults.xslt using display flags. It returns null when a specific
 * item is requested or when the results are missing or empty.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class TemporaryPoolResultsRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            // Results are looked up by the current round ID, not the event ID.
            var results = ServiceClient.GetTemporaryPoolResults(fev.RoundID);
            // Unlike the final results and seeding views, an empty result list also returns null,
            // so no empty table is drawn.
            if (results == null || !results.Any())
                return null;

            using XmlReader reader = GetSerializedXml(results.ToArray());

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

            return TransformXml(reader, "TempPoolResults.xslt", transformParams, cfm.Language);
        }
    }
}
