/*
 * Exercises the event model directly, without forms. The static constructor opens a local database
 * in a fresh temp folder and builds one FIE tournament. Each test adds its own event to it.
 * NewEvent seeds fencers named by their seed numbers, and a Moq responder stands in for the round
 * dialogs, so StartNextRound runs unattended. The "LocalDatabase" collection keeps xUnit from
 * running these tests in parallel with the other classes that share the static IoC registrations
 * and PathManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The model's jobs as the desktop program drives them: an FIE event in the local database,
    /// seeded by hand, its rounds started by FencingEvent.StartNextRound with a responder
    /// answering the dialogs.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ModelTests
    {
        /// <summary>
        /// Shared by all tests. Every NewEvent adds another event to this tournament rather than
        /// making a new one.
        /// </summary>
        private static readonly Tournament s_tourn;

        static ModelTests()
        {
            // The local-database start of AppInitializer, on a fresh folder.
            PathManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, new Version(4, 0));
            // A new Guid-named folder each run, so the database starts empty and DatabaseDefaults
            // fills it.
            PathManager.AppDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            ((MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>()).InitDatabase(PathManager.AppDataPath);
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
                s_tourn = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, AuthDataFactory.kAuthFIE));
        }

        // An event as the new-event screen makes it, with n fencers seeded by hand and named by
        // their seed; those listed in compatriots share a country.
        private static IndividualEvent NewEvent(int n, params int[] compatriots)
        {
            var ev = (IndividualEvent)s_tourn.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)));
            var home = new Country("Homeland", "HOM");
            // Fencer i is named i, and only the numbers in compatriots get the shared country.
            // Those not listed have no country.
            var comps = Enumerable.Range(1, n).Select(i => (Competitor)ev.AddFencer(new Person { FirstName = "F", LastName = i.ToString(),
                Country = compatriots.Contains(i) ? home : null }, CheckInState.CheckedIn)).ToList();
            ((RegRound)ev.CurrentRound).SetInitialSeeding(comps);
            ev.DidManualSeedChange = true;
            return ev;
        }

        private static IChangeRoundResponder Responder(NewRoundType next, int numPools = 1)
        {
            // Each dialog is answered with true, so the round change goes ahead. The next-round
            // answer sets the requested round type.
            var r = new Mock<IChangeRoundResponder>();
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

        private static PoolRound Pools(IndividualEvent ev, int numPools)
        {
            var pr = (PoolRound)ev.StartNextRound(Responder(NewRoundType.Pool, numPools));
            pr.EndSetupMode();
            return pr;
        }

        private static int SeedOf(Competitor c) => int.Parse(((Individual)c).Fencer.LastName);

        /// <summary>
        /// Pool positions are 1-based: position 1 is the first of AllCompetitors.
        /// </summary>
        private static Competitor At(PoolData pd, int pos) => pd.AllCompetitors.ElementAt(pos - 1);

        private static string Order(PoolData pd) => string.Join(" ", pd.GetOrderedBouts().Select(t => t.Item2));

        // Scores "a:b" for each bout of the pool's order, a for its first position.
        private static void Fence(PoolData pd, string scores)
        {
            // Zip pairs each ordered bout with one "a:b" score and stops at the shorter list.
            // "5:1" gives the first position 5 with the victory and the second 1 without it. Every
            // score must be accepted.
            foreach (var (t, s) in pd.GetOrderedBouts().Zip(scores.Split(' '), (t, s) => (t, s.Split(':').Select(int.Parse).ToArray())))
                Assert.True(pd.SetScores(t.Item1, At(pd, t.Item2.CompetitorNum1), new BoutScore(s[0], s[0] > s[1]), At(pd, t.Item2.CompetitorNum2), new BoutScore(s[1], s[1] > s[0])));
        }

        [Fact]
        public void PoolsOf5And7FenceTheStandardBoutOrder()
        {
            // A pool of n fences n(n-1)/2 bouts: 10 for five fencers and 21 for seven, each pair
            // in the listed order.
            Assert.Equal("1-2 3-4 5-1 2-3 5-4 1-3 2-5 4-1 3-5 4-2", Order(Pools(NewEvent(5), 1).Pools.Single()));
            Assert.Equal("1-4 2-5 3-6 7-1 5-4 2-3 6-7 5-1 4-3 6-2 5-7 3-1 4-6 7-2 3-5 1-6 2-4 7-3 6-5 1-2 4-7",
                Order(Pools(NewEvent(7), 1).Pools.Single()));
        }

        [Fact]
        public void CompatriotsInAPoolSitTogetherAndFenceEachOtherFirst()
        {
            // Seeds 2, 5 and 6 share a country. They must take positions 1 to 3, and their three
            // mutual bouts come first. The 21 distinct bouts show that no pairing is repeated.
            PoolData pd = Pools(NewEvent(7, 2, 5, 6), 1).Pools.Single();
            var bouts = pd.GetOrderedBouts();
            Assert.Equal(new[] { 1, 2, 3 }, pd.AllCompetitors.Where(c => c.Country != null).Select(pd.GetCompetitorPosition).OrderBy(p => p));
            Assert.All(bouts.Take(3), t => Assert.True(t.Item2.CompetitorNum1 <= 3 && t.Item2.CompetitorNum2 <= 3));
            Assert.Equal(21, bouts.Select(t => t.Item1).Distinct().Count());
        }

        [Fact]
        public void PoolsAreFilledSerpentineSkippingACompatriotToTheNextPlaceOfTheRow()
        {
            string Layout(PoolRound pr) => string.Join("|", pr.Pools.Select(p => string.Join(" ", p.AllCompetitors.Select(SeedOf).OrderBy(s => s))));
            // The snake goes 1 2 3 across the pools, then 6 5 4 back, 7 8 9, then 12 11 10. With 3
            // and 4 compatriots, 4 would land in pool 3 beside 3, so it takes the next place of
            // its row in pool 2, and 5 moves to pool 3.
            Assert.Equal("1 6 7 12|2 5 8 11|3 4 9 10", Layout(Pools(NewEvent(12), 3)));
            Assert.Equal("1 6 7 12|2 4 8 11|3 5 9 10", Layout(Pools(NewEvent(12, 3, 4), 3)));
        }

        [Fact]
        public void PoolResultsRankByVictoryRatioThenIndicatorThenTouchesAndSeedTheNextRound()
        {
            IndividualEvent ev = NewEvent(9);
            PoolRound pr = Pools(ev, 2);
            PoolData a = pr.Pools.Single(p => p.AllCompetitors.Count() == 5), b = pr.Pools.Single(p => p.AllCompetitors.Count() == 4);
            // In pool a all five have two victories. Positions 2 and 3 tie on indicator 0 and part
            // on touches, 12 against 11. Positions 4 and 5 tie on everything and share 4th place.
            Fence(a, "5:1 5:0 5:3 5:1 0:5 5:0 1:5 5:4 5:1 1:5");   // 2 V each; indicators 6 0 0 -3 -3; touches 17 12 11 11 11
            Fence(b, "5:3 0:5 5:0 5:4 4:5 3:5");                   // 2 2 1 1 V; indicators 5 -2 -1 -2
            Assert.Equal("1 2 3 4 4", string.Join(" ", Enumerable.Range(1, 5).Select(p => a.GetResult(At(a, p)).Place)));

            var ranked = pr.GetPoolResults().Select(r => (r.Pool == a ? "A" : "B") + r.Pool.GetCompetitorPosition(r.Competitor)).ToList();
            // The ratio ranks across pools first: pool b's 2 of 3 beats pool a's 2 of 4, so B1 and
            // B2 come before A1. A4 and A5 take 6th and 7th, and B3 and B4, on 1 of 3, come last.
            Assert.Equal("B1 B2 A1 A2 A3", string.Join(" ", ranked.Take(5)));
            Assert.Equal("B3 B4", string.Join(" ", ranked.Skip(7)));

            Round de = ev.StartNextRound(Responder(NewRoundType.SingleElim));
            // The tie at 6th in the pool results carries into the elimination seeding as "6T" for
            // both, while B1 and B4 seed 1 and 9.
            Assert.Equal("1 6T 6T 9", string.Join(" ", new[] { At(b, 1), At(a, 4), At(a, 5), At(b, 4) }.Select(de.GetSeed)));
        }

        [Fact]
        public void PoolScoreEntryRefusesImpossibleScoresAndAsksWhoWonATie()
        {
            PoolData pd = Pools(NewEvent(4), 1).Pools.Single();
            var (bout, pair) = pd.GetOrderedBouts()[0];
            Competitor c1 = At(pd, pair.CompetitorNum1), c2 = At(pd, pair.CompetitorNum2);
            // Both entries are refused, the first for a winner with fewer touches and the second
            // for 6 touches. Neither marks the bout completed.
            Assert.False(pd.SetScores(bout, c1, new BoutScore(3, true), c2, new BoutScore(5, false)));
            Assert.False(pd.SetScores(bout, c1, new BoutScore(6, true), c2, new BoutScore(2, false)));
            Assert.False(bout.Completed);

            var tie = new Mock<IBreakTieResponder>();
            bool cancel = false;
            // The mock answers only for this argument order. Entering 4 for each side in turn,
            // with c2's score marked the victory, completes the bout as V4 against D4.
            tie.Setup(r => r.OnTieScore(c2, c1, 4, out cancel)).Returns(true);
            Assert.True(pd.SetScore(bout, c1, c2, new BoutScore(4, false), tie.Object));
            Assert.True(pd.SetScore(bout, c2, c1, new BoutScore(4, true), tie.Object));
            Assert.True(bout.Completed);
            Assert.Equal("V4 D4", bout.GetScore(c2).VDScore + " " + bout.GetScore(c1).VDScore);
        }

        /// <summary>
        /// The winner gets 15 touches and the victory, the loser 9.
        /// </summary>
        private static void Win(EliminationRound er, EliminationBout b, Competitor w) =>
            er.SetBoutScores(b, new BoutScore(b.Competitor1 == w ? 15 : 9, b.Competitor1 == w), new BoutScore(b.Competitor2 == w ? 15 : 9, b.Competitor2 == w), null, null);

        [Fact]
        public void EliminationFromASeedingAdvancesAWinnerHandlesAWithdrawalAndFinishes()
        {
            IndividualEvent ev = NewEvent(12);
            Competitor S(int seed) => ev.AllCompetitors.Single(c => SeedOf(c) == seed);
            var er = (EliminationRound)ev.StartNextRound(Responder(NewRoundType.SingleElim));
            EliminationTree tree = er.GetTree(0);

            // Seed 1 has a bye into the table of 8, where the winner of 8 against 9 meets him.
            EliminationBout top = tree.GetTableOfSize(8).Bouts.First();
            Assert.Same(S(1), top.Competitor1);
            Win(er, tree.GetTableOfSize(16).Bouts.Single(x => x.Competitor1 == S(8) || x.Competitor2 == S(8)), S(9));
            Assert.Same(S(9), top.Competitor2);

            // Seed 1 withdraws hurt at 3-0 up: seed 9 goes on to the table of 4.
            top.Score1.Set(3, BoutScore.ScoreState.Undetermined);
            er.SetBoutWDX(top, WDXReason.MedicalWithdraw, null);
            Assert.Same(S(9), tree.GetTableOfSize(4).Bouts.First().Competitor1);
            Assert.Contains(S(1), er.WDXComps);

            // Each remaining active bout is won by its first competitor until no bout is left to
            // fence.
            for (EliminationBout x; (x = er.GetActiveBouts(false).FirstOrDefault()) != null;)
                Win(er, x, x.Competitor1);
            Competitor champion = tree.GetTableOfSize(2).Bouts.Single().GetWinner(out bool _);
            Round results = ev.StartNextRound(Responder(NewRoundType.None));
            Assert.IsType<ResultsRound>(results);
            Assert.Equal("1", results.GetSeed(champion).ToString());
            // As a loser in the table of 8, the withdrawn seed 1 takes 5th, the first of places 5
            // to 8. All 12 competitors, the withdrawn one included, appear in the results.
            Assert.Equal("5", results.GetSeed(S(1)).ToString());
            Assert.Equal(12, results.SeededCompetitors.Count());
        }

        [Fact]
        public void ARefereeTableSetHashChangesWhenAWinnerAdvancesIntoIt()
        {
            var er = (EliminationRound)NewEvent(8).StartNextRound(Responder(NewRoundType.SingleElim));
            EliminationTree tree = er.GetTree(0);
            EliminationBout semi = tree.GetTableOfSize(4).Bouts.First();
            // Finds the referee table set that holds the first semi-final and hashes it. Advancing
            // a quarter-final winner into that semi must change the hash.
            string Hash() => er.GetRefAssignmentTableSets().First(s => s.Bouts.Contains(semi)).GetTableSetHash();
            string before = Hash();
            EliminationBout quarter = tree.GetTableOfSize(8).Bouts.First();
            Win(er, quarter, quarter.Competitor1);
            Assert.NotEqual(before, Hash());
        }

        [Fact]
        public void RandomScoresOfATenTouchEliminationStayWithinTen()
        {
            var er = (EliminationRound)NewEvent(8).StartNextRound(Responder(NewRoundType.SingleElim));
            er.ScoreSheet = ScoreSheetType.TenTouch;
            er.FillWithRandomScores(false);
            var bouts = er.Trees.SelectMany(t => t.Tables).SelectMany(tt => tt.Bouts).ToList();
            // Eight fencers fence 4 + 2 + 1 = 7 bouts. Each completed bout's higher score must be
            // exactly 10.
            Assert.Equal(7, bouts.Count(b => b.Completed));
            Assert.All(bouts, b => Assert.Equal(10, Math.Max(b.Score1.Score, b.Score2.Score)));
        }

        [Fact]
        public void AllPlacesFenced16CallsThePlaces9To16BoutsToTheCallRoomFromTheTableOf16()
        {
            var r = Mock.Get(Responder(NewRoundType.AllPlacesFenced));
            r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                .Callback((NewRoundParams p, int n, TeamType t, bool m) => { p.RoundType = NewRoundType.AllPlacesFenced; p.RepApfSize = 16; p.CallRoomFrom = 16; }).Returns(true);
            var er = (EliminationRound)NewEvent(16).StartNextRound(r.Object);
            var apf = (AllPlacesFenced16)er.Behavior;
            foreach (EliminationBout b in apf.TreeABCD.GetTableOfSize(16).Bouts.ToList())
                Win(er, b, b.Competitor1);
            // The 8 table-of-16 losers make 4 bouts in tree EFG, and all four must be listed for
            // the call room.
            Assert.Equal(4, er.GetCallRoomData().Count(b => apf.TreeEFG.Tables.Contains(b.ParentTable)));
        }

        [Fact]
        public void AllPlacesFencedTablesRefuseTooFewCompetitorsNamingTheirOwnSize()
        {
            var resp = new Mock<IChangeRoundResponder>();
            Assert.False(new AllPlacesFenced8(null).ValidateStart(4, resp.Object));
            Assert.False(new AllPlacesFenced16(null).ValidateStart(8, resp.Object));
            Assert.True(new AllPlacesFenced16(null).ValidateStart(9, resp.Object));
            // The minimum passed to the responder is half the table size plus one: 5 for a table
            // of 8 and 9 for a table of 16. So 8 fencers are refused for sixteen places but 9 are
            // accepted.
            resp.Verify(r => r.OnTooFewApfCompetitors(8, 5));
            resp.Verify(r => r.OnTooFewApfCompetitors(16, 9));
        }

        [Fact]
        public void TheRefereeDrawMovesNoRefereeToAGroupWhereHeConflictsMore()
        {
            var ev = (IndividualEvent)s_tourn.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)));
            Country fra = new Country("France", "FRA"), ger = new Country("Germany", "GER");
            Competitor[] Comps(params Country[] cs) => cs.Select(c => (Competitor)ev.AddFencer(new Person { FirstName = "F", LastName = c.Abbreviation, Country = c }, CheckInState.CheckedIn)).ToArray();
            Referee Ref(Country c) => s_tourn.AddReferee(new Person { FirstName = "R", LastName = c?.Abbreviation ?? "NONE", Country = c });
            // The French referee scores 4 in the first group, the German 12; in the second, 8 and 20.
            var a = new RefAssignmentGroup(null, Comps(fra, ger, ger, ger)) { GroupNum = 1 };
            var b = new RefAssignmentGroup(null, Comps(fra, fra, ger, ger, ger, ger, ger)) { GroupNum = 2 };
            Referee rFra = Ref(fra), rGer = Ref(ger), rNone = Ref(null);
            a.AddReferee(rFra);
            a.AddReferee(rGer);
            b.AddReferee(rNone);
            RefereeAssigner.AssignRefs(new List<RefAssignmentGroup> { a, b }, new[] { rFra, rGer, rNone }, 2, 1, null, false, false, true, false, false, new List<Referee>());
            // Both referees must stay in the first group: the draw does not move either to the
            // second, where his score would rise.
            Assert.Equal(new[] { rFra, rGer }, a.AllReferees);
        }

        [Fact]
        public void AVeteranEventSeedsTheOlderOfTwoUnrankedFencersFirst()
        {
            Tournament t;
            AgeLimit v40;
            using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
            {
                t = new Tournament(IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, "USFA"));
                // Age limits belong to an authority, so the V40 limit is looked up under USFA and
                // not under the shared FIE tournament.
                v40 = IoC.Resolve<IAgeLimitRepository>().GetByAbbr(uow, t.Authority, "V40");
            }
            var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)) { AgeLimit = v40 });
            Competitor younger = ev.AddFencer(new Person { FirstName = "F", LastName = "YOUNGER", BirthDate = new DateTime(1975, 6, 1) }, CheckInState.CheckedIn);
            Competitor older = ev.AddFencer(new Person { FirstName = "F", LastName = "OLDER", BirthDate = new DateTime(1960, 6, 1) }, CheckInState.CheckedIn);
            ev.DoInitialSeeding(false, false);
            // Neither fencer has a rating, so in the V40 event the one born earlier is seeded
            // first.
            Assert.Equal("1 2", ev.CurrentRound.GetSeed(older) + " " + ev.CurrentRound.GetSeed(younger));
        }
    }
}
