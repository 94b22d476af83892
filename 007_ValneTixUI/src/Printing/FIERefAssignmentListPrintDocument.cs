using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing {
  /// <summary>
  /// A document to print a Referee Assignment Report in FIE format
  /// </summary>
  internal class FIERefAssignmentListPrintDocument : PrintDocument {
    // Member variables.
    private bool m_bPreview; // is the content being printed for preview?

    // Document-specific member variables.
    private readonly ReportHeader m_header;
    private readonly List<Referee> m_refList;

    /// <summary>
    /// Constructs a new instance of the FIERefAssignmentListPrintDocument class
    /// </summary>
    public FIERefAssignmentListPrintDocument(ReportHeader docHeader, List<Referee> refs) {
      m_header = docHeader;
      DocumentName = docHeader.Title;
      m_refList = refs;
    }

    /// <summary>
    /// Called when the print job begins.  This method captures some information that
    /// is used during the print job.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnBeginPrint(PrintEventArgs e) {
      // Preview and real printing use different page rectangles in GetPageRectangle, so this flag
      // is recorded for each job before any page is drawn.
      switch (e.PrintAction) {
        case PrintAction.PrintToPreview:
          m_bPreview = true;
          break;
        default:
          m_bPreview = false;
          break;
      }
      base.OnBeginPrint(e);
    }

    /// <summary>
    /// Called when the settings for the current page of the print job are needed.  This
    /// method sets a few preferences to the desired values for this particular report.
    /// </summary>
    /// <param name="ea"></param>
    protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ea) {
      ea.PageSettings.Landscape = false;
      base.OnQueryPageSettings(ea);
    }

    /// <summary>
    /// Called when each page of the print job needs to be created.
    /// </summary>
    /// <param name="ppea"></param>
    protected override void OnPrintPage(PrintPageEventArgs ppea) {
      var g = ppea.Graphics;
      var pageRect = PrintUtil.GetPageRectangle(ppea, m_bPreview);

      var x = pageRect.Left;
      var y = pageRect.Top;
      var pageWidth = pageRect.Width;

      // The column widths add up to the full page width: 0.3 + 0.1 + 12 × 0.05 = 1.0.
      var refNameWidth = pageWidth * .3f;
      var refCountryWidth = pageWidth * .1f;
      var refWinLossWidth = pageWidth * .05f;

      var fnt = FTFonts.GetSansSerifFont(14);
      var headFnt = FTFonts.GetSansSerifFont(16, true);
      var lineHeight = fnt.Height * 1.2f;

      y = PrintUtil.PrintDocumentHeader(g, m_header, x, y, x + pageWidth, false);

      PrintUtil.DrawStringInBox(g, x, y, refNameWidth, lineHeight * 2, headFnt, Strings.General_Name);
      PrintUtil.DrawStringInBox(g, x + refNameWidth, y, refCountryWidth, lineHeight * 2, headFnt, Strings.General_Country);

      // The W/M cells sit in the lower half of the two-line header. Each loop pass draws a
      // double-width box above one W/M pair, giving six pairs of columns.
      var headRect = new RectangleF(x + refNameWidth + refCountryWidth, y + lineHeight, refWinLossWidth, lineHeight);
      for (var i = 0; i < 6; ++i) {
        g.DrawRectangle(FTPens.FatBlackPen, headRect.X, y, 2 * refWinLossWidth, lineHeight);
        PrintUtil.DrawStringInBox(g, "W", fnt, headRect, FTStringAlign.CenterXY, FTPens.FatBlackPen);
        headRect.Offset(headRect.Width, 0);
        PrintUtil.DrawStringInBox(g, "M", fnt, headRect, FTStringAlign.CenterXY, FTPens.FatBlackPen);
        headRect.Offset(headRect.Width, 0);
      }

      y += lineHeight*2;
      // Five blank rows are added after the referees for handwritten additions.
      var refCount = m_refList.Count + 5;
      var nameRect = new RectangleF(x, y, refNameWidth, lineHeight);
      var countryRect = new RectangleF(x + refNameWidth, y, refCountryWidth, lineHeight);

      for (var r = 0; r < refCount; ++r) {
        // Odd rows are shaded before their boxes are drawn, so the borders stay visible on top of
        // the fill.
        if (r % 2 == 1) {
          g.FillRectangle(Brushes.LightGray, x, y + (lineHeight * r), pageWidth, lineHeight);
        }
        // Past the end of the list this returns null, which leaves the name and country empty for
        // the spare rows.
        var referee = m_refList.ElementAtOrDefault(r);
        var refName = referee == null ? "" : NameBuilder.BuildName(referee);
        var refCountry = referee == null || referee.Country == null ? "" : referee.Country.Abbreviation;
        PrintUtil.DrawStringInBox(g, refName, fnt, nameRect, FTStringAlign.CenterY, FTPens.FatBlackPen);
        PrintUtil.DrawStringInBox(g, refCountry, fnt, countryRect, FTStringAlign.CenterXY, FTPens.FatBlackPen);
        for (var w = 0; w < 12; ++w) {
          g.DrawRectangle(FTPens.FatBlackPen, countryRect.Right + (w * refWinLossWidth), nameRect.Y, refWinLossWidth, lineHeight);
        }
        nameRect.Offset(0, lineHeight);
        countryRect.Offset(0, lineHeight);
      }

      // Everything is drawn on one page. Rows beyond the page bottom do not continue onto another
      // page.
      ppea.HasMorePages = false;
    }
  }
}
