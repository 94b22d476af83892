/*
 * Drives the program's own WinForms screens against the local database: the fencer, referee and
 * club database forms and two reports of the main window. Each test stores people, clubs or a
 * tournament through the repositories. It then passes Answering an action that opens a form,
 * together with the steps to take in order as each form, named by its type, or each message box
 * comes up. Finally it asserts on the repositories or on what a step copied out of a form.
 * DeleteRow serves the three delete tests and OpenTournament the two report tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoolPrintPreview;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Forms;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Deleting from the fencer, club and referee databases, and the entry checklists and fencer
    /// changes reports of the main window. Dialogs are answered by a timer as a user
    /// would. Local database in a temp folder, no licence file (trial).
    /// </summary>
    [Collection("LocalDatabase")]
    public class DatabaseReportTests : ProgramDriver
    {
        public DatabaseReportTests()
        {
            // Set before each test, as xUnit builds the class once per test, so the forms work
            // under USFA, the authority the people and tournaments are made for.
            ValneTix.UI.UIPreferences.DefaultAuthAbbr = "USFA";
        }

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
                var rows = (Control<DataGridView>(f, grid)).Rows.Cast<DataGridViewRow>().ToList();
                // Selects only the rows whose entry has the name to delete and clears every other
                // selection, so Delete acts on that entry alone.
                rows.ForEach(r => r.Selected = name(r.Tag) == deleted);
                Click(f, "butDelete");
            };
            // Steps in order: open, click search if the form has a button for it, then select and
            // delete; refuse the first confirmation with No; select and delete again; accept with
            // Yes; close the form so ShowDialog returns.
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
                // The fencer form is handed the test's unit of work; BRAVO is deleted, so only
                // ALPHA must be left.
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
                // The referee form lists the same people, so deleting ALPHA there removes that
                // person from the database.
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
                // No search step: search is null for the club form, so its rows are selected as
                // the form first shows them.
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
            // The tournament is closed before the window opens the file, so the file does not
            // duplicate an open tournament.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            return NewMainWindow(file);
        }

        [Fact]
        public void EntryChecklistsArePreviewedOnePagePerCountry()
        {
            Form window = OpenTournament(("DUPONT", "FRA"), ("MARTIN", "FRA"), ("ROSSI", "ITA"));
            PrintDocument doc = null;
            Answering(() => Command(window, "EntryChecklist"),
                ("CoolPrintPreviewDialog", f => { doc = (PrintDocument)Field(f, "m_doc"); f.Close(); }));

            List<Bitmap> pages = CoolPrintPreviewDialog.RenderPages(doc).Select(p => new Bitmap(p.Image)).ToList();
            // Three fencers from two countries, FRA and ITA, give two pages, one per country, each
            // wider than it is tall.
            Assert.Equal(2, pages.Count);
            Assert.All(pages, p => Assert.True(p.Width > p.Height));
        }

        [Fact]
        public void FencerChangesListTheChangesRecordedInTheTournament()
        {
            Form window = OpenTournament(("DUPONT", "FRA"), ("ROSSI", "ITA"));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                // Ordered by last name, so people[0] is DUPONT and people[1] is ROSSI.
                Person[] people = t.Events.Single().AllCompetitors.Cast<Individual>().Select(i => i.Fencer).OrderBy(p => p.LastName).ToArray();
                t.RecordPersonChange(people[0], PersonChangeField.FirstName, "F", "Marie");
                t.RecordPersonChange(people[1], PersonChangeField.Gender, "Male", "Female");
            }
            List<string> rows = null;
            Answering(() => Command(window, "FencerChangeReport"),
                ("SyncLogDisplayForm", f =>
                {
                    // Each row becomes its cells joined with "|", and the rows are sorted, so the
                    // check does not depend on the grid's order.
                    rows = Control<DataGridView>(f, "gridChanges").Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).OrderBy(s => s).ToList();
                    f.Close();
                }));

            // The person column still reads "DUPONT F", with the old and new first names in their
            // own columns.
            Assert.Equal(new[] { "DUPONT F|First name|F|Marie", "ROSSI F|Gender|Male|Female" }, rows);
        }
    }
}
