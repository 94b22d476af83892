/*
 * Renders the seeding for the current round. It fetches the seeding, derives two flags from the
 * seeding and the event state, and passes them to RoundSeeding.xslt with ranking and display
 * options. It returns null when a specific item is requested or no seeding exists.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class RoundSeedingRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var seeding = ServiceClient.GetSeeding(fev.RoundID);
            if (seeding == null)
                return null;

            // hasPoolResults is true when at least one seeded entry has pool results, and an empty
            // seeding gives false.
            bool hasPoolResults = seeding.Any(c => c.HasPoolResults);
            // Before the event starts, the seeding counts as the initial one, and the stylesheet
            // receives that as bIsInitialSeed.
            bool isInitialSeed = !fev.IsStarted;

            using XmlReader reader = GetSerializedXml(seeding.ToArray());

            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "isTeam", fev.IsTeamEvent.ToString().ToLower() },
                { "rankType", fev.RankType.ToLower() },
                { "bIsInitialSeed", isInitialSeed.ToString().ToLower() },
                { "hasPoolResults", hasPoolResults.ToString().ToLower() },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },
            };

            return TransformXml(reader, "RoundSeeding.xslt", transformParams, cfm.Language);
        }
    }
}
