/*
 * Exercises the grid report path end to end: a GridManager is set up over a real DataGridView with
 * four columns, and rows are added through it. Its Print and Save calls are then run while a
 * WinForms timer works the modal dialogs they open. Printed pages are read back by reflection from
 * the preview dialog's private page list and checked as bitmaps for dark pixels and horizontal
 * rules. The saved CSV is read back from a temp folder. Each test gets a fresh form, grid, manager
 * and folder from the constructor, and Dispose removes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoolPrintPreview;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// A grid report of the desktop program (007) as its report forms run it: a GridManager over a
    /// real DataGridView, printed through the print preview and saved as CSV. Needs a display.
    /// </summary>
    public class PrintingTests : IDisposable
    {
        private readonly Form m_form = new Form();
        private readonly DataGridView m_grid = new DataGridView();
        private readonly GridManager m_mgr = new GridManager();
        /// <summary>
        /// A new GUID per test instance gives each test its own folder, so saved CSV files never
        /// collide.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtprint-" + Guid.NewGuid());

        public PrintingTests()
        {
            Directory.CreateDirectory(m_dir);
            m_form.Controls.Add(m_grid);
            m_mgr.InitialzeGrid(m_grid, false, true, GridManager.GridFontSize.Small, GridColumnID.LastName);
            // The order the columns are added here is the order of the CSV header checked below.
            m_mgr.AddTextColumn(GridColumnID.LastName, "Last name", "");
            m_mgr.AddTextColumn(GridColumnID.FirstName, "First name", "");
            m_mgr.AddIntColumn(GridColumnID.Place, true, "Place", "");
            m_mgr.AddTextColumn(GridColumnID.Country, "Country", "");
        }

        public void Dispose()
        {
            m_form.Dispose();
            Directory.Delete(m_dir, true);
        }

        private void AddFencers(int count)
        {
            for (int i = 0; i < count; i++)
            {
                DataGridViewRow row = m_mgr.CreateRow(null);
                m_mgr.SetCellValue(row, GridColumnID.LastName, "FENCER" + i);
                m_mgr.SetCellValue(row, GridColumnID.FirstName, "Anna");
                // Place takes the row index, so the first row has place 0; the CSV test expects
                // that to come out as an empty field.
                m_mgr.SetCellValue(row, GridColumnID.Place, i);
                m_mgr.SetCellValue(row, GridColumnID.Country, "FRA");
                m_mgr.AddNewRow(row);
            }
        }

        /// <summary>
        /// Runs a call that opens a modal window and hands the first window of type T to onShown
        /// until it has done its job; then (or after 20 s) it closes the modal windows left open.
        /// </summary>
        private static void RunModal<T>(Action open, Func<T, bool> onShown) where T : Form
        {
            // At 200 ms per tick, the limit of 100 ticks gives about 20 s before the remaining
            // modal windows are closed and the assert fails.
            int ticks = 0;
            bool done = false;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => !f.InvokeRequired);
                    if (!done && form != null && form.Visible)
                        done = onShown(form);
                    if (done || ++ticks > 100)
                    {
                        // ToList takes a copy first, since closing a form changes
                        // Application.OpenForms while it is being enumerated.
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
                            f.Close();
                    }
                };
                // The timer is started before open because open blocks in the modal dialog's
                // message loop, and the ticks are delivered from that loop.
                timer.Start();
                open();
            }
            Assert.True(done, "the " + typeof(T).Name + " window did not do its job");
        }

        private List<Bitmap> PreviewPages(int numMajorColumns)
        {
            ReportHeader header = new ReportHeader("Competitor List", null, null);
            header.AddLine("Tournament", "Spring Open");
            List<Bitmap> pages = new List<Bitmap>();
            // The preview dialog keeps its rendered pages in the private field m_pages; reading it
            // is the only way to see the pages.
            FieldInfo pagesField = typeof(CoolPrintPreviewDialog).GetField("m_pages", BindingFlags.Instance | BindingFlags.NonPublic);
            RunModal<CoolPrintPreviewDialog>(() => m_mgr.Print(header, numMajorColumns, null), dlg =>
            {
                var images = (List<Image>)pagesField.GetValue(dlg);
                // Each image is copied into a new Bitmap, so the test keeps its own pages once the
                // dialog is closed.
                pages.AddRange(images.Select(i => new Bitmap(i)));
                return pages.Count > 0;
            });
            return pages;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        private static bool HasInk(Bitmap bmp, Rectangle area)
        {
            // Only every second pixel row is scanned, so the areas checked should hold text rather
            // than a one-pixel line.
            for (int y = area.Top; y < area.Bottom; y += 2)
                for (int x = area.Left; x < area.Right; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        /// <summary>
        /// Horizontal lines drawn across the printable width.
        /// </summary>
        private static int RulesAcross(Bitmap bmp)
        {
            int count = 0;
            bool prev = false;
            for (int y = 100; y < bmp.Height - 100; y++)
            {
                // A row counts as a rule only when it is dark at all three points: 110 px in from
                // each edge and at the middle. Text rarely meets that test.
                bool rule = new[] { 110, bmp.Width / 2, bmp.Width - 110 }.All(x => bmp.GetPixel(x, y).GetBrightness() < 0.5f);
                // Only the first dark row of a run is counted, so a rule three pixels thick, say
                // rows 300 to 302, counts once.
                if (rule && !prev)
                    count++;
                prev = rule;
            }
            return count;
        }

        [Fact]
        public void GridReportPrintsToThePreviewPageByPage()
        {
            AddFencers(120);

            List<Bitmap> pages = PreviewPages(1);

            // 120 rows do not fit one letter page; each page has its title, headings and rows.
            Assert.InRange(pages.Count, 2, 5);
            foreach (Bitmap page in pages)
            {
                // The title band is y 100 to 140, and the band checked for rows is y 200 to 300,
                // below the headings.
                Assert.True(HasInk(page, new Rectangle(100, 100, page.Width - 200, 40)), "title missing");
                Assert.True(HasInk(page, new Rectangle(100, 200, page.Width - 200, 100)), "rows missing");
            }

            // Side by side blocks of rows take fewer pages.
            Assert.True(PreviewPages(2).Count < pages.Count);
        }

        [Fact]
        public void EmptyGridReportStillPrintsItsHeadings()
        {
            // Single also asserts that an empty grid prints exactly one page.
            Bitmap page = PreviewPages(1).Single();

            // A rule under the report header and another under the column headings.
            Assert.Equal(2, RulesAcross(page));
        }

        [Fact]
        public void GridReportSavesTheVisibleColumnsAsCsv()
        {
            AddFencers(3);
            // With Country hidden, only three columns may reach the file.
            m_mgr.SetColumnVisible(GridColumnID.Country, false);
            string file = Path.Combine(m_dir, "report.csv");

            // The save dialog offers "<title>.csv"; the user types the full path and saves.
            bool bTyped = false;
            RunModal<Form>(() => m_mgr.Save(new ReportHeader("Competitor List", null, null)), dlg =>
            {
                // The test's own form is skipped. The dialog is recognised by its file-name box,
                // which is pre-filled with the report title plus .csv.
                Control name = dlg == m_form ? null : AllControls(dlg).FirstOrDefault(c => c is ComboBox && c.Text == "Competitor List.csv");
                if (!bTyped && name != null)
                {
                    name.Text = file;
                    dlg.AcceptButton.PerformClick();
                    bTyped = true;
                }
                return bTyped;
            });

            string[] lines = File.ReadAllLines(file);
            // FENCER0's place of 0 is written as an empty field, while places 1 and 2 are written
            // as numbers.
            Assert.Equal(new[] { "Last name,First name,Place", "FENCER0,Anna,", "FENCER1,Anna,1", "FENCER2,Anna,2" }, lines);
        }
    }
}
