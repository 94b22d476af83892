/*
 * Renders the results so far for the current round. Results are fetched by round ID, serialized
 * and passed to Results.xslt, the same stylesheet as the final results, with isQual and isFinal
 * set to false. It returns null when a specific item is requested or no results exist.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class ResultsSoFarRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            // The lookup is by round rather than event, so the standings come from the round in
            // fev.RoundID.
            var results = ServiceClient.GetResultsSoFar(fev.RoundID);
            if (results == null)
                return null;

            using XmlReader reader = GetSerializedXml(results.ToArray());

            // isQual is fixed at false here, unlike the final results view, which sets it for
            // individual qualifier events.
            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "isTeam", fev.IsTeamEvent.ToString().ToLower() },
                { "isQual", "false" },
                { "isFinal", "false" },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },                
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },
            };

            return TransformXml(reader, "Results.xslt", transformParams, cfm.Language);
        }
    }
}
