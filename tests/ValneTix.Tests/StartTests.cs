using System;
using System.Collections;
using System.Collections.Generic;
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
    /// The desktop program's start (007/009): the local database as AppInitializer sets it up, in a
    /// temp folder with no licence file, and the real MainWindow. Dialogs the program opens are
    /// closed by a timer, so nothing waits for a user.
    /// </summary>
    [Collection("LocalDatabase")]
    public class StartTests : ProgramDriver
    {
        // A main window started with importFile as the program's first argument, not shown yet.
        private Form HiddenMainWindow(string importFile)
        {
            var w = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), importFile, false);
            m_windows.Add(w);
            return w;
        }

        /// <summary>
        /// Runs act and closes each modal form it opens (message boxes, dialogs) but the load
        /// progress dialog, which closes itself; returns the type names of the forms closed.
        /// </summary>
        private List<string> Dismissing(Action act)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only forms of this thread: tests of other collections run beside this one.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (!f.InvokeRequired && f.Modal && f.GetType().Name != "LoadTournamentProgressDialog")
                        {
                            shown.Add(f.GetType().Name);
                            f.Close();
                        }
                };
                timer.Start();
                act();
            }
            return shown;
        }

        /// <summary>
        /// Shows a main window started with importFile as the program's first argument; its Load
        /// opens the file. Returns the load error the presenter reported, if any.
        /// </summary>
        private Exception Start(Form window, out List<string> dialogs)
        {
            Exception failure = null;
            Pres(window).OnTournamentFileLoadFailed += ex => failure = ex;
            dialogs = Dismissing(window.Show);
            return failure;
        }

        // A tournament saved to a file, one event per flag (true: a team event); the database is
        // then emptied, as a new process would have it.
        private string SaveTournament(string name, params bool[] teamEvents)
        {
            string file = Path.Combine(m_dir, name);
            var tourns = IoC.Resolve<ITournamentRepository>();
            using (var uow = Uow())
            {
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = name, Venue = "Hall" };
                tourns.Persist(uow, t);
                foreach (bool team in teamEvents)
                    t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null))
                        { IsTeamEvent = team, Weapon = Weapon.Saber, DateAndTime = DateTime.Today });
                tourns.Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            tourns.ResetAll();
            return file;
        }

        private static int TournamentsInDatabase()
        {
            using (var uow = Uow())
                return new[] { false, true }.Sum(hidden => IoC.Resolve<ITournamentRepository>().GetByHideState(uow, hidden).Count());
        }

        [Fact]
        public void WithoutLicenceFileTheTrialFormShowsAndTrialLimitsHold()
        {
            Assert.False(ClientLicenseManager.Instance.LicenseFound);
            Assert.False(ClientLicenseManager.Instance.IsValidAndUnexpired);

            // ValneTixApp.ShowLicense, called by AppInitializer, shows the trial form.
            object app = Activator.CreateInstance(s_app.GetType("ValneTix.UI.ValneTixApp"), true);
            Assert.Equal(new[] { "TrialVersionForm" }, Dismissing(() => app.GetType().GetMethod("ShowLicense").Invoke(app, null)));

            // A file with a second event, or with a team event, is refused and leaves nothing open.
            string two = SaveTournament("two.ftx", false, false);
            string team = SaveTournament("team.ftx", true);
            foreach (var refused in new[] { Tuple.Create(two, FTErrorCode.License_TrialTooManyEvents), Tuple.Create(team, FTErrorCode.License_TrialNoTeam) })
            {
                var window = HiddenMainWindow(refused.Item1);
                Assert.Equal(refused.Item2, Assert.IsType<FTException>(Start(window, out var dialogs)).ErrorCode);
                Assert.Single(dialogs);
                Assert.False(Pres(window).IsTournamentLoaded);
                Assert.Equal(0, TournamentsInDatabase());
            }

            // With one event open, the New event button is refused instead of opening the wizard.
            var single = HiddenMainWindow(SaveTournament("one.ftx", false));
            Assert.Null(Start(single, out _));
            object map = Field(single, "m_commandMap");
            bool ran = true;
            var shown = Dismissing(() => ran = (bool)map.GetType().GetMethod("ProcessControlEvent").Invoke(map, new[] { Field(single, "butNewEvent") }));
            Assert.False(ran);
            Assert.Single(shown);
            Assert.DoesNotContain("NewEventWizard", shown);
        }

        [Fact]
        public void EveryMenuItemAndButtonTagNamesAPresenterCommand()
        {
            var window = HiddenMainWindow("");
            var pres = Pres(window);
            var commands = (IDictionary)Field(Field(window, "m_commandMap"), "m_commands");

            // Two menu items run their own handlers (open a web page, open the log folder).
            var ownHandlers = new[] { "mnuToolsReqFTLKey", "mnuHelpLogFolder" };
            var unmapped = new List<string>();
            int count = 0;
            foreach (FieldInfo f in window.GetType().GetFields(kAll))
            {
                object item = f.GetValue(window);
                object tag;
                if (item is ToolStripMenuItem mi && !mi.HasDropDownItems || item is ToolStripButton)
                    tag = ((ToolStripItem)item).Tag;
                else if (item is Control c && !string.IsNullOrEmpty(c.Tag as string))
                    tag = c.Tag;
                else
                    continue;
                if (ownHandlers.Contains(f.Name))
                    continue;
                count++;
                var command = tag is string name ? commands[name] as Delegate : null;
                bool ok = command != null && (command.Target == pres && command.Method.DeclaringType == typeof(MainWindowPresenter) && command.Method.Name.EndsWith("Command")
                    || command.Target == window);
                if (!ok)
                    unmapped.Add(f.Name + " -> " + tag);
            }
            Assert.Empty(unmapped);
            Assert.True(count > 90, count.ToString());

            // A click goes through the map: the View menu's dual-screen item toggles the toolbar button too.
            var menu = (ToolStripMenuItem)Field(window, "mnuViewDualScreen");
            var button = (ToolStripButton)Field(window, "tsButDualScreen");
            bool before = button.Checked;
            menu.PerformClick();
            Assert.NotEqual(before, button.Checked);
            menu.PerformClick();
            Assert.Equal(before, button.Checked);
        }

        [Fact]
        public void TournamentFileOnCommandLineOpensAndItsEventsShow()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleTournament.ftx");
            var window = HiddenMainWindow(file);
            Assert.Null(Start(window, out var dialogs));
            Assert.Empty(dialogs);

            var pres = Pres(window);
            Assert.True(pres.IsTournamentLoaded);
            Assert.Equal(file, pres.TournamentFile);
            Assert.Contains("Service Host Open", window.Text);

            var list = (ListBox)Field(window, "lbEvents");
            var ev = Assert.IsAssignableFrom<FencingEvent>(Assert.Single(list.Items.Cast<object>()));
            // The list shows each event by its name, as lbEvents_Format builds it.
            Assert.Equal("Mixed Epee", list.GetItemText(ev));
        }
    }
}
