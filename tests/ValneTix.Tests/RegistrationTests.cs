/*
 * Drives the registration screens end to end. Each test writes its input, either typed text or a
 * CSV file in the test folder, and runs a form modally through Answering with an ordered list of
 * (form name, action) steps. It then reads the outcome back through repositories on the same unit
 * of work. The constructor fixes the default authority and country before any form is built. Field
 * and Click reach private controls by reflection up the base-class chain, and Wizard turns a CSV
 * import into a fixed run of identical page steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Forms;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Registration and the local databases through the real forms and their presenters:
    /// the club editor, the fencer import wizard and the competitor list's quick check-in. Dialogs
    /// are answered by a timer as a user would. Local database in a temp folder.
    /// </summary>
    [Collection("LocalDatabase")]
    public class RegistrationTests : ProgramDriver
    {
        /// <summary>
        /// One unit of work per test instance, passed to the forms and used by the repository
        /// checks, so the assertions read what the forms stored.
        /// </summary>
        private readonly IUnitOfWork m_uow;

        public RegistrationTests()
        {
            // These are the defaults the UI reads for authority and country. They are set before
            // the unit of work and any form exist, so every form in these tests starts from the
            // same values.
            ValneTix.UI.UIPreferences.DefaultAuthAbbr = "USFA";
            ValneTix.UI.UIPreferences.DefaultCountryAbbr = "USA";
            m_uow = Uow();
        }

        /// <summary>
        /// Shorthand for resolving a repository or other service from the IoC container.
        /// </summary>
        private static T R<T>() => IoC.Resolve<T>();

        // A field of o or of its base classes: the import wizards' controls are ImportCsvWizard's.
        private static new object Field(object o, string name)
        {
            // Walks from the runtime type up to object. GetField with DeclaredOnly does not return
            // fields declared on base types, so each level is asked in turn.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly limits the lookup to the fields this level itself declares. A field
                // of the same name on a derived type is found first and hides the base one.
                FieldInfo f = t.GetField(name, kAll | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f.GetValue(f.IsStatic ? null : o);
            }
            // Reached only when no type in the chain declares the name, so a renamed control fails
            // the test with both the type and the field name.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// Hides the base Click so buttons declared on a base form are also found through Field.
        /// PerformClick raises the button's Click as a user press would.
        /// </summary>
        private static new void Click(Control f, string button) => ((Button)Field(f, button)).PerformClick();

        // Walks a CSV import wizard of the given number of pages with Next: the "none of the above"
        // layout, the file, the column mapping as guessed from the header, then Finish and Close
        // on the summary in one step (the import pumps messages while it runs).
        private static (string, Action<Form>)[] Wizard(string type, string file, int pages) =>
            Enumerable.Repeat<(string, Action<Form>)>((type, f =>
            {
                // The same step runs on every page, so each control is touched only while its page
                // has it visible.
                var lb = (ListBox)Field(f, "lbFormats");
                // On the format page the last list entry is picked. Items.Count - 1 is only
                // reached while the list is visible.
                if (lb.Visible)
                    lb.SelectedIndex = lb.Items.Count - 1;
                // Only the file page shows the path box. On the column-mapping page neither
                // control is visible, so Next alone keeps the guessed mapping.
                var txt = (TextBox)Field(f, "txtFile");
                if (txt.Visible)
                    txt.Text = file;
                Click(f, "butNext");
                // Checked right after Next, so the step whose Next brings up the summary presses
                // the same button once more there, instead of needing an extra step.
                if (((Control)Field(f, "pnlSummary")).Visible)
                    Click(f, "butNext");
            }), pages).ToArray();

        [Fact]
        public void ClubWithEmptyNameIsRefusedThenNamedClubIsSaved()
        {
            // The USFA authority data the club form is built with.
            IAuthorityData authData = AuthDataFactory.GetAuthData("USFA");
            // id and result are assigned inside the dialog action and read after Answering
            // returns.
            long id = 0;
            DialogResult result = DialogResult.None;
            // The steps in order: a name of two spaces with an abbreviation, the refusal box
            // answered OK, then the same still-open form given a name and a location. SALPHA,
            // typed the first time, is still there when the second OK saves.
            Answering(() =>
                {
                    // ID 0 with the assertions below: the test expects a new club to be created
                    // and its ID read back from EditedClubID after the dialog closes.
                    using (var f = new EditClubForm(m_uow, 0, authData))
                    {
                        result = f.ShowDialog();
                        id = f.EditedClubID;
                    }
                },
                ("EditClubForm", f => { Type(f, "txtName", "  "); Type(f, "txtAbbr", "SALPHA"); Click(f, "butOk"); }),
                Box(DialogResult.OK),
                ("EditClubForm", f => { Type(f, "txtName", "Salle Alpha"); Type(f, "txtLocation", "Lyon"); Click(f, "butOk"); }));

            Assert.Equal(DialogResult.OK, result);
            Assert.NotEqual(0, id);
            // Exactly one club must exist, which shows the refused first attempt stored nothing.
            var clubs = R<IClubRepository>().GetAllAlphabetical(m_uow).ToList();
            var club = Assert.Single(clubs);
            Assert.Equal(id, club.ID);
            Assert.Equal("Salle Alpha", club.Name);
            Assert.Equal("SALPHA", club.Abbreviation);
            Assert.Equal("Lyon", club.Location);
        }

        [Fact]
        public void FencersImportedFromCsvLandInTheDatabaseWithTheirClub()
        {
            string csv = Path.Combine(m_dir, "fencers.csv");
            // A header row whose names the wizard maps to columns, then two fencers of the same
            // club, with CRLF line endings.
            File.WriteAllText(csv, "Last Name,First Name,Gender,Birthdate,Primary Club Name,Country,Member\r\n" +
                "Dupont,Marie,F,2000-02-03,Rapier House,FRA,200001\r\n" +
                "Martin,Luc,M,1999-07-12,Rapier House,FRA,200002\r\n");
            // The wizard imports under this authority, so the Member column becomes a USFA
            // membership.
            Authority usfa = R<IAuthorityRepository>().GetByAbbr(m_uow, "USFA");

            // Five copies of the same wizard step, one for each page.
            Answering(() => { using (var w = new ImportFencerWizard(m_uow, usfa)) w.Run(); }, Wizard("ImportFencerWizard", csv, 5));

            // Ordered by last name, so Dupont is index 0 and Martin index 1 in the assertions
            // below.
            var people = R<IPersonRepository>().GetAllUnsorted(m_uow).OrderBy(p => p.LastName).ToList();
            Assert.Equal(new[] { "Dupont", "Martin" }, people.Select(p => p.LastName));
            Assert.Equal(new[] { "Marie", "Luc" }, people.Select(p => p.FirstName));
            // Gender F maps to IsMale false and M to true.
            Assert.Equal(new[] { false, true }, people.Select(p => p.IsMale));
            Assert.Equal(new DateTime(2000, 2, 3), people[0].BirthDate);
            // Both rows name the same club, and the next assertions show only one club was created
            // for them.
            Assert.All(people, p => Assert.Equal("Rapier House", p.Club1.Name));
            Assert.Equal("200002", people[1].Memberships.Single().MemberNum);
            Assert.Equal("Rapier House", Assert.Single(R<IClubRepository>().GetAllAlphabetical(m_uow)).Name);
        }

        // Three USFA members (200001 Dupont, 200002 Martin, 200003 Klein) and a tournament holding one event.
        private (Tournament, FencingEvent) EventWithMembers(NewEventParams nep)
        {
            Authority usfa = R<IAuthorityRepository>().GetByAbbr(m_uow, "USFA");
            // One transaction wraps the three people and the tournament and is ended before
            // returning.
            m_uow.BeginTransaction();
            foreach (var (first, last, num) in new[] { ("Marie", "Dupont", "200001"), ("Luc", "Martin", "200002"), ("Eva", "Klein", "200003") })
            {
                var p = new Person { FirstName = first, LastName = last, IsMale = false, BirthDate = new DateTime(1995, 1, 2) };
                p.AddOrUpdateMembership(usfa, num, new DateTime(2030, 7, 31), true, false);
                R<IPersonRepository>().Persist(m_uow, p);
            }
            var t = new Tournament(usfa) { Name = "Open", Venue = "Gym" };
            // AddNewEvent builds the event from nep and returns it; it is stored when the
            // tournament is persisted.
            var ev = t.AddNewEvent(nep);
            R<ITournamentRepository>().Persist(m_uow, t);
            m_uow.EndTransaction();
            return (t, ev);
        }

        [Fact]
        public void RegistrationsImportedIntoAnEventAreCheckedInByMemberNumber()
        {
            // Only Dupont and Martin appear in the CSV below, so Klein stays out of the event.
            var (t, ev) = EventWithMembers(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today.AddHours(18) });
            string csv = Path.Combine(m_dir, "registrations.csv");
            // A single Member column: each row is matched by member number to a person
            // EventWithMembers created.
            File.WriteAllText(csv, "Member\r\n200001\r\n200002\r\n");

            // The import wizard is opened from the competitor list, so its page steps sit between
            // the list's own steps.
            var steps = new List<(string, Action<Form>)> { ("CompetitorListForm", f => Click(f, "butImport")) };
            steps.AddRange(Wizard("ImportEventRegWizard", csv, 5));
            steps.Add(("CompetitorListForm", f =>
            {
                var box = (TextBox)Field(f, "txtQuickCheckIn");
                box.Text = "200002";
                // The KeyDown handler is private, so it is invoked by reflection with Enter, as
                // pressing Enter in the box would.
                f.GetType().GetMethod("txtQuickCheckIn_KeyDown", kAll).Invoke(f, new object[] { box, new KeyEventArgs(Keys.Enter) });
            }));
            // The box the quick check-in raises is answered Yes.
            steps.Add(Box(DialogResult.Yes));
            steps.Add(("CompetitorListForm", f => Click(f, "butClose")));
            Answering(() => { using (var f = new CompetitorListForm(m_uow, t.ID, ev.ID)) f.ShowDialog(); }, steps.ToArray());

            // The tournament is reloaded by ID and keyed by last name. A count of 2 shows Klein
            // was never registered.
            var states = R<ITournamentRepository>().GetByID(m_uow, t.ID).Events.Single().AllCompetitors.Cast<Individual>()
                .ToDictionary(i => i.Fencer.LastName, i => i.CheckInState);
            Assert.Equal(2, states.Count);
            Assert.Equal(CheckInState.CheckedIn, states["Martin"]);
            // Dupont was registered by the import but was never checked in.
            Assert.NotEqual(CheckInState.CheckedIn, states["Dupont"]);
        }

        [Fact]
        public void ATeamImportedWithAnUnknownDivisionKeepsTheCountryOfItsCountryColumn()
        {
            var (t, ev) = EventWithMembers(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { TeamType = TeamType.ABC, IsTeamEvent = true, DateAndTime = DateTime.Today.AddHours(18) });
            string csv = Path.Combine(m_dir, "teams.csv");
            // Division Nowhere matches no division. The three member numbers are the ones
            // EventWithMembers created.
            File.WriteAllText(csv, "Team Name,Country,Division,Fencer 1 Member,Fencer 2 Member,Fencer 3 Member\r\nLes Bleus,FRA,Nowhere,200001,200002,200003\r\n");

            var steps = new List<(string, Action<Form>)> { ("CompetitorListForm", f => Click(f, "butImport")) };
            steps.AddRange(Wizard("ImportEventRegWizard", csv, 5));
            steps.Add(("CompetitorListForm", f => Click(f, "butClose")));
            Answering(() => { using (var f = new CompetitorListForm(m_uow, t.ID, ev.ID)) f.ShowDialog(); }, steps.ToArray());

            Team team = ((TeamEvent)R<ITournamentRepository>().GetByID(m_uow, t.ID).Events.Single()).AllTeams.Single();
            // Null-conditional so a team without a country fails as a mismatch rather than with a
            // NullReferenceException.
            Assert.Equal("FRA", team.Country?.Abbreviation);
        }

        [Fact]
        public void EventSummaryAndCompetitorListShowTheirTextsWhole()
        {
            // Long last names make the list's name column grow, testing that nothing is cut.
            var window = NewMainWindow(SavedTournament("USFA", "Open", Weapon.Epee, CheckInState.CheckedIn, "Wolfeschlegelstein",
                "Featherstonehaugh", "Cholmondeley-Warner", "Ashburnham", "Mountbatten", "Abercrombie", "Fitzwilliam", "Vanderbilt"));
            Control evCtl = OpenEvent(window);
            // The seeding button's text is checked on the round screen before the list is opened.
            Assert.Equal("Seed By Rank", Control<Button>(Round(evCtl), "butSeeding").Text);
            // Each column as wide as its heading and contents, each button as its text; the row holds
            // every button, the team event's too.
            var cut = new List<string>();
            // cut collects every column, button or row narrower than its content, so one assertion
            // reports all failures together.
            Answering(() => Command(evCtl, "ShowCompList"), ("CompetitorListForm", f =>
            {
                // AllCells with fixed height true measures the header and every cell of a visible
                // column.
                cut.AddRange(Control<DataGridView>(f, "grid").Columns.Cast<DataGridViewColumn>()
                    .Where(c => c.Visible && c.Width < c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true)).Select(c => c.HeaderText));
                var row = Control<FlowLayoutPanel>(f, "buttonPanel");
                cut.AddRange(row.Controls.Cast<Button>().Where(b => b.Visible && b.Width < b.PreferredSize.Width).Select(b => b.Text));
                // Even when each button alone fits, the row overflows once the preferred widths
                // plus horizontal margins exceed the panel's client width.
                if (row.Controls.Cast<Button>().Sum(b => b.PreferredSize.Width + b.Margin.Horizontal) > row.ClientSize.Width)
                    cut.Add("the button row");
                Click(f, "butClose");
            }));
            Assert.Empty(cut);
        }
    }
}
