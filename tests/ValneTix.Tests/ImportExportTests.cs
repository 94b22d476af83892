/*
 * Drives whole import and export commands through a real main window against the shared local
 * database. Answering runs one command while the listed handlers answer each form, file dialog or
 * message box it opens, in order. Then each test reads the current tournament in a fresh unit of
 * work. The input files are written into m_dir just before use. USA Fencing files come from
 * UsfaFile, and the AskFRED and FIE files are inline text. Exports are checked by loading the XML
 * they write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Imports and exports from the real MainWindow: USA Fencing new tournament and
    /// re-import, AskFRED import, a file's country on the tournament panel, an FIE entry's nation
    /// through the FIE export; the import's list of similar people sorted by birth year. Dialogs,
    /// file dialogs included, are answered by a timer.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ImportExportTests : ProgramDriver
    {
        // Each fencer of the tournament's only event: last name → (club in the event, rating in the event).
        private static Dictionary<string, (string, string)> Entries(Tournament t) =>
            t.Events.Single().AllCompetitors.SelectMany(c => c.EventFencers).ToDictionary(ef => ef.Fencer.LastName,
                ef => (ef.Club1InEvent?.Name, ef.RatingInEvent?.StrVal));

        /// <summary>
        /// Builds a USA Fencing data file with two clubs numbered 5001 and 5002 and one epee event
        /// that registers every person given. Each person's USFA membership is "1000" followed by
        /// the id, so id 101 gets "1000101". The person's club and epee rating are taken from the
        /// tuple, which lets a second file repeat or add people to test a re-import.
        /// </summary>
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
            // The new tournament takes the file's TournamentID as its ExternalID and its city and
            // state. The country is expected to be USA, which the file itself does not name.
            Answering(() => Command(window, "NewUsfaTourn"),
                FileChosen(UsfaFile("first.xml", (101, "ARCHER", 5001, "A25"), (102, "BOWMAN", 5002, "B24"))));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal(("Reno", "NV", "USA", 880017L), (t.City, t.State, t.Country?.Abbreviation, t.ExternalID));
                Assert.Equal(("Reno Fencing Center", "A25"), Entries(t)["ARCHER"]);
                Assert.Equal(("Tahoe Blades", "B24"), Entries(t)["BOWMAN"]);
            }

            // The second file repeats both people and adds a third. The re-import must add only
            // the newcomer, keeping the first two entries' clubs and ratings. The handler closes
            // the sync log form the re-import shows.
            Answering(() => Command(window, "ReimportComps"),
                FileChosen(UsfaFile("second.xml", (101, "ARCHER", 5001, "A25"), (102, "BOWMAN", 5002, "B24"), (103, "CUTLER", 5001, "C23"))),
                ("SyncLogDisplayForm", f => f.Close()));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                // Three entries rather than five show the repeated people were matched by their
                // ids, not added again.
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
                Box(DialogResult.OK));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                Assert.Equal(("Sparks", "NV"), (t.City, t.State));
                // The rating comes from the PreReg element and the club through the competitor's
                // ClubID. BOWMAN has neither, so both values of his entry stay null.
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
                // A tournament with a country but no city is saved to an ftx4 file and then opened
                // by the window.
                var t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = "Open", Venue = "Hall", Country = IoC.Resolve<ICountryRepository>().GetByAbbr(uow, "USA") };
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();

            var window = NewMainWindow(file);
            // With no city the location label shows the country abbreviation alone.
            Assert.Equal("USA", Control<Label>(window, "lblLocation").Text);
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
                    Type(f, "txtName", "Grand Prix");
                    var auths = Control<ComboBox>(f, "cbAuthority");
                    auths.SelectedItem = auths.Items.Cast<Authority>().Single(a => a.Abbreviation == "FIE");
                    Click(f, "butOk");
                }),
                ("ImportFIEEventForm", f => Click(f, "butAdd")),
                FileChosen(entries),
                ("ImportFIEEventForm", f => Click(f, "butOk")));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                var ev = t.Events.Single();
                // Every fencer is checked in and a direct elimination is started, so the event has
                // a round to export. Persisting makes the changes visible to the window's own unit
                // of work.
                foreach (Competitor c in ev.AllCompetitors.ToList())
                    ev.SetCheckInState(c.EventFencers.Single().Fencer, CheckInState.CheckedIn);
                Assert.NotNull(ev.StartNextRound(Rounds(NewRoundType.SingleElim)));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            }

            string outDir = Directory.CreateDirectory(Path.Combine(m_dir, "fie-out")).FullName;
            Answering(() => Command(window, "ExportToFIE"),
                ("ExportFIEResultsForm", f => { Type(f, "txtFolder", outDir); Click(f, "butOk"); }),
                ("StringListForm", f => f.Close()));
            // The export names its file after the competition ID of the imported file, 4412. Each
            // Tireur's Nation must match what the entry file gave.
            var nations = XDocument.Load(Path.Combine(outDir, "4412.xml")).Descendants("Tireurs").Single().Elements("Tireur").ToDictionary(x => (string)x.Attribute("Nom"), x => (string)x.Attribute("Nation"));
            Assert.Equal("ESP", nations["GARCIA"]);
            Assert.Equal("FRA", nations["DUBOIS"]);
        }

        [Fact]
        public void SimilarPeopleClickedOnTheBirthYearListTheOldestFirst()
        {
            var similar = new[] { 1990, 1980, 2000 }.Select(y => new Person { FirstName = "F", LastName = "ROSS", BirthDate = new DateTime(y, 1, 1) }).ToList();
            using (var form = new ValneTix.UI.Forms.MatchSimilarPeopleForm(new Dictionary<ExternalPerson, IEnumerable<Person>> { [new ExternalPerson { LastName = "ROSS" }] = similar },
                new Dictionary<long, FencingClub>()))
            {
                form.Show();
                var list = Control<ListView>(form, "lvMatches");
                // OnColumnClick is protected, so it is invoked through reflection. Column 6 holds
                // the birth year, and the click sorts it ascending: 1990, 1980, 2000 become 1980,
                // 1990, 2000.
                list.GetType().GetMethod("OnColumnClick", kAll).Invoke(list, new object[] { new ColumnClickEventArgs(6) });
                Assert.Equal(new[] { "1980", "1990", "2000" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[6].Text));
            }
        }
    }
}
