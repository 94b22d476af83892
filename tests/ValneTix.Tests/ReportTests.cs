/*
 * Builds events in memory on one shared FIE tournament and checks their print documents and
 * reports without opening forms. The static constructor sets up paths, an in-memory database,
 * defaults and authority data once for the class. Responder fakes every round-change dialog with
 * Moq, and PoolEvent yields a hand-seeded pool round that the tests score and advance. Rendered
 * pages are compared by counting dark sample pixels before and after scores, never pixel for
 * pixel. Each test instance gets its own temp folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using CoolPrintPreview;
using Moq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI;
using ValneTix.UI.Forms;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The desktop program's print documents and reports on an FIE event of 14 fencers: two pools,
    /// then a tableau of 16, rendered to pages the way the print preview does; and the seeding
    /// report of a team event after its pool. Needs a display.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the class. Each test adds its own event to it, so the results
        /// report also sees the events other tests leave.
        /// </summary>
        private static readonly Tournament s_tourn;
        /// <summary>
        /// A new folder per instance, since xUnit creates one instance for each test.
        /// </summary>
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "vtrep-" + Guid.NewGuid())).FullName;

        static ReportTests()
        {
            PathManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, new Version(4, 0));
            // A fresh temp folder for app data, which InitDatabase is then given, so each run
            // starts from an empty folder.
            PathManager.AppDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            ((MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>()).InitDatabase(PathManager.AppDataPath);
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            // This unit of work serves only the authority lookup; the tournament is not persisted
            // here.
            using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
                s_tourn = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, AuthDataFactory.kAuthFIE));
            s_tourn.Name = "Spring Open";
        }

        public void Dispose() => Directory.Delete(m_dir, true);

        /// <summary>
        /// Every setup answers a round-change question without a dialog and returns true to go
        /// ahead. OnSelectNextRound writes next into the params, and OnSelectPoolOptions takes the
        /// first size set with numPools pools. sets.First throws if no set has that many pools.
        /// </summary>
        private static IChangeRoundResponder Responder(NewRoundType next, int numPools = 1)
        {
            var r = new Mock<IChangeRoundResponder>();
            // keep exists only to fill the out parameter in the setup expression.
            bool keep;
            r.Setup(x => x.OnShowInitialSeeding(It.IsAny<FencingEvent>(), out keep)).Returns(true);
            r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                .Callback((NewRoundParams p, int n, TeamType t, bool m) => p.RoundType = next).Returns(true);
            r.Setup(x => x.OnSelectPoolOptions(It.IsAny<PoolOptions>(), It.IsAny<IList<PoolSizeSet>>(), It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<int>()))
                .Callback((PoolOptions po, IList<PoolSizeSet> sets, int n, FencingEvent e, int rn) => po.SizeSet = sets.First(s => s.NumPools == numPools)).Returns(true);
            r.Setup(x => x.OnSelectElimOptions(It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<NewRoundParams>())).Returns(true);
            r.Setup(x => x.OnConfirmFinishEvent()).Returns(true);
            return r.Object;
        }

        // An event of 14 fencers seeded by hand, named by their seed, in two pools of 7.
        private static (IndividualEvent, PoolRound) PoolEvent()
        {
            var ev = (IndividualEvent)s_tourn.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)));
            var fra = new Country("France", "FRA");
            var comps = Enumerable.Range(1, 14).Select(i => (Competitor)ev.AddFencer(new Person { FirstName = "F", LastName = "SEED" + i,
                Country = fra, IsMale = true }, CheckInState.CheckedIn)).ToList();
            ((RegRound)ev.CurrentRound).SetInitialSeeding(comps);
            ev.DidManualSeedChange = true;
            // The responder asks for a pool round split into two pools.
            var pr = (PoolRound)ev.StartNextRound(Responder(NewRoundType.Pool, 2));
            // Setup is ended so the pools are fixed before any scores are entered.
            pr.EndSetupMode();
            return (ev, pr);
        }

        /// <summary>
        /// Each page image is drawn into a new raster Bitmap, which Ink reads pixel by pixel.
        /// </summary>
        private static List<Bitmap> Render(PrintDocument doc) =>
            CoolPrintPreviewDialog.RenderPages(doc).Select(p => new Bitmap(p.Image)).ToList();

        /// <summary>
        /// Samples every second row and column, a quarter of the pixels, and counts those with
        /// brightness under 0.5. A 1000 by 800 page gives 500 by 400, that is 200000 samples.
        /// </summary>
        private static int Ink(Bitmap bmp)
        {
            int n = 0;
            for (int y = 0; y < bmp.Height; y += 2)
                for (int x = 0; x < bmp.Width; x += 2)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                        n++;
            return n;
        }

        [Fact]
        public void PoolSheetsPrintEachPoolAndShowItsScores()
        {
            var (ev, pr) = PoolEvent();
            PoolPrintDocument Doc() => new PoolPrintDocument(pr.Pools.ToList(), s_tourn.Name, EventNameBuilder.Build(ev), "", "")
                { PrintLandscape = true, PrintCountries = true };

            // The same local builder is used for both renders, so blank and scored differ only by
            // the scores.
            List<Bitmap> blank = Render(Doc());
            foreach (PoolData pd in pr.Pools)
                pd.FillWithRandomScores(5);
            List<Bitmap> scored = Render(Doc());

            // Every pool has at least its own sheet, each with names and a grid; the scores add ink.
            Assert.InRange(scored.Count, 2, 6);
            // Scores fill existing cells without adding sheets, so the page count stays the same.
            Assert.Equal(blank.Count, scored.Count);
            // Every page is landscape, wider than tall, and has more than 500 dark samples.
            Assert.All(scored, p => Assert.True(p.Width > p.Height && Ink(p) > 500));
            // On the first page the scores must add more than 100 dark samples.
            Assert.True(Ink(scored[0]) > Ink(blank[0]) + 100, "the scores are not printed");
        }

        [Fact]
        public void TableauPrintsEveryTableAndTheFencersThroughIt()
        {
            var (ev, pr) = PoolEvent();
            foreach (PoolData pd in pr.Pools)
                pd.FillWithRandomScores(5);
            var er = (EliminationRound)ev.StartNextRound(Responder(NewRoundType.SingleElim));
            EliminationTree tree = er.GetTree(0);
            var nb = new NameBuilder();
            // A local function, so the seeded and finished renders each get a new document over
            // the same tree.
            ElimTreePrintDocument Doc() => new ElimTreePrintDocument(new ElimTreeViewModel(tree, nb, nb, null, false, null), new ElimTreePrinterRenderParamsMedium(), false);

            // The constructor taking 16 gives a blank tableau of that size: the baseline for page
            // count and ink.
            List<Bitmap> empty = Render(new ElimTreePrintDocument(16, new ElimTreePrinterRenderParamsMedium()));
            List<Bitmap> seeded = Render(Doc());
            // Loops until no bout is active, each time letting Competitor1 win 15 to 9, which
            // fills the next table's bouts in turn.
            for (EliminationBout x; (x = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                er.SetBoutScores(x, new BoutScore(15, true), new BoutScore(9, false), null, null);
            List<Bitmap> finished = Render(Doc());

            // The same pages as a blank tableau of 16; names fill the first table, then the winners go through.
            Assert.NotEmpty(finished);
            Assert.Equal(empty.Count, finished.Count);
            int Total(List<Bitmap> pages) => pages.Sum(Ink);
            Assert.True(Total(seeded) > Total(empty) + 200, "the fencers are not printed");
            Assert.True(Total(finished) > Total(seeded) + 200, "the results are not printed");
        }

        [Fact]
        public void TeamSeedingAfterPoolsGivesAnExcludedTeamBlankPoolCells()
        {
            var ev = (TeamEvent)s_tourn.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)) { IsTeamEvent = true, ScratchExcluded = false });
            var teams = Enumerable.Range(1, 4).Select(i => new Team(ev) { Name = "TEAM" + i }).ToList();
            teams.ForEach(t => ev.AddTeam(t, CheckInState.CheckedIn, false));
            using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
                IoC.Resolve<ITournamentRepository>().Persist(uow, s_tourn);
            ((RegRound)ev.CurrentRound).SetInitialSeeding(teams.Cast<Competitor>().ToList());
            ev.DidManualSeedChange = true;
            var pr = (PoolRound)ev.StartNextRound(Responder(NewRoundType.Pool));
            pr.EndSetupMode();
            pr.Pools.Single().FillWithRandomScores(5);
            // TEAM4 is withdrawn as excluded after the pool is scored, so its pool results exist
            // but should not be shown.
            pr.WithdrawCompetitor(teams[3], WDXReason.Exclude);
            var er = ev.StartNextRound(Responder(NewRoundType.SingleElim));

            // The excluded team's row: five blank pool cells, then its note in the last column.
            var report = new SeedOrderReport(er, pr.GetPoolResults(), false, false, false, false, false);
            // Single fails unless exactly one row has the excluded note in column 1.
            int row = Enumerable.Range(0, report.NumRows).Single(r => report.GetRowData(r, 1) == ValneTix.UI.Properties.Strings.General_TeamExcluded);
            // The V column is found by its name, not by its position.
            int v = Enumerable.Range(0, report.NumColumns).Single(c => report.GetColumnName(c) == "V");
            Assert.Equal("", report.GetRowData(row, v));
            Assert.NotEqual("", report.GetRowData(row, report.NumColumns - 1));
        }

        [Fact]
        public void ResultsReportSavesAsCsvWithTheWinnerFirst()
        {
            var (ev, pr) = PoolEvent();
            foreach (PoolData pd in pr.Pools)
                pd.FillWithRandomScores(5);
            var er = (EliminationRound)ev.StartNextRound(Responder(NewRoundType.SingleElim));
            for (EliminationBout x; (x = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                er.SetBoutScores(x, new BoutScore(15, true), new BoutScore(9, false), null, null);
            // The one bout in the table of 2 is the final, and its winner is the champion.
            Competitor champion = er.GetTree(0).GetTableOfSize(2).Bouts.Single().GetWinner(out bool _);
            // Choosing no further round finishes the event.
            ev.StartNextRound(Responder(NewRoundType.None));
            Assert.True(ev.IsFinished);

            string file = Path.Combine(m_dir, "results.csv");
            new TournamentResultsReport(s_tourn).SaveAsCSV(file);

            // Only finished events are listed (other tests leave theirs unfinished): 14 places, champion first.
            string[] lines = File.ReadAllLines(file);
            // A header line plus one line for each of the 14 places.
            Assert.Equal(15, lines.Length);
            // The place-1 line: event name, place 1, last name and first name F, four empty
            // fields, then the country.
            Assert.Equal(EventNameBuilder.Build(ev) + ",1," + ((Individual)champion).Fencer.LastName + " F,,,,,FRA", lines[1]);
        }
    }
}
