/*
 * Renders the pool score sheets of a round. It picks the round, fetches its pools, may drop
 * unfinished ones, and passes them to Pools.xslt with display flags and an optional single pool
 * number. It returns null when a team match or part is selected, when no pools exist, or when
 * filtering leaves none.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class PoolScoresRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            // A selected team match or tableau part yields null here, mirroring
            // ElimTableauRenderer, which yields null for a selected pool.
            if (cfm.TeamMatchID > 0 || cfm.PartNum > 0)
                return null;

            var poolRoundID = fev.RoundID;
            // While the next round is held, the pools are taken from the last round played rather
            // than the current round.
            if (fev.State == EventState.EliminationHeld)
                poolRoundID = fev.LastRoundID;

            var pools = ServiceClient.GetPools(poolRoundID);
            if (pools == null)
                return null;

            // Unfinished pools are hidden only when all pools are shown (PoolNum 0), the feed does
            // not ask for pools without scores, and the event is individual. A chosen pool or a
            // team event shows pools whether or not they are completed.
            if (cfm.PoolNum == 0 && !DisplayOptionSet(f, FeedDisplayOption.ShowPoolsWithoutScores) && !fev.IsTeamEvent)
            {
                pools = pools.Where(p => p.IsCompleted);
                // If every pool is unfinished, nothing is rendered rather than an empty page.
                if (!pools.Any())
                    return null;
            }

            using XmlReader reader = GetSerializedXml(pools.ToArray());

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
            };

            // Only a positive pool number adds specificPoolNum; otherwise the parameter is absent
            // rather than zero.
            if (cfm.PoolNum > 0)
                transformParams.Add("specificPoolNum", cfm.PoolNum.ToString());

            return TransformXml(reader, "Pools.xslt", transformParams, cfm.Language);
        }
    }
}
