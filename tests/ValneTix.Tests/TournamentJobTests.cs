using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Jobs of the main window and the event tab: preferences, exit, the event list and the
    /// event's own housekeeping, each run from the real MainWindow as a user would.
    /// </summary>
    [Collection("LocalDatabase")]
    public class TournamentJobTests : ProgramDriver
    {
        private readonly string m_authBefore = UIPreferences.DefaultAuthAbbr;

        public override void Dispose()
        {
            UIPreferences.DefaultAuthAbbr = m_authBefore;
            base.Dispose();
        }

        [Fact]
        public void ChangedDefaultAuthorityIsKeptInThePreferencesFileAndUsedByANewTournament()
        {
            string cfg = Path.Combine(m_dir, "ValneTix4.cfg");
            // First start: no preferences file yet; its path is kept for the save at exit.
            Assert.ThrowsAny<Exception>(() => Preferences.Load(cfg));
            UIPreferences.DefaultAuthAbbr = "USFA";
            var window = NewMainWindow("");
            Answering(() => Command(window, "Prefs"), ("EditPrefsForm", f =>
            {
                var auths = Control<ComboBox>(f, "cbAuths");
                auths.SelectedItem = auths.Items.Cast<Authority>().Single(a => a.Abbreviation == "FIE");
                Click(f, "butOk");
            }));
            // ValneTixApp saves the preferences as the program ends; the next start loads them.
            Preferences.Save();
            Assert.Contains(">FIE<", File.ReadAllText(cfg));
            UIPreferences.DefaultAuthAbbr = "USFA";
            Preferences.Load(cfg);

            Answering(() => Command(window, "NewTourn"),
                ("EditTournamentForm", f =>
                {
                    Assert.Equal("FIE", ((Authority)Control<ComboBox>(f, "cbAuthority").SelectedItem).Abbreviation);
                    Type(f, "txtName", "World Cup");
                    Click(f, "butOk");
                }),
                ("NewEventWizard", f => Click(f, "butFinish")));
            using (var uow = Uow())
                Assert.Equal("FIE", Current(window, uow).Authority.Abbreviation);
        }

        [Fact]
        public void ExitAsksToSaveAChangedTournamentAndCancelKeepsTheProgramOpen()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Exit Open", Weapon.Foil));
            bool closed = false;
            window.FormClosed += (s, e) => closed = true;
            // A change not yet saved.
            Answering(() => Command(window, "EditTourn"), ("EditTournamentForm", f => { Type(f, "txtName", "Exit Open II"); Click(f, "butOk"); }));

            Answering(() => Command(window, "CloseApp"), Box(DialogResult.Cancel));
            Assert.False(closed);
            Assert.True(Pres(window).IsTournamentLoaded);

            Answering(() => Command(window, "CloseApp"), Box(DialogResult.No));
            Assert.True(closed);
            Assert.False(Pres(window).IsTournamentLoaded);
        }

        [Fact]
        public void ImportedStartTimesChangeTheEventsTimeOnItsOwnDay()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Timed Open", Weapon.Saber));
            string code;
            DateTime day;
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                code = ev.GetUsfaEventCode();
                day = ev.DateAndTime.Date;
            }
            string csv = Path.Combine(m_dir, "times.csv");
            File.WriteAllText(csv, "Date,Scheduled Time,c,d,e,f,g,h,Event Code\n" +
                "x,14:30,,,,,,,OTHER\n" +
                "x,13:45,,,,,,," + code.ToLower() + "\n");

            Answering(() => Command(window, "OrgEvents"), ("OrganizeEventListForm", f =>
            {
                // What Import times does once the file is picked in its file dialog.
                ((OrganizeEventListPresenter)Field(f, "m_pres")).ImportTimes(csv);
                Click(f, "butOk");
            }));
            using (var uow = Uow())
                Assert.Equal(day.AddHours(13).AddMinutes(45), Current(window, uow).Events.Single().DateAndTime);
        }

        [Fact]
        public void EventNameNotesAndTimeMarksAreSavedInTheTournamentFile()
        {
            string file = SavedTournament("USFA", "Notes Open", Weapon.Epee);
            var window = NewMainWindow(file);
            Control evCtl = OpenEvent(window);

            Answering(() => Command(evCtl, "EditEventName"), ("EventNameForm", f => { Type(f, "txtName", " Cadet Epee Cup "); Click(f, "butOk"); }));
            Answering(() => Command(evCtl, "ViewEventNotes"), ("EventNotesForm", f => { Type(f, "txtNotes", "Strips 1-4 only"); Click(f, "butOk"); }));
            Answering(() => Command(evCtl, "ViewTimeMarks"), ("TimeMarkForm", f => { Type(f, "txtDesc", "Doors open"); Click(f, "butMark"); Click(f, "butClose"); }));
            Assert.Contains("Cadet Epee Cup", Control<ListBox>(window, "lbEvents").GetItemText(Control<ListBox>(window, "lbEvents").Items[0]));

            Assert.True(Command(window, "SaveTourn"));
            Answering(() => Command(window, "CloseTourn"));
            var again = NewMainWindow(file);
            using (var uow = Uow())
            {
                FencingEvent ev = Current(again, uow).Events.Single();
                Assert.Equal("Cadet Epee Cup", ev.AltName);
                Assert.Equal("Strips 1-4 only", ev.Notes);
                Assert.Contains(ev.TimeMarks, m => m.Description == "Doors open");
            }
        }
    }
}
