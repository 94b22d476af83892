/*
 * Runs report and printed-form jobs end to end through the MainWindow that ProgramDriver builds.
 * Each test writes a tournament file, empties the database, opens the file in a new window and
 * runs a command tag while Answering handles the dialogs that command opens. Values shown in a
 * dialog are copied into a local list inside its step and checked only after Answering returns,
 * because the dialog is closed by then. The LocalDatabase collection keeps these tests from
 * running in parallel with the other tests of that collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Jobs of the Reports menu and the printed forms of the Tools menu, each run from the real
    /// MainWindow as a user would.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ReportJobTests : ProgramDriver
    {
        [Fact]
        public void RatingChangesAndTrainersReportsListTheFinishedEventOfSix()
        {
            // These are the same steps as FinishedTournament, but with six fencers numbered 3001
            // to 3006. NewTournament is given no weapons, so the finished epee event is the
            // tournament's only event.
            string file = Path.Combine(m_dir, "Rated Open.ftx4");
            using (var uow = Uow())
            {
                Tournament t = NewTournament(uow, "USFA", "Rated Open");
                FinishedEvent(t, new[] { "ABLE", "BAKER", "CHASE", "DAVIS", "EVANS", "FOSTER" }.Select((n, i) => Fencer(uow, "USFA", n, "USA", 3001 + i)));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            // The database is emptied here, so the window below reads the tournament only from the
            // saved file.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            var window = NewMainWindow(file);

            var rows = new System.Collections.Generic.List<string>();
            // Each grid row is flattened to its cell values joined by bars, so a single cell can
            // be matched as a bar-delimited piece.
            Answering(() => Command(window, "RatingsReport"), ("ClassificationChangeReportForm", f =>
            {
                foreach (DataGridViewRow row in Control<DataGridView>(f, "gridReport").Rows)
                    rows.Add(string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                Click(f, "butOk");
            }));
            // The winner, first-named of every bout, earns an E.
            Assert.Contains("ABLE", Assert.Single(rows));
            // The earned rating is the letter followed by the current year's last two digits, as
            // the yy format gives them. The bar from the join in front makes the match start at a
            // whole cell.
            Assert.Contains("|E" + DateTime.Today.ToString("yy"), rows[0]);

            string xls = Path.Combine(m_dir, "trainers.xls");
            // The event selection is accepted as shown, and the save dialog is given the xls path,
            // which is read back below with NPOI's reader for the older xls format.
            Answering(() => Command(window, "TrainersReport"), Ok("SelectEventsForm"), FileChosen(xls));
            using (var s = File.OpenRead(xls))
            {
                var sheet = new HSSFWorkbook(s).GetSheetAt(0);
                // The null checks skip empty rows and cells. Single fails if the Competitors label
                // in column B is found zero times or more than once.
                var comps = Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Single(r => r?.GetCell(1)?.StringCellValue == "Competitors");
                // Column I holds the level's total.
                Assert.Equal(6, comps.GetCell(8).NumericCellValue);
            }
        }

        [Fact]
        public void FieChangeReportsListTheUnfinishingOfAnEventWithItsReason()
        {
            // With no fencers given, FinishedTournament uses its four defaults from four
            // countries.
            var window = NewMainWindow(FinishedTournament("FIE", "Grand Prix"));
            Control evCtl = OpenEvent(window);
            // Unfinishing asks for confirmation first. The FIE change report form then requires a
            // reason, which goes into its free-text box.
            Answering(() => Command(evCtl, "UnfinishEvent"),
                Box(DialogResult.Yes),
                ("FIEChangeReportForm", f => { Type(f, "txtOther", "Final score mistyped"); Click(f, "butOk"); }));

            var items = new System.Collections.Generic.List<string[]>();
            Answering(() => Command(window, "DTChangeReports"), ("ViewChangeReportsForm", f =>
            {
                foreach (ListViewItem item in Control<ListView>(f, "lvChanges").Items)
                    items.Add(item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
                Click(f, "butClose");
            }));
            // Exactly one change must be listed. Its third column holds the kind of change in the
            // program's own resource text, and its fifth column holds the reason typed above.
            string[] change = Assert.Single(items);
            Assert.Equal(Text("ViewChangeReportsForm_Unfinished_event"), change[2]);
            Assert.Equal("Final score mistyped", change[4]);
        }

        [Fact]
        public void NationsGrandPrixGivesCountriesTiedOnPointsOnePlace()
        {
            // A tableau of eight from eight countries: places 1, 2, 3, 3 and four times 5.
            var window = NewMainWindow(FinishedTournament("FIE", "Nations Cup", new[] { "FRA", "ITA", "HUN", "USA", "GER", "ESP", "JPN", "KOR" }.Select(c => ("NAT" + c, c)).ToArray()));

            // Only the place, the first cell of each row, is kept. The places stay boxed objects,
            // so the comparison below also requires them to be ints.
            var places = new System.Collections.Generic.List<object>();
            Answering(() => Command(window, "NationsGrandPrix"), ("TabularReportForm", f =>
            {
                foreach (DataGridViewRow row in Control<DataGridView>(f, "gridReport").Rows)
                    places.Add(row.Cells[0].Value);
                Click(f, "butClose");
            }));
            // Countries tied on points share a place, and the next place skips the places they
            // took: the two countries at 3 make the next place 5.
            Assert.Equal(new object[] { 1, 2, 3, 3, 5, 5, 5, 5 }, places);
        }

        [Fact]
        public void BlankPoolSheetAndEventSignsPrintPages()
        {
            // SavedTournament is given no fencer names, so this tournament has one foil event with
            // nobody entered.
            var window = NewMainWindow(SavedTournament("USFA", "Sign Open", Weapon.Foil));
            int signs = 0;
            // The preview's private page list is counted before the preview is closed. One page is
            // expected for the single event.
            Answering(() => Command(window, "EventSigns"), ("CoolPrintPreviewDialog", f => { signs = ((ICollection)Field(f, "m_pages")).Count; f.Close(); }));
            Assert.Equal(1, signs);

            // The document of the print dialog, laid out as the program's preview does (no printer here).
            int sheets = 0;
            // Print on the blank-forms form opens the print dialog, whose owner is the
            // PrintDialog. Once that dialog is cancelled, the blank-forms form is the top modal
            // form again and is cancelled in its turn.
            Answering(() => Command(window, "BlankForms"), ("PrintBlankFormsForm", f => Click(f, "butPrint")), ("DialogForm", f =>
            {
                var doc = ((PrintDialog)Field(f, "owner")).Document;
                // RenderPages is looked up by its exact PrintDocument parameter and invoked as a
                // static method. The length of the array it returns is the page count.
                sheets = ((Array)s_app.GetType("CoolPrintPreview.CoolPrintPreviewDialog").GetMethod("RenderPages", kAll, null, new[] { typeof(System.Drawing.Printing.PrintDocument) }, null).Invoke(null, new object[] { doc })).Length;
                // Cancelling keeps the document from being sent to a printer.
                f.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
            }), ("PrintBlankFormsForm", f => Click(f, "butCancel")));
            Assert.Equal(1, sheets);
        }
    }
}
