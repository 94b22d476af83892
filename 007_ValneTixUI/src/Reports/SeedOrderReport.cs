/*
 * Builds a seed-order table for one round of an individual or team event, optionally with pool
 * results and a notes column. The constructor sets the title and document code from the round
 * number and flags, then hands the event the report as a visitor. It passes the flags in an object
 * array that the visit methods unpack by position. Each visit method adds all its columns first,
 * then one row per competitor. Cells are appended in the same order and under the same conditions
 * as their columns, so cells stay aligned with the header. AddNotes also reports exemption so the
 * exempt-only view can drop other rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Utils;

namespace ValneTix.UI.Reports
{
    class SeedOrderReport : TabularReport, IEventVisitor
    {
        public SeedOrderReport(Round round, IEnumerable<PoolResult> poolResults, bool bSortByName, bool bExemptOnly, bool bShowClubs, bool bShowDivs, bool bShowTeamMembers)
            : base(string.Empty, null, round.ParentEvent)
        {
            // Round number 0 is treated as the initial seeding, so it gets its own title and never
            // a notes column.
            if (round.RoundNum == 0)
            {
                m_header.Title2 = ValneTix.UI.Properties.Strings.SeedOrderReport_InitialSeeding;
                if (bSortByName)
                    m_header.Title2 = ValneTix.UI.Properties.Strings.SeedOrderReport_InitialSeedingAlphabetical;

                // The document code is chosen only by whether the event is individual or team.
                m_header.AddFIEDocumentNumber((round.ParentEvent.Type == EventType.Individual) ? "FE_FIE_0001.2" : "FE_FIE_0019", round.ParentEvent.Authority);
            }
            else
            {
                if (bExemptOnly)
                    m_header.Title2 = string.Format(ValneTix.UI.Properties.Strings.SeedOrderReport_Exemptions, RoundNameBuilder.Build(round));
                else
                    m_header.Title2 = string.Format(ValneTix.UI.Properties.Strings.SeedOrderReport_SeedingForRound, RoundNameBuilder.Build(round));

                // Checks run in order, so the exempt-only code wins over the pool-results code. A
                // first round without pool results gets a third code, and any later round without
                // pool results gets no code at all.
                if (bExemptOnly)
                    m_header.AddFIEDocumentNumber("FE_FIE_0005", round.ParentEvent.Authority);
                else if (poolResults != null)
                    m_header.AddFIEDocumentNumber("FE_FIE_0008", round.ParentEvent.Authority);
                else if (round.RoundNum == 1)
                    m_header.AddFIEDocumentNumber("FE_FIE_0001.2", round.ParentEvent.Authority);
            }

            // The array order must match the indexes read in both visit methods; index 6 is read
            // only by VisitTeamEvent.
            round.ParentEvent.AcceptVisitor(this, new object[] { round, poolResults, bSortByName, bExemptOnly, bShowClubs, bShowDivs, bShowTeamMembers });
        }

        // ~~~~~~~~~~~~~~~~~~~~
        // Individual Event
        // ~~~~~~~~~~~~~~~~~~~~
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            Round round = (Round)args[0];
            IEnumerable<PoolResult> poolResults = (IEnumerable<PoolResult>)args[1];
            bool bSortByName = (bool)args[2];
            bool bExemptOnly = (bool)args[3];
            bool bShowClubs = (bool)args[4];
            bool bShowDivs = (bool)args[5];

            IAuthorityData authData = AuthDataFactory.GetAuthData(round.ParentEvent.Authority);
            // The classification column appears only when the authority has a rating factory, so
            // the later UnratedStr lookup never runs when the factory is null.
            bool bShowWeapons = authData.WeaponRatingFactory != null;
            SeedStrategy seedStrategy = round.ParentEvent.SeedStrategy;

            AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Seed);
            AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Name);
            if (bShowClubs)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Club);
            if (authData.HasDivisions && bShowDivs)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Division);
            AddStringColumn(round.ParentEvent.ParentTournament.UseCountryRegion ? ValneTix.UI.Properties.Strings.SeedOrderReport_Country_Region : ValneTix.UI.Properties.Strings.SeedOrderReport_Country);
            if (bShowWeapons)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Classification);
            // Rank columns exist only for rounds 0 and 1 with a primary point list; the second
            // rank column also needs a secondary list. Row cells repeat this exact test.
            if ((round.RoundNum < 2) && (seedStrategy.PrimaryPointList != null))
            {
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Rank);
                if (seedStrategy.SecondaryPointList != null)
                    AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Rank + " 2");
            }
            // These five pool columns are matched by exactly five cells from either AddPoolResults
            // or AddBlankPoolResults.
            if (poolResults != null)
            {
                AddStringColumn("V");
                AddStringColumn("V/M");
                AddStringColumn(ValneTix.UI.Properties.Strings.General_TouchesScored);
                AddStringColumn(ValneTix.UI.Properties.Strings.General_TouchesReceived);
                AddStringColumn("Ind");
            }
            // AddNotes returns before appending anything in round 0, which keeps rows in step with
            // this conditional column.
            if (round.RoundNum > 0)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Notes);

            // In each tuple, Item1 is the competitor, Item2 its seed, Item3 an optional withdrawal
            // reason, and Item4 a flag; rows whose Item4 is true are skipped below.
            IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> seeding = round.GetSeeding();
            if (bSortByName == true)
                seeding = seeding.OrderBy(c => c.Item1.EventFencers.First().Fencer.LastName).ToList();

            foreach (Tuple<Competitor, Seed, WDXReason?, bool> s in seeding)
            {
                // The cast runs before the Item4 check, so every seeding entry of an individual
                // event is expected to be an Individual.
                Individual fencer = (Individual)s.Item1;
                List<object> objArray = new List<object>();
                Seed seed = s.Item2;

                if (s.Item4 == false)
                {
                    objArray.Add(seed.ToString());
                    // An excluded fencer shows a label instead of a name, and one blank for each
                    // identity column that the header added. The country blank is unconditional,
                    // like its column.
                    if (s.Item3.HasValue && s.Item3.Value == WDXReason.Exclude)
                    {
                        objArray.Add(ValneTix.UI.Properties.Strings.General_FencerExcluded);
                        if (bShowClubs)
                            objArray.Add("");
                        if (authData.HasDivisions && bShowDivs)
                            objArray.Add("");
                        objArray.Add("");
                        if (bShowWeapons)
                            objArray.Add("");
                        if ((round.RoundNum < 2) && (seedStrategy.PrimaryPointList != null))
                        {
                            objArray.Add("");
                            if (seedStrategy.SecondaryPointList != null)
                                objArray.Add("");
                        }
                    }
                    else
                    {
                        objArray.Add(NameBuilder.BuildName(fencer, false));
                        if (bShowClubs)
                            objArray.Add(ClubNameBuilder.Build(fencer.Club1, fencer.Club2, false));
                        // Without braces, the else binds to the inner null test, so exactly one
                        // division cell is added whenever the column exists.
                        if (authData.HasDivisions && bShowDivs)
                            if (fencer.Division != null)
                                objArray.Add(fencer.Division.Abbreviation);
                            else
                                objArray.Add("");
                        if (fencer.Country != null)
                            objArray.Add(AINConverter.Instance.GetCountryAbbr(fencer));
                        else
                            objArray.Add("");
                        if (bShowWeapons)
                        {
                            // A fencer with no rating shows the factory's unrated text rather than
                            // an empty cell.
                            if (fencer.RatingInEvent == null)
                                objArray.Add(authData.WeaponRatingFactory.UnratedStr);
                            else
                                objArray.Add(fencer.RatingInEvent.ToString());
                        }
                        if ((round.RoundNum < 2) && (seedStrategy.PrimaryPointList != null))
                        {
                            // Only a positive rank is printed; 0 or below leaves the cell blank.
                            if (fencer.PrimaryRankInEvent > 0.0F)
                                objArray.Add(fencer.PrimaryRankInEvent.ToString());
                            else
                                objArray.Add("");
                            if (seedStrategy.SecondaryPointList != null)
                            {
                                if (fencer.SecondaryRankInEvent > 0.0F)
                                    objArray.Add(fencer.SecondaryRankInEvent.ToString());
                                else
                                    objArray.Add("");
                            }
                        }
                    }
                    if (poolResults != null)
                    {
                        // This condition is the negation of the exclusion test at the top of the
                        // row, so excluded fencers always get blank pool cells.
                        if ((s.Item3.HasValue == false) || (s.Item3.Value != WDXReason.Exclude))
                            AddPoolResults(fencer, poolResults, objArray);
                        else
                            AddBlankPoolResults(objArray);
                    }

                    // The notes cell is added to every row after round 0, even when the row is
                    // later dropped.
                    bool bExempt = AddNotes(round, fencer, seed, objArray);

                    // Equivalent to !bExemptOnly || bExempt; in exempt-only mode a row is kept
                    // only when AddNotes marked the fencer as exempt.
                    if (!bExemptOnly || (bExemptOnly && bExempt))
                        AddRowData(objArray.ToArray());
                }
            }

            return null;
        }

        // ~~~~~~~~~~~~~~~~~~~~
        // Team Event
        // ~~~~~~~~~~~~~~~~~~~~
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            Round round = (Round)args[0];
            IEnumerable<PoolResult> poolResults = (IEnumerable<PoolResult>)args[1];
            bool bSortByName = (bool)args[2];
            bool bExemptOnly = (bool)args[3];
            bool bShowClubs = (bool)args[4];
            bool bShowDivs = (bool)args[5];
            bool bShowTeamMembers = (bool)args[6];

            IAuthorityData authData = AuthDataFactory.GetAuthData(round.ParentEvent.Authority);

            AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Seed);
            AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_TeamName);
            if (bShowClubs)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Club);
            if (bShowTeamMembers)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_TeamMembers);
            if (authData.HasDivisions && bShowDivs)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Division);
            AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Country);
            // The header shows one numeric column, and row cells make the same rank-or-points
            // choice.
            if (ev.SeedStrategy.UsesTeamRank)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_TeamRank);
            else
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_TeamPoints);
            if (poolResults != null)
            {
                AddStringColumn("V");
                AddStringColumn("V/M");
                AddStringColumn(ValneTix.UI.Properties.Strings.General_TouchesScored);
                AddStringColumn(ValneTix.UI.Properties.Strings.General_TouchesReceived);
                AddStringColumn("Ind");
            }
            if (round.RoundNum > 0)
                AddStringColumn(ValneTix.UI.Properties.Strings.SeedOrderReport_Notes);

            IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> seeding = round.GetSeeding();
            if (bSortByName == true)
                seeding = seeding.OrderBy(c => c.Item1.ToString()).ToList();

            foreach (Tuple<Competitor, Seed, WDXReason?, bool> s in seeding)
            {
                if (s.Item4 == false)
                {
                    // Unlike the individual branch, the cast happens only after skipped entries
                    // are filtered out.
                    Team team = (Team)s.Item1;
                    List<object> objArray = new List<object>();
                    Seed seed = s.Item2;

                    objArray.Add(seed.ToString());

                    if (s.Item3.HasValue && s.Item3.Value == WDXReason.Exclude)
                    {
                        objArray.Add(ValneTix.UI.Properties.Strings.General_TeamExcluded);
                        if (bShowClubs)
                            objArray.Add("");
                        if (bShowTeamMembers)
                            objArray.Add("");
                        if (authData.HasDivisions && bShowDivs)
                            objArray.Add("");
                        // The two blanks stand for the country column and the rank-or-points
                        // column.
                        objArray.Add("");
                        objArray.Add("");
                    }
                    else
                    {
                        objArray.Add(NameBuilder.BuildName(team, false));
                        if (bShowClubs)
                            objArray.Add(ClubNameBuilder.Build(team.Club1, team.Club2, false));
                        if (bShowTeamMembers)
                            objArray.Add(TeamMemberListBuilder.BuildMemberList(team));
                        if (authData.HasDivisions && bShowDivs)
                            if (team.Division != null)
                                objArray.Add(team.Division.Abbreviation);
                            else
                                objArray.Add("");
                        if (team.Country != null)
                            objArray.Add(team.Country.Abbreviation);
                        else
                            objArray.Add("");
                        // A team rank below 0.0001 counts as unset and prints blank. Points are
                        // always printed, zero included.
                        if (ev.SeedStrategy.UsesTeamRank)
                            objArray.Add((team.TeamRank < 0.0001F) ? "" : team.TeamRank.ToString());
                        else
                            objArray.Add(team.TeamPoints.ToString());
                    }

                    // As in the individual branch, an excluded team gets five blank pool cells.
                    if (poolResults != null)
                    {
                        if ((s.Item3.HasValue == false) || (s.Item3.Value != WDXReason.Exclude))
                            AddPoolResults(team, poolResults, objArray);
                        else
                            AddBlankPoolResults(objArray);
                    }

                    bool bExempt = AddNotes(round, team, seed, objArray);

                    if ((!bExemptOnly) || (bExemptOnly && bExempt))
                        AddRowData(objArray.ToArray());
                }
            }

            return null;
        }

        // Five blanks, one each for V, V/M, TS, TR and Ind.
        private static void AddBlankPoolResults(List<object> args)
        {
            args.Add("");
            args.Add("");
            args.Add("");
            args.Add("");
            args.Add("");
        }

        private static void AddPoolResults(Competitor c, IEnumerable<PoolResult> poolResults, List<object> args)
        {
            // This takes the first result whose Competitor equals c by ==. With no match, five
            // blanks keep the row aligned.
            PoolResult pr = poolResults.FirstOrDefault(r => r.Competitor == c);

            if (pr == null)
            {
                AddBlankPoolResults(args);
                return;
            }

            args.Add(pr.Victories.ToString());
            // Two decimals, so a rate of 0.8333 prints as "0.83".
            args.Add(pr.WinPercentage.ToString("0.00"));
            args.Add(pr.TouchesScored.ToString());
            args.Add(pr.TouchesReceived.ToString());

            // Positive values get an explicit "+", and negatives rely on ToString's own "-". Zero
            // gets a leading space, so 7, -3 and 0 print as "+7", "-3" and " 0".
            string sign;
            if (pr.Indicator > 0)
                sign = "+";
            else if (pr.Indicator < 0)
                sign = "";
            else
                sign = " ";

            args.Add(sign + pr.Indicator);
        }

        /// <summary>
        /// Appends the one notes cell for rounds after 0 and returns true only for an exemption.
        /// Withdrawal, exclusion, no-show and elimination are checked in that order, and the first
        /// that happened in an earlier round wins. GetRoundOf returns -1 when the event never
        /// happened. With none of these, a fencer is exempt when its seed value is within NumByes
        /// and it did finish. For example, with 4 byes, seed 3 is exempt, and seed 5 shows blank in
        /// round 1 and Advanced in later rounds.
        /// </summary>
        private static bool AddNotes(Round r, Competitor c, Seed s, List<object> args)
        {
            if (r.RoundNum == 0)
                return false;

            bool bExempt = false;

            int round = r.ParentEvent.GetRoundOfWDX(c, WDXReason.MedicalWithdraw);
            // The strict less-than ignores a withdrawal in the current round, so it shows only in
            // the notes of later rounds.
            if ((round != -1) && (round < r.RoundNum))
                args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_Withdrew);
            else
            {
                round = r.ParentEvent.GetRoundOfWDX(c, WDXReason.Exclude);
                if ((round != -1) && (round < r.RoundNum))
                    args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_Excluded);
                else
                {
                    round = r.ParentEvent.GetRoundOfWDX(c, WDXReason.ScratchNoShow);
                    if ((round != -1) && (round < r.RoundNum))
                        args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_FailedToAppear);
                    else
                    {
                        round = r.ParentEvent.GetRoundOfElimination(c);
                        if ((round != -1) && (round < r.RoundNum))   // Fencer has been eliminated in a previous round.
                            args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_Eliminated);
                        else if (!s.DidNotFinish && (s.Value <= r.NumByes))  // Fencer has an exemption for this round
                        {
                            bExempt = true;
                            args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_ExemptFromThisRound);
                        }
                        else if (r.RoundNum == 1)   // Fencer is eligible for the round
                            args.Add("");
                        else
                            args.Add(ValneTix.UI.Properties.Strings.SeedOrderReport_Advanced);
                    }
                }
            }

            return bExempt;
        }
    }
}
