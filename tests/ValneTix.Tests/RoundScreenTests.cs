/*
 * Drives the registration, pool and elimination screens of one event in the real MainWindow, using
 * ProgramDriver's window, command tags and timed dialog answers. RegisteredTournament writes a
 * file with seven foil fencers and then empties the database, so each test begins by opening that
 * file. The helpers build on one another in a fixed order: StartPools checks everyone in and makes
 * one pool of all, ScoreWholePool fills that pool, StartElimination moves on to a tableau, and
 * AssignStrips gives strips to the tableau's first table. Results are read either from the
 * controls by reflection or from the model through a fresh unit of work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The round screens as a user drives them in the real MainWindow: the event tab's
    /// and the round tabs' command tags run the presenters, the pool grid takes typed scores, the
    /// tableau takes clicks, and the dialogs are answered by a timer as a user would.
    /// Local database in a temp folder, no licence file (trial: one event of at most 16).
    /// </summary>
    [Collection("LocalDatabase")]
    public partial class RoundScreenTests : ProgramDriver
    {
        /// <summary>
        /// Seven fencers make one pool of seven and, after the pool, a tableau of eight with one
        /// bye.
        /// </summary>
        private const int kFencers = 7;

        private readonly List<string> m_names = new List<string>();

        /// <summary>
        /// No argument types are passed to GetMethod, so the method name must be unique on its
        /// type, or the lookup throws. Private and static methods are found as well.
        /// </summary>
        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, kAll).Invoke(o, args);

        // A tournament file with one foil event and seven registered fencers, none checked in yet;
        // with entered false the fencers are only in the fencer database.
        private string RegisteredTournament(bool entered = true, string auth = "USFA")
        {
            // Reusing the same file name is harmless, because m_dir is a new folder for each test
            // instance.
            string file = Path.Combine(m_dir, "Round Open.ftx4");
            using (var uow = Uow())
            {
                var tourns = IoC.Resolve<ITournamentRepository>();
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, auth)) { Name = "Round Open" };
                tourns.Persist(uow, t);
                t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today });
                var ev = (IndividualEvent)t.Events.Single();
                for (int i = 0; i < kFencers; i++)
                {
                    // Last names run from FENCERA to FENCERG, built from 'A' + i; first names run
                    // from F0 to F6.
                    var p = new Person { FirstName = "F" + i, LastName = "FENCER" + (char)('A' + i), BirthDate = new DateTime(1990, 1, 1) };
                    IoC.Resolve<IPersonRepository>().Persist(uow, p);
                    // As Absent, the fencers are entered but not checked in; StartPools later
                    // checks them in through Check in all.
                    if (entered)
                        ev.AddFencer(p, CheckInState.Absent);
                }
                tourns.Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            // The database is emptied, so the window loads the event only from this file.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        /// <summary>
        /// Overloads ProgramDriver's OpenEvent: it opens a new window on the file, then that
        /// window's first event.
        /// </summary>
        private Control OpenEvent(string file) => OpenEvent(NewMainWindow(file));

        private static TabControl Rounds(Control eventControl) => (TabControl)Field(eventControl, "tabControlRounds");

        /// <summary>
        /// Single throws unless exactly one visible tournament, with exactly one event, is loaded.
        /// </summary>
        private static FencingEvent Event(IUnitOfWork uow) => IoC.Resolve<ITournamentRepository>().GetByHideState(uow, false).Single().Events.Single();

        // Checks everyone in from the competitor list, then starts the event with one pool of all.
        private static Control StartPools(Control evCtl, bool fie = false)
        {
            // Check in all asks for confirmation. The competitor list is then the top form again
            // and is closed.
            Answering(() => Command(evCtl, "ShowCompList"),
                ("CompetitorListForm", f => Click(f, "butCheckInAll")),
                Box(DialogResult.Yes),
                ("CompetitorListForm", f => Click(f, "butClose")));

            // The array is built first, and Skip drops its first step under FIE rules, where no
            // expired-memberships question is expected.
            Answering(() => Command(evCtl, "StartEvent"), new (string, Action<Form>)[] {
                ("ExpiredMembershipsForm", f => Click(f, "butStartAnyway")),
                Ok("InitialSeedingForm"),
                ("SelectNextRoundForm", f => { ((RadioButton)Field(f, "butPools")).Checked = true; Click(f, "butOk"); }),
                Ok("PoolRoundSetupForm") }.Skip(fie ? 1 : 0).ToArray());
            // Once the event has started, the selected round tab shows the pool round.
            Control pools = Round(evCtl);
            // Under FIE rules a pool with no strip or time is asked about first.
            Answering(() => Command(pools, "CompleteSetup"), new[] { Box(DialogResult.Yes), Box(DialogResult.Yes) }.Skip(fie ? 0 : 1).ToArray());
            return pools;
        }

        // Types a score into the pool grid's box for row against col, as the keyboard does.
        private static void TypeScore(object grid, int row, int col, string text)
        {
            // The grid places its boxes from where its last paint drew the names, as on screen.
            ((Control)Field(grid, "gridPanel")).Refresh();
            // SelectScoreBox takes pool positions counted from zero and moves the edit box onto
            // that cell. Setting the box's Text then enters the score.
            Call(grid, "SelectScoreBox", row, col);
            ((TextBox)Field(grid, "scoreBox")).Text = text;
        }

        // The fencer higher in the pool beats everyone below, 5 to 2.
        private static void ScoreWholePool(object grid)
        {
            // Row r wins against every later position with V and scores 2 against every earlier
            // one. Position 0 therefore wins six bouts and position 6 wins none. Each bout is
            // typed from both sides, which makes 42 cells for seven fencers.
            for (int r = 0; r < kFencers; r++)
                for (int c = 0; c < kFencers; c++)
                    if (r != c)
                        TypeScore(grid, r, c, r < c ? "V" : "2");
        }

        // Scores the pool, promotes everyone and starts a tableau.
        private static Control StartElimination(Control evCtl, bool fie = false)
        {
            ScoreWholePool(Field(StartPools(evCtl, fie), "poolGrid"));
            // Accepting the pool results as shown promotes everyone. Direct elimination is then
            // chosen and its options accepted.
            Answering(() => Command(evCtl, "StartNextRound"),
                Ok("PoolRoundResultsForm"),
                ("SelectNextRoundForm", f => { ((RadioButton)Field(f, "butDE")).Checked = true; Click(f, "butOk"); }),
                Ok("ElimRoundOptionsForm"));
            return Round(evCtl);
        }

        // Gives the bouts of the tableau's first table strips 1 to 4 from 10:00.
        private static void AssignStrips(Control elim)
        {
            Answering(() => Command(elim, "AssignStrips"),
                ("AssignElimStripsForm", f =>
                {
                    // The first grid row stands for the tableau's first table. Cells 2 and 3 take
                    // the strip range and the start time as text.
                    DataGridViewRow row = ((DataGridView)Field(f, "grid")).Rows[0];
                    row.Cells[2].Value = "1-4";
                    row.Cells[3].Value = "10:00";
                    Click(f, "butOk");
                }));
        }

        // Clicks bout bn of the tableau's first table, as the mouse does.
        private static void ClickFirstTableBout(Control elim, int bn, params (string form, Action<Form> user)[] steps)
        {
            // canvas_MouseClick is called directly at x 105, the middle of the first column. Each
            // first-table bout takes 72 pixels from y 32, so its middle is 36 pixels down: bout 1
            // is clicked at y 140.
            var view = (Control)Field(elim, "deView");
            Answering(() => Call(view, "canvas_MouseClick", Field(view, "m_canvas"), new MouseEventArgs(MouseButtons.Left, 1, 105, 32 + bn * 72 + 36, 0)), steps);
        }

        /// <summary>
        /// Reads the bouts of the first table of the first tree of the current elimination round,
        /// through the given unit of work.
        /// </summary>
        private static List<EliminationBout> FirstTable(IUnitOfWork uow) =>
            ((EliminationRound)Event(uow).CurrentRound).Trees.First().Tables.First().Bouts.ToList();

        private static List<string> PoolOrder(object grid) =>
            ((PoolViewModel)Field(grid, "m_pool")).Competitors.Select(c => c.Name).ToList();

        [Fact]
        public void AddCompetitorsEntersTheFencersCheckedInTheSearchNotTheHighlightedOne()
        {
            // With entered false, nobody is in the event yet. The fencers can only be found by
            // searching the fencer database.
            Control evCtl = OpenEvent(RegisteredTournament(false));
            var picked = new List<string>();
            Answering(() => Command(evCtl, "ShowCompList"),
                ("CompetitorListForm", f => Click(f, "butAdd")),
                ("AddFencerForm", f =>
                {
                    Click(f, "butSearch");
                    var grid = (DataGridView)Field(f, "gridFencers");
                    // The check column is found by its type rather than by a fixed index.
                    int check = grid.Columns.Cast<DataGridViewColumn>().First(c => c is DataGridViewCheckBoxColumn).Index;
                    // The first two rows are ticked, and their people are noted from each row's
                    // Tag.
                    foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Take(2))
                    {
                        row.Cells[check].Value = true;
                        picked.Add(((Person)row.Tag).LastName);
                    }
                    grid.ClearSelection();
                    // A different row is highlighted, so entering it instead of the ticked fencers
                    // would show up as a mismatch.
                    grid.Rows[4].Selected = true;
                    Click(f, "butAdd");
                }),
                Box(DialogResult.No),
                ("CompetitorListForm", f => Click(f, "butClose")));

            // Compared without regard to order: only the two ticked fencers may be in the event.
            using (var uow = Uow())
                Assert.Equal(picked.OrderBy(n => n), Event(uow).AllCompetitors.Select(c => c.EventFencers.Single().Fencer.LastName).OrderBy(n => n));
        }

        [Fact]
        public void TheRegistrationSettingsScrollDownToTheirLastButtonAtTheOpeningSize()
        {
            Control reg = Round(OpenEvent(RegisteredTournament()));
            var panel = (ScrollableControl)Field(reg, "settingsPanel");
            var last = (Control)Field(reg, "butPreAssignStrips");
            // The last button lies below the panel's visible area, so reaching it needs scrolling.
            Assert.True(panel.ClientSize.Height < last.Bottom);
            // DisplayRectangle is the scrollable area. Because it reaches the button's bottom,
            // scrolling can bring the whole button into view.
            Assert.True(panel.DisplayRectangle.Bottom >= last.Bottom);
        }

        [Fact]
        public void CheckedInFencersArePooledAndAWrongScoreIsRefusedThenThePoolGivesItsResults()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            Assert.Equal("RegRoundControl", Round(evCtl).GetType().Name);

            Control pools = StartPools(evCtl);
            Assert.Equal("PoolControl", pools.GetType().Name);
            // The registration tally counted the check-ins before the start.
            Assert.Contains(kFencers.ToString(), ((Label)Field((Control)Field(Rounds(evCtl).TabPages[0], "m_roundControl"), "lblStatus")).Text);

            object grid = Field(pools, "poolGrid");
            var pool = (PoolViewModel)Field(grid, "m_pool");
            // Everyone checked in lands in the single pool.
            Assert.Equal(kFencers, pool.PoolSize);

            // 7 touches in a bout to 5: the grid says so and stores nothing.
            Answering(() => TypeScore(grid, 0, 1, "7"), Box(DialogResult.OK));
            // The refused score is checked in two places: the grid's model must still show it
            // undetermined, and the stored pool must lack a complete set of scores.
            Assert.True(((PoolViewModel)Field(grid, "m_pool")).GetScore(0, 1).Undetermined);
            using (var uow = Uow())
                Assert.False(((PoolRound)Event(uow).CurrentRound).Pools.Single().HasAllScores);

            // The pool order is taken before scoring, because ScoreWholePool makes the result
            // follow it exactly.
            List<string> order = PoolOrder(grid);
            ScoreWholePool(grid);
            using (var uow = Uow())
                Assert.True(((PoolRound)Event(uow).CurrentRound).Pools.Single().HasAllScores);

            // The temporary results list the fencers by their wins: the pool order, here.
            List<string> results = null;
            Answering(() => Command(Round(evCtl), "ShowTemporaryResults"),
                ("TempPoolResultsForm", f =>
                {
                    results = ((ListView)Field(f, "lvResults")).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToList();
                    f.Close();
                }));
            // Only the first word of each name is compared.
            Assert.Equal(order.Select(n => n.Split(' ')[0]), results.Select(n => n.Split(' ')[0]));
        }

        [Fact]
        public void TheEliminationTableauIsFencedToAWinnerAndTheFinalResultsFollowIt()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            object grid = Field(StartPools(evCtl), "poolGrid");
            // The first word of each name is kept, in pool order, and order[i] stands for seed i +
            // 1 in the checks below.
            List<string> order = PoolOrder(grid).Select(n => n.Split(' ')[0]).ToList();
            ScoreWholePool(grid);

            Answering(() => Command(evCtl, "StartNextRound"),
                Ok("PoolRoundResultsForm"),
                ("SelectNextRoundForm", f => { ((RadioButton)Field(f, "butDE")).Checked = true; Click(f, "butOk"); }),
                Ok("ElimRoundOptionsForm"));
            Control elim = Round(evCtl);
            Assert.Equal("EliminationControl", elim.GetType().Name);

            // The tableau of 8 draws every bout of its first table, the top one (seed 1 and its
            // bye) and the bottom one (seeds 7 and 2) too.
            var view = (Control)Field(elim, "deView");
            var canvas = (Control)Field(view, "m_canvas");
            // The canvas is painted into an off-screen bitmap of the same size by calling
            // canvas_Paint directly.
            using (var bmp = new Bitmap(canvas.Width, canvas.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    Call(view, "canvas_Paint", canvas, new PaintEventArgs(g, new Rectangle(Point.Empty, bmp.Size)));
                // A band counts as inked if any pixel with x from 10 to 159, in the 18 rows from
                // y0, has a brightness below 0.3.
                Func<int, bool> inked = y0 => Enumerable.Range(10, 150).Any(x => Enumerable.Range(y0, 18).Any(y => bmp.GetPixel(x, y).GetBrightness() < 0.3f));
                Assert.True(inked(32), "first bout of the table of 8 drawn");
                // 32 + 3 * 72 + 36 is 284, inside bout 3, the last of the four first-table bouts.
                Assert.True(inked(32 + 3 * 72 + 36), "last bout of the table of 8 drawn");
            }

            // Bouts are clicked on the tableau; the upper fencer wins each, 15 to 10.
            foreach (var (col, bouts) in new[] { (0, new[] { 1, 2, 3 }), (1, new[] { 0, 1 }), (2, new[] { 0 }) })
                foreach (int bn in bouts)
                {
                    // A bout in column col spans 72 * 2^col pixels, so its middle lies 36 * 2^col
                    // below its top. For example, column 1 bout 1 is clicked at x 295 and y 32 +
                    // 144 + 72 = 248. Column 0 skips bout 0, seed 1's bye.
                    int x = 10 + col * 190 + 95, y = 32 + bn * 72 * (1 << col) + 36 * (1 << col);
                    Answering(() => Call(view, "canvas_MouseClick", canvas, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)),
                        ("EditElimBoutScoreForm", f =>
                        {
                            object sc = Field(f, "m_scoreControl");
                            ((TextBox)Field(sc, "txtTopScore")).Text = "15";
                            ((TextBox)Field(sc, "txtBotScore")).Text = "10";
                            // Saving 15 to 10 for the upper fencer completes the bout, and the
                            // next round's bout is filled in from it.
                            Click(f, "butSave");
                        }));
                }

            // The ratings form is accepted, the confirmation is answered yes, and the
            // finish-tournament form is closed as it stands.
            Answering(() => Command(evCtl, "FinishEvent"),
                Ok("AwardRatingsForm"),
                Box(DialogResult.Yes),
                ("FinishTournForm", f => f.Close()));
            Control results = Round(evCtl);
            Assert.Equal("EventResultsControl", results.GetType().Name);

            // Seed 1 had the bye and beat seed 5, then seed 3 (who beat seed 7) in the final.
            var rows = ((DataGridView)Field(results, "gridResults")).Rows.Cast<DataGridViewRow>()
                .Select(r => (place: r.Cells[0].Value.ToString(), name: r.Cells[1].Value.ToString().Split(' ')[0])).ToList();
            // All seven fencers are ranked, including those who lost in the first table.
            Assert.Equal(kFencers, rows.Count);
            Assert.Equal(("1", order[0]), rows[0]);
            Assert.Equal(("2", order[2]), rows[1]);
            // The two semifinal losers, seeds 5 and 7, share third place, shown as 3T.
            Assert.Equal(new[] { order[4], order[6] }.OrderBy(n => n), rows.Where(r => r.place == "3T").Select(r => r.name).OrderBy(n => n));
            using (var uow = Uow())
                Assert.True(Event(uow).IsFinished);
        }

        [Fact]
        public void PromotionChangedBelowAllAfterThePoolsIsShownInTheRanking()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            ScoreWholePool(Field(StartPools(evCtl), "poolGrid"));
            List<string> status = null;
            // Change opens the promotion form, where five fencers are promoted. The results form
            // then comes back with the new statuses and is cancelled, so no round starts.
            Answering(() => Command(evCtl, "StartNextRound"),
                ("PoolRoundResultsForm", f => Click(f, "butChange")),
                ("ChangePromotionForm", f => { ((NumericUpDown)Field(Field(f, "promoCtl"), "numPromote")).Value = 5; Click(f, "butOk"); }),
                ("PoolRoundResultsForm", f =>
                {
                    status = ((DataGridView)Field(f, "gridSeeding")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["PoolStatus"].Value.ToString()).ToList();
                    Click(f, "butCancel");
                }));
            // GroupBy keeps the order in which values first appear. Counts of 5 then 2 therefore
            // mean the top five rows share one status and the last two share another.
            Assert.Equal(new[] { 5, 2 }, status.GroupBy(st => st).Select(g => g.Count()));
        }

        [Fact]
        public void PenaltyCardGivenInAPoolWithNoRefereeIsListed()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            object grid = Field(StartPools(evCtl), "poolGrid");
            List<string> reasons = null;
            // The cards button is on the pool grid itself. The pool has no referee assigned.
            Answering(() => ((Button)Field(grid, "butCards")).PerformClick(),
                ("PenaltyCardsForm", f =>
                {
                    ((TextBox)Field(f, "txtReason")).Text = "Delay";
                    Click(f, "butAdd");
                    // Column 3 of the cards grid holds the reason. It is read before OK closes the
                    // form.
                    reasons = ((DataGridView)Field(f, "gridCards")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value.ToString()).ToList();
                    Click(f, "butOk");
                }));
            Assert.Equal(new[] { "Delay" }, reasons);
        }

        [Fact]
        public void EliminationBoutsNotPrintedYetAreOfferedForPrinting()
        {
            Control elim = StartElimination(OpenEvent(RegisteredTournament()));
            AssignStrips(elim);
            // The preview is closed at once. The print step alone is expected to mark the printed
            // bouts.
            Answering(() => Command(elim, "PrintBouts"),
                ("ElimBoutPrintingForm", f => Click(f, "butPrint")),
                ("CoolPrintPreviewDialog", f => f.Close()));
            // Bout 0, seed 1's bye, is not printed, while the three bouts with two fencers are.
            using (var uow = Uow())
                Assert.Equal(new[] { false, true, true, true }, FirstTable(uow).Select(b => b.IsPrinted));
        }

        [Fact]
        public void RefereeAssignmentOffersTheSelectedBoutsSet()
        {
            Control elim = StartElimination(OpenEvent(RegisteredTournament()));
            AssignStrips(elim);
            List<string> sets = null;
            Answering(() => Command(elim, "AssignRefs"),
                ("AssignElimRefsForm", f => { sets = ((ComboBox)Field(f, "cbTables")).Items.Cast<object>().Select(i => i.ToString()).ToList(); f.Close(); }));
            Assert.Contains("User selected bouts", sets);
        }

        [Fact]
        public void ScoreOverTheMaximumIsWarnedOnceAndTheBoutCanBeCancelled()
        {
            Control elim = StartElimination(OpenEvent(RegisteredTournament()));
            // These are filled in inside the dialog steps and checked once Answering has returned.
            TextBox top = null;
            object sc = null;
            Control active = null;
            bool focused = false;
            // A 16 is put in bout 1's top box, and focus then moves to the bottom box, leaving the
            // top box. The warning comes next, and after OK the score form is the top form again.
            ClickFirstTableBout(elim, 1,
                ("EditElimBoutScoreForm", f =>
                {
                    sc = Field(f, "m_scoreControl");
                    top = (TextBox)Field(sc, "txtTopScore");
                    top.Text = "16";
                    ((TextBox)Field(sc, "txtBotScore")).Focus();
                }),
                Box(DialogResult.OK),
                ("EditElimBoutScoreForm", f =>
                {
                    // The emptied box has the focus, so the corrected score goes into it.
                    Application.DoEvents();
                    // Walks down nested container controls to the innermost active control, the
                    // one that really holds the focus.
                    for (active = f.ActiveControl; active is ContainerControl cc && cc.ActiveControl != null; active = cc.ActiveControl) { }
                    focused = top.Focused;
                    // The release of an Enter that closed the warning reaches the emptied box and leaves the form open.
                    sc.GetType().GetMethod("txtScore_KeyUp", kAll).Invoke(sc, new object[] { top, new KeyEventArgs(Keys.Enter) });
                    ((Button)Field(f, "butCancel")).Focus();
                    Click(f, "butCancel");
                }));
            // Both the chain of active controls and the box's own Focused flag must point to the
            // emptied top box.
            Assert.Same(top, active);
            Assert.True(focused);
            // The bout was cancelled, so it stays open.
            using (var uow = Uow())
                Assert.False(FirstTable(uow)[1].Completed);
        }

        [Fact]
        public void LeftHandedFencerShownOnTopOfAnFIEBoutKeepsTheScoreTypedForHim()
        {
            // An FIE tournament; passing true makes StartElimination expect the FIE sequence of
            // dialogs.
            Control elim = StartElimination(OpenEvent(RegisteredTournament(auth: "FIE")), true);
            const int bn = 1;
            // The left-hander is the bout's first competitor (the seeding decides who that is).
            using (var uow = Uow())
            {
                // Handedness is set straight in the model, before the score form is opened.
                EliminationBout b = FirstTable(uow)[bn];
                b.Competitor1.EventFencers.Single().Fencer.IsLeftHanded = true;
                b.Competitor2.EventFencers.Single().Fencer.IsLeftHanded = false;
                // LeftySwapped reports that the bout is shown with its two competitors swapped.
                Assert.True(b.LeftySwapped);
            }
            string top = null;
            ClickFirstTableBout(elim, bn,
                ("EditElimBoutScoreForm", f =>
                {
                    object sc = Field(f, "m_scoreControl");
                    // The name the form shows on top is read, so the check below does not depend
                    // on whether the swap happened.
                    top = (string)sc.GetType().GetProperty("TopName").GetValue(sc);
                    ((TextBox)Field(sc, "txtTopScore")).Text = "13";
                    ((TextBox)Field(sc, "txtBotScore")).Text = "15";
                    Click(f, "butSave");
                }));
            using (var uow = Uow())
            {
                EliminationBout bout = FirstTable(uow)[bn];
                // Whichever competitor's last name begins the top name must hold 13, the score
                // typed into the top box.
                Assert.Equal(13, (top.StartsWith(((Individual)bout.Competitor1).Fencer.LastName) ? bout.Score1 : bout.Score2).Score);
            }
        }

        [Fact]
        public void AnUnexpectedErrorInsideADialogEndsTheProgram()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            // OpenEvent added its window to m_windows last.
            Form window = m_windows.Last();
            // The program's thread-exception handler is called directly, as if a dialog had raised
            // the error.
            MethodInfo handler = s_app.GetType("ValneTix.UI.ValneTixApp").GetMethod("Application_ThreadException", kAll);
            var seen = new List<string>();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Func<Form> top = () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            // One timer per step, as a timer does not tick again while its own handler waits in a dialog.
            using (var open = new Timer { Interval = 50 })
            using (var raise = new Timer { Interval = 50 })
            using (var user = new Timer { Interval = 50 })
            {
                // Opens the competitor list once. This tick then stays inside the list's modal
                // loop, which is why the other two timers are separate.
                open.Tick += (s, e) => { open.Stop(); Command(evCtl, "ShowCompList"); };
                raise.Tick += (s, e) =>
                {
                    // The error is raised only once the competitor list is the top form, and the
                    // timer then stops, so it is raised only once.
                    if (top()?.GetType().Name != "CompetitorListForm")
                        return;
                    raise.Stop();
                    seen.Add("error in CompetitorListForm");
                    handler.Invoke(null, new object[] { top(), new System.Threading.ThreadExceptionEventArgs(new InvalidOperationException("test")) });
                };
                user.Tick += (s, e) =>
                {
                    // A failure here ends the loop instead of leaving the test waiting.
                    if (watch.Elapsed > TimeSpan.FromSeconds(20))
                        throw new TimeoutException("The program still runs after " + string.Join(", ", seen));
                    string name = top()?.GetType().Name;
                    if (name == "FTExceptionDialog")
                        top().Close();
                    else if (name == "MessageBoxForm")
                        top().DialogResult = DialogResult.No;    // leave the tournament unsaved
                    else
                        return;
                    seen.Add(name);
                };
                open.Start();
                raise.Start();
                user.Start();
                // Application.Run's message loop ends when the main window closes, which the
                // handler is expected to cause.
                Application.Run(window);
            }
            // The expected order is the error, then the exception dialog, then the save question.
            Assert.Equal(new[] { "error in CompetitorListForm", "FTExceptionDialog", "MessageBoxForm" }, seen);
            // The main window is disposed once the program has ended.
            Assert.True(window.IsDisposed);
        }
    }
}
