using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using ValneTix.Api.v1;

namespace NorroRel.Rendering
{
  /// <summary>
  /// Renders strip assignments for competitions with pools
  /// </summary>
  class CompPoolStripAssignmentsRenderer : FeedItemRendererBase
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

      var stripAssignments = ServiceClient.GetStripAssignments(fev.RoundID);
      if (stripAssignments == null)
        return null; // request failed

      // verify that there's actually something to display
      if (!stripAssignments.Any(s => s.StripNum.Length > 0 || (s.StartTime != null && s.StartTime > DateTime.MinValue)))
        return null; // nothing to show

      // Only reached if some assignment has a strip number or a start time after
      // DateTime.MinValue. Unlike the elimination renderer, ShowStrips is not consulted.
      using (var xml = GetSerializedXml(stripAssignments.ToArray()))
      {
        var parameters = new Dictionary<String, String>();
        parameters.Add("bgClass", cfm.BackgroundClass);
        // Formatted with two decimals in the invariant culture. For example, 1.25 becomes "1.25"
        // even under a comma-decimal locale.
        parameters.Add("fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        // This is the only parameter that differs from the elimination renderer's call to
        // StripAssignments.xslt.
        parameters.Add("isPool", "true");
        parameters.Add("showTimes", DisplayOptionSet(f, FeedDisplayOption.ShowBoutTimes).ToString().ToLower());
        return TransformXml(xml, "StripAssignments.xslt", parameters, cfm.Language);
      }
    }
  }
}
