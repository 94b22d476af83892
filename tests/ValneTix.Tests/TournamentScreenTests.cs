/*
 * Drives the tournament screens through the real main window. Each test runs a command by its tag
 * inside Answering, which is given one answer per dialog expected to open. It then checks the
 * window title, the presenter's state and the tournament read back through a fresh unit of work.
 * Several tests build their starting tournament directly with repositories, then check what the
 * program wrote to disk as XML. Reflection reaches forms and members that the tests cannot
 * reference by type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// The tournament and event screens as a user reaches them from the real MainWindow:
    /// its command tags run the presenter, whose dialogs are answered by a timer as a user would.
    /// Local database in a temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class TournamentScreenTests : ProgramDriver
    {
        [Fact]
        public void NewTournamentRefusesAnEmptyNameThenOpensWithTheEventOfTheWizard()
        {
            var window = NewMainWindow("");
            // A whitespace-only name is refused, the message box is acknowledged with OK, and the
            // edit form opens again for a second try; the four answers are expected in that order.
            var seen = Answering(() => Command(window, "NewTourn"),
                ("EditTournamentForm", f => { Type(f, "txtName", "  "); Click(f, "butOk"); }),
                Box(DialogResult.OK),
                ("EditTournamentForm", f => { Type(f, "txtName", "Spring Open"); Type(f, "txtVenue", "City Gym"); Click(f, "butOk"); }),
                ("NewEventWizard", f => { Control<RadioButton>(f, "rbSaber").Checked = true; Click(f, "butFinish"); }));
            // Four seen dialogs means every scripted answer was used, including the refusal box.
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
            // The file starts with one foil event, so after the round trip the event count must
            // still be one.
            string file = SavedTournament("USFA", "Autumn Cup", Weapon.Foil);
            var window = NewMainWindow(file);
            Assert.True(Pres(window).IsTournamentLoaded);

            // The staff button opens a subform on top of the edit form, so after the staff form
            // closes the edit form must be answered again with its own OK.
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

            // The close emptied the local database, so this second window can only get the edited
            // values by reading the saved file.
            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                Tournament t = Current(again, uow);
                Assert.Equal("Autumn Cup 2026", t.Name);
                // The fee typed as the text "15.00" comes back as the float 15.
                Assert.Equal(15f, t.RegistrationFee);
                Assert.Equal("Pat Lee", t.BoutCommitteeChair);
                Assert.Single(t.Events);
            }
        }

        [Fact]
        public void CancelEventAsksFirstAndOnlyYesRemovesTheEvent()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Winter Open", Weapon.Foil));
            var list = Control<ListBox>(window, "lbEvents");
            // CancelEvent acts on the selected entry of the event list, so an event must be
            // selected first.
            list.SelectedIndex = 0;

            // Answering No leaves the event in place and in the list.
            Answering(() => Command(window, "CancelEvent"), Box(DialogResult.No));
            Assert.Single(list.Items);

            // Selected again so the second attempt does not depend on the selection surviving the
            // first command.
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
                Tournament t = NewTournament(uow, "USFA", "Two Events", Weapon.Epee, Weapon.Epee);
                // n counts across both events, so the four fencers get distinct last names N0 to
                // N3.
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

            // The form is created by reflection from the application assembly and gets the
            // tournament ID as its only constructor argument.
            var dlg = (Form)Activator.CreateInstance(s_app.GetType("ValneTix.UI.Forms.CombineEventsForm"), tournID);
            m_windows.Add(dlg);
            // Its first two events are offered as source and destination.
            Answering(() =>
            {
                dlg.Show();
                // OK on the form raises a confirmation box, which is answered Yes.
                Click(dlg, "butOk");
            }, Box(DialogResult.Yes));
            Assert.Equal(DialogResult.OK, dlg.DialogResult);

            using (var uow = Uow())
            {
                Tournament t = IoC.Resolve<ITournamentRepository>().GetByID(uow, tournID);
                FencingEvent left = Assert.Single(t.Events);
                // Two fencers from each event give four competitors in the one remaining event.
                Assert.Equal(4, left.AllCompetitors.Count());
                // The surviving event must not be the one the form reports as cancelled.
                Assert.NotEqual(left.ID, (long)dlg.GetType().GetProperty("CancelledEventID").GetValue(dlg));
            }
        }

        [Fact]
        public void FieResultsOfAFinishedEventAreExportedFromTheFileMenuAndReadBack()
        {
            var window = NewMainWindow(FinishedTournament("FIE", "Grand Prix"));
            string outDir = Directory.CreateDirectory(Path.Combine(m_dir, "fie-out")).FullName;
            // Exported where it is afternoon now, so the file's time must be on the 24-hour clock.
            int offset = (15 - DateTime.UtcNow.Hour + 33) % 24 - 9;
            string tz = Environment.GetEnvironmentVariable("TZ");
            // Etc/GMT zone names use the inverted POSIX sign, so an offset of +5 becomes
            // Etc/GMT-5.
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
            // Clears the cached local zone so the new TZ value takes effect in this process.
            TimeZoneInfo.ClearCachedData();
            // The expected hour is read after the switch; the finally block restores the previous
            // TZ even if the export fails.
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
            // An afternoon hour like 15 only matches the 24-hour HH pattern, so a 12-hour
            // timestamp would fail this check.
            Assert.Equal(hour, DateTime.ParseExact((string)x.Root.Attribute("DateFichierXML"), "dd.MM.yyyy HH:mm", null).Hour);
            Assert.Equal("CompetitionIndividuelle", x.Root.Name.LocalName);
            var fencers = x.Descendants("Tireurs").Single().Elements("Tireur").ToList();
            // Names are sorted before comparing, so the order of fencers in the file does not
            // matter.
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
  <Club ClubID=""8"" Name=""Point Club"" Abbrev=""POINT""/>
  <Competitor CompetitorID=""1"" FirstName=""Ada"" LastName=""ARCHER"" Gender=""F"" ClubID=""7"" MemberNumber=""100201""/>
  <Competitor CompetitorID=""2"" FirstName=""Bo"" LastName=""BOWMAN"" Gender=""M""/>
  <Competitor CompetitorID=""3"" FirstName=""Cy"" LastName=""CUTLER"" Gender=""M"" ClubID=""8""/>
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
                // The member number from the file is stored as a membership under the tournament's
                // authority.
                Assert.Equal("100201", ev.AllCompetitors.Select(c => ((Individual)c).Fencer).Single(p => p.LastName == "ARCHER").GetMembership(t.Authority)?.MemberNum);
                Assert.NotNull(ev.CurrentRound);
                foreach (Competitor c in ev.AllCompetitors)
                    Assert.True(ev.SetCheckInState(((Individual)c).Fencer, CheckInState.CheckedIn));
                var order = ev.AllCompetitors.OrderBy(c => ((Individual)c).Fencer.LastName).ToList();
                ((RegRound)ev.CurrentRound).SetInitialSeeding(order);
                ev.DidManualSeedChange = true;
                // A single elimination round follows the registration round.
                var er = (EliminationRound)ev.StartNextRound(Rounds(NewRoundType.SingleElim));
                Assert.NotNull(er);
                // Scores every active bout 15 to 9 for the first side until no active bout
                // remains; the asserts below rely on the first side being the higher seed.
                for (EliminationBout b; (b = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                    er.SetBoutScores(b, new BoutScore(15, true), new BoutScore(9, false), null, null);
                // Starting the next round with type None ends the event, so it has final places to
                // export.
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
            // Places are keyed by the CompetitorID values from the imported file, not by local
            // IDs.
            var places = root.Descendants(fred + "Result").ToDictionary(r => (string)r.Attribute("CompetitorID"), r => (string)r.Attribute("Place"));
            Assert.Equal(4, places.Count);
            // ARCHER, seeded first, won every bout.
            Assert.Equal("1", places["1"]);
            // Each competitor names its club, if it has one.
            var clubs = root.Elements(fred + "Competitor").ToDictionary(c => (string)c.Attribute("CompetitorID"), c => (string)c.Attribute("ClubID"));
            // Competitors 2 and 4 had no ClubID in the import, so the attribute is absent and
            // reads as null.
            Assert.Equal(new[] { "7", null, "8", null }, new[] { "1", "2", "3", "4" }.Select(id => clubs[id]));
            // A results file is not taken for a pre-registration.
            var e = Assert.Throws<FTException>(() => FredFileConverter.ConvertFrdToFtx4(results, new Dictionary<string, string> { { "USFA", "USFA" } }, "USFA", Mock.Of<IImportFREDTournResponder>()));
            Assert.Equal(FTErrorCode.Fred_IsResultsFile, e.ErrorCode);
        }
    }
}
