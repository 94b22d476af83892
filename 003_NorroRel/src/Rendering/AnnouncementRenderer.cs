/*
 * Builds a full HTML page around a feed's announcement message. It returns null instead when the
 * feed manager's ShowSpecificItem flag is set or the message is null or empty. Plain text is
 * HTML-encoded inside a div, while text that looks like markup passes through unchanged. The page
 * takes its stylesheet path from the startup folder and its body class and font sizes from the
 * feed manager.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using log4net;

using ValneTix.Api.v1;

namespace NorroRel.Rendering
{
  /// <summary>
  /// Renders feed item announcements
  /// </summary>
  class AnnouncementRenderer : FeedItemRendererBase
  {
    /// <summary>
    /// Renders the feed item
    /// </summary>
    /// <param name="f">Current feed</param>
    /// <param name="fev">Current feed item</param>
    /// <param name="cfm">Current feed's manager</param>
    /// <param name="screenWidth">Screen width in pixels</param>
    /// <param name="screenHeight">Screen height in pixels</param>
    /// <returns>HTML of the rendered item</returns>
    public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
    {
      if (cfm.ShowSpecificItem)
        return null;

      String msg = f.AnnouncementMessage;
      if (String.IsNullOrEmpty(msg))
        return null;

      // Both "<" and "</" are needed, so "a < b" is encoded as text while "<b>Hi</b>" is used as
      // markup.
      bool isRawHtml = msg.Contains("<") && msg.Contains("</");

      string htmlMsg = msg;
      if (!isRawHtml)
        htmlMsg = String.Format("<div>{0}</div>", HttpUtility.HtmlEncode(msg));
      // This runs after encoding so the inserted tags stay live markup; a bare "\n" without "\r"
      // is left unchanged.
      htmlMsg = htmlMsg.Replace("\r\n", "<br/>");

      // Invariant culture keeps a dot as the decimal mark. For example, FontSize 1.25 gives the
      // body "1.25em" and the message div "2.50em", which is relative to the body size.
      return String.Format(CultureInfo.InvariantCulture, "<html> \r\n" +
                              "<head>\r\n" +
                              "  <link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\\Styles\\default.css\" />\r\n" +
                              "</head>\r\n" +
                              "\r\n" +
                              "<body class=\"{1}\" style=\"font-size: {2:0.00}em;\">\r\n" +
                              "  <div class=\"page\">\r\n" +
                              "    <div class=\"pageContent\">\r\n" +
                              "      <div style=\"text-align: center; font-size: {3:0.00}em;\">\r\n" +
                              "          {4}\r\n" +
                              "      </div>\r\n" +
                              "    </div>\r\n" +
                              "  </div>\r\n" +
                              "</body>\r\n" +
                              "</html>",
                           Application.StartupPath, cfm.BackgroundClass, cfm.FontSize, cfm.FontSize * 2.0f, htmlMsg);
    }
  }
}
