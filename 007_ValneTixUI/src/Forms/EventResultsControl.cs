/*
 * Shows the final results of one results round in a read-only grid and offers commands on them:
 * print, export, manual exclusions, a results kit, reports and ABC team rankings. UpdateRound
 * rebuilds the grid from a FinalResultsReport, and print and table export reuse that report. Each
 * button goes through RunCommand, which reloads the event by ID in a fresh unit of work, finds
 * this round and passes both to a lambda. Only the exclusions command saves and asks the presenter
 * to refresh. The public methods are the dialogs and reports those lambdas call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Final results of a finished event. No presenter exists for this round: each command loads
    /// the event through the event presenter in its own unit of work and saves what it changed.
    /// </summary>
    class EventResultsControl : RoundControl, IResultsRoundView
    {
        /// <summary>
        /// Identifies which ResultsRound among the event's rounds this control shows; RunCommand
        /// matches it by ID.
        /// </summary>
        private readonly long m_roundID;
        /// <summary>
        /// Supplies the event ID and event loading, and is told to refresh the event view after a
        /// save.
        /// </summary>
        private readonly EventPresenter m_evPres;
        /// <summary>
        /// Fills, prints and saves gridResults; it is bound to the grid in the constructor.
        /// </summary>
        private readonly GridManager m_gridMgr = new GridManager();
        /// <summary>
        /// Set by UpdateRound and read by print and export; PrintResults does nothing while it is
        /// null.
        /// </summary>
        private FinalResultsReport m_report;

        public EventResultsControl(long roundID, EventPresenter evPres, CommandMap parentMap, IMainView mainView)
            : base(parentMap, mainView)
        {
            m_roundID = roundID;
            m_evPres = evPres;
            InitializeComponent();
            FontFixer.FixFonts(this);
            // Must follow InitializeComponent, which is where gridResults is created.
            m_gridMgr.InitialzeGrid(gridResults, false, false);
        }

        /// <summary>
        /// Runs a command on the event and its results round; bSave stores the event afterwards.
        /// </summary>
        private void RunCommand(Action<IUnitOfWork, FencingEvent, ResultsRound> cmd, bool bSave)
        {
            try
            {
                using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
                {
                    // The event is fetched afresh for every command rather than kept between
                    // commands, so each command works on the stored state.
                    FencingEvent ev = m_evPres.GetEvent(uow, m_evPres.EventID);
                    // SingleOrDefault yields null when no round has this ID, and a null event also
                    // gives null here.
                    ResultsRound rr = ev == null ? null : ev.Rounds.OfType<ResultsRound>().SingleOrDefault(r => r.ID == m_roundID);
                    // With no event or round the command is not run, nothing is saved, and the
                    // method returns before the refresh below.
                    if (rr == null)
                    {
                        AnnounceRoundAborted();
                        return;
                    }
                    // The command itself runs outside a transaction; only the save below is
                    // wrapped in one.
                    cmd(uow, ev, rr);
                    if (bSave)
                    {
                        IEventRepository repo = IoC.Resolve<IEventRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, ev);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                // Only FTDatabaseException is caught here; any other exception propagates to the
                // caller.
                ShowDatabaseException(ex);
            }
            // This refresh runs after the unit of work is disposed, including after a database
            // error has been shown. bSave is fixed per command, so the exclusions command persists
            // and refreshes even when its dialog is cancelled.
            if (bSave)
                m_evPres.UpdateEventViewCommand();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // PrintResults ignores both arguments and prints the grid built from m_report.
            RunCommand((uow, ev, rr) => PrintResults(ev, new List<Competitor>()), false);
        }

        private void butExport_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) => ExportResults(uow, ev), false);
        }

        private void butExclusions_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) =>
            {
                // Maps each competitor in the mixed-gender final results to whether it is
                // currently excluded; ToDictionary throws if a competitor appears twice. Example:
                // A and B with only B excluded give {A: false, B: true}.
                var comps = ev.GetFinalResults(GenderMix.Mixed).Select(r => r.Competitor)
                    .ToDictionary(c => c, c => rr.ManualExclusions.Contains(c));
                // Cancelling leaves the round's exclusions unchanged.
                if (!ManageManualExclusions(comps))
                    return;
                // Every competitor is written back, so unticking one clears its exclusion as well
                // as ticking one sets it.
                foreach (var kv in comps)
                    rr.SetManualExclusion(kv.Key, kv.Value);
            }, true);
        }

        private void butResultsKit_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) =>
            {
                // Null means cancelled; otherwise indexes 0, 1 and 2 are clubs, divisions and
                // birthdates.
                bool[] opts = GetResultsKitOptions(ev);
                if (opts != null)
                    GenerateResultsKit(ev, opts[0], opts[1], opts[2]);
            }, false);
        }

        private void butRefDraw_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) => GenerateRefDrawReport(ev), false);
        }

        private void butDTPDF_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) => GenerateDTPDF(ev), false);
        }

        /// <summary>
        /// Overall results of three team events of the tournament, one in each weapon.
        /// </summary>
        private void butABCOverall_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) =>
            {
                // Candidates share this event's team type and are finished; this event is among
                // them when it is finished itself.
                var candidates = ev.ParentTournament.Events.Where(e2 => e2.TeamType == ev.TeamType && e2.IsFinished).ToList();
                List<FencingEvent> events = SelectEventsForABCOverallResults(candidates);
                if (events == null)
                    return;
                // Exactly three events in three different weapons are required; three events where
                // two share a weapon give two distinct weapons and are refused.
                if (events.Count != 3 || events.Select(e2 => e2.Weapon).Distinct().Count() != 3)
                {
                    WarnAllOverallWeaponEventsNotSelected();
                    return;
                }
                // A cancelled choice is null and matches neither branch, so nothing is shown.
                ABCOveralResultsType? type = GetABCOverallResultsType();
                if (type == ABCOveralResultsType.OrdinalPlace)
                    ShowABCOverallOrdinalPlaceResults(rr.GetABCOverallOrdinalPlaceResults(events), ev.GenderMix);
                else if (type == ABCOveralResultsType.Aggregate3Weapon)
                    ShowABCOverallAggregateResults(rr.GetABCOverallAggregateResults(events), ev.GenderMix);
            }, false);
        }

        private void butABCIndividual_Click(object sender, EventArgs e)
        {
            RunCommand((uow, ev, rr) =>
            {
                // Only the first pool round is used; an event without one shows nothing.
                PoolRound pr = ev.Rounds.OfType<PoolRound>().FirstOrDefault();
                if (pr == null)
                    return;
                var a = new List<ABCFencerPoolResult>();
                var b = new List<ABCFencerPoolResult>();
                var c = new List<ABCFencerPoolResult>();
                // Each pool appends its fencers to the three lists; the last argument is false
                // here and true in ShowABCPromotionForm.
                foreach (PoolData pool in pr.Pools)
                    pool.GetAllABCFencerResults(a, b, c, false);
                ShowABCIndividualResults(ev, a, b, c);
            }, false);
        }

        #region IResultsRoundView Members

        /// <summary>
        /// Sets the title and shows the ABC buttons only for ABC team events. The C93 button needs
        /// both the games licence and a tournament in games mode.
        /// </summary>
        public override void UpdateRound(IUnitOfWork uow, Round r)
        {
            FencingEvent ev = r.ParentEvent;
            lblTitle.Text = string.Format(Strings.EventResultsControl_ResultsOf, EventNameBuilder.Build(ev));
            bool bABC = ev.TeamType == TeamType.ABC;
            butABCOverall.Visible = bABC;
            butABCIndividual.Visible = bABC;
            butDTPDF.Visible = ClientLicenseManager.Instance.GamesVersion && ev.ParentTournament.GamesMode;

            // The report is rebuilt from chkClubs' current state, so toggling the box takes effect
            // at the next UpdateRound.
            m_report = new FinalResultsReport(ev, chkClubs.Checked, true, false);
            // Columns are cleared along with rows so that none from a previous report remain.
            gridResults.Rows.Clear();
            gridResults.Columns.Clear();
            m_report.CreateGridColumns(m_gridMgr);
            m_report.CreateGridRows(m_gridMgr);

            // The base update runs only after the grid has been rebuilt.
            base.UpdateRound(uow, r);
        }

        public void PrintResults(FencingEvent ev, List<Competitor> seedBreaks)
        {
            if (m_report != null)
                m_gridMgr.Print(m_report.Header, m_report.NumPrintMajorColumns);
        }

        /// <summary>
        /// FIE results go out as the federation's XML file; other results as a table file.
        /// </summary>
        public void ExportResults(IUnitOfWork uow, FencingEvent ev)
        {
            // The table path relies on m_report having been set by UpdateRound.
            if (!ev.Authority.IsFIEOrConfederation)
            {
                m_gridMgr.Save(m_report.Header);
                return;
            }
            using (var dlg = new SaveFileDialog())
            {
                dlg.Title = Strings.EventResultsControl_ExportResults_Export_XML;
                dlg.Filter = "XML (*.xml)|*.xml";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // The running application's product version is recorded in the export parameters.
                new FIEXmlExporter().Export(ev, new ExportFIETournParams { FTVersion = Application.ProductVersion }, dlg.FileName);
                UIUtil.ShowInfo(Strings.EventResultsControl_ExportResults_XML_export_succeeded, Strings.EventResultsControl_ExportResults_Export_XML);
            }
        }

        /// <summary>
        /// Ticks the competitors to exclude; the flags in comps are set from the ticks.
        /// </summary>
        public bool ManageManualExclusions(Dictionary<Competitor, bool> comps)
        {
            // Items are sorted by display name, and the initial ticks are the competitors whose
            // flag is true.
            var items = comps.Keys.Select(c => new ItemInList<Competitor>(c, NameBuilder.BuildName(c, true))).OrderBy(i => i.DisplayString);
            using (var dlg = new CheckedItemsForm<Competitor>(Strings.General_Exclusion, Strings.General_Excluded, items,
                comps.Where(kv => kv.Value).Select(kv => kv.Key)))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                var excluded = new HashSet<Competitor>(dlg.CheckedValues);
                // The keys are copied first so the dictionary is not enumerated while its values
                // are assigned. Example: {A: false, B: true} with only A ticked becomes {A: true,
                // B: false}.
                foreach (Competitor c in comps.Keys.ToList())
                    comps[c] = excluded.Contains(c);
                return true;
            }
        }

        public void GenerateResultsKit(FencingEvent ev, bool bIncludeClubs, bool bIncludeDivs, bool bIncludeBirthdates)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = Strings.EventResultsControl_Results_Kit;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // The generator writes into the folder the user picked; cancelling the folder
                // dialog generates nothing.
                new ResultKitGenerator(ev, bIncludeClubs, bIncludeDivs, bIncludeBirthdates).Generate(dlg.SelectedPath);
            }
        }

        /// <summary>
        /// Null when cancelled; otherwise clubs, divisions and birthdates, in that order.
        /// </summary>
        public bool[] GetResultsKitOptions(FencingEvent ev)
        {
            var items = new[] {
                new ItemInList<int>(0, Strings.EventResultsControl_Include_clubs_in_results_),
                new ItemInList<int>(1, Strings.General_Division),
                new ItemInList<int>(2, Strings.General_Birthdate) };
            // Only the clubs option (0) starts ticked.
            using (var dlg = new CheckedItemsForm<int>(Strings.EventResultsControl_Results_Kit, Strings.EventResultsControl_Results_Kit, items, new[] { 0 }))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                var sel = dlg.CheckedValues;
                // Example: ticking 0 and 2 gives {true, false, true}.
                return new[] { sel.Contains(0), sel.Contains(1), sel.Contains(2) };
            }
        }

        public void GenerateRefDrawReport(FencingEvent ev)
        {
            // The document is shown in a preview before printing.
            PrintUtil.PrintDocumentWithPreview(new RefDrawDetailsPrintDocument(ev));
        }

        public void GenerateDTPDF(FencingEvent ev)
        {
            // The PDF is created and uploaded under the event's ID.
            PrintUtil.CreateAndUploadPDF(new C93_Results(ev), ev.ID, false);
        }

        public void WarnAllOverallWeaponEventsNotSelected()
        {
            UIUtil.ShowWarning(Strings.EventResultsControl_SelectThreeEvents);
        }

        public void ShowABCOverallOrdinalPlaceResults(List<ABCOverallOrdinalPlaceResult> finalResults, GenderMix gender)
        {
            // One tab-separated line per entry: final place, club name (blank without a club), the
            // three weapon places joined by " / ", and the total place. Example: places 2, 1 and 3
            // appear as "2 / 1 / 3".
            var lines = finalResults.Select(r => string.Format("{0}\t{1}\t{2} / {3} / {4}\t{5}", r.FinalPlace, r.Club == null ? "" : r.Club.Name,
                r.FoilPlace, r.EpeePlace, r.SaberPlace, r.TotalPlace)).ToList();
            var header = new ReportHeader(Strings.EventResultsControl_Final_Ranking, null, null);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public void ShowABCOverallAggregateResults(List<TempPoolResult> finalResults, GenderMix gender)
        {
            // One line per competitor: rank, name, victories over bouts fenced, and indicator.
            // Example: 5 wins in 6 bouts shows as "5/6".
            var lines = finalResults.Select(r => string.Format("{0}\t{1}\t{2}/{3}\t{4}", r.SeedOut, NameBuilder.BuildName(r.Competitor, true),
                r.Victories, r.BoutsFenced, r.Indicator)).ToList();
            var header = new ReportHeader(Strings.EventResultsControl_Final_Ranking, null, null);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public void ShowABCIndividualResults(FencingEvent ev, List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults)
        {
            using (var dlg = new ABCIndividualResultsForm(ev, aResults, bResults, cResults))
                dlg.ShowDialog();
        }

        public ABCOveralResultsType? GetABCOverallResultsType()
        {
            using (var dlg = new ABCOverallResultsTypeForm())
                return dlg.ShowDialog() == DialogResult.OK ? dlg.ResultsType : (ABCOveralResultsType?)null;
        }

        public List<FencingEvent> SelectEventsForABCOverallResults(List<FencingEvent> events)
        {
            using (var dlg = new SelectEventsForm(events, Strings.EventResultsControl_SelectThreeEvents, false, false, true, true))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedEvents.ToList() : null;
        }

        /// <summary>
        /// Ticks the fencers of the pool round who are promoted.
        /// </summary>
        public (List<ABCFencerPoolResult>, bool bCanceled) ShowABCPromotionForm(PoolRound pr)
        {
            var a = new List<ABCFencerPoolResult>();
            var b = new List<ABCFencerPoolResult>();
            var c = new List<ABCFencerPoolResult>();
            foreach (PoolData pool in pr.Pools)
                pool.GetAllABCFencerResults(a, b, c, true);
            // Only the first list is offered for ticking, with nothing ticked at the start. Each
            // label reads "long name (team)  victories/bouts", for example "... (...)  3/4".
            var items = a.Select(r => new ItemInList<ABCFencerPoolResult>(r,
                string.Format("{0} ({1})  {2}/{3}", NameBuilder.MakeLongName(r.Fencer), r.TeamName, r.Victories, r.BoutsFenced)));
            using (var dlg = new CheckedItemsForm<ABCFencerPoolResult>(Strings.PoolControl_Individual_Results, Strings.PoolControl_Individual_Results, items, new ABCFencerPoolResult[0]))
            {
                // Cancelling returns a null list with the cancelled flag set.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (null, true);
                return (dlg.CheckedValues, false);
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private FlowLayoutPanel buttonPanel;
        private CheckBox chkClubs;
        private Button butPrint;
        private Button butExport;
        private Button butExclusions;
        private Button butResultsKit;
        private Button butRefDraw;
        private Button butDTPDF;
        private Button butABCOverall;
        private Button butABCIndividual;
        private DataGridView gridResults;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons appear in the flow panel in the order this is called.
        /// </summary>
        private Button AddButton(string text, EventHandler handler)
        {
            var but = new Button { Text = text, AutoSize = true };
            but.Click += handler;
            buttonPanel.Controls.Add(but);
            return but;
        }

        /// <summary>
        /// The fill grid is added first. Docking lays out from the last-added control back, so the
        /// title sits on top, the button panel under it, and the grid takes the rest. The clubs box
        /// is tagged "UpdateEventView" and routes its change through OnControlCommand.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label { Dock = DockStyle.Top, Height = 28, Font = FTFonts.GetSansSerifFont(12, true), Padding = new Padding(6, 4, 0, 0) };
            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3) };
            butPrint = AddButton(Strings.Button_Print, butPrint_Click);
            butExport = AddButton(Strings.Button_Export, butExport_Click);
            butExclusions = AddButton(Strings.General_Exclusion + "...", butExclusions_Click);
            butResultsKit = AddButton(Strings.EventResultsControl_Results_Kit + "...", butResultsKit_Click);
            butRefDraw = AddButton("Referee draw report", butRefDraw_Click);
            butDTPDF = AddButton("C93", butDTPDF_Click);
            butABCOverall = AddButton(Strings.EventResultsControl_Final_Ranking + "...", butABCOverall_Click);
            butABCIndividual = AddButton(Strings.PoolControl_Individual_Results + "...", butABCIndividual_Click);
            chkClubs = new CheckBox { Text = Strings.EventResultsControl_Include_clubs_in_results_, AutoSize = true, Checked = true, Padding = new Padding(6, 4, 0, 0) };
            chkClubs.CheckedChanged += new EventHandler(OnControlCommand);
            chkClubs.Tag = "UpdateEventView";
            buttonPanel.Controls.Add(chkClubs);
            gridResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, Name = "gridResults" };

            SuspendLayout();
            Controls.Add(gridResults);
            Controls.Add(buttonPanel);
            Controls.Add(lblTitle);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "EventResultsControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
