/*
 * Prints referee PIN cards in a grid of 8 rows by 3 columns, 24 per portrait page; each card shows
 * the tournament name, the referee's name and the PIN. The constructor turns the referees and
 * their PINs into a list in the order of refs. m_refIndex carries the next card's position across
 * pages and is reset in OnBeginPrint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;

namespace ValneTix.UI.Printing
{
    class RefereePINsPrintDocument : PrintDocument
    {
        private Tournament m_tourn;

        private int m_refIndex;
        /// <summary>
        /// Pairs each referee with the PIN to print, in the order of the constructor's refs list.
        /// </summary>
        private List<Tuple<Referee, int>> m_refPins;

        public RefereePINsPrintDocument(Tournament t, List<Referee> refs, Dictionary<Referee, int?> refPins)
        {
            DocumentName = Strings.RefereePINsPrintDocument_Referee_PINs;
            m_tourn = t;

            m_refPins = new List<Tuple<Referee, int>>();
            foreach (var r in refs)
            {
                // Each referee in refs needs an entry in refPins with a value; otherwise the
                // lookup or Value throws.
                m_refPins.Add(new Tuple<Referee, int>(r, refPins[r].Value));
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            m_refIndex = 0;

            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            // Forces one-sided, portrait printing on every page.
            ev.PageSettings.PrinterSettings.Duplex = Duplex.Simplex;
            ev.PageSettings.Landscape = false;

            base.OnQueryPageSettings(ev);
        }

        protected override void OnPrintPage(PrintPageEventArgs ppea)
        {
            var tournFont = FTFonts.GetSansSerifFont(12);
            var refFont = FTFonts.GetSansSerifFont(16);
            var pinFont = FTFonts.GetSansSerifFont(24);

            // Cell sizes are a third of the printable width and an eighth of its height, truncated
            // to whole units; the grid starts at the page origin.
            int blockWidth = (int)(ppea.PageSettings.PrintableArea.Width / 3);
            int blockHeight = (int)(ppea.PageSettings.PrintableArea.Height / 8);
            for (int r = 0; r < 8; ++r)
            {
                for (int c = 0; c < 3; ++c)
                {
                    if (m_refIndex < m_refPins.Count)
                    {
                        var blockRect = new Rectangle(c * blockWidth, r * blockHeight, blockWidth, blockHeight);
                        // Dividers are drawn only right of columns 0 and 1 and below rows 0 to 6,
                        // so the grid has no outer border, and only cells that hold a card get
                        // lines.
                        if (c < 2)
                        {
                            // draw the vertical line
                            ppea.Graphics.DrawLine(FTPens.ThinBlackPen, blockRect.Right, blockRect.Top, blockRect.Right, blockRect.Bottom);
                        }
                        if (r < 7)
                        {
                            // draw the horizontal line
                            ppea.Graphics.DrawLine(FTPens.ThinBlackPen, blockRect.Left, blockRect.Bottom, blockRect.Right, blockRect.Bottom);
                        }

                        // draw the referee data
                        var rInfo = m_refPins[m_refIndex].Item1;
                        var pin = m_refPins[m_refIndex].Item2;
                        m_refIndex++;

                        // The three text lines sit 25, 50 and 82 units below the top of the cell.
                        int currHeight = 25;
                        PrintUtil.DrawStringInRect(ppea.Graphics, blockRect.Left, blockRect.Top + currHeight, blockRect.Width, 16,
                             tournFont, m_tourn.Name, null);

                        currHeight += 25;
                        PrintUtil.DrawStringInRect(ppea.Graphics, blockRect.Left, blockRect.Top + currHeight, blockRect.Width, 24,
                             refFont, NameBuilder.BuildName(rInfo, true), null);

                        currHeight += 32;
                        PrintUtil.DrawStringInRect(ppea.Graphics, blockRect.Left, blockRect.Top + currHeight, blockRect.Width, 32,
                             pinFont, pin.ToString(), null);
                    }
                }
            }

            // Continues while referees remain; e.g. 30 referees print 24 cards on page 1 and 6 on
            // page 2.
            ppea.HasMorePages = (m_refIndex < m_refPins.Count);
            return;
        }
    }

} // end namespace
