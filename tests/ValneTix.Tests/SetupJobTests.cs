/*
 * Drives set-up jobs through a real main window: each test prepares or saves a tournament, runs a
 * main-window command, answers the dialogs that command opens in order through the ProgramDriver
 * helpers, and then reads the result back through a fresh unit of work. Tests that check
 * persistence save the tournament to a file, close it and open the file again in a new window.
 * Trial limits are checked by matching the program's own message text, which ErrorText looks up by
 * reflection on the application's error-code strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Controls;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Set-up jobs of the main window: FIE tournaments and their events, membership checks,
    /// the tournament's referees, bulk qualifier set-up, scoreboard feeds and remote monitors,
    /// each run from the real MainWindow as a user would, in the trial.
    /// </summary>
    [Collection("LocalDatabase")]
    public class SetupJobTests : ProgramDriver
    {
        // The text the program shows for one of its error codes.
        private static string ErrorText(FTErrorCode code) =>
            (string)s_app.GetType("ValneTix.UI.ErrorCodeStrings").GetMethod("Get").Invoke(null, new object[] { code });

        [Fact]
        public void NewFieTournamentImportsAnEventFromFieXmlAndTheTrialRefusesASecond()
        {
            string xml = Path.Combine(m_dir, "wc.xml");
            // The Date attribute is day.month.year; the assertion below expects 14 March 2027 at
            // 09:00, so the import gives the event a nine o'clock start when the file carries only
            // a day.
            File.WriteAllText(xml, "<BaseCompetitionIndividuelle Championnat=\"FIE\" ID=\"WC-ESM-01\" Date=\"14.03.2027\" Arme=\"E\" Sexe=\"M\" Categorie=\"S\">" +
                "<Tireurs><Tireur ID=\"7001\" Nom=\"ALPHA\" Prenom=\"Ann\" Sexe=\"M\" Nation=\"FRA\" DateNaissance=\"01.02.1995\" Classement=\"2\"/>" +
                "<Tireur ID=\"7002\" Nom=\"BRAVO\" Prenom=\"Ben\" Sexe=\"M\" Nation=\"ITA\" DateNaissance=\"03.04.1996\" Classement=\"1\"/></Tireurs></BaseCompetitionIndividuelle>");
            var window = NewMainWindow("");

            // The answers follow the order in which the command opens its dialogs: the tournament
            // form, the FIE import form, the file dialog that Add opens (answered with the XML
            // file), and the import form again for Ok.
            Answering(() => Command(window, "NewFIETourn"),
                ("EditTournamentForm", f =>
                {
                    var auths = Control<ComboBox>(f, "cbAuthority");
                    // Single throws if the authority list lacks FIE or holds it twice, so the test
                    // fails at the selection rather than later.
                    auths.SelectedItem = auths.Items.Cast<Authority>().Single(a => a.Abbreviation == "FIE");
                    Type(f, "txtName", "Epee World Cup");
                    Click(f, "butOk");
                }),
                ("ImportFIEEventForm", f => Click(f, "butAdd")),
                FileChosen(xml),
                ("ImportFIEEventForm", f => Click(f, "butOk")));
            using (var uow = Uow())
            {
                // Single also proves the import made exactly one event from the file.
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.Equal("WC-ESM-01", ev.ExternalID);
                Assert.Equal(FIEEventType.WorldCup, ev.FIEEventType);
                Assert.Equal(new DateTime(2027, 3, 14, 9, 0, 0), ev.DateAndTime);
                // The names are upper-cased and sorted so that neither the file's order nor the
                // stored casing affects the comparison.
                Assert.Equal(new[] { "ALPHA", "BRAVO" }, ev.AllCompetitors.Cast<Individual>().Select(c => c.Fencer.LastName.ToUpper()).OrderBy(n => n));
            }

            // The tournament already holds one event, so a second import is refused: the command
            // returns false and the trial's too-many-events message is the only dialog expected.
            Answering(() => Assert.False(Command(window, "ImportEvents")), Message(ErrorText(FTErrorCode.License_TrialTooManyEvents)));
        }

        [Fact]
        public void CheckingAllMembershipsEndsInTheProgramsErrorWhenTheServerCannotBeReached()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Member Open", Weapon.Foil, CheckInState.Absent, "ABLE", "BAKER"));
            // The command returns false, and the connect-failure message is the only dialog it
            // opens.
            Answering(() => Assert.False(Command(window, "CheckAllMems")), Message(Text("WebMembershipResponder_UnableToConnect")));
        }

        [Fact]
        public void RefereesAddedToTheTournamentListAreGivenPins()
        {
            // Set PINs acts on the ticked referee row, so the row is ticked first.
            var (lastName, pin) = RefereeAddedWithPin("Ref Open", f =>
            {
                Tick(Control<DataGridView>(f, "gridRefs").Rows.Cast<DataGridViewRow>().Single());
                Click(f, "butSetPINs");
            });
            Assert.Equal("BAKER", lastName.ToUpper());
            // A generated PIN always has six digits, from 100000 to 999999.
            Assert.InRange(pin.Value, 100000, 999999);
        }

        [Fact]
        public void APinTypedInTheGridIsTheOneSaved()
        {
            var (_, pin) = RefereeAddedWithPin("Pin Open", f =>
            {
                DataGridViewRow row = Control<DataGridView>(f, "gridRefs").Rows.Cast<DataGridViewRow>().Single();
                // The cell whose column tag is ColOrdinal1 holds the PIN; the string typed there
                // must come back as the integer 424242.
                row.Cells.Cast<DataGridViewCell>().Single(c => Equals(c.OwningColumn.Tag, GridColumnID.ColOrdinal1)).Value = "424242";
            });
            Assert.Equal(424242, pin);
        }

        // Adds BAKER to the tournament's referees, lets pins act in the PIN form before Ok, and
        // returns the saved referee's last name and PIN.
        private (string lastName, int? pin) RefereeAddedWithPin(string tournament, Action<Form> pins)
        {
            // BAKER is among the tournament's fencers, so the add-referee search by last name
            // finds him, and Single checks that it finds only him.
            var window = NewMainWindow(SavedTournament("USFA", tournament, Weapon.Saber, CheckInState.CheckedIn, "ABLE", "BAKER"));
            Answering(() => Command(window, "TournRefs"),
                ("TournRefereeListForm", f => Click(f, "butAdd")),
                ("AddRefereeForm", f =>
                {
                    Type(f, "txtLastName", "BAKER");
                    Click(f, "butSearch");
                    Tick(Control<DataGridView>(f, "gridRefs").Rows.Cast<DataGridViewRow>().Single());
                    Click(f, "butAdd");
                }),
                ("TournRefereeListForm", f => Click(f, "butPins")),
                ("RefereePINForm", f =>
                {
                    // The pins action runs before Ok, so whatever it changed is what Ok saves.
                    pins(f);
                    Click(f, "butOk");
                }),
                ("TournRefereeListForm", f => Click(f, "butClose")));

            using (var uow = Uow())
            {
                // Single: BAKER is the only referee, so the list holds just the one added here.
                Referee r = Current(window, uow).Referees.Single();
                return (r.Person.LastName, r.RefereePin);
            }
        }

        // Ticks the row's selection box, as a click in it does.
        private static void Tick(DataGridViewRow row) =>
            row.Cells.Cast<DataGridViewCell>().Single(c => Equals(c.OwningColumn.Tag, GridColumnID.Select)).Value = true;

        [Fact]
        public void BulkJoQualifierSetUpMakesAQualifierThatTheTrialRefusesToOpen()
        {
            string file = Path.Combine(m_dir, "Cadet Open.ftx4");
            using (var uow = Uow())
            {
                // The event is a cadet foil event (CDT age limit), which the bulk set-up below
                // turns into a qualifier.
                Tournament t = NewTournament(uow, "USFA", "Cadet Open");
                t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null))
                {
                    Weapon = Weapon.Foil, GenderMix = GenderMix.Mens, DateAndTime = DateTime.Today,
                    AgeLimit = IoC.Resolve<IAgeLimitRepository>().GetByAbbr(uow, t.Authority, "CDT")
                });
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            // The repositories are reset so that the window loads the tournament from the file
            // rather than from cached objects.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            var window = NewMainWindow(file);

            // Yes in the list dialog confirms the change; the closing message is the program's
            // update text formatted with 1, the single event changed.
            Answering(() => Command(window, "SetupJOs"), ("StringListYesNoForm", f => Click(f, "butYes")),
                Message(string.Format(Text("MainWindow__0__events_updated_"), 1)));
            using (var uow = Uow())
                Assert.True(Current(window, uow).Events.Single().IsQualifier);

            Assert.True(Command(window, "SaveTourn"));
            Answering(() => Command(window, "CloseTourn"));
            // Under the trial a file holding a qualifier is refused on load, so the message is the
            // trial's no-qualifiers text.
            Answering(() => Command(window, "LoadTourn"), FileChosen(file), Message(ErrorText(FTErrorCode.License_TrialNoQuals)));
            // The refused load leaves no tournament open.
            Assert.False(Pres(window).IsTournamentLoaded);
        }

        [Fact]
        public void ScoreboardFeedIsSavedWithTheTournamentAndARemoteMonitorShowsIt()
        {
            string file = SavedTournament("USFA", "Feed Open", Weapon.Epee);
            var window = NewMainWindow(file);
            Answering(() => Command(window, "ManageFeeds"), ("FeedConfigForm", f =>
            {
                Click(f, "butAdd");
                Type(f, "txtName", "Strip 1 feed");
                // Index 0 is the tournament's only event, so ticking it ties the feed to that
                // event.
                Control<CheckedListBox>(f, "clbEvents").SetItemChecked(0, true);
                Click(f, "butOk");
            }));
            // A monitor is added under code HALL1, then Select feed is answered with Ok, and Ok on
            // the remote form closes it.
            Answering(() => Command(window, "RemoteMonitors"),
                ("RemoteControlForm", f => Click(f, "butAdd")),
                ("AddMonitorForm", f => { Type(f, "txtCode", "HALL1"); Click(f, "butOk"); }),
                ("RemoteControlForm", f => Click(f, "butSelectFeed")),
                Ok("SelectFeedForm"),
                Ok("RemoteControlForm"));

            // The monitor shows the feed. Monitors live in the local database, not in the file (closing
            // the tournament empties that database, so they are not there after the reopen).
            using (var uow = Uow())
                Assert.Equal(Current(window, uow).Feeds.Single().ID, IoC.Resolve<IRemoteMonitorConfigRepository>().GetByCode(uow, "HALL1").FeedID);

            Assert.True(Command(window, "SaveTourn"));
            Answering(() => Command(window, "CloseTourn"));
            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                Feed feed = Current(again, uow).Feeds.Single();
                Assert.Equal("Strip 1 feed", feed.Name);
                // After the reopen, the feed's single event must be the reloaded tournament's
                // event, so the link between feed and event survives the file.
                Assert.Equal(Current(again, uow).Events.Single(), feed.Events.Single());
            }
        }
    }
}
