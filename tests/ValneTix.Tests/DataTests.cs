/*
 * Tests the local database and the tournament files, each test against a folder of its own. Start
 * follows a program start in a fixed order: it points PathManager at the folder, registers
 * MemoryDatabase as the IUnitOfWorkFactory in the process-wide IoC, opens the database there,
 * closes any open tournament, then runs DatabaseDefaults.Update and AuthDataFactory.Initialize.
 * Calling Start again on the same folder acts as a second start on the same file. Tests then work
 * inside one unit of work through repositories resolved from IoC, write and read tournaments with
 * XmlTournamentFileManager, and answer its prompts with Responder. Sql edits the database file
 * directly to make it look older or newer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    // PathManager, IoC and the repositories' caches are process-wide: these tests run alone.
    [CollectionDefinition("LocalDatabase", DisableParallelization = true)]
    public class LocalDatabaseCollection { }

    /// <summary>
    /// The local database and tournament files (005), started the way AppInitializer does.
    /// </summary>
    [Collection("LocalDatabase")]
    public class DataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder under
        /// the temp path, and the Guid keeps a run from meeting an earlier run's files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtdata-" + Guid.NewGuid());

        public DataTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // Removes the folder with everything in it: FT4DB.sdf, Old_FT4DB.sdf after a reset,
            // and the saved tournament files.
            Directory.Delete(m_dir, true);
        }

        private static T R<T>() => IoC.Resolve<T>();

        private static MemoryDatabase Start(string appData)
        {
            PathManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, typeof(MemoryDatabase).Assembly.GetName().Version);
            // AppDataPath is set after Initialize, and InitDatabase is handed that same property,
            // so the database is opened in appData whatever Initialize set.
            PathManager.AppDataPath = appData;
            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            // The cast holds because MemoryDatabase was just registered for IUnitOfWorkFactory;
            // the tests need the concrete type for InitDatabase and ResetDatabase.
            var db = (MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            db.InitDatabase(PathManager.AppDataPath);
            // A new process holds no open tournament.
            R<ITournamentRepository>().ResetAll();
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            return db;
        }

        private static Person AddPerson(IUnitOfWork uow, string first, string last, FencingClub club)
        {
            var usfa = R<IAuthorityRepository>().GetByAbbr(uow, "USFA");
            var p = new Person { FirstName = first, LastName = last, IsMale = false, Club1 = club, BirthDate = new DateTime(1990, 3, 4) };
            // The member number is "M-" plus the last name, e.g. "M-Lefevre", which the member
            // number search finds as "m-lefevre"; the birth date of 4 March 1990 is what the birth
            // year test relies on.
            p.AddOrUpdateMembership(usfa, "M-" + last, new DateTime(2030, 7, 31), true, false);
            R<IPersonRepository>().Persist(uow, p);
            return p;
        }

        // Saves a tournament with one foil event and the given fencers; returns the file.
        private string SaveTournament(IUnitOfWork uow, params Person[] fencers)
        {
            var t = new Tournament(R<IAuthorityRepository>().GetByAbbr(uow, "USFA")) { Name = "Open de Lyon", Venue = "Gymnase" };
            R<ITournamentRepository>().Persist(uow, t);
            var nep = new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null)) { Weapon = Weapon.Foil, DateAndTime = DateTime.Today };
            var ev = (IndividualEvent)t.AddNewEvent(nep);
            foreach (var p in fencers)
                ev.AddFencer(p, CheckInState.CheckedIn);
            R<ITournamentRepository>().Persist(uow, t);
            // Every call writes the same open.ftx in the test folder, so a second save within one
            // test overwrites the first.
            string file = Path.Combine(m_dir, "open.ftx");
            new XmlTournamentFileManager("1.0").SaveTournament(file, t, uow);
            return file;
        }

        private static Tournament Load(IUnitOfWork uow, string file, Responder resp)
        {
            long id = new XmlTournamentFileManager("1.0").LoadTournament(file, false, false, false, false, resp, uow);
            // LoadTournament gives 0 when nothing was loaded, as when the Responder refuses a
            // duplicate; that becomes null here, otherwise the loaded tournament is fetched by its
            // ID.
            return id == 0 ? null : R<ITournamentRepository>().GetByID(uow, id);
        }

        private static IEnumerable<Person> FencersOf(Tournament t)
        {
            // The cast to Individual holds because SaveTournament makes only an individual foil
            // event and adds the people to it as fencers.
            return t.Events.SelectMany(e => e.AllCompetitors).Cast<Individual>().Select(i => i.Fencer);
        }

        [Fact]
        public void FirstStartCreatesTheDatabaseAndSecondStartOpensIt()
        {
            Guid id;
            int countries;
            // The first Start in an empty folder must create and fill the database: countries and
            // USFA age limits are already there.
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                id = uow.DatabaseID;
                countries = R<ICountryRepository>().GetAllUnsorted(uow).Count();
                Assert.NotEqual(0, countries);
                Assert.NotEmpty(R<IAgeLimitRepository>().GetAll(uow, R<IAuthorityRepository>().GetByAbbr(uow, "USFA")));
            }
            Assert.True(File.Exists(Path.Combine(m_dir, "FT4DB.sdf")));
            // A second Start on the same folder has to open that file, not make a new one: the
            // same DatabaseID and country count show nothing was created or seeded twice.
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                Assert.Equal(id, uow.DatabaseID);
                Assert.Equal(countries, R<ICountryRepository>().GetAllUnsorted(uow).Count());
            }
        }

        [Fact]
        public void PersonAndClubAreAddedFoundByNameInAnotherCaseEditedAndSaved()
        {
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                var clubs = R<IClubRepository>();
                var people = R<IPersonRepository>();
                var club = new FencingClub { Name = "Salle Verte", Abbreviation = "SVERTE", Location = "Lyon" };
                clubs.Persist(uow, club);
                var anne = AddPerson(uow, "Anne", "Dupont", club);
                Assert.NotEqual(0, club.ID);
                Assert.NotEqual(0, anne.ID);

                // Assert.Same, not Equal: the lookup in another case must give back the very
                // object that was persisted.
                Assert.Same(club, clubs.GetByName(uow, "SALLE verte"));
                // "dup" finds Dupont, so the last name search matches part of the name in any
                // case.
                Assert.Same(anne, people.Find(uow, new PersonSearchCriteria { LastName = "dup" }, 50).Single());

                // The searches below match on the stored columns, so they see only saved edits.
                club.Name = "Salle Rouge";
                clubs.Persist(uow, club);
                anne.LastName = "Durand";
                anne.NickName = "Annie";
                people.Persist(uow, anne);
                Assert.Null(clubs.GetByName(uow, "salle verte"));
                Assert.Same(club, clubs.GetByName(uow, "salle ROUGE"));
                Assert.Empty(people.GetByLastName(uow, "dupont"));
                // "annie" does not match the first name Anne, so Anne is found here only through
                // her NickName.
                Assert.Same(anne, people.Find(uow, new PersonSearchCriteria { LastName = "DURAND", FirstName = "annie" }, 50).Single());
            }
        }

        [Fact]
        public void BirthYearSearchWithOneBoundKeepsPeopleBornInThatYear()
        {
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                var people = R<IPersonRepository>();
                var anne = AddPerson(uow, "Anne", "Dupont", null);
                // The fencer search passes "born before 1991" as To 1990 and "born after 1989" as From 1990.
                Assert.Same(anne, people.Find(uow, new PersonSearchCriteria { LastName = "Dupont", BirthYearTo = 1990 }, 50).Single());
                // Anne was born on 4 March 1990, so each bound alone must keep 1990 itself: both
                // bounds are inclusive.
                Assert.Same(anne, people.Find(uow, new PersonSearchCriteria { LastName = "Dupont", BirthYearFrom = 1990 }, 50).Single());
            }
        }

        [Fact]
        public void FindStopsAtMaxResultsInLastNameOrderAndSearchesMemberNumbers()
        {
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                var people = R<IPersonRepository>();
                AddPerson(uow, "Marc", "Moreau", null);
                var lefevre = AddPerson(uow, "Mathilde", "Lefevre", null);
                // A maximum of 0 sets no limit: Marc and Mathilde both match "ma", so both come
                // back.
                Assert.Equal(2, people.Find(uow, new PersonSearchCriteria { FirstName = "ma" }, 0).Count());
                // With a maximum of 1 only the first in last name order is kept: Lefevre comes
                // before Moreau.
                Assert.Same(lefevre, people.Find(uow, new PersonSearchCriteria { FirstName = "ma" }, 1).Single());
                // MemberNum is matched in any case against the "M-Lefevre" that AddPerson stored.
                Assert.Same(lefevre, people.Find(uow, new PersonSearchCriteria { MemberNum = "m-lefevre" }, 50).Single());
            }
        }

        [Fact]
        public void TournamentIsSavedToAFileAndLoadedBackWithItsFencers()
        {
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                var club = new FencingClub { Name = "Salle Verte", Abbreviation = "SVERTE" };
                R<IClubRepository>().Persist(uow, club);
                var fencers = new[] { AddPerson(uow, "Anne", "Dupont", club), AddPerson(uow, "Julie", "Moreau", null) };
                string file = SaveTournament(uow, fencers);
                // Closes the open tournament, so the file is not a duplicate of it when loaded.
                R<ITournamentRepository>().ResetAll();

                var t = Load(uow, file, new Responder());

                Assert.Equal("Open de Lyon", t.Name);
                Assert.Equal(Weapon.Foil, t.Events.Single().Weapon);
                // Same database: the file's fencers are matched to the local people, not added again.
                Assert.Equal(fencers.Select(p => p.ID).OrderBy(x => x), FencersOf(t).Select(p => p.ID).OrderBy(x => x));
                Assert.Equal(2, R<IPersonRepository>().GetAllUnsorted(uow).Count());
            }
        }

        [Fact]
        public void LoadRefusesANewerFileAndAsksBeforeLoadingADuplicate()
        {
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                string file = SaveTournament(uow, AddPerson(uow, "Anne", "Dupont", null));
                // The tournament is still open, so the file is a duplicate.
                Assert.Null(Load(uow, file, new Responder { LoadDuplicate = false }));
                // Refusing the duplicate leaves only the tournament that SaveTournament stored.
                Assert.Single(R<ITournamentRepository>().GetAllUnsorted(uow));

                string newer = Path.Combine(m_dir, "newer.ftx");
                // Bumps the version attribute the saved file carries as 4.6.0; if the file held
                // another version, Replace would change nothing and Assert.Throws would fail.
                File.WriteAllText(newer, File.ReadAllText(file).Replace("version=\"4.6.0\"", "version=\"4.7.0\""));
                var ex = Assert.Throws<FTException>(() => Load(uow, newer, new Responder()));
                Assert.Equal(FTErrorCode.FTX4Loader_FileNewerVersion, ex.ErrorCode);
            }
        }

        [Fact]
        public void ResetDatabaseKeepsTheOldFileAsideAndAFileLoadsItsFencersIntoTheNewOne()
        {
            var db = Start(m_dir);
            string file;
            Guid oldID;
            using (var uow = db.CreateUnitOfWork())
            {
                oldID = uow.DatabaseID;
                var club = new FencingClub { Name = "Salle Verte", Abbreviation = "SVERTE" };
                R<IClubRepository>().Persist(uow, club);
                file = SaveTournament(uow, AddPerson(uow, "Anne", "Dupont", club));
                // Closes the tournament before the reset, so the later Load is not a duplicate.
                R<ITournamentRepository>().ResetAll();
            }

            var resp = new Responder();
            // ResetDatabase reports through the Responder: ShowResetDatabaseSuccess sets
            // ResetSucceeded, and any error it shows throws at once.
            db.ResetDatabase(resp);

            Assert.True(resp.ResetSucceeded);
            // The previous file stays in the folder under the Old_ prefix, while FT4DB.sdf is now
            // a new database with a new DatabaseID.
            Assert.True(File.Exists(Path.Combine(m_dir, "Old_FT4DB.sdf")));
            using (var uow = db.CreateUnitOfWork())
            {
                Assert.NotEqual(oldID, uow.DatabaseID);
                Assert.Empty(R<IPersonRepository>().GetAllUnsorted(uow));
                // The new database holds no people but has USFA again, so the reset seeded the
                // authority data.
                Assert.NotNull(R<IAuthorityRepository>().GetByAbbr(uow, "USFA"));

                var anne = FencersOf(Load(uow, file, resp)).Single();
                // Loading into the new database adds the file's fencer and her club as new rows,
                // which are found again by name in any case.
                Assert.Same(anne, R<IPersonRepository>().GetByLastName(uow, "DUPONT").Single());
                Assert.Same(anne.Club1, R<IClubRepository>().GetByName(uow, "salle verte"));
            }
        }

        [Fact]
        public void OpeningUpgradesAnOlderDatabaseAndRefusesANewerOne()
        {
            Start(m_dir);
            // Make the file look like a 1.0.18 database, which lacks tblPeople.TrueCountry.
            Sql("UPDATE tblDatabaseInfo SET VerBuild = 18", "ALTER TABLE tblPeople DROP COLUMN TrueCountry");
            // This Start must upgrade the file: the Persist below writes TrueCountry, which would
            // fail without that column.
            using (var uow = Start(m_dir).CreateUnitOfWork())
            {
                var p = AddPerson(uow, "Anne", "Dupont", null);
                p.TrueCountry = "FRA";
                R<IPersonRepository>().Persist(uow, p);
            }

            Sql("UPDATE tblDatabaseInfo SET VerMajor = 2");
            // A major version above the program's is refused at Start with Database_NeedUpgradeApp
            // rather than upgraded.
            var ex = Assert.Throws<FTException>(() => Start(m_dir));
            Assert.Equal(FTErrorCode.Database_NeedUpgradeApp, ex.ErrorCode);
        }

        private void Sql(params string[] statements)
        {
            // Goes straight to the file with the quoted Data Source form; each statement runs as
            // its own command on the one connection.
            using (var conn = new SqlCeConnection(string.Format("Data Source = '{0}'", Path.Combine(m_dir, "FT4DB.sdf"))))
            {
                conn.Open();
                foreach (string s in statements)
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = s;
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        /// <summary>
        /// Answers every prompt of loading and resetting without a user: duplicates as
        /// LoadDuplicate says, progress ignored, no club or person synchronised, and no similar
        /// clubs or people matched.
        /// </summary>
        private class Responder : ILoadTournamentResponder, IResetDatabaseResponder
        {
            public bool LoadDuplicate = true;
            public bool ResetSucceeded;

            public bool ConfirmLoadDuplicateTournament() { return LoadDuplicate; }
            public void OnUpdateTournamentProgress(int percent) { }
            public void OnUpdateClubProgress(int percent, int numDone, int numTotal) { }
            public void OnUpdatePersonProgress(int percent, int numDone, int numTotal) { }
            public bool OnSynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fields, ClubSynchronizer cs) { return false; }
            public bool OnSynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fields, PersonSynchronizer ps, IDictionary<long, FencingClub> clubMap) { return false; }
            public Dictionary<ExternalClub, FencingClub> OnMatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matches) { return new Dictionary<ExternalClub, FencingClub>(); }
            public Dictionary<ExternalPerson, Person> OnMatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matches, IDictionary<long, FencingClub> clubMap) { return new Dictionary<ExternalPerson, Person>(); }
            public void ShowResetDatabaseSuccess() { ResetSucceeded = true; }
            /// <summary>
            /// Turns a shown error into an FTException, so the test fails or Assert.Throws sees it
            /// instead of the error going unnoticed.
            /// </summary>
            public void ShowError(FTErrorCode err) { throw new FTException(err); }
            public void ExitAppImmediately() { }
        }
    }
}
