/*
 * Shows a print document as a scrollable, zoomable page preview and prints it on request. When the
 * form is first shown, RenderPages draws every page once into images kept in m_pages. After that,
 * ShowPage, SetZoom and the keys only move m_startPage or change the zoom, then ask PreviewPanel
 * to recompute its scroll area and repaint, so the document's print handlers do not run again
 * while browsing. PreviewPanel reads the dialog's pages, zoom mode and start page directly and
 * gets the on-screen page size from GetPageSize. Document must be set before the form is shown,
 * and the images are disposed when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Drawing.Printing;
using System.Windows.Forms;

using log4net;
using ValneTix.UI.Properties;

namespace CoolPrintPreview
{
    /// <summary>
    /// Print preview window: renders the pages of a document once, shows them at the chosen zoom,
    /// and prints the document from its tool bar.
    /// </summary>
    internal class CoolPrintPreviewDialog : Form
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(CoolPrintPreviewDialog));

        /// <summary>
        /// Page images in print order: filled once by RenderPages, read by PreviewPanel, and
        /// disposed in OnFormClosed.
        /// </summary>
        private readonly PageImageList m_pages = new PageImageList();
        private readonly ToolStrip m_toolStrip = new ToolStrip();
        private readonly ToolStripButton m_butPrint = new ToolStripButton();
        private readonly ToolStripComboBox m_cbZoom = new ToolStripComboBox();
        private readonly ToolStripButton m_butPrev = new ToolStripButton("<");
        private readonly ToolStripLabel m_lblPage = new ToolStripLabel();
        private readonly ToolStripButton m_butNext = new ToolStripButton(">");
        private readonly ToolStripButton m_butClose = new ToolStripButton();
        private readonly PreviewPanel m_panel = new PreviewPanel();

        private PrintDocument m_doc;
        /// <summary>
        /// Starts as FullPage to match the first zoom choice, which the constructor selects before
        /// it hooks SelectedIndexChanged.
        /// </summary>
        private ZoomMode m_zoomMode = ZoomMode.FullPage;
        /// <summary>
        /// Scale used only in ZoomMode.Custom and set from the percentage entries; 1 means one
        /// image pixel per screen pixel.
        /// </summary>
        private float m_customZoom = 1f;
        /// <summary>
        /// Index of the first page on screen; in TwoPages mode the page after it is drawn beside
        /// it. ShowPage keeps it between 0 and the last page.
        /// </summary>
        private int m_startPage;

        /// <summary>
        /// Enum entries select a computed zoom, while the strings are parsed by SetZoom into
        /// m_customZoom, so any new string entry must keep the number-then-% form.
        /// </summary>
        private static readonly object[] kZoomChoices = { ZoomMode.FullPage, ZoomMode.PageWidth, ZoomMode.TwoPages, ZoomMode.ActualSize, "50%", "75%", "150%", "200%" };

        public CoolPrintPreviewDialog()
        {
            Text = ValneTix.UI.Properties.Strings.CoolPrintPreviewControl_Printing;
            Size = new Size(800, 900);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            // KeyPreview lets OnKeyDown see Page Up, Page Down and Escape even while a tool strip
            // item has focus.
            KeyPreview = true;

            m_butPrint.Text = ValneTix.UI.Properties.Strings.Button_Print;
            m_butPrint.Click += (s, e) => PrintNow();
            m_cbZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (object o in kZoomChoices)
                m_cbZoom.Items.Add(o);
            // Index 0 is selected before the handler below is attached, so no SetZoom call runs
            // while m_pages is still empty.
            m_cbZoom.SelectedIndex = 0;
            m_cbZoom.SelectedIndexChanged += (s, e) => SetZoom(m_cbZoom.SelectedItem);
            // Prev and Next step one page even in two-page mode; ShowPage clamps the result.
            m_butPrev.Click += (s, e) => ShowPage(m_startPage - 1);
            m_butNext.Click += (s, e) => ShowPage(m_startPage + 1);
            m_butClose.Text = ValneTix.UI.Properties.Strings.CoolPrintPreviewDialog_Close;
            m_butClose.Alignment = ToolStripItemAlignment.Right;
            m_butClose.Click += (s, e) => Close();
            m_toolStrip.Items.AddRange(new ToolStripItem[] { m_butPrint, new ToolStripSeparator(), m_cbZoom, new ToolStripSeparator(), m_butPrev, m_lblPage, m_butNext, m_butClose });

            m_panel.Dock = DockStyle.Fill;
            // Owner must be set before the panel lays out or paints pages; until then OnResize and
            // OnPaint skip their work.
            m_panel.Owner = this;
            // The Fill panel is added before the tool strip, so docking lays out the tool strip at
            // the top first and the panel fills only what is left.
            Controls.Add(m_panel);
            Controls.Add(m_toolStrip);
        }

        public PrintDocument Document
        {
            get { return m_doc; }
            set { m_doc = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Rendering here rather than in the constructor lets the window appear with the wait
            // cursor before the print handlers run, and Document has been assigned by then.
            RenderPages();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.PageDown) ShowPage(m_startPage + 1);
            else if (e.KeyCode == Keys.PageUp) ShowPage(m_startPage - 1);
            else if (e.KeyCode == Keys.Escape) Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The images belong to this dialog; they are disposed and the list is emptied so it
            // holds no disposed images.
            foreach (Image img in m_pages)
                img.Dispose();
            m_pages.Clear();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Renders the document once and keeps the page images.
        /// </summary>
        private void RenderPages()
        {
            // Without a document nothing is rendered and ShowPage is not called, so the panel
            // stays blank and the page label keeps its empty text.
            if (m_doc == null)
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                // If rendering throws, no page is added, because the array is built in full before
                // this loop starts; the error is logged and shown, and the preview opens empty.
                foreach (PreviewPageInfo page in RenderPages(m_doc))
                    m_pages.Add(page.Image);
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to render the preview of " + m_doc.DocumentName, ex);
                MessageBox.Show(this, Strings.CoolPrintPreviewControl_Error + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Reached after a failure as well: the caption shows the document name when there is
            // one, and ShowPage(0) sets the label and buttons for however many pages exist.
            if (!string.IsNullOrEmpty(m_doc.DocumentName))
                Text = m_doc.DocumentName;
            ShowPage(0);
        }

        /// <summary>
        /// The pages of a document as images. A preview print controller does this when a printer
        /// is installed; without one (its page settings cannot be read then) the document's print
        /// events are run here on bitmaps of 100 dots per inch, the unit of printing.
        /// </summary>
        internal static PreviewPageInfo[] RenderPages(PrintDocument doc)
        {
            // With a printer installed, the framework's PreviewPrintController records the pages
            // while doc.Print raises the usual print events.
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                PrintController oldController = doc.PrintController;
                try
                {
                    PreviewPrintController ppc = new PreviewPrintController();
                    doc.PrintController = ppc;
                    doc.Print();
                    return ppc.GetPreviewPageInfo();
                }
                finally
                {
                    // The previous controller is restored even if Print throws, so the later Print
                    // from PrintNow sends pages to the printer and not to a preview.
                    doc.PrintController = oldController;
                }
            }

            // Without a printer, the print events are raised by hand: these binding flags reach
            // the protected On* methods of PrintDocument and the non-public PrintEventArgs
            // constructor, and page settings are read from PageSettings' fields instead of its
            // properties.
            const BindingFlags kAny = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            PageSettings ps = doc.DefaultPageSettings;
            // Returns null when the field does not exist, so the defaults below take over.
            Func<string, object> field = name => typeof(PageSettings).GetField(name, kAny)?.GetValue(ps);

            PrintEventArgs pea = (PrintEventArgs)Activator.CreateInstance(typeof(PrintEventArgs), kAny, null, new object[] { PrintAction.PrintToPreview }, null);
            Action<string, EventArgs> raise = (name, args) => typeof(PrintDocument).GetMethod(name, kAny).Invoke(doc, new object[] { args });

            List<PreviewPageInfo> pages = new List<PreviewPageInfo>();
            // OnBeginPrint and OnEndPrint share one PrintEventArgs, as one print job. OnEndPrint
            // runs in finally, so the handlers' end-of-job work happens even if a page throws.
            raise("OnBeginPrint", pea);
            try
            {
                bool bMore = true;
                // Stops when a handler reports no more pages or cancels, and in any case after
                // 1000 pages, so a handler that always sets HasMorePages cannot loop forever.
                while (bMore && pages.Count < 1000)
                {
                    // Raised before each page, as in a real print job, so a handler can change ps
                    // (paper, margins, orientation) for that page before the fields are read.
                    raise("OnQueryPageSettings", new QueryPageSettingsEventArgs(ps));

                    PaperSize paper = field("paperSize") as PaperSize;
                    // Default margins of 100 on each side and a default page of 850 by 1100; at
                    // the 100 dots per inch set below, these are one inch and 8.5 by 11 inches.
                    Margins margins = field("margins") as Margins ?? new Margins(100, 100, 100, 100);
                    Size size = paper != null ? new Size(paper.Width, paper.Height) : new Size(850, 1100);
                    // Only a stored true value turns the page, swapping width and height, so 850 x
                    // 1100 becomes 1100 x 850; any non-bool value leaves it upright.
                    if (field("landscape") is bool && (bool)field("landscape"))
                        size = new Size(size.Height, size.Width);

                    Bitmap bmp = new Bitmap(size.Width, size.Height);
                    // At 100 dots per inch one bitmap pixel is one hundredth of an inch, the unit
                    // the paper size and margins use, so handlers draw at true size.
                    bmp.SetResolution(100, 100);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.PageUnit = GraphicsUnit.Display;
                        Rectangle pageBounds = new Rectangle(Point.Empty, size);
                        // The margin bounds shrink the page by the margins: an 850-wide page with
                        // 100 left and right gives x 100 and width 650.
                        Rectangle marginBounds = new Rectangle(margins.Left, margins.Top,
                            size.Width - margins.Left - margins.Right, size.Height - margins.Top - margins.Bottom);
                        PrintPageEventArgs ppea = new PrintPageEventArgs(g, marginBounds, pageBounds, ps);
                        raise("OnPrintPage", ppea);
                        // The graphics are disposed after each page, but the bitmap is kept in the
                        // page list.
                        bMore = ppea.HasMorePages && !ppea.Cancel;
                    }
                    pages.Add(new PreviewPageInfo(bmp, size));
                }
            }
            finally
            {
                raise("OnEndPrint", pea);
            }
            return pages.ToArray();
        }

        private void PrintNow()
        {
            try
            {
                // The print dialog writes the chosen printer and page range into m_doc's printer
                // settings; cancelling returns without printing and leaves the preview open.
                using (PrintDialog dlg = new PrintDialog())
                {
                    dlg.Document = m_doc;
                    dlg.UseEXDialog = true;
                    dlg.AllowSomePages = true;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                }
                // After a successful print the preview closes; a failure is logged and reported,
                // and the preview stays open.
                m_doc.Print();
                Close();
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to print " + m_doc.DocumentName, ex);
                MessageBox.Show(this, Strings.CoolPrintPreviewControl_ErrorPrinting + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetZoom(object choice)
        {
            if (choice is ZoomMode)
            {
                m_zoomMode = (ZoomMode)choice;
            }
            else
            {
                m_zoomMode = ZoomMode.Custom;
                // A percentage entry such as "150%" loses its % sign and becomes 1.5; the current
                // start page is then laid out again at the new size.
                m_customZoom = float.Parse(((string)choice).TrimEnd('%')) / 100f;
            }
            ShowPage(m_startPage);
        }

        private void ShowPage(int page)
        {
            int count = m_pages.Count;
            // Clamps to the valid range: with 5 pages, ShowPage(7) gives 4 and ShowPage(-1) gives
            // 0. With no pages, Min gives -1 and Max lifts it to 0.
            m_startPage = Math.Max(0, Math.Min(page, count - 1));
            m_lblPage.Text = count == 0 ? "" : string.Format("{0} / {1}", m_startPage + 1, count);
            m_butPrev.Enabled = m_startPage > 0;
            // Next is disabled on the last page and Prev on the first; with no pages both are
            // disabled.
            m_butNext.Enabled = m_startPage < count - 1;
            m_panel.UpdateLayout();
        }

        /// <summary>
        /// Size of one page on screen at the current zoom.
        /// </summary>
        private Size GetPageSize(Image img, Size client)
        {
            // A 20-pixel gap around pages, matching the gaps PreviewPanel uses for its scroll size
            // and its drawing.
            const int kMargin = 20;
            float scale;
            switch (m_zoomMode)
            {
                case ZoomMode.ActualSize:
                    scale = 1f;
                    break;
                case ZoomMode.PageWidth:
                    // Fits the width less both gaps and a vertical scroll bar. With client width
                    // 800, a 17-pixel scroll bar and an 850-wide page, the scale is 743/850 (about
                    // 0.874), so an 850 x 1100 page shows as 743 x 961.
                    scale = (client.Width - 2 * kMargin - SystemInformation.VerticalScrollBarWidth) / (float)img.Width;
                    break;
                case ZoomMode.TwoPages:
                    // Two pages side by side need three gaps across; taking the smaller of the
                    // width and height scales keeps both pages whole.
                    scale = Math.Min((client.Width - 3 * kMargin) / (2f * img.Width), (client.Height - 2 * kMargin) / (float)img.Height);
                    break;
                case ZoomMode.Custom:
                    scale = m_customZoom;
                    break;
                default:
                    // FullPage, the default, fits the whole page inside the gaps. A 780 x 850
                    // client with an 850 x 1100 page gives min(740/850, 810/1100), about 0.736.
                    scale = Math.Min((client.Width - 2 * kMargin) / (float)img.Width, (client.Height - 2 * kMargin) / (float)img.Height);
                    break;
            }
            // The floor of 0.05 keeps the size positive when the client area is smaller than the
            // gaps.
            scale = Math.Max(scale, 0.05f);
            return new Size((int)(img.Width * scale), (int)(img.Height * scale));
        }

        /// <summary>
        /// Scrolling area that draws the current page (or two) centred on a grey background.
        /// </summary>
        private class PreviewPanel : Panel
        {
            /// <summary>
            /// The dialog whose pages, zoom mode and start page this panel reads; the dialog sets
            /// it right after creating the panel.
            /// </summary>
            public CoolPrintPreviewDialog Owner;

            public PreviewPanel()
            {
                BackColor = SystemColors.AppWorkspace;
                AutoScroll = true;
                DoubleBuffered = true;
                // Centring depends on the panel size, so a resize repaints all of it.
                ResizeRedraw = true;
            }

            public void UpdateLayout()
            {
                if (Owner.m_pages.Count > 0)
                {
                    // Every page is laid out at the size computed from the first page.
                    Size size = Owner.GetPageSize(Owner.m_pages[0], ClientSize);
                    int numShown = Owner.m_zoomMode == ZoomMode.TwoPages ? 2 : 1;
                    // The scroll area holds the pages plus 20-pixel gaps before, between and after
                    // them, and 20 above and below; scroll bars appear only when the client area
                    // is smaller.
                    AutoScrollMinSize = new Size(size.Width * numShown + 20 * (numShown + 1), size.Height + 40);
                }
                Invalidate();
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                if (Owner != null)
                    UpdateLayout();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (Owner == null || Owner.m_pages.Count == 0)
                    return;

                int numShown = Owner.m_zoomMode == ZoomMode.TwoPages ? 2 : 1;
                Size size = Owner.GetPageSize(Owner.m_pages[0], ClientSize);
                // The pages and the gap between them, without the outer gaps, are centred. When
                // the panel is too small, a 20-pixel left and top gap is kept instead, and the
                // scroll position shifts the drawing.
                int totalWidth = size.Width * numShown + 20 * (numShown - 1);
                int x = Math.Max(20, (ClientSize.Width - totalWidth) / 2) + AutoScrollPosition.X;
                int y = Math.Max(20, (ClientSize.Height - size.Height) / 2) + AutoScrollPosition.Y;

                // The second page is skipped when the start page is the last one.
                for (int i = 0; i < numShown && Owner.m_startPage + i < Owner.m_pages.Count; i++)
                {
                    Rectangle rect = new Rectangle(x + i * (size.Width + 20), y, size.Width, size.Height);
                    // A gray rectangle offset by 4 pixels acts as a shadow behind the white page,
                    // which the image then fills and a black border outlines.
                    e.Graphics.FillRectangle(Brushes.Gray, rect.X + 4, rect.Y + 4, rect.Width, rect.Height);
                    e.Graphics.FillRectangle(Brushes.White, rect);
                    e.Graphics.DrawImage(Owner.m_pages[Owner.m_startPage + i], rect);
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                }
            }
        }
    }
}
