using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoolPrintPreview;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Forms;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Deleting from the fencer, club and referee databases, and the entry checklists and fencer
    /// changes reports of the main window (issue 21). Dialogs are answered by a timer as a user
    /// would. Local database in a temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class DatabaseReportTests : IDisposable
    {
        private static readonly Assembly s_app = typeof(ValneTix.UI.AppMain).Assembly;
        private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtdbrep-" + Guid.NewGuid());
        private readonly List<Form> m_windows = new List<Form>();

        public DatabaseReportTests()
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
            ValneTix.UI.UIPreferences.DefaultAuthAbbr = "USFA";
        }

        public void Dispose()
        {
            m_windows.ForEach(w => w.Dispose());
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, kAll | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        private static void Click(Form f, string button) => ((Button)Field(f, button)).PerformClick();

        private static IUnitOfWork Uow() => IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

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
            Assert.Equal(steps.Select(st => st.form), seen);
        }

        private static (string, Action<Form>) Box(DialogResult answer) => ("MessageBoxForm", f => f.DialogResult = answer);

        private static Person Person(IUnitOfWork uow, string last, string country = null)
        {
            var p = new Person { FirstName = "F", LastName = last, IsMale = true, BirthDate = new DateTime(1990, 1, 1),
                Country = country == null ? null : IoC.Resolve<ICountryRepository>().GetByAbbr(uow, country) };
            IoC.Resolve<IPersonRepository>().Persist(uow, p);
            return p;
        }

        /// <summary>
        /// Opens the database form, selects the row of the named entry and deletes it: the first
        /// confirmation is refused, the second accepted, then the form is closed.
        /// </summary>
        private static void DeleteRow<T>(Func<T> open, string search, string grid, Func<object, string> name, string deleted)
            where T : Form
        {
            Action<Form> select = f =>
            {
                var rows = ((DataGridView)Field(f, grid)).Rows.Cast<DataGridViewRow>().ToList();
                rows.ForEach(r => r.Selected = name(r.Tag) == deleted);
                Click(f, "butDelete");
            };
            Answering(() => { using (Form f = open()) f.ShowDialog(); },
                (typeof(T).Name, f => { if (search != null) Click(f, search); select(f); }),
                Box(DialogResult.No),
                (typeof(T).Name, select),
                Box(DialogResult.Yes),
                (typeof(T).Name, f => f.Close()));
        }

        [Fact]
        public void FencerIsDeletedFromTheFencerDatabaseAfterTheConfirmation()
        {
            using (var uow = Uow())
            {
                Person(uow, "ALPHA");
                Person(uow, "BRAVO");
                DeleteRow(() => new FencerDatabaseForm(0, uow), "butSearch", "gridFencers", p => ((Person)p).LastName, "BRAVO");
                Assert.Equal(new[] { "ALPHA" }, IoC.Resolve<IPersonRepository>().GetAllUnsorted(uow).Select(p => p.LastName));
            }
        }

        [Fact]
        public void RefereeIsDeletedFromTheRefereeDatabaseAfterTheConfirmation()
        {
            using (var uow = Uow())
            {
                Person(uow, "ALPHA");
                Person(uow, "BRAVO");
                DeleteRow(() => new RefereeDatabaseForm(0), "butSearch", "gridRefs", p => ((Person)p).LastName, "ALPHA");
                Assert.Equal(new[] { "BRAVO" }, IoC.Resolve<IPersonRepository>().GetAllUnsorted(uow).Select(p => p.LastName));
            }
        }

        [Fact]
        public void ClubIsDeletedFromTheClubDatabaseAfterTheConfirmation()
        {
            using (var uow = Uow())
            {
                foreach (string name in new[] { "Salle Alpha", "Salle Beta" })
                    IoC.Resolve<IClubRepository>().Persist(uow, new FencingClub { Name = name, Abbreviation = name.ToUpper().Replace(" ", "") });
                DeleteRow(() => new ClubDatabaseForm(0), null, "gridClubs", c => ((FencingClub)c).Name, "Salle Beta");
                Assert.Equal(new[] { "Salle Alpha" }, IoC.Resolve<IClubRepository>().GetAllAlphabetical(uow).Select(c => c.Name));
            }
        }

        // A tournament file with one foil event of the given fencers (name and country), opened in
        // the main window as the program does at start.
        private Form OpenTournament(params (string last, string country)[] fencers)
        {
            string file = Path.Combine(m_dir, "Entry Open.ftx4");
            using (var uow = Uow())
            {
                var tourns = IoC.Resolve<ITournamentRepository>();
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = "Entry Open" };
                tourns.Persist(uow, t);
                var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today });
                foreach (var (last, country) in fencers)
                    ev.AddFencer(Person(uow, last, country), CheckInState.Absent);
                tourns.Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();
            var window = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), file, false);
            m_windows.Add(window);
            Answering(window.Show);
            return window;
        }

        private static bool Command(Form window, string tag)
        {
            object map = Field(window, "m_commandMap");
            return (bool)map.GetType().GetMethod("InvokeCommand").Invoke(map, new object[] { tag });
        }

        [Fact]
        public void EntryChecklistsArePreviewedOnePagePerCountry()
        {
            Form window = OpenTournament(("DUPONT", "FRA"), ("MARTIN", "FRA"), ("ROSSI", "ITA"));
            PrintDocument doc = null;
            Answering(() => Command(window, "EntryChecklist"),
                ("CoolPrintPreviewDialog", f => { doc = (PrintDocument)Field(f, "m_doc"); f.Close(); }));

            List<Bitmap> pages = CoolPrintPreviewDialog.RenderPages(doc).Select(p => new Bitmap(p.Image)).ToList();
            Assert.Equal(2, pages.Count);
            Assert.All(pages, p => Assert.True(p.Width > p.Height));
        }

        [Fact]
        public void FencerChangesListTheChangesRecordedInTheTournament()
        {
            Form window = OpenTournament(("DUPONT", "FRA"), ("ROSSI", "ITA"));
            using (var uow = Uow())
            {
                Tournament t = ((MainWindowPresenter)Field(window, "m_pres")).GetTournament(uow);
                Person[] people = t.Events.Single().AllCompetitors.Cast<Individual>().Select(i => i.Fencer).OrderBy(p => p.LastName).ToArray();
                t.RecordPersonChange(people[0], PersonChangeField.FirstName, "F", "Marie");
                t.RecordPersonChange(people[1], PersonChangeField.Gender, "Male", "Female");
            }
            List<string> rows = null;
            Answering(() => Command(window, "FencerChangeReport"),
                ("SyncLogDisplayForm", f =>
                {
                    rows = ((DataGridView)Field(f, "gridChanges")).Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).OrderBy(s => s).ToList();
                    f.Close();
                }));

            Assert.Equal(new[] { "DUPONT F|First name|F|Marie", "ROSSI F|Gender|Male|Female" }, rows);
        }
    }
}
