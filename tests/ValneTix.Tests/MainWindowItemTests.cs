/*
 * Exercises main-window features through the real forms. It covers Tools items enabled only once a
 * tournament is open, the start-up order of the web host and local monitor, check-in confirmation
 * on a second screen, the age chart, logging to the program's log folder, and the window title and
 * tab caption. SavedTournament writes a foil tournament in the program's file format and then
 * clears the tournament repository, so NewMainWindow opens it as a new process would. Dialogs
 * raised by a command are handled by Answering, which runs a handler for each named form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Main-window items (menus, dual-screen check-in, age chart, log, titles) as a user
    /// reaches them from the real MainWindow; dialogs are answered by a timer. Local database in a
    /// temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class MainWindowItemTests : ProgramDriver
    {
        // A one-event (foil) tournament of the given fencers, absent, saved as a file of the program's
        // own format; the database is then emptied, as a new process would have it.
        private string SavedTournament(string name, params string[] fencers)
        {
            // The file sits in the test's temp folder under the tournament's name with the .ftx4
            // extension.
            string file = Path.Combine(m_dir, name + ".ftx4");
            using (var uow = Uow())
            {
                var tourns = IoC.Resolve<ITournamentRepository>();
                var usfa = IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA");
                var t = new Tournament(usfa) { Name = name, Venue = "Hall" };
                tourns.Persist(uow, t);
                var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today });
                for (int i = 0; i < fencers.Length; i++)
                {
                    var p = new Person { FirstName = "F", LastName = fencers[i], IsMale = true, BirthDate = new DateTime(1990, 1, 1), BirthdateVerified = true };
                    // Membership numbers run M100, M101 and so on by position; the check-in test
                    // types these to find the fencers.
                    p.AddOrUpdateMembership(usfa, "M" + (100 + i), new DateTime(2030, 7, 31), true, false);
                    IoC.Resolve<IPersonRepository>().Persist(uow, p);
                    // Fencers start absent, so checking them in is a real change.
                    ev.AddFencer(p, CheckInState.Absent);
                }
                tourns.Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            // Tournament data is cleared once the file is written, leaving the saved file as the
            // only copy.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        [Fact]
        public void FeedsAndRemoteMonitorsAreGreyedUntilATournamentIsOpen()
        {
            // Shows the Tools drop-down, picks the two items tagged ManageFeeds and
            // RemoteMonitors, hides it again, and returns their Enabled flags. Exactly two items
            // must match.
            Func<Form, IEnumerable<bool>> states = w =>
            {
                var tools = (ToolStripMenuItem)Field(w, "mnuTools");
                tools.ShowDropDown();
                var items = tools.DropDownItems.Cast<ToolStripItem>().Where(i => "ManageFeeds".Equals(i.Tag) || "RemoteMonitors".Equals(i.Tag)).ToList();
                tools.HideDropDown();
                Assert.Equal(2, items.Count);
                return items.Select(i => i.Enabled).ToList();
            };
            // With no file both items are disabled. With a saved tournament opened, both are
            // enabled.
            Assert.Equal(new[] { false, false }, states(NewMainWindow("")));
            Assert.Equal(new[] { true, true }, states(NewMainWindow(SavedTournament("Feed Open"))));
        }

        [Fact]
        public void TheLocalMonitorStartsWhereTheWebHostStarts()
        {
            // The host starts only with a valid licence, which the tests lack (trial), so the start-up
            // code is read: NorroRelProcess.Start is called after WebApp.Start.
            MethodInfo run = s_app.GetType("ValneTix.UI.ValneTixApp").GetMethod("Run");
            // Scans the method's IL for the call opcode followed by a 4-byte metadata token; the
            // loop bound keeps the token inside the array. Bytes that only look like the opcode
            // give tokens that fail to resolve and are skipped. Calls made with other opcodes are
            // not collected.
            byte[] il = run.GetMethodBody().GetILAsByteArray();
            var calls = new List<string>();
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x28) // call
                    try { MethodBase m = run.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); calls.Add(m.DeclaringType.Name + "." + m.Name); }
                    catch (ArgumentException) { }
            // Only calls after the first WebApp.Start count, so the monitor must start after the
            // host.
            int host = calls.IndexOf("WebApp.Start");
            Assert.True(host >= 0);
            Assert.Contains("NorroRelProcess.Start", calls.Skip(host));
        }

        [Fact]
        public void ACheckInShowsTheFencerOnTheSecondScreen()
        {
            // Mono lists the screens once; on a one-screen display a second one is added to that list.
            FieldInfo all = typeof(Screen).GetField("all_screens", kAll);
            // If the cache is not yet filled, the public list is used as the base.
            var screens = (Screen[])all.GetValue(null) ?? Screen.AllScreens;
            if (Screen.AllScreens.Length < 2)
                all.SetValue(null, screens.Concat(new[] { (Screen)Activator.CreateInstance(typeof(Screen), kAll, null,
                    new object[] { false, "second", new Rectangle(screens[0].Bounds.Right, 0, 1024, 768), new Rectangle(screens[0].Bounds.Right, 0, 1024, 768) }, null) }).ToArray());
            Screen second = Screen.AllScreens.First(s => !s.Primary);

            var window = NewMainWindow(SavedTournament("Dual Open", "ALPHA", "BRAVO"));
            Control ev = OpenEvent(window);
            // DualScreen toggles: it is switched on here and switched off again in finally.
            Assert.True(Command(window, "DualScreen"));
            var shown = new List<string>();
            try
            {
                Action<Form, string> checkIn = (list, member) =>
                {
                    // Types a membership number and presses Enter in the quick check-in box. The
                    // name is recorded only when exactly one confirm form is open and it fills the
                    // second screen; otherwise a count is recorded, so the final assert shows what
                    // happened.
                    Type(list, "txtQuickCheckIn", member);
                    list.GetType().GetMethod("txtQuickCheckIn_KeyDown", kAll).Invoke(list, new object[] { null, new KeyEventArgs(Keys.Enter) });
                    var duals = list.OwnedForms.Where(f => f.GetType().Name == "DualScreenConfirmCheckInForm" && !f.IsDisposed).ToList();
                    shown.Add(duals.Count == 1 && duals[0].Bounds == second.Bounds ? ((Label)Field(duals[0], "lblIndName")).Text : duals.Count + " on the second screen");
                };
                Answering(() => Command(ev, "ShowCompList"),
                    ("CompetitorListForm", f => { checkIn(f, "M100"); checkIn(f, "M101"); f.Close(); }));
            }
            finally
            {
                Command(window, "DualScreen");
                // The original screen cache is restored for later tests.
                all.SetValue(null, screens);
            }
            // Names show last name first, then the first name.
            Assert.Equal(new[] { "ALPHA F", "BRAVO F" }, shown);
        }

        [Fact]
        public void TheAgeChartListsEachAgeByNameWithItsBirthYears()
        {
            var window = NewMainWindow("");
            string[] lines = null;
            // The chart opens in a text list form whose lines are read before it is closed.
            Answering(() => Command(window, "AgeChart"),
                ("StringListForm", f => { lines = Control<TextBox>(f, "txtStrings").Lines; f.Close(); }));
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^Cadet \(CDT\): \d{4} - \d{4}$"));
            // No lower bound: only the last birth year.
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^Senior \(SR\): +- \d{4}$"));
        }

        [Fact]
        public void TheProgramLogsIntoItsLogFolderAndSaysWhenTheFolderCannotBeOpened()
        {
            // The program's configuration, read as its XmlConfigurator attribute reads it at start.
            Assert.NotNull(s_app.GetCustomAttribute<XmlConfiguratorAttribute>());
            // A uniquely named repository keeps this configuration apart from the test process's
            // own logging.
            var repo = LogManager.CreateRepository("vt-" + Guid.NewGuid());
            // Reads the program's .config file beside its assembly, as the attribute does at
            // start-up.
            XmlConfigurator.Configure(repo, new FileInfo(s_app.Location + ".config"));
            string marker = Guid.NewGuid().ToString();
            LogManager.GetLogger(repo.Name, "ValneTix").Error(marker);
            // Shutdown closes the appenders so the marker is in the file before it is read.
            repo.Shutdown();
            Version v = s_app.GetName().Version;
            // The folder is the common application data path plus major and minor version; version
            // 4.0 gives "ValneTix v4.0".
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValneTix v" + v.Major + "." + v.Minor);
            Assert.Contains(marker, File.ReadAllText(Path.Combine(folder, "ValneTix.log")));

            // Help > Open log folder on a folder that is not there ends in the program's error.
            var window = NewMainWindow("");
            // The log folder is pointed at a path that does not exist. The handler then closes the
            // message box the menu item raises.
            PathManager.AppDataPath = Path.Combine(m_dir, "missing");
            Answering(((ToolStripMenuItem)Field(window, "mnuHelpLogFolder")).PerformClick, ("MessageBoxForm", f => f.Close()));
        }

        [Fact]
        public void TitleFollowsSaveAsAndTabCaptionFollowsARename()
        {
            var window = NewMainWindow(SavedTournament("Bay Cup"));
            // The title shows the open file's name in brackets.
            Assert.Contains("[Bay Cup.ftx4]", window.Text);
            string renamed = Path.Combine(m_dir, "Bay Cup final.ftx4");
            // The save dialog is answered with the new path, and the title must follow it.
            Answering(() => Command(window, "SaveTournAs"), FileChosen(renamed));
            Assert.True(File.Exists(renamed));
            Assert.Contains("[Bay Cup final.ftx4]", window.Text);

            Control ev = OpenEvent(window);
            var tabs = Control<TabControl>(window, "tabControlMain");
            // A new event's tab caption is its gender mix and weapon.
            Assert.Equal("Mixed Foil", tabs.SelectedTab.Text);
            Answering(() => Command(ev, "EditEventName"),
                ("EventNameForm", f => { Type(f, "txtName", "Bay Foil"); Click(f, "butOk"); }));
            Assert.Equal("Bay Foil", tabs.SelectedTab.Text);
        }
    }
}
