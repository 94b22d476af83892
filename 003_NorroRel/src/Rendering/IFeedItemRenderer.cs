/*
 * Contract for rendering a feed event as HTML for a given screen size.
 */
using ValneTix.Api.v1;

namespace NorroRel.Rendering
{
    interface IFeedItemRenderer
    {
        string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight);
    }
}
