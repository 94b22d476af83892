using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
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
    /// The tournament and event screens (issue 11) as a user reaches them from the real MainWindow:
    /// its command tags run the presenter, whose dialogs are answered by a timer as a user would.
    /// Local database in a temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class TournamentScreenTests : IDisposable
    {
        private static readonly Assembly s_app = typeof(ValneTix.UI.AppMain).Assembly;
        private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vttourn-" + Guid.NewGuid());
        private readonly List<Form> m_windows = new List<Form>();

        public TournamentScreenTests()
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

        private static T Control<T>(Form f, string name) => (T)Field(f, name);

        private static void Type(Form f, string textBox, string text) => Control<TextBox>(f, textBox).Text = text;

        private static void Click(Form f, string button) => Control<Button>(f, button).PerformClick();

        /// <summary>
        /// Runs act while a timer answers the modal forms it opens, in order: each step names the
        /// form's type and what the user does there. Returns the type names of the forms answered.
        /// </summary>
        private static List<string> Answering(Action act, params (string form, Action<Form> user)[] steps)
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

        // A message box (Mono's MessageBoxForm) answered with the given button.
        private static (string, Action<Form>) Box(DialogResult answer) => ("MessageBoxForm", f => f.DialogResult = answer);

        private Form NewMainWindow(string importFile)
        {
            var w = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), importFile, false);
            m_windows.Add(w);
            Answering(w.Show);
            return w;
        }

        private static MainWindowPresenter Pres(Form window) => (MainWindowPresenter)Field(window, "m_pres");

        // Runs a main-window command by its tag, as a click on its button or menu item does.
        private static bool Command(Form window, string tag)
        {
            object map = Field(window, "m_commandMap");
            return (bool)map.GetType().GetMethod("InvokeCommand").Invoke(map, new object[] { tag });
        }

        private static Tournament Current(Form window, IUnitOfWork uow) => Pres(window).GetTournament(uow);

        private static IUnitOfWork Uow() => IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

        private static Tournament NewTournament(IUnitOfWork uow, string name, params Weapon[] events)
        {
            var tourns = IoC.Resolve<ITournamentRepository>();
            var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = name, Venue = "Hall" };
            tourns.Persist(uow, t);
            foreach (Weapon w in events)
                t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = w, DateAndTime = DateTime.Today });
            tourns.Persist(uow, t);
            return t;
        }

        // A one-event tournament saved as a file of the program's own format; the database is then
        // emptied, as a new process would have it.
        private string SavedTournament(string name)
        {
            string file = Path.Combine(m_dir, name + ".ftx4");
            using (var uow = Uow())
                new XmlTournamentFileManager("4.0").SaveTournament(file, NewTournament(uow, name, Weapon.Foil), uow);
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return file;
        }

        // An epee event of the given fencers, fenced to the end by direct elimination in which the
        // first-named of each bout wins, as the round screens would record it.
        private static IndividualEvent FinishedEvent(Tournament t, IEnumerable<Person> fencers)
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

        // The answers of the round dialogs: the next round is of the given type.
        private static IChangeRoundResponder Rounds(NewRoundType next)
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

        private static Person Fencer(IUnitOfWork uow, string auth, string last, string country, int id)
        {
            var p = new Person { FirstName = "F", LastName = last, IsMale = true, BirthDate = new DateTime(1990, 1, 1), FIEID = id,
                Country = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, country) };
            p.AddOrUpdateMembership(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, auth), "M" + id, new DateTime(2030, 7, 31), true, false);
            IoC.Resolve<IPersonRepository>().Persist(uow, p);
            return p;
        }

        [Fact]
        public void NewTournamentRefusesAnEmptyNameThenOpensWithTheEventOfTheWizard()
        {
            var window = NewMainWindow("");
            var seen = Answering(() => Command(window, "NewTourn"),
                ("EditTournamentForm", f => { Type(f, "txtName", "  "); Click(f, "butOk"); }),
                Box(DialogResult.OK),
                ("EditTournamentForm", f => { Type(f, "txtName", "Spring Open"); Type(f, "txtVenue", "City Gym"); Click(f, "butOk"); }),
                ("NewEventWizard", f => { Control<RadioButton>(f, "rbSaber").Checked = true; Click(f, "butFinish"); }));
            Assert.Equal(4, seen.Count);

            Assert.True(Pres(window).IsTournamentLoaded);
            Assert.Contains("Spring Open", window.Text);
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal("City Gym", t.Venue);
                Assert.Equal(Weapon.Saber, Assert.Single(t.Events).Weapon);
                // Only the accepted dialog made a tournament.
                Assert.Single(IoC.Resolve<ITournamentRepository>().GetByHideState(uow, false));
            }
        }

        [Fact]
        public void EditedDetailsAreSavedAndComeBackWhenTheFileIsOpenedAgain()
        {
            string file = SavedTournament("Autumn Cup");
            var window = NewMainWindow(file);
            Assert.True(Pres(window).IsTournamentLoaded);

            Answering(() => Command(window, "EditTourn"),
                ("EditTournamentForm", f => { Type(f, "txtName", "Autumn Cup 2026"); Type(f, "txtRegFee", "15.00"); Click(f, "butStaff"); }),
                ("TournamentStaffForm", f => { Type(f, "txtChair", "Pat Lee"); Click(f, "butOk"); }),
                ("EditTournamentForm", f => Click(f, "butOk")));
            Assert.Contains("Autumn Cup 2026", window.Text);

            // The file was opened in the program's format, so Save writes it without asking.
            Assert.Empty(Answering(() => Assert.True(Command(window, "SaveTourn"))));
            // Saved: closing asks nothing and empties the local database.
            Assert.Empty(Answering(() => Command(window, "CloseTourn")));
            Assert.False(Pres(window).IsTournamentLoaded);

            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                Tournament t = Current(again, uow);
                Assert.Equal("Autumn Cup 2026", t.Name);
                Assert.Equal(15f, t.RegistrationFee);
                Assert.Equal("Pat Lee", t.BoutCommitteeChair);
                Assert.Single(t.Events);
            }
        }

        [Fact]
        public void CancelEventAsksFirstAndOnlyYesRemovesTheEvent()
        {
            var window = NewMainWindow(SavedTournament("Winter Open"));
            var list = Control<ListBox>(window, "lbEvents");
            list.SelectedIndex = 0;

            Answering(() => Command(window, "CancelEvent"), Box(DialogResult.No));
            Assert.Single(list.Items);

            list.SelectedIndex = 0;
            Answering(() => Command(window, "CancelEvent"), Box(DialogResult.Yes));
            Assert.Empty(list.Items);
            using (var uow = Uow())
                Assert.Empty(Current(window, uow).Events);
        }

        [Fact]
        public void CombineEventsMovesTheCompetitorsOfTheFirstIntoTheSecondAndCancelsIt()
        {
            long tournID;
            using (var uow = Uow())
            {
                Tournament t = NewTournament(uow, "Two Events", Weapon.Epee, Weapon.Epee);
                int n = 0;
                foreach (FencingEvent ev in t.Events)
                    for (int i = 0; i < 2; i++, n++)
                    {
                        var p = new Person { FirstName = "F", LastName = "N" + n, BirthDate = new DateTime(1990, 1, 1) };
                        IoC.Resolve<IPersonRepository>().Persist(uow, p);
                        ((IndividualEvent)ev).AddFencer(p, CheckInState.CheckedIn);
                    }
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                tournID = t.ID;
            }

            var dlg = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.CombineEventsForm"), tournID);
            m_windows.Add(dlg);
            // Its first two events are offered as source and destination.
            Answering(() =>
            {
                dlg.Show();
                Click(dlg, "butOk");
            }, Box(DialogResult.Yes));
            Assert.Equal(DialogResult.OK, dlg.DialogResult);

            using (var uow = Uow())
            {
                Tournament t = IoC.Resolve<ITournamentRepository>().GetByID(uow, tournID);
                FencingEvent left = Assert.Single(t.Events);
                Assert.Equal(4, left.AllCompetitors.Count());
                Assert.NotEqual(left.ID, (long)dlg.GetType().GetProperty("CancelledEventID").GetValue(dlg));
            }
        }

        [Fact]
        public void FieResultsOfAFinishedEventAreExportedFromTheFileMenuAndReadBack()
        {
            string file = Path.Combine(m_dir, "fie.ftx4");
            using (var uow = Uow())
            {
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "FIE")) { Name = "Grand Prix", Venue = "Hall" };
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                FinishedEvent(t, new[] { ("ALPHA", "FRA"), ("BRAVO", "ITA"), ("CHARLIE", "HUN"), ("DELTA", "USA") }.Select((f, i) => Fencer(uow, "FIE", f.Item1, f.Item2, 1001 + i)));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();

            var window = NewMainWindow(file);
            string outDir = Directory.CreateDirectory(Path.Combine(m_dir, "fie-out")).FullName;
            // Exported where it is afternoon now, so the file's time must be on the 24-hour clock.
            int offset = (15 - DateTime.UtcNow.Hour + 33) % 24 - 9;
            string tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
            TimeZoneInfo.ClearCachedData();
            int hour = DateTime.Now.Hour;
            try
            {
                Answering(() => Command(window, "ExportToFIE"),
                    ("ExportFIEResultsForm", f => { Type(f, "txtFolder", outDir); Click(f, "butOk"); }),
                    ("StringListForm", f => f.Close()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }

            XDocument x = XDocument.Load(Assert.Single(Directory.GetFiles(outDir, "*.xml")));
            Assert.Equal(hour, DateTime.ParseExact((string)x.Root.Attribute("DateFichierXML"), "dd.MM.yyyy HH:mm", null).Hour);
            Assert.Equal("CompetitionIndividuelle", x.Root.Name.LocalName);
            var fencers = x.Descendants("Tireurs").Single().Elements("Tireur").ToList();
            Assert.Equal(new[] { "ALPHA", "BRAVO", "CHARLIE", "DELTA" }, fencers.Select(f => (string)f.Attribute("Nom")).OrderBy(n => n));
            // The first seed won every bout.
            Assert.Equal("1", (string)fencers.Single(f => (string)f.Attribute("Nom") == "ALPHA").Attribute("Classement"));
        }

        [Fact]
        public void AskFredFileIsReadIntoANewTournamentAndItsResultsAreWrittenBackForAskFred()
        {
            string frd = Path.Combine(m_dir, "prereg.frd");
            File.WriteAllText(frd, @"<?xml version=""1.0"" encoding=""utf-8""?>
<FencingData xmlns=""http://www.askfred.net"" Version=""1.1"" Context=""prereg"">
  <Tournament TournamentID=""501"" Org=""USFA"" Name=""River Open"" StartDate=""2026-12-13"" EndDate=""2026-12-13"" Venue=""River Hall"">
    <Event EventID=""11"" Weapon=""Epee"" Gender=""Mixed"" Rating=""Open"" StartTime=""2026-12-13T09:00:00"">
      <PreReg CompetitorID=""1"" Rating=""E""/><PreReg CompetitorID=""2""/><PreReg CompetitorID=""3""/><PreReg CompetitorID=""4""/>
    </Event>
  </Tournament>
  <Club ClubID=""7"" Name=""Blade Club"" Abbrev=""BLADE""/>
  <Competitor CompetitorID=""1"" FirstName=""Ada"" LastName=""ARCHER"" Gender=""F"" ClubID=""7"" MemberNumber=""100201""/>
  <Competitor CompetitorID=""2"" FirstName=""Bo"" LastName=""BOWMAN"" Gender=""M""/>
  <Competitor CompetitorID=""3"" FirstName=""Cy"" LastName=""CUTLER"" Gender=""M""/>
  <Competitor CompetitorID=""4"" FirstName=""Di"" LastName=""DYER"" Gender=""F""/>
</FencingData>");
            var window = NewMainWindow("");
            // The user picks the file in the AskFRED dialog.
            Answering(() => Command(window, "NewFredTourn"),
                ("AskFredImportForm", f => { f.GetType().GetField("m_frdFile", kAll).SetValue(f, frd); f.DialogResult = DialogResult.OK; }),
                Box(DialogResult.OK));

            long tournID = Pres(window).TournamentID;
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.NotNull(t);
                Assert.Equal("River Open", t.Name);
                IndividualEvent ev = Assert.IsType<IndividualEvent>(Assert.Single(t.Events));
                Assert.All(ev.AllCompetitors, c => Assert.NotNull(((Individual)c).Fencer));
                Assert.Equal(new[] { "ARCHER", "BOWMAN", "CUTLER", "DYER" }, ev.AllCompetitors.Select(c => ((Individual)c).Fencer.LastName).OrderBy(n => n));
                Assert.Equal("100201", ev.AllCompetitors.Select(c => ((Individual)c).Fencer).Single(p => p.LastName == "ARCHER").GetMembership(t.Authority)?.MemberNum);
                Assert.NotNull(ev.CurrentRound);
                foreach (Competitor c in ev.AllCompetitors)
                    Assert.True(ev.SetCheckInState(((Individual)c).Fencer, CheckInState.CheckedIn));
                var order = ev.AllCompetitors.OrderBy(c => ((Individual)c).Fencer.LastName).ToList();
                ((RegRound)ev.CurrentRound).SetInitialSeeding(order);
                ev.DidManualSeedChange = true;
                var er = (EliminationRound)ev.StartNextRound(Rounds(NewRoundType.SingleElim));
                Assert.NotNull(er);
                for (EliminationBout b; (b = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                    er.SetBoutScores(b, new BoutScore(15, true), new BoutScore(9, false), null, null);
                ev.StartNextRound(Rounds(NewRoundType.None));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            }

            // File > Export to AskFRED; the user saves the results file.
            string results = Path.Combine(m_dir, "results.frd");
            Answering(() => Command(window, "ExportToFred"),
                ("AskFredExportForm", f => { Assert.True((bool)f.GetType().GetMethod("CreateFrdFile", kAll).Invoke(f, new object[] { results })); f.DialogResult = DialogResult.OK; }));

            XNamespace fred = "http://www.askfred.net";
            XElement root = XDocument.Load(results).Root;
            Assert.Equal("results", (string)root.Attribute("Context"));
            Assert.Equal("501", (string)root.Element(fred + "Tournament").Attribute("TournamentID"));
            var places = root.Descendants(fred + "Result").ToDictionary(r => (string)r.Attribute("CompetitorID"), r => (string)r.Attribute("Place"));
            Assert.Equal(4, places.Count);
            // ARCHER, seeded first, won every bout.
            Assert.Equal("1", places["1"]);
            // A results file is not taken for a pre-registration.
            var e = Assert.Throws<FTException>(() => FredFileConverter.ConvertFrdToFtx4(results, new Dictionary<string, string> { { "USFA", "USFA" } }, "USFA", Mock.Of<IImportFREDTournResponder>()));
            Assert.Equal(FTErrorCode.Fred_IsResultsFile, e.ErrorCode);
        }
    }
}
