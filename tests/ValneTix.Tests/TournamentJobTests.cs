/*
 * Runs main-window and event-tab jobs through a real MainWindow and checks what they leave behind:
 * either in the local database, read back through a unit of work, or in a tournament file that is
 * saved, closed and opened again in a new window. Dialogs are answered in the order they open by
 * the ProgramDriver helpers. Where a user would pick a file, some steps instead call private
 * presenters found by reflection. The default authority in UIPreferences is static, so each test
 * instance captures it when built and puts it back in Dispose, which keeps one test's change out
 * of the others.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Jobs of the main window and the event tab: preferences, exit, the event list and the
    /// event's own housekeeping, each run from the real MainWindow as a user would.
    /// </summary>
    [Collection("LocalDatabase")]
    public class TournamentJobTests : ProgramDriver
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this holds the value as it was before that
        /// test ran.
        /// </summary>
        private readonly string m_authBefore = UIPreferences.DefaultAuthAbbr;

        public override void Dispose()
        {
            // The preference is restored before the base cleanup runs, whatever the test left in
            // it.
            UIPreferences.DefaultAuthAbbr = m_authBefore;
            base.Dispose();
        }

        [Fact]
        public void ChangedDefaultAuthorityIsKeptInThePreferencesFileAndUsedByANewTournament()
        {
            // The preferences file lives in the test's own folder, so the real user settings are
            // never touched.
            string cfg = Path.Combine(m_dir, "ValneTix4.cfg");
            // First start: no preferences file yet; its path is kept for the save at exit.
            Assert.ThrowsAny<Exception>(() => Preferences.Load(cfg));
            // Starting from USFA makes the switch to FIE visible both in the saved file and after
            // the reload.
            UIPreferences.DefaultAuthAbbr = "USFA";
            var window = NewMainWindow("");
            Answering(() => Command(window, "Prefs"), ("EditPrefsForm", f =>
            {
                var auths = Control<ComboBox>(f, "cbAuths");
                auths.SelectedItem = auths.Items.Cast<Authority>().Single(a => a.Abbreviation == "FIE");
                Click(f, "butOk");
            }));
            // ValneTixApp saves the preferences as the program ends; the next start loads them.
            Preferences.Save();
            // FIE must appear as element text in the saved XML.
            Assert.Contains(">FIE<", File.ReadAllText(cfg));
            // Resetting to USFA means only Preferences.Load can bring FIE back; if the load
            // failed, the new-tournament form below would show USFA.
            UIPreferences.DefaultAuthAbbr = "USFA";
            Preferences.Load(cfg);

            // New tournament opens the tournament form and then the new-event wizard; Finish
            // accepts the wizard's defaults.
            Answering(() => Command(window, "NewTourn"),
                ("EditTournamentForm", f =>
                {
                    Assert.Equal("FIE", ((Authority)Control<ComboBox>(f, "cbAuthority").SelectedItem).Abbreviation);
                    Type(f, "txtName", "World Cup");
                    Click(f, "butOk");
                }),
                ("NewEventWizard", f => Click(f, "butFinish")));
            using (var uow = Uow())
                Assert.Equal("FIE", Current(window, uow).Authority.Abbreviation);
        }

        [Fact]
        public void ExitAsksToSaveAChangedTournamentAndCancelKeepsTheProgramOpen()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Exit Open", Weapon.Foil));
            bool closed = false;
            // FormClosed is raised only when the window really closes, so the flag tells a
            // cancelled exit from a completed one.
            window.FormClosed += (s, e) => closed = true;
            // A change not yet saved.
            Answering(() => Command(window, "EditTourn"), ("EditTournamentForm", f => { Type(f, "txtName", "Exit Open II"); Click(f, "butOk"); }));

            // Cancel in the save prompt stops the exit: the window stays open and the tournament
            // stays loaded.
            Answering(() => Command(window, "CloseApp"), Box(DialogResult.Cancel));
            Assert.False(closed);
            Assert.True(Pres(window).IsTournamentLoaded);

            // No means the change is not saved, yet the exit goes on: the window closes and the
            // tournament is unloaded.
            Answering(() => Command(window, "CloseApp"), Box(DialogResult.No));
            Assert.True(closed);
            Assert.False(Pres(window).IsTournamentLoaded);
        }

        [Fact]
        public void ImportedStartTimesChangeTheEventsTimeOnItsOwnDay()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Timed Open", Weapon.Saber));
            string code;
            DateTime day;
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                // The row for this event is matched by its USFA event code, so the code is read
                // from the saved event.
                code = ev.GetUsfaEventCode();
                day = ev.DateAndTime.Date;
            }
            string csv = Path.Combine(m_dir, "times.csv");
            // Scheduled Time is the second column and Event Code the ninth. The OTHER row must be
            // ignored, and the lower-cased code must still match, so matching ignores case. The
            // Date column holds only x, so the day comes from the event itself.
            File.WriteAllText(csv, "Date,Scheduled Time,c,d,e,f,g,h,Event Code\n" +
                "x,14:30,,,,,,,OTHER\n" +
                "x,13:45,,,,,,," + code.ToLower() + "\n");

            Answering(() => Command(window, "OrgEvents"), ("OrganizeEventListForm", f =>
            {
                // What Import times does once the file is picked in its file dialog.
                ((OrganizeEventListPresenter)Field(f, "m_pres")).ImportTimes(csv);
                Click(f, "butOk");
            }));
            using (var uow = Uow())
                Assert.Equal(day.AddHours(13).AddMinutes(45), Current(window, uow).Events.Single().DateAndTime);
        }

        [Fact]
        public void EventNameNotesAndTimeMarksAreSavedInTheTournamentFile()
        {
            string file = SavedTournament("USFA", "Notes Open", Weapon.Epee);
            var window = NewMainWindow(file);
            Control evCtl = OpenEvent(window);

            // The name is typed with surrounding spaces; the saved AltName below has none, so the
            // name is trimmed.
            Answering(() => Command(evCtl, "EditEventName"), ("EventNameForm", f => { Type(f, "txtName", " Cadet Epee Cup "); Click(f, "butOk"); }));
            Answering(() => Command(evCtl, "ViewEventNotes"), ("EventNotesForm", f => { Type(f, "txtNotes", "Strips 1-4 only"); Click(f, "butOk"); }));
            // Mark records a time mark with the typed description before the form is closed.
            Answering(() => Command(evCtl, "ViewTimeMarks"), ("TimeMarkForm", f => { Type(f, "txtDesc", "Doors open"); Click(f, "butMark"); Click(f, "butClose"); }));
            // The event list shows the new name at once, before any save.
            Assert.Contains("Cadet Epee Cup", Control<ListBox>(window, "lbEvents").GetItemText(Control<ListBox>(window, "lbEvents").Items[0]));

            Assert.True(Command(window, "SaveTourn"));
            Answering(() => Command(window, "CloseTourn"));
            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                FencingEvent ev = Current(again, uow).Events.Single();
                Assert.Equal("Cadet Epee Cup", ev.AltName);
                Assert.Equal("Strips 1-4 only", ev.Notes);
                Assert.Contains(ev.TimeMarks, m => m.Description == "Doors open");
            }
        }
    
        [Fact]
        public void RegistrationRoundSettingsAreSavedInTheTournamentFile()
        {
            string file = SavedTournament("USFA", "Settings Open", Weapon.Foil);
            var window = NewMainWindow(file);
            Control reg = Round(OpenEvent(window));

            // A list box stores its choice at once, a text box when it is left.
            var gender = Control<ComboBox>(reg, "cbGender");
            // The index of the Womens item is looked up rather than assumed, so the test does not
            // depend on the list's order.
            gender.SelectedIndex = gender.Items.Cast<ItemInList<GenderMix>>().ToList().FindIndex(i => i.Value == GenderMix.Womens);
            Type(reg, "txtFee", "25");
            // SetEventFee stores the text box's value, as leaving the box would; it returns true
            // when it runs.
            Assert.True(Command(reg, "SetEventFee"));
            Type(reg, "txtOperator", "Kim Ode");
            Assert.True(Command(reg, "SetOperatorName"));

            Assert.True(Command(window, "SaveTourn"));
            Answering(() => Command(window, "CloseTourn"));
            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                FencingEvent ev = Current(again, uow).Events.Single();
                Assert.Equal(GenderMix.Womens, ev.GenderMix);
                // The fee typed as "25" is kept as the number 25.
                Assert.Equal(25f, ev.EntryFee);
                Assert.Equal("Kim Ode", ev.OperatorName);
            }
        }

        [Fact]
        public void CheckInsFromTheCompetitorListAreShownInTheCheckInLog()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Log Open", Weapon.Foil, CheckInState.Absent, "ABLE", "BAKER"));
            Control evCtl = OpenEvent(window);
            // Check in all asks for confirmation, which Yes accepts, before the list is closed.
            Answering(() => Command(evCtl, "ShowCompList"),
                ("CompetitorListForm", f => Click(f, "butCheckInAll")),
                Box(DialogResult.Yes),
                ("CompetitorListForm", f => Click(f, "butClose")));

            var rows = new System.Collections.Generic.List<string>();
            Answering(() => Command(window, "CheckInLog"), ("CheckInLogForm", f =>
            {
                foreach (DataGridViewRow row in Control<DataGridView>(f, "grid").Rows)
                    rows.Add(string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                Click(f, "butClose");
            }));
            // Two absent fencers checked in at once give exactly one log row each.
            Assert.Equal(2, rows.Count);
            Assert.Contains(rows, r => r.Contains("ABLE, F"));
            Assert.Contains(rows, r => r.Contains("BAKER, F"));
        }

        [Fact]
        public void InitialSeedingMovedByHandIsTheEventsSeeding()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Seed Open", Weapon.Foil, CheckInState.CheckedIn, "ABLE", "BAKER", "CHASE"));
            Control evCtl = OpenEvent(window);
            string moved = null;
            Answering(() => Command(evCtl, "ViewSeeding"), ("InitialSeedingForm", f =>
            {
                var grid = Control<DataGridView>(f, "grid");
                grid.ClearSelection();
                // Row 2 is the third and last fencer; two Up clicks move it from index 2 to 1 and
                // then to 0, the top seed.
                grid.Rows[2].Selected = true;
                moved = ((Individual)grid.Rows[2].Tag).Fencer.LastName;
                Click(f, "butUp");
                Click(f, "butUp");
                Click(f, "butOk");
            }));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.True(ev.DidManualSeedChange);
                // GetSeeding pairs each competitor with a seed, and the lowest seed value is
                // first, so this is the top seed.
                var first = ev.CurrentRound.GetSeeding().OrderBy(s => s.Item2.Value).First().Item1;
                Assert.Equal(moved, ((Individual)first).Fencer.LastName);
            }
        }

        [Fact]
        public void EndOfTournamentTasksWriteTheHtmlResultsAndTheUsaFencingResultsFile()
        {
            // The finished tournament gives the HTML and results exports something to write.
            var window = NewMainWindow(FinishedTournament("USFA", "Final Open"));
            string folder = Directory.CreateDirectory(Path.Combine(m_dir, "html")).FullName;
            string usfa = Path.Combine(m_dir, "usfa-results.xml");
            Answering(() => Command(window, "FinishTourn"),
                ("FinishTournForm", f => Click(f, "butHtml")),
                ("BulkReportExportForm", f =>
                {
                    Type(f, "txtFolder", folder);
                    var events = Control<CheckedListBox>(f, "clbEvents");
                    // Every event is ticked, so the export covers the whole tournament.
                    for (int i = 0; i < events.Items.Count; i++)
                        events.SetItemChecked(i, true);
                    Click(f, "butOk");
                }),
                Box(DialogResult.OK),
                ("FinishTournForm", f => Click(f, "butUsfa")),
                ("SelectEventsForm", f => Click(f, "butOk")),
                FileChosen(usfa),
                Box(DialogResult.OK),
                ("FinishTournForm", f => Click(f, "butClose")));

            // Single checks the export wrote exactly one HTML file.
            Assert.Contains("ALPHA", File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "*.html"))));
            // The results file names each fencer by member number.
            string results = System.Xml.Linq.XDocument.Load(usfa).ToString();
            Assert.All(new[] { "100001001", "100001002", "100001003", "100001004" }, m => Assert.Contains(m, results));
        }

        [Fact]
        public void HelpItemsEndInTheProgramsOwnMessagesWhereNoGuideOrBrowserIsThere()
        {
            var window = NewMainWindow("");
            // No user guide or chart file ships in the help folder, and no browser is installed.
            Answering(() => Command(window, "UsersGuide"), Message(Text("MainWindow_UsersGuideNotFound")));
            Answering(() => Command(window, "ClassChart"), Message(Text("MainWindow_Unable_to_find_the_USFA_Event_Classification_chart")));
            Answering(() => Command(window, "FredWebsite"), Message(Text("MainWindow_UnableToAccessFred")));
            // The licence screen of a trial says no licence is installed.
            Answering(() => Command(window, "LicenseInfo"), ("LicenseInfoForm", f =>
            {
                Assert.Equal(Text("LicenseInfoForm_NoLicenseInstalled"), Control<Label>(f, "lblName").Text);
                Click(f, "butClose");
            }));
            // The About box is closed with its Ok button.
            Answering(() => Command(window, "About"), Ok("AboutBox"));
        }
    }
}
