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
    /// Imports and exports (issue 20) from the real MainWindow: USA Fencing new tournament and
    /// re-import, AskFRED import, a file's country on the tournament panel, an FIE entry's nation
    /// through the FIE export. Dialogs, file dialogs included, are answered by a timer.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ImportExportTests : IDisposable
    {
        private static readonly Assembly s_app = typeof(ValneTix.UI.AppMain).Assembly;
        private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtimp-" + Guid.NewGuid());
        private readonly List<Form> m_windows = new List<Form>();

        public ImportExportTests()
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

        // Runs act while a timer answers the modal forms it opens, in the order of the steps.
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
                            seen.Add("unexpected " + top.GetType().Name + " " + top.Text);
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
            Assert.True(todo.Count == 0 && !seen.Any(f => f.StartsWith("unexpected")), "answered: " + string.Join(", ", seen));
        }

        // The open-file dialog (Mono's DialogForm of the OpenFileDialog): the user types the path and opens it.
        private static (string, Action<Form>) OpenFile(string path) => ("DialogForm", f =>
        {
            object dlg = Field(f, "owner");
            ((ComboBox)Field(dlg, "fileNameComboBox")).Text = path;
            ((Button)Field(dlg, "openSaveButton")).PerformClick();
        });

        private Form NewMainWindow(string importFile)
        {
            var w = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.MainWindow"), importFile, false);
            m_windows.Add(w);
            Answering(w.Show);
            return w;
        }

        private static bool Command(Form window, string tag)
        {
            object map = Field(window, "m_commandMap");
            return (bool)map.GetType().GetMethod("InvokeCommand").Invoke(map, new object[] { tag });
        }

        private static Tournament Current(Form window, IUnitOfWork uow) => ((MainWindowPresenter)Field(window, "m_pres")).GetTournament(uow);

        private static IUnitOfWork Uow() => IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

        // Each fencer of the tournament's only event: last name → (club in the event, rating in the event).
        private static Dictionary<string, (string, string)> Entries(Tournament t) =>
            t.Events.Single().AllCompetitors.SelectMany(c => c.EventFencers).ToDictionary(ef => ef.Fencer.LastName,
                ef => (ef.Club1InEvent?.Name, ef.RatingInEvent?.StrVal));

        private string UsfaFile(string name, params (int id, string last, int club, string rating)[] people)
        {
            string file = Path.Combine(m_dir, name);
            XNamespace u = "https://member.usafencing.org/";
            new XDocument(new XElement(u + "FencingData",
                new XElement(u + "ClubDatabase",
                    new XElement(u + "Club", new XAttribute("USFAMemberNum", 5001), new XAttribute("Name", "Reno Fencing Center")),
                    new XElement(u + "Club", new XAttribute("USFAMemberNum", 5002), new XAttribute("Name", "Tahoe Blades"))),
                new XElement(u + "PersonDatabase", people.Select(p => new XElement(u + "Person",
                    new XAttribute("PersonID", p.id), new XAttribute("LastName", p.last), new XAttribute("FirstName", "F"),
                    new XAttribute("Gender", "F"), new XAttribute("Club1", p.club),
                    new XElement(u + "Memberships", new XElement(u + "Membership", new XAttribute("Org", "USFA"), "1000" + p.id)),
                    new XElement(u + "WeaponClassifications", new XElement(u + "Classification", new XAttribute("Org", "USFA"), new XAttribute("Weapon", "Epee"), p.rating))))),
                new XElement(u + "Tournament", new XAttribute("TournamentID", 880017), new XAttribute("Name", "Silver State Open"),
                    new XAttribute("StartDate", "2026-12-19"), new XAttribute("EndDate", "2026-12-19"), new XAttribute("City", "Reno"), new XAttribute("State", "NV"),
                    new XElement(u + "Events", new XElement(u + "Event", new XAttribute("EventID", 9001), new XAttribute("EventDateTime", "2026-12-19T09:00:00"),
                        new XAttribute("Weapon", "Epee"), new XAttribute("Gender", "Mixed"), new XAttribute("Rating", "Open"),
                        people.Select(p => new XElement(u + "Reg", new XAttribute("PersonID", p.id)))))))).Save(file);
            return file;
        }

        [Fact]
        public void UsfaFileMakesATournamentThatASecondFileReimportsIntoKeepingClubsAndRatings()
        {
            var window = NewMainWindow("");
            Answering(() => Command(window, "NewUsfaTourn"),
                OpenFile(UsfaFile("first.xml", (101, "ARCHER", 5001, "A25"), (102, "BOWMAN", 5002, "B24"))));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal(("Reno", "NV", "USA", 880017L), (t.City, t.State, t.Country?.Abbreviation, t.ExternalID));
                Assert.Equal(("Reno Fencing Center", "A25"), Entries(t)["ARCHER"]);
                Assert.Equal(("Tahoe Blades", "B24"), Entries(t)["BOWMAN"]);
            }

            Answering(() => Command(window, "ReimportComps"),
                OpenFile(UsfaFile("second.xml", (101, "ARCHER", 5001, "A25"), (102, "BOWMAN", 5002, "B24"), (103, "CUTLER", 5001, "C23"))),
                ("SyncLogDisplayForm", f => f.Close()));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal(3, Entries(t).Count);
                Assert.Equal(("Reno Fencing Center", "C23"), Entries(t)["CUTLER"]);
                Assert.Equal(("Tahoe Blades", "B24"), Entries(t)["BOWMAN"]);
                Assert.Equal(("Reno", "NV", "USA"), (t.City, t.State, t.Country?.Abbreviation));
            }
        }

        [Fact]
        public void AskFredFileKeepsClubsRatingsCityAndState()
        {
            string frd = Path.Combine(m_dir, "prereg.frd");
            File.WriteAllText(frd, @"<FencingData xmlns=""http://www.askfred.net"" Version=""1.1"" Context=""prereg"">
  <Tournament TournamentID=""501"" Org=""USFA"" Name=""River Open"" StartDate=""2026-12-13"" EndDate=""2026-12-13"" City=""Sparks"" State=""NV"">
    <Event EventID=""11"" Weapon=""Foil"" Gender=""Mixed"" Rating=""Open"" StartTime=""2026-12-13T09:00:00""><PreReg CompetitorID=""1"" Rating=""B25""/><PreReg CompetitorID=""2""/></Event>
  </Tournament>
  <Club ClubID=""7"" Name=""Blade Club""/>
  <Competitor CompetitorID=""1"" FirstName=""Ada"" LastName=""ARCHER"" Gender=""F"" ClubID=""7""/>
  <Competitor CompetitorID=""2"" FirstName=""Bo"" LastName=""BOWMAN"" Gender=""M""/>
</FencingData>");
            var window = NewMainWindow("");
            Answering(() => Command(window, "NewFredTourn"),
                ("AskFredImportForm", f => { f.GetType().GetField("m_frdFile", kAll).SetValue(f, frd); f.DialogResult = DialogResult.OK; }),
                ("MessageBoxForm", f => f.DialogResult = DialogResult.OK));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal(("Sparks", "NV"), (t.City, t.State));
                Assert.Equal(("Blade Club", "B25"), Entries(t)["ARCHER"]);
                Assert.Equal((null, null), Entries(t)["BOWMAN"]);
            }
        }

        [Fact]
        public void TournamentPanelShowsTheCountryOfAFileWithoutCity()
        {
            string file = Path.Combine(m_dir, "open.ftx4");
            using (var uow = Uow())
            {
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = "Open", Venue = "Hall", Country = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, "USA") };
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();

            var window = NewMainWindow(file);
            Assert.Equal("USA", ((Label)Field(window, "lblLocation")).Text);
        }

        [Fact]
        public void FieEntryFromSpainKeepsHerNationThroughTheFieExport()
        {
            string entries = Path.Combine(m_dir, "entries.xml");
            File.WriteAllText(entries, @"<BaseCompetitionIndividuelle Version=""3.3"" Championnat=""FIE"" ID=""4412"" Arme=""E"" Sexe=""F"" Categorie=""S"" Date=""19.12.2026"">
  <Tireurs>
    <Tireur ID=""30001"" Nom=""GARCIA"" Prenom=""Lucia"" Sexe=""F"" Nation=""ESP"" DateNaissance=""02.03.1996"" Classement=""1"" Licence=""10000000001""/>
    <Tireur ID=""30002"" Nom=""DUBOIS"" Prenom=""Claire"" Sexe=""F"" Nation=""FRA"" DateNaissance=""11.05.1994"" Classement=""2"" Licence=""10000000002""/>
  </Tireurs>
</BaseCompetitionIndividuelle>");
            var window = NewMainWindow("");
            Answering(() => Command(window, "NewFIETourn"),
                ("EditTournamentForm", f =>
                {
                    ((TextBox)Field(f, "txtName")).Text = "Grand Prix";
                    var auths = (ComboBox)Field(f, "cbAuthority");
                    auths.SelectedItem = auths.Items.Cast<Authority>().Single(a => a.Abbreviation == "FIE");
                    Click(f, "butOk");
                }),
                ("ImportFIEEventForm", f => Click(f, "butAdd")),
                OpenFile(entries),
                ("ImportFIEEventForm", f => Click(f, "butOk")));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                var ev = t.Events.Single();
                foreach (Competitor c in ev.AllCompetitors.ToList())
                    ev.SetCheckInState(c.EventFencers.Single().Fencer, CheckInState.CheckedIn);
                var r = new Mock<IChangeRoundResponder>();
                r.SetReturnsDefault(true);
                r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                    .Callback((NewRoundParams p, int n, TeamType tt, bool m) => p.RoundType = NewRoundType.SingleElim).Returns(true);
                Assert.NotNull(ev.StartNextRound(r.Object));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            }

            string outDir = Directory.CreateDirectory(Path.Combine(m_dir, "fie-out")).FullName;
            Answering(() => Command(window, "ExportToFIE"),
                ("ExportFIEResultsForm", f => { ((TextBox)Field(f, "txtFolder")).Text = outDir; Click(f, "butOk"); }),
                ("StringListForm", f => f.Close()));
            var nations = XDocument.Load(Path.Combine(outDir, "4412.xml")).Descendants("Tireurs").Single().Elements("Tireur").ToDictionary(x => (string)x.Attribute("Nom"), x => (string)x.Attribute("Nation"));
            Assert.Equal("ESP", nations["GARCIA"]);
            Assert.Equal("FRA", nations["DUBOIS"]);
        }
    }
}
