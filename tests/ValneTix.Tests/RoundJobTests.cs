/*
 * Runs round jobs on events already under way. Most tests open a saved tournament in a MainWindow
 * from NewMainWindow and start its one event through StartDE or StartPools. They then send
 * commands to the event tab or round screen with Answering, whose steps answer in order each
 * dialog the command opens. Results are read back through a new unit of work from Uow and Current,
 * so the assertions see what was stored, not the window's objects. Team-event tests build the
 * event with TeamElimination and open the forms themselves. Report tests read the files written:
 * an Excel sheet through NPOI, or a CSV in the test folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Presenters;
using Moq;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Jobs of the round screens that change an event already under way, each run from the real
    /// MainWindow's event tab as a user would; for team events, through the dialogs the round
    /// screens open.
    /// </summary>
    [Collection("LocalDatabase")]
    public class RoundJobTests : ProgramDriver
    {
        [Fact]
        public void UnfinishingAndAbortingAnFieEventTakeAReasonAndGoBackARoundEach()
        {
            // A finished FIE event, so unfinishing it and aborting its round both ask for an FIE
            // change report.
            var window = NewMainWindow(FinishedTournament("FIE", "Satellite"));
            Control evCtl = OpenEvent(window);

            // A change report with no reason is refused by the program's own warning.
            Answering(() => Command(evCtl, "UnfinishEvent"),
                Box(DialogResult.Yes),
                ("FIEChangeReportForm", f => Click(f, "butOk")),
                Box(DialogResult.OK),
                ("FIEChangeReportForm", f => { Type(f, "txtOther", "Score typed wrong"); Click(f, "butOk"); }));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.False(ev.IsFinished);
                // Unfinishing reopens the event at its last round, the elimination.
                Assert.IsType<EliminationRound>(ev.CurrentRound);
            }

            // Abort asks for a verification text taken from the program's own strings, then for
            // another change report.
            Answering(() => Command(evCtl, "AbortRound"),
                ("AbortRoundForm", f => { Type(f, "txtVerify", Text("AbortRoundForm_Verify")); Click(f, "butOk"); }),
                ("FIEChangeReportForm", f => { Type(f, "txtOther", "Wrong draw"); Click(f, "butOk"); }));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                // Aborting the elimination goes back to registration.
                Assert.IsType<RegRound>(ev.CurrentRound);
                // Both reasons are logged, ordered by time; Reason.Single() expects exactly one
                // reason on each change.
                Assert.Equal(new[] { "Score typed wrong", "Wrong draw" }, ev.FIEChanges.OrderBy(c => c.Time).Select(c => c.Reason.Single()));
            }
        }

        [Fact]
        public void AFencerMovedToAnotherPoolInSetupChangesBothPools()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Layout Open", Weapon.Foil, CheckInState.CheckedIn,
                "ABLE", "BAKER", "CHASE", "DAVIS", "EVANS", "FOSTER", "GRANT", "HAYES"));
            Control evCtl = StartPools(window);
            Control pools = Round(evCtl);
            // m_layoutPools is private. Its first control is the layout of the first pool.
            var layout = ((System.Collections.IEnumerable)Field(pools, "m_layoutPools")).Cast<Control>().First();
            var comps = Control<ListView>(layout, "lvComps");
            // The first fencer of that pool is selected; the context menu's first item moves them,
            // and the move form is accepted as it opens.
            comps.Items[0].Selected = true;
            Answering(() => comps.ContextMenuStrip.Items[0].PerformClick(), Ok("LayoutMoveToPoolForm"));
            // The layout becomes the round's pools when setup is completed.
            Answering(() => Command(pools, "CompleteSetup"), Box(DialogResult.Yes));

            using (var uow = Uow())
            {
                var pr = (PoolRound)Current(window, uow).Events.Single().CurrentRound;
                // Eight fencers: the first pool gives one fencer to the other, so two pools of
                // four become 3 and 5.
                Assert.Equal(new[] { 3, 5 }, pr.GetPools().Select(p => p.AllCompetitors.Count()));
            }
        }

        [Fact]
        public void TwoFencersSwappedInTheDrawExchangeTheirSeeds()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Draw Open", Weapon.Saber, CheckInState.CheckedIn, "ABLE", "BAKER", "CHASE", "DAVIS"));
            Control de = Round(StartDE(window));
            System.Collections.Generic.Dictionary<string, int> before;
            // Seeds are read before the swap, through a unit of work of their own.
            using (var uow = Uow())
                before = SeedsByName((EliminationRound)Current(window, uow).Events.Single().CurrentRound);

            // The list is in name order: ABLE and CHASE are picked.
            Answering(() => Command(de, "SwapCompetitors"), ("SelectCompetitorForm", f =>
            {
                var list = Control<ListBox>(f, "lbComps");
                // Indexes 0 and 2 of the name-ordered list are ABLE and CHASE.
                list.SetSelected(0, true);
                list.SetSelected(2, true);
                Click(f, "butOk");
            }));
            using (var uow = Uow())
            {
                var after = SeedsByName((EliminationRound)Current(window, uow).Events.Single().CurrentRound);
                Assert.Equal(before["ABLE"], after["CHASE"]);
                Assert.Equal(before["CHASE"], after["ABLE"]);
                // BAKER keeps his seed, so only the two picked fencers exchanged.
                Assert.Equal(before["BAKER"], after["BAKER"]);
            }
        }

        /// <summary>
        /// Keyed by fencer last name, so ToDictionary throws if two competitors share one.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> SeedsByName(EliminationRound er) =>
            er.SeededCompetitors.ToDictionary(c => ((Individual)c).Fencer.LastName, c => er.GetSeed(c).Value);

        [Fact]
        public void FinishingAnEventOfSixAwardsTheWinnerAnERating()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Rated Open", Weapon.Saber, CheckInState.CheckedIn, "ABLE", "BAKER", "CHASE", "DAVIS", "EVANS", "FOSTER"));
            Control evCtl = StartDE(window);
            // Random scores for every bout of the tableau, confirmed with Yes.
            Answering(() => Command(Round(evCtl), "RandomScores"), Box(DialogResult.Yes));

            var awards = new System.Collections.Generic.List<string>();
            // The awards list is copied before OK; the Yes that follows confirms the finish.
            Answering(() => Command(evCtl, "FinishEvent"),
                ("AwardRatingsForm", f => { awards.AddRange(Control<ListBox>(f, "lbAwards").Items.Cast<string>()); Click(f, "butOk"); }),
                Box(DialogResult.Yes),
                // The last event finished: the end-of-tournament tasks are offered.
                ("FinishTournForm", f => f.Close()));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.True(ev.IsFinished);
                // Exactly one rating is awarded. Its key is the individual and its value the
                // rating.
                var rated = Assert.Single(((ResultsRound)ev.CurrentRound).AwardedRatings);
                Assert.StartsWith("E", rated.Value.StrVal);
                // The single listed award must name the winner; compared in upper case, as the
                // stored last names are.
                Assert.Contains(rated.Key.Fencer.LastName, Assert.Single(awards).ToUpper());
            }
        }

        // A team event of the given type and four teams of a man and a woman of each wheelchair
        // class, seeded by hand, whose direct elimination the given responder starts. The trial
        // opens no team event, so these are not run from the MainWindow.
        private static EliminationRound TeamElimination(IUnitOfWork uow, string auth, TeamType type, IChangeRoundResponder resp)
        {
            Tournament t = NewTournament(uow, auth, type + " Cup");
            // No seed strategy: the seeding is set by hand below.
            var ev = (TeamEvent)t.AddNewEvent(new NewEventParams(null) { IsTeamEvent = true, TeamType = type, Weapon = Weapon.Epee, DateAndTime = DateTime.Today });
            var teams = Enumerable.Range(1, 4).Select(i => new Team(ev) { Name = "TEAM" + i }).ToList();
            foreach (Team team in teams)
            {
                // i = 0 and 2 are men and i = 1 and 3 women; i = 0 and 1 are class A and 2 and 3
                // class B. So each class has one man and one woman.
                for (int i = 0; i < 4; i++)
                    team.AddFencer(new Person { FirstName = "F", LastName = team.Name + i, IsMale = i % 2 == 0, IWASClassification = i < 2 ? WheelchairCategory.A : WheelchairCategory.B });
                ev.AddTeam(team, CheckInState.CheckedIn, false);
            }
            // Persisted in the caller's unit of work before the round starts.
            IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            ((RegRound)ev.CurrentRound).SetInitialSeeding(teams.Cast<Competitor>().ToList());
            ev.DidManualSeedChange = true;
            // The responder's answers must lead to an elimination round, or the cast throws.
            return (EliminationRound)ev.StartNextRound(resp);
        }

        [Fact]
        public void ARelayEventsTableauUsesTheRelaySheetAndItsRoundOptionsShowIt()
        {
            using (var uow = Uow())
            {
                EliminationRound er = null;
                // The real ChangeRoundResponder opens the round-change forms, so the steps answer
                // them: seeding accepted, direct elimination chosen, options kept.
                Answering(() => er = TeamElimination(uow, "USFA", TeamType.Relay, new ValneTix.UI.Forms.ChangeRoundResponder(uow)),
                    Ok("InitialSeedingForm"),
                    ("SelectNextRoundForm", f => { Control<RadioButton>(f, "butDE").Checked = true; Click(f, "butOk"); }),
                    Ok("ElimRoundOptionsForm"));
                // The round options of the tableau show the sheet it was started with.
                using (var form = new ValneTix.UI.Forms.LateElimRoundOptionsForm(er))
                {
                    // Shown so the form loads and fills its controls before they are read.
                    form.Show();
                    Assert.Equal(ScoreSheetType.TeamRelay, er.ScoreSheet);
                    Assert.Equal(ScoreSheetType.TeamRelay, Control<ComboBox>(form, "cbScoresheet").SelectedValue);
                }
            }
        }

        [Fact]
        public void AParaMixedMatchWithADuplicateOrderIsRefusedBeforeItsRefereeChangeIsLogged()
        {
            using (var uow = Uow())
            {
                EliminationRound er = TeamElimination(uow, "FIE", TeamType.ParaMixed, Rounds(NewRoundType.SingleElim));
                // The referee is added to the tournament list and to this round.
                er.AddReferee(er.ParentEvent.ParentTournament.AddReferee(Fencer(uow, "FIE", "REFONE", "FRA", 3001)));
                // The team match of the first active bout.
                var match = (ParaMixedTeamMatch)er.GetActiveBouts(false).First().ITeamMatch;
                // A referee is chosen and two pairings put in the same bout: OK is refused; once the
                // order is mended, OK asks for the change report, which is logged once.
                using (var form = new ValneTix.UI.Forms.ParaMixedTeamMatchSetupForm(uow, match, "Match", false))
                    Answering(() => form.ShowDialog(),
                        ("ParaMixedTeamMatchSetupForm", f =>
                        {
                            Control<ComboBox>(f, "cbReferee1").SelectedIndex = 1;
                            // Copying B's index into A puts two pairings in the same bout, the
                            // duplicate order OK must refuse.
                            Control<ComboBox>(f, "cbMenA").SelectedIndex = Control<ComboBox>(f, "cbMenB").SelectedIndex;
                            Click(f, "butOk");
                        }),
                        Box(DialogResult.OK),
                        ("ParaMixedTeamMatchSetupForm", f => { Control<ComboBox>(f, "cbMenA").SelectedIndex = 3; Click(f, "butOk"); }),
                        ("FIEChangeReportForm", f => { Type(f, "txtOther", "Referee ill"); Click(f, "butOk"); }));
                // The chosen referee was stored on the match's bout.
                Assert.Equal("REFONE", match.ParentBout.Referee1.Person.LastName);
                // Exactly one FIE change has been logged so far.
                Assert.Single(er.ParentEvent.FIEChanges);

                // Printing with another referee and a duplicate order is refused before any change
                // is logged.
                using (var form = new ValneTix.UI.Forms.ParaMixedTeamMatchSetupForm(uow, match, "Match", false))
                    Answering(() => form.ShowDialog(),
                        ("ParaMixedTeamMatchSetupForm", f =>
                        {
                            // Index 0 differs from the stored referee, a change that would need a
                            // report.
                            Control<ComboBox>(f, "cbReferee1").SelectedIndex = 0;
                            Control<ComboBox>(f, "cbMenA").SelectedIndex = Control<ComboBox>(f, "cbMenB").SelectedIndex;
                            // The print button sits on a nested control. It is refused with a box
                            // answered OK, and the form is then closed without saving.
                            Click(Control<Control>(f, "printTeamScoresheetsControl1"), "butPrintScoresheets");
                        }),
                        Box(DialogResult.OK),
                        ("ParaMixedTeamMatchSetupForm", f => f.Close()));
                // Still only the first change, so the refused print logged nothing.
                Assert.Single(er.ParentEvent.FIEChanges);
            }
        }

        // Opens the event and starts it with a direct-elimination round.
        private static Control StartDE(Form window)
        {
            Control evCtl = OpenEvent(window);
            // The ineligible-fencers warning is passed with Start anyway, the seeding accepted,
            // direct elimination picked and its options kept.
            Answering(() => Command(evCtl, "StartEvent"),
                ("IneligibleFencerForm", f => Click(f, "butStartAnyway")),
                Ok("InitialSeedingForm"),
                ("SelectNextRoundForm", f => { Control<RadioButton>(f, "butDE").Checked = true; Click(f, "butOk"); }),
                Ok("ElimRoundOptionsForm"));
            return evCtl;
        }

        [Fact]
        public void PoolStripsAndDrawnRefereesAreStoredWithThePoolsAndReportedInTheRefereeReports()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Strip Open", Weapon.Foil, CheckInState.CheckedIn,
                "ABLE", "BAKER", "CHASE", "DAVIS", "EVANS", "FOSTER", "GRANT", "HAYES"));
            // Two referees of the tournament list work the event's first round.
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                FencingEvent ev = t.Events.Single();
                foreach (string last in new[] { "REFONE", "REFTWO" })
                    ev.CurrentRound.AddReferee(t.AddReferee(Fencer(uow, "USFA", last, "USA", 3000 + last.Length)));
                // Persisted in this unit of work before the window starts the pools.
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            }
            Control evCtl = StartPools(window);
            Control pools = Round(evCtl);
            Answering(() => Command(pools, "CompleteSetup"), Box(DialogResult.Yes));

            Answering(() => Command(pools, "AssignStrips"), ("AssignPoolStripsForm", f =>
            {
                // Strips 5 to 6 for the two pools, applied and then saved with OK.
                Type(f, "txtStrips", "5-6");
                Click(f, "butApplyStrips");
                Click(f, "butOk");
            }));
            // The draw picks a referee for each pool.
            Answering(() => Command(pools, "AssignRefs"), ("AssignPoolRefsForm", f => { Click(f, "butDraw"); Click(f, "butOk"); }));

            using (var uow = Uow())
            {
                var pr = (PoolRound)Current(window, uow).Events.Single().CurrentRound;
                // Ordered by pool number, the pools carry strips 5 and then 6.
                Assert.Equal(new[] { "5", "6" }, pr.GetPools().OrderBy(p => p.PoolNum).Select(p => p.StripNum));
                // Names sorted, so the assertion holds whichever pool drew which referee.
                Assert.Equal(new[] { "REFONE", "REFTWO" }, pr.GetPools().Select(p => p.Referee1.Person.LastName).OrderBy(n => n));
            }

            // Reports > Referee hours and Referee usage list both referees.
            string hours = System.IO.Path.Combine(m_dir, "hours.xls");
            Answering(() => Command(window, "RefHoursReport"), FileChosen(hours));
            var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(System.IO.File.OpenRead(hours)).GetSheetAt(0);
            // The text of every cell of the first sheet, joined. GetRow returns null for rows with
            // no cells, which are skipped.
            string cells = string.Join(" ", Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null).SelectMany(r => r.Cells).Select(c => c.ToString()));
            Assert.Contains("REFONE", cells);
            Assert.Contains("REFTWO", cells);
            Answering(() => Command(window, "RefUsageReport"), FolderChosen(m_dir));
            // The first CSV in the test folder, which the usage report was asked to write into.
            string usage = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(m_dir, "*.csv").First());
            Assert.Contains("REFONE", usage);
        }

        [Fact]
        public void TableauStripsAndDrawnRefereesAreStoredWithTheBouts()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Tableau Open", Weapon.Epee, CheckInState.CheckedIn,
                "ABLE", "BAKER", "CHASE", "DAVIS", "EVANS", "FOSTER", "GRANT", "HAYES"));
            using (var uow = Uow())
            {
                Tournament t = Current(window, uow);
                FencingEvent ev = t.Events.Single();
                foreach (string last in new[] { "REFONE", "REFTWO", "REFTHREE", "REFFOUR" })
                    ev.CurrentRound.AddReferee(t.AddReferee(Fencer(uow, "USFA", last, "USA", 3000 + last.Length * 10 + last[3])));
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
            }
            Control de = Round(StartDE(window));

            Answering(() => Command(de, "AssignStrips"), ("AssignElimStripsForm", f =>
            {
                // The draw pairs referees with the bouts that start together.
                Control<DataGridView>(f, "grid").Rows[0].Cells[2].Value = "1-4";
                Control<DataGridView>(f, "grid").Rows[0].Cells[3].Value = "10:00";
                Click(f, "butOk");
            }), Box(DialogResult.No));
            // The draw gives a referee to each of the bouts.
            Answering(() => Command(de, "AssignRefs"), ("AssignElimRefsForm", f => { Click(f, "butDraw"); Click(f, "butOk"); }));

            using (var uow = Uow())
            {
                var er = (EliminationRound)Current(window, uow).Events.Single().CurrentRound;
                var bouts = er.Trees.Single().Tables.First().Bouts.ToList();
                // Eight fencers give four bouts in the first table, one on each of strips 1 to 4.
                Assert.Equal(new[] { "1", "2", "3", "4" }, bouts.Select(b => b.StripNum).OrderBy(n => n));
                // Four distinct referees, one for each bout; bouts with no referee are left out of
                // the count.
                Assert.Equal(4, bouts.Select(b => b.Referee1?.Person.LastName).Where(n => n != null).Distinct().Count());
            }
        }

        [Fact]
        public void AContinuationEventTakesTheFencersPickedByGender()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Repechage Open", Weapon.Foil, CheckInState.CheckedIn, "ABLE", "BAKER", "CHASE", "DAVIS"));
            Control evCtl = StartDE(window);
            // Fewer than two fencers picked is refused with the program's warning.
            Answering(() => Command(evCtl, "CreateContinuation"),
                ("ContinuingEventForm", f => Click(f, "butOk")),
                Box(DialogResult.OK),
                ("ContinuingEventForm", f => { Control<ComboBox>(f, "cbSelect").SelectedItem = GenderMix.Mens; Click(f, "butOk"); }));
            using (var uow = Uow())
            {
                var events = Current(window, uow).Events.ToList();
                Assert.Equal(2, events.Count);
                // The new event is the one not yet started.
                FencingEvent added = events.Single(e => !e.IsStarted);
                Assert.Equal(GenderMix.Mens, added.GenderMix);
                // All four fencers of the first event are in the new one.
                Assert.Equal(new[] { "ABLE", "BAKER", "CHASE", "DAVIS" }, added.AllCompetitors.Select(c => ((Individual)c).Fencer.LastName).OrderBy(n => n));
            }
        }

        [Fact]
        public void AContinuationEventRenumbersTiedSeedsAfterAFencerAlreadyPlaced()
        {
            // Two pools of four with equal results give tied seeds 1,1,3,3,5,5,7,7 in the tableau.
            // The first table is fenced, the first-listed top seed losing and the better seed
            // winning the other bouts.
            string file = Path.Combine(m_dir, "Tie Open.ftx4");
            using (var uow = Uow())
            {
                Tournament t = NewTournament(uow, "USFA", "Tie Open", Weapon.Foil);
                var ev = (IndividualEvent)t.Events.Single();
                // Member numbers 2101 to 2108, seeded in list order.
                var comps = Enumerable.Range(1, 8).Select(i => (Competitor)ev.AddFencer(Fencer(uow, "USFA", "TIE" + i, "USA", 2100 + i), CheckInState.CheckedIn)).ToList();
                ((RegRound)ev.CurrentRound).SetInitialSeeding(comps);
                ev.DidManualSeedChange = true;
                // A mock responder answering every question. The callback reads next when it is
                // called, so setting next later turns the following round into an elimination.
                var r = new Mock<IChangeRoundResponder>();
                bool keep;
                r.SetupGet(x => x.UnitOfWork).Returns(uow);
                r.Setup(x => x.OnShowInitialSeeding(It.IsAny<FencingEvent>(), out keep)).Returns(true);
                r.Setup(x => x.OnIneligibleFencers(It.IsAny<Dictionary<Person, Eligibility>>(), It.IsAny<bool>())).Returns(true);
                r.Setup(x => x.OnExpiredMemberships(It.IsAny<List<Person>>(), It.IsAny<bool>())).Returns(true);
                r.Setup(x => x.OnSelectElimOptions(It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<NewRoundParams>())).Returns(true);
                NewRoundType next = NewRoundType.Pool;
                r.Setup(x => x.OnSelectNextRound(It.IsAny<NewRoundParams>(), It.IsAny<int>(), It.IsAny<TeamType>(), It.IsAny<bool>()))
                    .Callback((NewRoundParams p, int n, TeamType tt, bool m) => p.RoundType = next).Returns(true);
                r.Setup(x => x.OnSelectPoolOptions(It.IsAny<PoolOptions>(), It.IsAny<IList<PoolSizeSet>>(), It.IsAny<int>(), It.IsAny<FencingEvent>(), It.IsAny<int>()))
                    .Callback((PoolOptions po, IList<PoolSizeSet> sets, int n, FencingEvent e, int rn) => po.SizeSet = sets.First(x => x.NumPools == 2)).Returns(true);
                var pr = (PoolRound)ev.StartNextRound(r.Object);
                pr.EndSetupMode();
                foreach (PoolData pd in pr.Pools)
                    foreach (var (bout, pair) in pd.GetOrderedBouts())
                    {
                        // CompetitorNum1 and CompetitorNum2 are 1-based positions within the pool.
                        Competitor c1 = pd.AllCompetitors.ElementAt(pair.CompetitorNum1 - 1), c2 = pd.AllCompetitors.ElementAt(pair.CompetitorNum2 - 1);
                        // The fencer earlier in the initial seeding wins 5 to 2, so both pools end
                        // with the same pattern and seeds tie in pairs.
                        bool top = comps.IndexOf(c1) < comps.IndexOf(c2);
                        Assert.True(pd.SetScores(bout, c1, new BoutScore(top ? 5 : 2, top), c2, new BoutScore(top ? 2 : 5, !top)));
                    }
                next = NewRoundType.SingleElim;
                var er = (EliminationRound)ev.StartNextRound(r.Object);
                var seeding = er.GetSeeding().ToList();
                Assert.Equal(new[] { 1, 1, 3, 3, 5, 5, 7, 7 }, seeding.Select(s => s.Item2.Value));
                foreach (EliminationBout b in er.GetActiveBouts(false).ToList())
                {
                    // By default the loser is whichever of the two comes later in the tableau
                    // seeding.
                    Competitor loser = seeding.Select(x => x.Item1).Last(c => c == b.Competitor1 || c == b.Competitor2);
                    // The bout holding the first-listed top seed is the exception: there that seed
                    // loses.
                    if (loser != seeding[0].Item1 && (b.Competitor1 == seeding[0].Item1 || b.Competitor2 == seeding[0].Item1))
                        loser = seeding[0].Item1;
                    // The loser gets 9 and the winner 15 with the victory flag.
                    er.SetBoutScores(b, new BoutScore(b.Competitor1 == loser ? 9 : 15, b.Competitor1 != loser), new BoutScore(b.Competitor2 == loser ? 9 : 15, b.Competitor2 != loser), null, null);
                }
                IoC.Resolve<ITournamentRepository>().Persist(uow, t);
                // The tournament is saved as a file so the window below opens it from disk.
                new XmlTournamentFileManager("4.0").SaveTournament(file, t, uow);
            }
            IoC.Resolve<ITournamentRepository>().ResetAll();

            var window = NewMainWindow(file);
            Control evCtl = OpenEvent(window);
            var places = new List<int>();
            // The form is only read, then cancelled.
            Answering(() => Command(evCtl, "CreateContinuation"), ("ContinuingEventForm", f =>
            {
                // Remaining fencers are the rows with an empty status.
                foreach (DataGridViewRow row in Control<DataGridView>(f, "gridResults").Rows)
                    if (string.IsNullOrEmpty(row.Cells.Cast<DataGridViewCell>().Last().Value as string))
                        places.Add(((Tuple<Competitor, Seed>)row.Tag).Item2.Value);
                Click(f, "butCancel");
            }));
            // The other top seed keeps place 1, and the remaining fencers are renumbered after it.
            Assert.Equal(new[] { 1, 2, 2, 4 }, places.OrderBy(p => p));
        }
    }
}
