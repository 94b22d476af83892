/*
 * Renders a summary of the current round's pools. Pools are fetched for the round, serialized to
 * XML and sent to PoolSummary.xslt with display flags and an optional pool number. Unlike
 * PoolScoresRenderer, it always uses the current round ID and keeps unfinished pools. It returns
 * null when a specific item is requested or no pools exist.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class PoolSummaryRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var pools = ServiceClient.GetPools(fev.RoundID);
            if (pools == null)
                return null;

            using XmlReader reader = GetSerializedXml(pools.ToArray());

            // screenWidth goes out as 20 less than the screen width, as in the format, pool scores
            // and team match views.
            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "screenWidth", (screenWidth - 20).ToString() },
                { "showStrips", DisplayOptionSet(f, FeedDisplayOption.ShowStrips).ToString().ToLower() },
                { "showRefs", DisplayOptionSet(f, FeedDisplayOption.ShowReferees).ToString().ToLower() },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showRatings", DisplayOptionSet(f, FeedDisplayOption.ShowClassifications).ToString().ToLower() },
                { "showTimes", DisplayOptionSet(f, FeedDisplayOption.ShowBoutTimes).ToString().ToLower() },
                { "countryStr", fev.UseCountryRegion ? "CountryRegion" : "Country" },                
            };

            // Only a positive pool number adds specificPoolNum; with zero the stylesheet receives
            // no such parameter.
            if (cfm.PoolNum > 0)
                transformParams.Add("specificPoolNum", cfm.PoolNum.ToString());

            return TransformXml(reader, "PoolSummary.xslt", transformParams, cfm.Language);
        }
    }
}
