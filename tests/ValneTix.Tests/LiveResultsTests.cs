/*
 * Drives events held in the local database through the main window's late commands: live results
 * published as HTML to a folder, qualifications awarded when an event finishes, bout lookup by
 * quick ID, and database reset. NewEvent stores each fencer's seed in the last name, and Seed
 * reads it back. Rounds advance through StartNextRound with a mocked responder from Responder,
 * which accepts the prompts it sets up and chooses the next round type and pool count. PoolsThenDE
 * scores every pool bout as a win for the better seed, then opens the direct elimination. One unit
 * of work is opened in the constructor and closed before the base driver's cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Moq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.LiveResults;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.LiveResults;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The main window's remaining commands on a USFA event in the local database: live results
    /// published to a folder, qualifications awarded when the event finishes, quick ID and reset.
    /// </summary>
    [Collection("LocalDatabase")]
    public class LiveResultsTests : ProgramDriver
    {
        /// <summary>
        /// Shared by every helper in one test instance. The mocked responders return it as their
        /// UnitOfWork, so rounds they start work in the same session the test persists to.
        /// </summary>
        private readonly IUnitOfWork m_uow;

        public LiveResultsTests()
        {
            // Rules are loaded before any event is built; the qualifier test resolves its rule by
            // ID from them.
            QualificationRules.Initialize(PathManager.LocateDataFile("UsfaQualRules.xml"));
            m_uow = Uow();
        }

        public override void Dispose()
        {
            m_uow.Dispose();
            base.Dispose();
        }

        private static T R<T>() => IoC.Resolve<T>();

        // A USFA épée event of n American fencers named by their seed, Seed01 the top one.
        private IndividualEvent NewEvent(int n)
        {
            var usfa = R<IAuthorityRepository>().GetByAbbr(m_uow, "USFA");
            var t = new Tournament(usfa) { Name = "Spring Open" };
            R<ITournamentRepository>().Persist(m_uow, t);
            // The event is the tournament's only one, seeded by rank with no further options; the
            // explicit seeding below sets the order.
            var ev = (IndividualEvent)t.AddNewEvent(new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, null, 0, null, null, null)) { Weapon = Weapon.Epee, DateAndTime = DateTime.Today });
            var comps = Enumerable.Range(1, n).Select(i =>
            {
                // Last names run Seed01, Seed02 and so on, so Seed can parse the digits after the
                // four-letter prefix.
                var p = new Person { FirstName = "Fencer", LastName = "Seed" + i.ToString("00"), IsMale = true, Country = usfa.Country };
                R<IPersonRepository>().Persist(m_uow, p);
                return (Competitor)ev.AddFencer(p, CheckInState.CheckedIn);
            }).ToList();
            ((RegRound)ev.CurrentRound).SetInitialSeeding(comps);
            ev.DidManualSeedChange = true;
            R<ITournamentRepository>().Persist(m_uow, t);
            return ev;
        }

        private Mock<IChangeRoundResponder> Responder(NewRoundType next, int numPools = 1)
        {
            var r = new Mock<IChangeRoundResponder>();
            // keep only fills the out parameter in the setup expression.
            bool keep;
            r.SetupGet(x => x.UnitOfWork).Returns(m_uow);
            r.Setup(x => x.OnShowInitialSeeding(It.IsAny<FencingEvent>(), out keep)).Returns(true);
            r.Setup(x => x.OnIneligibleFencers(It.IsAny<Dictionary<Person, Eligibility>>(), It.IsAny<bool>())).Returns(true);
            r.Setup(x => x.OnExpiredMemberships(It.IsAny<List<Person>>(), It.IsAny<bool>())).Returns(true);
            // Writes the caller's chosen round type into the parameters the event passes in, so
            // StartNextRound builds that round.
            r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                .Callback((NewRoundParams p, int n, TeamType t, bool m) => p.RoundType = next).Returns(true);
            // Picks the first offered size set with numPools pools. First throws
            // InvalidOperationException if no offered set has that count.
            r.Setup(x => x.OnSelectPoolOptions(It.IsAny<PoolOptions>(), It.IsAny<IList<PoolSizeSet>>(), It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<int>()))
                .Callback((PoolOptions po, IList<PoolSizeSet> sets, int n, FencingEvent e, int rn) => po.SizeSet = sets.First(s => s.NumPools == numPools)).Returns(true);
            r.Setup(x => x.OnSelectElimOptions(It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<NewRoundParams>())).Returns(true);
            r.Setup(x => x.OnAwardRatings(It.IsAny<RatingAwarder>())).Returns(true);
            r.Setup(x => x.OnConfirmFinishEvent()).Returns(true);
            return r;
        }

        /// <summary>
        /// Substring(4) drops the "Seed" prefix, so Seed05 gives 5. The cast holds only for
        /// individual competitors.
        /// </summary>
        private static int Seed(Competitor c) => int.Parse(((Individual)c).Fencer.LastName.Substring(4));

        // Pools fenced in full, the better seed winning 5:2, then the direct elimination started.
        private EliminationRound PoolsThenDE(IndividualEvent ev, int numPools)
        {
            // Setup mode is ended before any pool bout is scored.
            var pr = (PoolRound)ev.StartNextRound(Responder(NewRoundType.Pool, numPools).Object);
            pr.EndSetupMode();
            foreach (PoolData pd in pr.Pools)
                foreach (var (bout, pair) in pd.GetOrderedBouts())
                {
                    // Pair numbers count competitors from 1 within the pool, hence the minus one
                    // for ElementAt.
                    Competitor c1 = pd.AllCompetitors.ElementAt(pair.CompetitorNum1 - 1), c2 = pd.AllCompetitors.ElementAt(pair.CompetitorNum2 - 1);
                    // A lower number is the better seed. It scores 5 and is marked the winner, the
                    // other scores 2. Every SetScores call must report success.
                    bool top = Seed(c1) < Seed(c2);
                    Assert.True(pd.SetScores(bout, c1, new BoutScore(top ? 5 : 2, top), c2, new BoutScore(top ? 2 : 5, !top)));
                }
            // With all pool bouts scored, a single elimination is requested as the next round.
            return (EliminationRound)ev.StartNextRound(Responder(NewRoundType.SingleElim).Object);
        }

        /// <summary>
        /// Polls every 100 ms for at most 300 tries, about 30 seconds, while the manager reports
        /// Uploading. Returns true only if it then reports Idle, so a timeout or any other end
        /// state fails the caller's assert, which shows LastError.
        /// </summary>
        private static bool Wait(LiveResultManager lrm)
        {
            for (int i = 0; i < 300 && lrm.CurState == LiveResultsState.Uploading; i++)
                Thread.Sleep(100);
            return lrm.CurState == LiveResultsState.Idle;
        }

        [Fact]
        public void LiveResultsArePublishedAsHtmlToTheFolderAndAnEventIsSentAgainOnlyWhenItChanged()
        {
            IndividualEvent ev = NewEvent(6);
            // Pools are started but no bout is scored, yet the first page must still list all six
            // fencers.
            var pr = (PoolRound)ev.StartNextRound(Responder(NewRoundType.Pool).Object);
            pr.EndSetupMode();
            ev.PublishOnLiveResults = true;
            string outDir = Directory.CreateDirectory(Path.Combine(m_dir, "published")).FullName;
            string evFile = Path.Combine(outDir, LiveResultDataSerializer.EventFileName(ev) + ".htm");

            // These switches are static, so they are saved here and restored in finally for the
            // other tests in the collection.
            bool useFtp = LiveResultManager.UseFtp, useFiles = LiveResultManager.UseFileSystem;
            LiveResultManager.UseFtp = false;
            LiveResultManager.UseFileSystem = true;
            FileShareTransport.OutputPath = outDir;
            try
            {
                // The forced first publish writes the event page even though nothing has been
                // scored since the round started.
                var lrm = new LiveResultManager(ev.ParentTournament.ID) { Enabled = true, ForceNextPublishHtml = true };
                // With FTP off and the file system on, the file-share transport is the only one.
                Assert.IsType<FileShareTransport>(lrm.Transports.Single());
                lrm.PublishFtpFileResults(ev.ParentTournament, new Version(4, 0), new LiveResultDataSerializer(), false);
                Assert.True(Wait(lrm), lrm.LastError);

                Assert.Contains("Spring Open", File.ReadAllText(Path.Combine(outDir, "index.htm")));
                string page = File.ReadAllText(evFile);
                Assert.All(Enumerable.Range(1, 6), i => Assert.Contains("Seed0" + i, page, StringComparison.OrdinalIgnoreCase));
                Assert.True(File.Exists(Path.Combine(outDir, "FTStyles.min.css")));
                // Only HTML and the stylesheet land in the folder; no .xml file is written.
                Assert.Empty(Directory.GetFiles(outDir, "*.xml"));

                // Nothing changed: the next timed publish sends the index only.
                File.Delete(evFile);
                lrm.ForceNextPublishHtml = false;
                lrm.PublishFtpFileResults(ev.ParentTournament, new Version(4, 0), new LiveResultDataSerializer(), false);
                Assert.True(Wait(lrm), lrm.LastError);
                // Without the force flag and with no change, the deleted event page is not
                // rewritten.
                Assert.False(File.Exists(evFile));

                // A bout scored since: the event is sent again.
                Thread.Sleep(20);
                PoolData pd = pr.Pools.Single();
                var (bout, pair) = pd.GetOrderedBouts()[0];
                // The first bout in order is scored 5:3, a change the next publish must pick up.
                Assert.True(pd.SetScores(bout, pd.AllCompetitors.ElementAt(pair.CompetitorNum1 - 1), new BoutScore(5, true), pd.AllCompetitors.ElementAt(pair.CompetitorNum2 - 1), new BoutScore(3, false)));
                lrm.PublishFtpFileResults(ev.ParentTournament, new Version(4, 0), new LiveResultDataSerializer(), false);
                Assert.True(Wait(lrm), lrm.LastError);
                Assert.True(File.Exists(evFile));
            }
            finally
            {
                LiveResultManager.UseFtp = useFtp;
                LiveResultManager.UseFileSystem = useFiles;
                // The output path is cleared rather than restored to its previous value.
                FileShareTransport.OutputPath = string.Empty;
            }
        }

        [Fact]
        public void FinishingAQualifierAwardsItsPlacesAndTheFenceOffWinnerTheLastOne()
        {
            // Junior Olympics rule: the top 25% (3 of 10) qualify. The better seed wins every
            // bout, so seeds 1 and 2 are first and second and seeds 3 and 4 tie for third.
            IndividualEvent ev = NewEvent(10);
            // Rule 2 is the one the assertions below expect to be named Junior Olympics.
            ev.QualRuleID = 2;
            // Ten fencers in two pools of five.
            EliminationRound er = PoolsThenDE(ev, 2);
            // Scores each active elimination bout 15:9 for the better seed until none is left, so
            // the tableau runs to its final.
            for (EliminationBout b; (b = er.GetActiveBouts(false).FirstOrDefault()) != null;)
            {
                bool top = Seed(b.Competitor1) < Seed(b.Competitor2);
                er.SetBoutScores(b, new BoutScore(top ? 15 : 9, top), new BoutScore(top ? 9 : 15, !top), null, null);
            }

            // None as the next round makes StartNextRound return the results round, as asserted
            // below.
            Mock<IChangeRoundResponder> resp = Responder(NewRoundType.None);
            QualificationRule rule = null;
            resp.Setup(x => x.OnDetermineQualifiers(It.IsAny<QualificationAwarder>())).Returns((QualificationAwarder qa) =>
            {
                // As the qualifiers dialog does on opening, with the event's rule selected.
                rule = qa.Rule;
                qa.ComputeQualifiers(rule);
                Assert.Equal(new[] { 3, 4 }, qa.MustFenceOff.Select(Seed).OrderBy(s => s));
                // Seeds 1 and 2 take two of the three places, leaving one slot for the tie.
                Assert.Equal(1, qa.QualSlotsRemaining);
                // Seed 4 wins the fence-off.
                qa.SetFenceOffWinner(qa.MustFenceOff.Single(c => Seed(c) == 4));
                // Returning true accepts the step only once no fence-off remains pending.
                return !qa.MustFenceOff.Any();
            });

            var results = Assert.IsType<ResultsRound>(ev.StartNextRound(resp.Object));

            Assert.True(ev.IsFinished);
            Assert.Equal("Junior Olympics", rule.RuleEvent.Name);
            // Seed 3 lost the fence-off and holds no qualification.
            Assert.Equal(new[] { 1, 2, 4 }, results.Qualifications.Keys.Select(Seed).OrderBy(s => s));
            // Each holds the qualification for the rule's event only: neither points nor a
            // veterans' place.
            Assert.All(results.Qualifications.Values, q => Assert.Equal(rule.RuleEvent.Value, q));
            // EarnsPoints and Veteran are combined into one mask, and no awarded value may share a
            // bit with it.
            Assert.All(results.Qualifications.Values, q => Assert.Equal(0, q & (EventQualFor.EarnsPoints.Value | EventQualFor.Veteran.Value)));
            Assert.Equal("Junior Olympics Mixed Epee", EventQualFor.BuildQualString(results.Qualifications.Values.First(), true, GenderMix.Mixed, Weapon.Epee));
        }

        [Fact]
        public void QuickIDTypedInTheScoreDialogFindsTheBoutShowsAPoolAndReportsAnUnknownID()
        {
            IndividualEvent ev = NewEvent(10);
            EliminationRound er = PoolsThenDE(ev, 2);
            // The tournament is persisted before the presenter is built on the same unit of work.
            R<ITournamentRepository>().Persist(m_uow, ev.ParentTournament);
            EliminationBout bout = er.GetActiveBouts(false).Last();
            PoolData pool = ev.Rounds.OfType<PoolRound>().Single().Pools.Last();

            var view = new Mock<IEditElimBoutView>();
            var pres = new EditElimBoutScorePresenter(view.Object, ev.ParentTournament, m_uow);

            // A bout's quick ID makes it the current bout and asks the view once to select it.
            pres.SelectBoutByQuickIDCommand(bout.QuickID.ToString());
            Assert.Same(bout, pres.CurBout);
            view.Verify(v => v.SelectCurrentBout(), Times.Once());

            // A pool's quick ID is passed to the view to show that pool rather than selected as a
            // bout.
            pres.SelectBoutByQuickIDCommand(pool.QuickID.ToString());
            view.Verify(v => v.ShowPoolFromQuickID(m_uow, pool), Times.Once());

            // 99999 matches no bout or pool here. The view reports it, and the current bout is
            // cleared.
            pres.SelectBoutByQuickIDCommand("99999");
            view.Verify(v => v.ShowQuickIDNotFound(), Times.Once());
            Assert.Null(pres.CurBout);
        }

        [Fact]
        public void ResetDatabaseCommandAsksFirstThenKeepsTheOldFileAndTellsTheWindow()
        {
            Guid oldID = m_uow.DatabaseID;
            // Reset keeps the replaced database under this name in the test folder.
            string oldFile = Path.Combine(m_dir, "Old_FT4DB.sdf");
            var view = new Mock<IMainView>();
            // The view mock also implements IResetDatabaseResponder, where the presenter reports
            // success.
            var resp = view.As<IResetDatabaseResponder>();
            var pres = new MainWindowPresenter(view.Object, "4.0");

            // A declined confirmation makes the command return false and leaves no old file
            // behind.
            view.Setup(v => v.ShowResetDatabaseConfirm()).Returns(false);
            Assert.False(pres.ResetDatabaseCommand());
            Assert.False(File.Exists(oldFile));

            view.Setup(v => v.ShowResetDatabaseConfirm()).Returns(true);
            Assert.True(pres.ResetDatabaseCommand());
            resp.Verify(r => r.ShowResetDatabaseSuccess(), Times.Once());
            Assert.True(File.Exists(oldFile));
            // A fresh unit of work sees a new database ID, so the database was replaced.
            using (var uow = Uow())
                Assert.NotEqual(oldID, uow.DatabaseID);
        }
    }
}
