/*
 * Renders a tournament's call-room bouts as HTML. It fetches the tournament and its call-room
 * bouts, serializes the bouts to XML and transforms them with a stylesheet chosen by the
 * tournament's authority, passing the large-flag folder along. It returns null if either lookup
 * fails.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using ValneTix.Common;

namespace NorroRel.Rendering
{
    class CallRoomBoutsRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            var tournament = ServiceClient.GetTournament(f.TournamentID);
            if (tournament == null)
                return null;

            var bouts = ServiceClient.GetCallRoomBouts(f.TournamentID);
            if (bouts == null)
                return null;

            string flagPath = Path.Combine(PathManager.AppDataPath, "Flags", "Large");

            using XmlReader reader = GetSerializedXml(bouts.ToArray());

            var transformParams = new Dictionary<string, string>
            {
            };
            // USFA tournaments use CallRoomBoutsUsfa.xslt, and any other authority abbreviation
            // uses CallRoomBouts.xslt.
            return TransformXml(reader, tournament.AuthorityAbbr == "USFA" ? "CallRoomBoutsUsfa.xslt" : "CallRoomBouts.xslt", transformParams, cfm.Language, flagPath);
        }
    }
}
