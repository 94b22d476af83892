using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing {
  /// <summary>
  /// Printing document for check-in tickets for competitors in an event
  /// </summary>
  internal class CheckInTicketPrintDocument : PrintDocument {
    /// <summary>
    /// Each inner list is one group. A new group always starts on a fresh page, because leftover
    /// cells on a page are left blank. At least one group is needed, since group 0 is read on the
    /// first page.
    /// </summary>
    private List<List<Competitor>> m_groupedComps;
    private int m_groupIndex;
    private int m_compIndex;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="comps">The competitors for whom to print the check-in tickets</param>
    public CheckInTicketPrintDocument(List<Competitor> comps) {
      m_groupedComps = new List<List<Competitor>>();
      m_groupedComps.Add(comps);
      DocumentName = Strings.CheckInTicketPrintDocument_Check_In_Tickets;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="groupedComps">The competitors for whom to print the check-in tickets, grouped by event</param>
    public CheckInTicketPrintDocument(List<List<Competitor>> groupedComps) {
      m_groupedComps = groupedComps;
      DocumentName = Strings.CheckInTicketPrintDocument_Check_In_Tickets;
    }

    protected override void OnBeginPrint(PrintEventArgs e) {
      // The indices are reset for each job, so a preview followed by a real print starts again
      // from the first ticket.
      m_groupIndex = 0;
      m_compIndex = 0;

      base.OnBeginPrint(e);
    }

    /// <summary>
    /// Called when the settings for the current page of the print job are needed.  This
    /// method sets a few preferences to the desired values for this particular report.
    /// </summary>
    /// <param name="ev"></param>
    protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev) {
      ev.PageSettings.PrinterSettings.Duplex = Duplex.Simplex;
      ev.PageSettings.Landscape = false;
      base.OnQueryPageSettings(ev);
    }

    protected override void OnPrintPage(PrintPageEventArgs ppea) {
      var nFnt = FTFonts.GetSansSerifFont(12);
      var dFnt = FTFonts.GetSansSerifFont(14);

      //We trim our room based on the 63.5mm x 38 mm tickets we were using, but adjust to available space just in case.
      int ticketWidth = (int)((ppea.PageSettings.PrintableArea.Width) / 3);
      int ticketHeight = (int)((ppea.PageSettings.PrintableArea.Height) / 7);
      for (int nDownIndex = 0; nDownIndex < 7; nDownIndex++) {
        for (int nAcrossIndex = 0; nAcrossIndex < 3; nAcrossIndex++) {
          // Once the current group runs out, the remaining cells on this page stay empty.
          if (m_compIndex < (m_groupedComps[m_groupIndex]).Count) {
            var ticketRectangle = new Rectangle(
                nAcrossIndex * ticketWidth,
                nDownIndex * ticketHeight,
                ticketWidth,
                ticketHeight
            );

            // Separator lines are drawn only between tickets, not on the outer edges.
            if (nAcrossIndex != 2) {
              ppea.Graphics.DrawLine(FTPens.ThinBlackPen, ticketRectangle.Right, ticketRectangle.Top, ticketRectangle.Right, ticketRectangle.Bottom);
            }

            if (nDownIndex != 6) {
              ppea.Graphics.DrawLine(FTPens.ThinBlackPen, ticketRectangle.Left, ticketRectangle.Bottom, ticketRectangle.Right, ticketRectangle.Bottom);
            }

            Competitor c = (m_groupedComps[m_groupIndex])[m_compIndex];
            ++m_compIndex;

            // Vertical offsets are measured from the top of the ticket.
            int y = 16;

            PrintUtil.DrawStringInRect(ppea.Graphics, ticketRectangle.Left, ticketRectangle.Top + y, ticketRectangle.Width, 20, dFnt, NameBuilder.BuildName(c));
            y += 20;
            string sEvent = EventNameBuilder.Build(c.ParentBaseEvent);
            PrintUtil.DrawStringInRect(ppea.Graphics, ticketRectangle.Left, ticketRectangle.Top + y, ticketRectangle.Width, 16, nFnt, sEvent);
            y += 15;
            if (c.Club1 != null) {
              PrintUtil.DrawStringInRect(ppea.Graphics, ticketRectangle.Left, ticketRectangle.Top + y, ticketRectangle.Width, 16, nFnt, c.Club1.Name);
              y += 15;
            }
            // The country line does not advance y. The following 25 units cover it.
            if (c.Country != null) {
              PrintUtil.DrawStringInRect(ppea.Graphics, ticketRectangle.Left, ticketRectangle.Top + y, ticketRectangle.Width, 16, nFnt, c.Country.Abbreviation);
            }

            y += 25;

            // D12 pads the ID to 12 digits. For example, ID 42 becomes "FT000000000042".
            var code = "FT" + c.ID.ToString("D12");
            Barcode128.DrawBarcode128(ppea.Graphics, ticketRectangle.Left, ticketRectangle.Top + y, ticketWidth, 32, code);
          }
        }
      }

      // The next group starts on the following page.
      if (m_compIndex >= (m_groupedComps[m_groupIndex]).Count) {
        ++m_groupIndex;
        m_compIndex = 0;
        while (m_groupIndex < m_groupedComps.Count && (m_groupedComps[m_groupIndex]).Count == 0) {
          ++m_groupIndex;
        }
      }

      // The job ends when all groups are used. Empty groups are skipped.
      ppea.HasMorePages = m_groupIndex < m_groupedComps.Count && m_compIndex < (m_groupedComps[m_groupIndex]).Count;
    }
  }
}
