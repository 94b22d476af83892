using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Drives the desktop program as a user does, for the job tests: the local database as
    /// AppInitializer sets it up, in a temp folder with no licence file (trial), the real
    /// MainWindow, its command tags, and modal dialogs answered by a timer.
    /// </summary>
    public abstract class ProgramDriver : IDisposable
    {
        protected static readonly Assembly s_app = typeof(ValneTix.UI.AppMain).Assembly;
        protected const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtjob-" + Guid.NewGuid());
        protected readonly List<Form> m_windows = new List<Form>();

        protected ProgramDriver()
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

        public virtual void Dispose()
        {
            m_windows.ForEach(w => w.Dispose());
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        protected static object Field(object o, string name) => o.GetType().GetField(name, kAll).GetValue(o);

        protected static T Control<T>(Control f, string name) => (T)Field(f, name);

        protected static void Type(Control f, string textBox, string text) => Control<TextBox>(f, textBox).Text = text;

        protected static void Click(Control f, string button) => Control<Button>(f, button).PerformClick();

        /// <summary>
        /// Runs act while a timer answers the modal forms it opens, in order: each step names the
        /// form's type and what the user does there. Returns the type names of the forms answered.
        /// </summary>
        protected static List<string> Answering(Action act, params (string form, Action<Form> user)[] steps)
        {
            var todo = new Queue<(string form, Action<Form> user)>(steps);
            var seen = new List<string>();
            var idle = System.Diagnostics.Stopwatch.StartNew();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !f.InvokeRequired && f.GetType().Name != "LoadTournamentProgressDialog");
                    if (top == null || todo.Count == 0 || top.GetType().Name != todo.Peek().form)
                    {
                        // A form nobody expected: closed after a while, so the test fails instead of waiting.
                        if (top != null && idle.Elapsed > TimeSpan.FromSeconds(10))
                        {
                            seen.Add("unexpected " + top.GetType().Name + " " + string.Join(" ", top.GetType().GetFields(kAll).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(top))));
                            top.Close();
                            idle.Restart();
                        }
                        return;
                    }
                    idle.Restart();
                    var step = todo.Dequeue();
                    seen.Add(step.form);
                    // Run from the message loop, not in the tick: Mono fires no tick while one runs,
                    // and the user's click may open the next dialog.
                    top.BeginInvoke(new Action(() => step.user(top)));
                };
                timer.Start();
                act();
            }
            Assert.True(todo.Count == 0 && !seen.Any(f => f.StartsWith("unexpected")), "answered: " + string.Join(", ", seen) + "; not shown: " + string.Join(", ", todo.Select(t => t.form)));
            return seen;
        }

        // A text of the program's Strings resources, as its forms show it.
        protected static string Text(string key) => (string)s_app.GetType("ValneTix.UI.Properties.Strings").GetProperty(key, kAll).GetValue(null);

        // A message box (Mono's MessageBoxForm) answered with the given button.
        protected static (string, Action<Form>) Box(DialogResult answer) => ("MessageBoxForm", f => f.DialogResult = answer);

        // Mono's open or save file dialog, answered with a full path typed into its file-name box.
        protected static (string, Action<Form>) FileChosen(string path) => ("DialogForm", f =>
        {
            var all = Descendants(f).ToList();
            all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            all.OfType<Button>().First(b => b.Text.Contains("Save") || b.Text.Contains("Open")).PerformClick();
        });

        // Mono's folder dialog, answered with the given folder.
        protected static (string, Action<Form>) FolderChosen(string path) => ("DialogForm", f =>
        {
            object dialog = Field(f, "owner");
            dialog.GetType().GetField("selectedPath", kAll).SetValue(dialog, path);
            f.DialogResult = DialogResult.OK;
        });

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        // A message box whose text must hold the given words, answered with OK.
        protected static (string, Action<Form>) Message(string words) => ("MessageBoxForm", f =>
        {
            string text = string.Join(" ", f.GetType().GetFields(kAll).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)));
            Assert.Contains(words, text);
            f.DialogResult = DialogResult.OK;
        });

        protected Form NewMainWindow(string file)
        {
            var w = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), file, false);
            m_windows.Add(w);
            Answering(w.Show);
            return w;
        }

        protected static MainWindowPresenter Pres(Form window) => (MainWindowPresenter)Field(window, "m_pres");

        // Runs a command by its tag, as a click on its button or menu item does.
        protected static bool Command(Control window, string tag)
        {
            object map = Field(window, "m_commandMap");
            return (bool)map.GetType().GetMethod("InvokeCommand").Invoke(map, new object[] { tag });
        }

        // Opens the first event of the list in its tab, as a double-click does; returns its EventControl.
        protected static Control OpenEvent(Form window)
        {
            Control<ListBox>(window, "lbEvents").SelectedIndex = 0;
            Assert.True(Command(window, "ShowEvent"));
            object tabs = Field(window, "tabControlMain");
            return (Control)tabs.GetType().GetProperty("SelectedContent").GetValue(tabs);
        }

        // The round control shown in the event's selected round tab.
        protected static Control Round(Control eventControl) => (Control)Field(Control<TabControl>(eventControl, "tabControlRounds").SelectedTab, "m_roundControl");

        // Opens the event and starts it with two pools, in setup.
        protected static Control StartPools(Form window)
        {
            Control evCtl = OpenEvent(window);
            // The test's member numbers are not USA Fencing's, so the program asks before it starts.
            Answering(() => Command(evCtl, "StartEvent"),
                ("IneligibleFencerForm", f => Click(f, "butStartAnyway")),
                Ok("InitialSeedingForm"),
                ("SelectNextRoundForm", f => { Control<RadioButton>(f, "butPools").Checked = true; Click(f, "butOk"); }),
                ("PoolRoundSetupForm", f =>
                {
                    var sizes = ((System.Collections.IEnumerable)Field(f, "m_sizeSets")).Cast<PoolSizeSet>().ToList();
                    Control<ListBox>(f, "lbPools").SelectedIndex = sizes.FindIndex(ss => ss.Pool1Count + ss.Pool2Count == 2);
                    Click(f, "butOk");
                }));
            return evCtl;
        }

        protected static (string, Action<Form>) Ok(string form) => (form, f => Click(f, "butOk"));

        protected static IUnitOfWork Uow() => IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

        protected static Tournament Current(Form window, IUnitOfWork uow) => Pres(window).GetTournament(uow);

        protected static Tournament NewTournament(IUnitOfWork uow, string auth, string name, params Weapon[] events)
        {
            var tourns = IoC.Resolve<ITournamentRepository>();
            var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, auth)) { Name = name, Venue = "Hall" };
            tourns.Persist(uow, t);
            foreach (Weapon w in events)
                t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)) { Weapon = w, DateAndTime = DateTime.Today });
            tourns.Persist(uow, t);
            return t;
        }

        protected static Person Fencer(IUnitOfWork uow, string auth, string last, string country, int id)
        {
            var p = new Person { FirstName = "F", LastName = last, IsMale = true, BirthDate = new DateTime(1990, 1, 1), FIEID = id,
                Country = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, country) };
            p.AddOrUpdateMembership(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, auth), (100000000 + id).ToString(), new DateTime(2030, 7, 31), true, false);
            IoC.Resolve<IPersonRepository>().Persist(uow, p);
            return p;
        }

        /// <summary>
        /// A tournament of one event with the given fencers in the given state, saved as a file of the
        /// program's own format; the database is then emptied, as a new process would have it.
        /// </summary>
        protected string SavedTournament(string auth, string name, Weapon weapon, CheckInState state = CheckInState.CheckedIn, params string[] fencers)
        {
            string file = Path.Combine(m_dir, name + ".ftx4");
            using (var uow = Uow())
            {
                Tournament t = NewTournament(uow, auth, name, weapon);
                var ev = (IndividualEvent)t.Events.Single();
                int id = 2001;
                foreach (string last in fencers)
                    ev.AddFencer(Fencer(uow, auth, last, "USA", id++), state);
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        // An epee event of the given fencers, fenced to the end by direct elimination in which the
        // first-named of each bout wins, as the round screens would record it.
        protected static IndividualEvent FinishedEvent(Tournament t, IEnumerable<Person> fencers)
        {
            var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)) { Weapon = Weapon.Epee, DateAndTime = DateTime.Today });
            var comps = fencers.Select(p => (Competitor)ev.AddFencer(p, CheckInState.CheckedIn)).ToList();
            ((RegRound)ev.CurrentRound).SetInitialSeeding(comps);
            ev.DidManualSeedChange = true;
            var er = (EliminationRound)ev.StartNextRound(Rounds(NewRoundType.SingleElim));
            for (EliminationBout b; (b = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                er.SetBoutScores(b, new BoutScore(15, true), new BoutScore(9, false), null, null);
            ev.StartNextRound(Rounds(NewRoundType.None));
            return ev;
        }

        // A tournament file of the given authority with one finished event of the given fencers
        // (last name, country), by default four.
        protected string FinishedTournament(string auth, string name, params (string, string)[] fencers)
        {
            string file = Path.Combine(m_dir, name + ".ftx4");
            using (var uow = Uow())
            {
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, auth)) { Name = name, Venue = "Hall" };
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                FinishedEvent(t, (fencers.Length > 0 ? fencers : new[] { ("ALPHA", "FRA"), ("BRAVO", "ITA"), ("CHARLIE", "HUN"), ("DELTA", "USA") }).Select((f, i) => Fencer(uow, auth, f.Item1, f.Item2, 1001 + i)));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        // The answers of the round dialogs: the next round is of the given type.
        protected static IChangeRoundResponder Rounds(NewRoundType next)
        {
            var r = new Mock<IChangeRoundResponder>();
            // Any other question (e.g. a fencer whose eligibility is unknown) is answered yes.
            r.SetReturnsDefault(true);
            bool keep;
            r.Setup(x => x.OnShowInitialSeeding(It.IsAny<FencingEvent>(), out keep)).Returns(true);
            r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                .Callback((NewRoundParams p, int n, TeamType tt, bool m) => p.RoundType = next).Returns(true);
            r.Setup(x => x.OnSelectElimOptions(It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<NewRoundParams>())).Returns(true);
            r.Setup(x => x.OnConfirmFinishEvent()).Returns(true);
            return r.Object;
        }
    }
}
