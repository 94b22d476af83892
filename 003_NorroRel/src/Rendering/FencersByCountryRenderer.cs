/*
 * Lists an event's fencers ordered by country. It fetches them, sorts them by country abbreviation
 * and then by name, and passes the sorted array with ranking and display flags to
 * FencersByCountry.xslt. It returns null when a specific item is requested or no fencer list
 * exists.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class FencersByCountryRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var fencers = ServiceClient.GetFencers(fev.EventID);
            if (fencers == null)
                return null;

            // Sorting on the country abbreviation first keeps each country's fencers adjacent, in
            // name order within the country.
            var fencerList = fencers.OrderBy(c => c.CountryAbbr).ThenBy(c => c.Name).ToArray();

            using XmlReader reader = GetSerializedXml(fencerList);

            // countryStr names which country field the stylesheet shows, choosing the region form
            // when the event uses country regions.
            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "rankType", fev.RankType.ToLower() },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },
            };

            return TransformXml(reader, "FencersByCountry.xslt", transformParams, cfm.Language);
        }
    }
}
