/*
 * Renders one team match. It fetches the match chosen in cfm, then the elimination bout it belongs
 * to, wraps both in a TeamMatchInfo and transforms that with TeamMatch.xslt. It returns null when
 * no match is selected or either lookup fails.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Xml;

namespace NorroRel.Rendering
{
    /// <summary>
    /// Pairs the bout and the match so that both serialize into one XML document for the
    /// stylesheet.
    /// </summary>
    public class TeamMatchInfo
    {
        public ElimBout Bout { get; set; }
        public TeamMatch Match { get; set; }
    }

    class TeamMatchRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            // An ID below 1 means no match is selected, which is the same test ElimTableauRenderer
            // and PoolScoresRenderer use in reverse to step aside.
            if (cfm.TeamMatchID < 1)
                return null;

            var match = ServiceClient.GetTeamMatch(cfm.TeamMatchID, f.TournamentID);
            if (match == null)
                return null;

            var bout = ServiceClient.GetElimBout(match.ParentBoutID);
            if (bout == null)
                return null;

            // The bout is looked up through the match's ParentBoutID, so the match must be fetched
            // first.
            var matchInfo = new TeamMatchInfo()
            {
                Bout = bout,
                Match = match
            };

            using XmlReader reader = GetSerializedXml(matchInfo);

            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "screenWidth", (screenWidth - 20).ToString() },
                { "screenHeight", screenHeight.ToString() },
                { "swapSides", cfm.SwapTeamSides.ToString().ToLower() },
            };

            return TransformXml(reader, "TeamMatch.xslt", transformParams, cfm.Language);
        }
    }
}
