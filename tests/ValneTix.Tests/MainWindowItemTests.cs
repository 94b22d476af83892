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
    /// Main-window items of issue 21 (menus, dual-screen check-in, age chart, log, titles) as a user
    /// reaches them from the real MainWindow; dialogs are answered by a timer. Local database in a
    /// temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class MainWindowItemTests : IDisposable
    {
        private static readonly Assembly s_app = typeof(ValneTix.UI.AppMain).Assembly;
        private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtitems-" + Guid.NewGuid());
        private readonly List<Form> m_windows = new List<Form>();

        public MainWindowItemTests()
        {
            Directory.CreateDirectory(m_dir);
            PathManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, s_app.GetName().Version);
            PathManager.AppDataPath = m_dir;
            StringRepository.SetProvider(new ValneTix.UI.ModelStrings());
            ClientLicenseManager.Initialize(PathManager.AppDataPath, "4.0");
            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            ((MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>()).InitDatabase(PathManager.AppDataPath);
            IoC.Resolve<ITournamentRepository>().ResetAll();
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            typeof(AppInitializer).GetMethod("LoadRuleFiles", kAll).Invoke(null, null);
        }

        public void Dispose()
        {
            m_windows.ForEach(w => w.Dispose());
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        private static object Field(object o, string name) => o.GetType().GetField(name, kAll).GetValue(o);

        // Runs a command by its tag in a window's or event control's command map, as a click does.
        private static bool Command(object owner, string tag)
        {
            object map = Field(owner, "m_commandMap");
            return (bool)map.GetType().GetMethod("InvokeCommand").Invoke(map, new object[] { tag });
        }

        /// <summary>
        /// Runs act while a timer answers the modal forms it opens, in order: each step names the
        /// form's type and what the user does there.
        /// </summary>
        private static void Answering(Action act, params (string form, Action<Form> user)[] steps)
        {
            var todo = new Queue<(string form, Action<Form> user)>(steps);
            var seen = new List<string>();
            var idle = System.Diagnostics.Stopwatch.StartNew();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (top == null || todo.Count == 0 || top.GetType().Name != todo.Peek().form)
                    {
                        if (top != null && idle.Elapsed > TimeSpan.FromSeconds(10))
                        {
                            seen.Add("unexpected " + top.GetType().Name);
                            top.Close();
                            idle.Restart();
                        }
                        return;
                    }
                    idle.Restart();
                    var step = todo.Dequeue();
                    seen.Add(step.form);
                    top.BeginInvoke(new Action(() => step.user(top)));
                };
                timer.Start();
                act();
            }
            Assert.True(todo.Count == 0 && !seen.Any(f => f.StartsWith("unexpected")), "answered: " + string.Join(", ", seen) + "; not shown: " + string.Join(", ", todo.Select(t => t.form)));
        }

        private Form NewMainWindow(string importFile)
        {
            var w = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), importFile, false);
            m_windows.Add(w);
            Answering(w.Show);
            return w;
        }

        // A one-event (foil) tournament of the given fencers, absent, saved as a file of the program's
        // own format; the database is then emptied, as a new process would have it.
        private string SavedTournament(string name, params string[] fencers)
        {
            string file = Path.Combine(m_dir, name + ".ftx4");
            using (var uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
            {
                var tourns = IoC.Resolve<ITournamentRepository>();
                var usfa = IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA");
                var t = new Tournament(usfa) { Name = name, Venue = "Hall" };
                tourns.Persist(uow, t);
                var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today });
                for (int i = 0; i < fencers.Length; i++)
                {
                    var p = new Person { FirstName = "F", LastName = fencers[i], IsMale = true, BirthDate = new DateTime(1990, 1, 1), BirthdateVerified = true };
                    p.AddOrUpdateMembership(usfa, "M" + (100 + i), new DateTime(2030, 7, 31), true, false);
                    IoC.Resolve<IPersonRepository>().Persist(uow, p);
                    ev.AddFencer(p, CheckInState.Absent);
                }
                tourns.Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        // Opens the first event of the list in its tab and returns the tab's event control.
        private static Control OpenFirstEvent(Form window)
        {
            ((ListBox)Field(window, "lbEvents")).SelectedIndex = 0;
            Assert.True(Command(window, "ShowEvent"));
            return ((TabControl)Field(window, "tabControlMain")).SelectedTab.Controls[0];
        }

        [Fact]
        public void FeedsAndRemoteMonitorsAreGreyedUntilATournamentIsOpen()
        {
            Func<Form, IEnumerable<bool>> states = w =>
            {
                var tools = (ToolStripMenuItem)Field(w, "mnuTools");
                tools.ShowDropDown();
                var items = tools.DropDownItems.Cast<ToolStripItem>().Where(i => "ManageFeeds".Equals(i.Tag) || "RemoteMonitors".Equals(i.Tag)).ToList();
                tools.HideDropDown();
                Assert.Equal(2, items.Count);
                return items.Select(i => i.Enabled).ToList();
            };
            Assert.Equal(new[] { false, false }, states(NewMainWindow("")));
            Assert.Equal(new[] { true, true }, states(NewMainWindow(SavedTournament("Feed Open"))));
        }

        [Fact]
        public void TheLocalMonitorStartsWhereTheWebHostStarts()
        {
            // The host starts only with a valid licence, which the tests lack (trial), so the start-up
            // code is read: NorroRelProcess.Start is called after WebApp.Start.
            MethodInfo run = s_app.GetType("ValneTix.UI.ValneTixApp").GetMethod("Run");
            byte[] il = run.GetMethodBody().GetILAsByteArray();
            var calls = new List<string>();
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x28) // call
                    try { MethodBase m = run.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); calls.Add(m.DeclaringType.Name + "." + m.Name); }
                    catch (ArgumentException) { }
            int host = calls.IndexOf("WebApp.Start");
            Assert.True(host >= 0);
            Assert.Contains("NorroRelProcess.Start", calls.Skip(host));
        }

        [Fact]
        public void ACheckInShowsTheFencerOnTheSecondScreen()
        {
            // Mono lists the screens once; on a one-screen display a second one is added to that list.
            FieldInfo all = typeof(Screen).GetField("all_screens", kAll);
            var screens = (Screen[])all.GetValue(null) ?? Screen.AllScreens;
            if (Screen.AllScreens.Length < 2)
                all.SetValue(null, screens.Concat(new[] { (Screen)Activator.CreateInstance(typeof(Screen), kAll, null,
                    new object[] { false, "second", new Rectangle(screens[0].Bounds.Right, 0, 1024, 768), new Rectangle(screens[0].Bounds.Right, 0, 1024, 768) }, null) }).ToArray());
            Screen second = Screen.AllScreens.First(s => !s.Primary);

            var window = NewMainWindow(SavedTournament("Dual Open", "ALPHA", "BRAVO"));
            Control ev = OpenFirstEvent(window);
            Assert.True(Command(window, "DualScreen"));
            var shown = new List<string>();
            try
            {
                Action<Form, string> checkIn = (list, member) =>
                {
                    ((TextBox)Field(list, "txtQuickCheckIn")).Text = member;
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
                all.SetValue(null, screens);
            }
            Assert.Equal(new[] { "ALPHA F", "BRAVO F" }, shown);
        }

        [Fact]
        public void TheAgeChartListsEachAgeByNameWithItsBirthYears()
        {
            var window = NewMainWindow("");
            string[] lines = null;
            Answering(() => Command(window, "AgeChart"),
                ("StringListForm", f => { lines = ((TextBox)Field(f, "txtStrings")).Lines; f.Close(); }));
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^Cadet \(CDT\): \d{4} - \d{4}$"));
            // No lower bound: only the last birth year.
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^Senior \(SR\): +- \d{4}$"));
        }

        [Fact]
        public void TheProgramLogsIntoItsLogFolderAndSaysWhenTheFolderCannotBeOpened()
        {
            // The program's configuration, read as its XmlConfigurator attribute reads it at start.
            Assert.NotNull(s_app.GetCustomAttribute<XmlConfiguratorAttribute>());
            var repo = LogManager.CreateRepository("vt-" + Guid.NewGuid());
            XmlConfigurator.Configure(repo, new FileInfo(s_app.Location + ".config"));
            string marker = Guid.NewGuid().ToString();
            LogManager.GetLogger(repo.Name, "ValneTix").Error(marker);
            repo.Shutdown();
            Version v = s_app.GetName().Version;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValneTix v" + v.Major + "." + v.Minor);
            Assert.Contains(marker, File.ReadAllText(Path.Combine(folder, "ValneTix.log")));

            // Help > Open log folder on a folder that is not there ends in the program's error.
            var window = NewMainWindow("");
            PathManager.AppDataPath = Path.Combine(m_dir, "missing");
            Answering(((ToolStripMenuItem)Field(window, "mnuHelpLogFolder")).PerformClick, ("MessageBoxForm", f => f.Close()));
        }

        [Fact]
        public void TitleFollowsSaveAsAndTabCaptionFollowsARename()
        {
            var window = NewMainWindow(SavedTournament("Bay Cup"));
            Assert.Contains("[Bay Cup.ftx4]", window.Text);
            string renamed = Path.Combine(m_dir, "Bay Cup final.ftx4");
            // Mono's save dialog takes the full path typed into its file-name box.
            Answering(() => Command(window, "SaveTournAs"), ("DialogForm", f =>
            {
                var all = new List<Control>();
                for (var todo = new Stack<Control>(new[] { (Control)f }); todo.Count > 0;)
                    foreach (Control c in todo.Pop().Controls) { all.Add(c); todo.Push(c); }
                all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = renamed;
                all.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }));
            Assert.True(File.Exists(renamed));
            Assert.Contains("[Bay Cup final.ftx4]", window.Text);

            Control ev = OpenFirstEvent(window);
            var tabs = (TabControl)Field(window, "tabControlMain");
            Assert.Equal("Mixed Foil", tabs.SelectedTab.Text);
            Answering(() => Command(ev, "EditEventName"),
                ("EventNameForm", f => { ((TextBox)Field(f, "txtName")).Text = "Bay Foil"; ((Button)Field(f, "butOk")).PerformClick(); }));
            Assert.Equal("Bay Foil", tabs.SelectedTab.Text);
        }
    }
}
