/*
 * Renders an event's format as HTML by fetching it for the feed event, serializing it to XML and
 * transforming it with EventFormat.xslt. It returns null when a specific item is requested or no
 * format exists.
 */
using ValneTix.Api.v1;
using System.Collections.Generic;
using System.Xml;

namespace NorroRel.Rendering
{
    class EventFormatRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            if (cfm.ShowSpecificItem)
                return null;

            var format = ServiceClient.GetFormat(fev.EventID);
            if (format == null)
                return null;

            using XmlReader reader = GetSerializedXml(format);

            // The width is passed as 20 less than the screen width, so 1920 becomes 1900.
            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "screenWidth", (screenWidth - 20).ToString() },
            };

            return TransformXml(reader, "EventFormat.xslt", transformParams, cfm.Language);
        }
    }
}
