/*
 * Renders an event's final results as HTML. Results are fetched for the event, serialized to XML
 * and passed to Results.xslt with isFinal set to true. ResultsSoFarRenderer uses the same
 * stylesheet but sets isFinal and isQual to false. It returns null when a specific item is
 * requested or no results exist.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class FinalResultsRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var results = ServiceClient.GetFinalResults(fev.EventID);
            if (results == null)
                return null;

            // Only individual events are flagged as qualifiers; a team event gives false even when
            // IsQualifier is set.
            bool isQual = !fev.IsTeamEvent && fev.IsQualifier;

            using XmlReader reader = GetSerializedXml(results.ToArray());

            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "isTeam", fev.IsTeamEvent.ToString().ToLower() },
                { "isQual", isQual.ToString().ToLower() },
                { "isFinal", "true" },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },
            };

            return TransformXml(reader, "Results.xslt", transformParams, cfm.Language);
        }
    }
}
