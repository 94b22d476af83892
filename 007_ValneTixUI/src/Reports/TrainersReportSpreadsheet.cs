using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// This class creates a Trainer's report spreadsheet
    /// </summary>
    public class TrainersReportSpreadsheet : XlsFile, IEventVisitor, IRoundVisitor
    {
        #region Public Methods

        /// <summary>
        ///  Create the spreadsheet
        /// </summary>
        /// <param name="t">The tournament that contains the events</param>
        /// <param name="events">The events to be processed</param>
        public void Create(Tournament t, IEnumerable<FencingEvent> events)
        {
            // Collect the data we need about each event.
            m_reportData = new List<TrainerReportData>();
            foreach (FencingEvent ev in events)
            {
                // Each event calls back into VisitIndividualEvent or VisitTeamEvent, and each of
                // those adds exactly one entry to m_reportData.
                ev.AcceptVisitor(this);
            }

            CreateWorksheet("Report", true);
            string titleStyle = CreateStyle(true, false, false, false, false, false, false);
            string headerStyle = CreateStyle(true, true, false, false, false, false, false);
            string headerStyle2 = CreateStyle(true, true, false, true, false, false, false);
            string valueStyle = CreateStyle(false, true, false, true, true, true, false);
            string valueStyle2 = CreateStyle(false, true, false, false, true, true, false);

            // Create the title
            string value = string.Format("{0} - {1} {2}", t.Name, t.Venue, t.StartDate.Year);
            SetCellValue("C", 1, value);
            SetCellStyle("C", 1, titleStyle);
            SetCellValue("A", 2, string.Empty);

            int row = 3;

            // Free for all events first
            int totalComps = 0;
            // Grouping keeps the order in which each level first appears in the events, so the
            // report follows the order of the given events. Several events with the same level and
            // the same weapon and gender column write to the same cell, and only the last one is
            // shown, but all of them are added to the totals.
            foreach (IGrouping<string, TrainerReportData> level in m_reportData.Where(rd => !rd.IsTeam).ToList().GroupBy(e => e.AgeOrLevel))
            {
                string levelName = level.Key;
                SetCellValue("A", row, levelName);
                SetCellStyle("A", row, titleStyle);
                SetCellValue("B", row, string.Empty);
                SetCellValue("C", row, "ME");
                SetCellStyle("C", row, headerStyle2);
                SetCellValue("D", row, "MF");
                SetCellStyle("D", row, headerStyle2);
                SetCellValue("E", row, "MS");
                SetCellStyle("E", row, headerStyle2);
                SetCellValue("F", row, "WE");
                SetCellStyle("F", row, headerStyle2);
                SetCellValue("G", row, "WF");
                SetCellStyle("G", row, headerStyle2);
                SetCellValue("H", row, "WS");
                SetCellStyle("H", row, headerStyle2);
                ++row;

                // Number of competitors in each weapon/genderMix category
                SetCellValue("B", row, "Competitors");
                SetCellStyle("B", row, titleStyle);
                // Styling all six value cells first gives bordered empty cells for weapon and
                // gender combinations the level does not have.
                for (int col = 3; col < 9; ++col)
                {
                    SetCellStyle(col, row, valueStyle);
                }

                // The level total is written to column I, which the "Total #" header at I3
                // describes.
                int totalLevelComps = 0;
                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    SetCellValue(col, row, ev.NumComps);
                    SetCellStyle(col, row, valueStyle);
                    totalLevelComps += ev.NumComps;
                }

                totalComps += totalLevelComps;
                SetCellValue("I", row, totalLevelComps);
                SetCellStyle("I", row, headerStyle);
                ++row;

                // Number of pool bouts in each weapon/genderMix category
                SetCellValue("B", row, "Pool Bouts");
                SetCellStyle("B", row, titleStyle);
                for (int col = 3; col < 9; ++col)
                {
                    SetCellStyle(col, row, valueStyle2);
                }

                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    SetCellValue(col, row, ev.NumPoolBouts);
                    SetCellStyle(col, row, valueStyle2);
                }

                ++row;

                // Number of DE bouts in each weapon/genderMix category
                SetCellValue("B", row, "DE Bouts");
                SetCellStyle("B", row, titleStyle);
                for (int col = 3; col < 9; ++col)
                {
                    SetCellStyle(col, row, valueStyle);
                }

                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    SetCellValue(col, row, ev.NumElimBouts);
                    SetCellStyle(col, row, valueStyle);
                }

                ++row;

                // Total Bouts in each weapon/gender category
                SetCellValue("B", row, "Total Bouts");
                SetCellStyle("B", row, titleStyle);
                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    // The total is only written for columns that have an event, so columns with no
                    // event stay empty in this row.
                    SetCellValue(col, row, ev.NumPoolBouts + ev.NumElimBouts);
                    SetCellStyle(col, row, headerStyle);
                }

                ++row;
                SetCellValue("A", row, string.Empty);
                ++row;
            }

            // Now do the teams events
            int totalTeams = 0;
            // Team levels are listed after all individual levels and reuse the same headings with
            // " Teams" added.
            foreach (IGrouping<string, TrainerReportData> level in m_reportData.Where(rd => rd.IsTeam).ToList().GroupBy(e => e.AgeOrLevel))
            {
                string levelName = level.Key + " Teams";
                SetCellValue("A", row, levelName);
                SetCellStyle("A", row, titleStyle);
                SetCellValue("B", row, string.Empty);
                SetCellValue("C", row, "ME");
                SetCellStyle("C", row, headerStyle2);
                SetCellValue("D", row, "MF");
                SetCellStyle("D", row, headerStyle2);
                SetCellValue("E", row, "MS");
                SetCellStyle("E", row, headerStyle2);
                SetCellValue("F", row, "WE");
                SetCellStyle("F", row, headerStyle2);
                SetCellValue("G", row, "WF");
                SetCellStyle("G", row, headerStyle2);
                SetCellValue("H", row, "WS");
                SetCellStyle("H", row, headerStyle2);
                ++row;

                // Number of teams in each weapon/genderMix category
                SetCellValue("B", row, "Teams");
                SetCellStyle("B", row, titleStyle);
                for (int col = 3; col < 9; ++col)
                {
                    SetCellStyle(col, row, valueStyle);
                }

                int totalLevelTeams = 0;
                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    SetCellValue(col, row, ev.NumComps);
                    SetCellStyle(col, row, valueStyle);
                    totalLevelTeams += ev.NumComps;
                }

                totalTeams += totalLevelTeams;
                // Team totals go in column J so they are kept apart from the competitor totals in
                // column I.
                SetCellValue("J", row, totalLevelTeams);
                SetCellStyle("J", row, headerStyle);
                ++row;

                // Number of bouts in each weapon/genderMix category
                SetCellValue("B", row, "Team Bouts");
                SetCellStyle("B", row, titleStyle);
                // Team events show only team bouts, because their pool and DE counts were folded
                // into NumTeamBouts and cleared.
                foreach (TrainerReportData ev in level)
                {
                    int col = GetColNumForWeapGender(ev);
                    SetCellValue(col, row, ev.NumTeamBouts);
                    SetCellStyle(col, row, headerStyle);
                }

                ++row;
                SetCellValue("A", row, string.Empty);
                ++row;
            }

            // Resizing comes after every level name and row label is written, so columns A and B
            // fit the longest text.
            ResizeColumn(1);
            ResizeColumn(2);

            SetCellValue("A", row, string.Empty);
            ++row;

            SetCellValue("G", row, "Total Competitors:");
            SetCellValue("I", row, totalComps);
            SetCellStyle("I", row, headerStyle);
            ++row;

            // The column headers are written to row 3 after the loops, because the first level's
            // header row at row 3 leaves I3 and J3 empty.
            SetCellValue("I", 3, "Total #");
            SetCellStyle("I", 3, headerStyle);

            List<TrainerReportData> teamEvents = m_reportData.Where(rd => rd.IsTeam).ToList();
            // The team total and the "# Teams" header are only added when there is at least one
            // team event, so an individual-only tournament shows no team columns.
            if (teamEvents.Any())
            {
                SetCellValue("G", row, "Total Teams:");
                SetCellValue("J", row, totalTeams);
                SetCellStyle("J", row, headerStyle);

                SetCellValue("J", 3, "# Teams");
                SetCellStyle("J", 3, headerStyle);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Get the column number for an event's weapon and gender.
        /// Column 1 is A, column 2 is B, etc.
        /// </summary>
        /// <param name="trd">The report data of the event</param>
        /// <returns>The column number</returns>
        private static int GetColNumForWeapGender(TrainerReportData trd)
        {
            // Columns C to H hold ME, MF, MS, WE, WF, WS. Epee starts at C (3), women add 3, foil
            // adds 1 and sabre adds 2. For example, women's sabre is 3 + 3 + 2 = 8, column H. Any
            // weapon other than foil or sabre falls into the epee column.
            int retval = 3;

            // Skip over the men's columns.
            if (trd.Gender == GenderMix.Womens)
            {
                retval += 3;
            }

            // Skip epee.
            if (trd.Weapon == Weapon.Foil)
            {
                ++retval;
            }

            // Skip epee and foil.
            if (trd.Weapon == Weapon.Saber)
            {
                retval += 2;
            }

            // Epee requires no change
            return retval;
        }

        #endregion Private Methods

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TrainersReportSpreadsheet()
        {
            Company = "ValneTix, LLC";
            Subject = Strings.TrainersReportSpreadsheet_Trainer_s_Report;
        }

        #endregion Constructor

        #region IEventVisitor Members

        /// <summary>
        /// Process an individual event
        /// </summary>
        /// <param name="ev">The event to be processed</param>
        /// <param name="args">Additional arguments</param>
        /// <returns>null</returns>
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            TrainerReportData trd = new TrainerReportData();

            // Set Age or level
            // Wheelchair gets its own category
            if (ev.Wheelchair != WheelchairCategory.None)
            {
                trd.AgeOrLevel = "Wheelchair";
            }
            else if (ev.AgeLimit == null || ev.AgeLimit.Abbreviation == "SR")
            {
                if (ev.RatingLevel != UsfaEventLevel.Open)
                {
                    trd.AgeOrLevel = EventNameBuilder.BuildLevelName(ev);
                }
                else
                {
                    // An event with no age limit and no rating level is grouped under an empty
                    // heading.
                    trd.AgeOrLevel = ev.AgeLimit == null ? string.Empty : ev.AgeLimit.ShortName;
                }
            }
            else
            {
                trd.AgeOrLevel = ev.AgeLimit == null ? string.Empty : ev.AgeLimit.ShortName;
            }

            // Every gender mix other than Women is reported under the men's columns, so mixed
            // events share the men's figures.
            trd.Gender = ev.GenderMix == GenderMix.Womens ? GenderMix.Womens : GenderMix.Mens;
            trd.Weapon = ev.Weapon;
            trd.IsTeam = false;
            // Only checked-in competitors are counted, not everyone entered.
            trd.NumComps = ev.CheckedInCompetitors.Count();
            trd.NumPoolBouts = 0;
            trd.NumElimBouts = 0;
            trd.NumTeamBouts = 0;
            // Each round calls back into the round visitors with trd, which add to the pool and DE
            // counts; registration and results rounds add nothing.
            foreach (Round r in ev.Rounds)
            {
                r.AcceptVisitor(this, trd);
            }

            m_reportData.Add(trd);

            return null;
        }

        /// <summary>
        /// Process a team event
        /// </summary>
        /// <param name="ev">The event to be processed</param>
        /// <param name="args">Additional arguments</param>
        /// <returns>null</returns>
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            TrainerReportData trd = new TrainerReportData();

            // Set Age or level
            // Wheelchair gets its own category
            if (ev.Wheelchair != WheelchairCategory.None)
            {
                trd.AgeOrLevel = "Wheelchair";
            }
            else if (ev.AgeLimit == null || ev.AgeLimit.Abbreviation == "SR")
            {
                if (ev.RatingLevel != UsfaEventLevel.Open)
                {
                    trd.AgeOrLevel = EventNameBuilder.BuildLevelName(ev);
                }
                else
                {
                    trd.AgeOrLevel = ev.AgeLimit == null ? string.Empty : ev.AgeLimit.ShortName;
                }
            }
            else
            {
                trd.AgeOrLevel = ev.AgeLimit == null ? string.Empty : ev.AgeLimit.ShortName;
            }

            trd.Gender = ev.GenderMix == GenderMix.Womens ? GenderMix.Womens : GenderMix.Mens;
            trd.Weapon = ev.Weapon;
            trd.IsTeam = true;
            // For team events this counts the checked-in teams, and it is reported in the Teams
            // row.
            trd.NumComps = ev.CheckedInCompetitors.Count();
            trd.NumPoolBouts = 0;
            trd.NumElimBouts = 0;
            foreach (Round r in ev.Rounds)
            {
                r.AcceptVisitor(this, trd);
            }

            // A team match is counted as nine individual bouts, so the pool and DE matches found
            // by the round visitors become bouts here. For example, 4 pool matches and 3 DE
            // matches give (4 + 3) * 9 = 63 team bouts. The pool and DE counts are then cleared so
            // team events only ever report team bouts.
            trd.NumTeamBouts = (trd.NumPoolBouts + trd.NumElimBouts) * 9;
            trd.NumPoolBouts = 0;
            trd.NumElimBouts = 0;

            m_reportData.Add(trd);

            return null;
        }

        #endregion IEventVisitor Members

        #region IRoundVisitor Members

        /// <summary>
        /// Count the number of bouts in this PoolRound
        /// </summary>
        /// <param name="pr">The PoolRound to process</param>
        /// <param name="args">Additional arguments - the TrainerReportData at args[0]</param>
        /// <returns>null</returns>
        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            // The round visitors depend on the event visitors passing the TrainerReportData as the
            // first extra argument; any other caller must do the same or the cast fails.
            TrainerReportData trd = (TrainerReportData)args[0];
            foreach (PoolData pd in pr.Pools)
            {
                int n = pd.ActiveCompetitors.Count();
                // A pool of n fencers has every pair meet once, n(n-1)/2 bouts. For example, 7
                // active competitors give (49 - 7) / 2 = 21 bouts; a pool of 0 or 1 adds nothing.
                trd.NumPoolBouts += ((n * n) - n) / 2;
            }

            return null;
        }

        /// <summary>
        /// Count the number of bouts in this EliminationRound
        /// </summary>
        /// <param name="er">The EliminationRound to process</param>
        /// <param name="args">Additional arguments - the TrainerReportData at args[0]</param>
        /// <returns>null</returns>
        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            TrainerReportData trd = (TrainerReportData)args[0];
            foreach (EliminationTree bracket in er.Trees)
            {
                foreach (TreeTable table in bracket.Tables)
                {
                    foreach (EliminationBout bout in table.Bouts)
                    {
                        // Only bouts with both places filled are counted, so byes and bouts still
                        // waiting for a winner from an earlier table add nothing.
                        if (bout.Competitor1 != null && bout.Competitor2 != null)
                        {
                            ++trd.NumElimBouts;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// RegRounds have no bouts so they aren't needed
        /// </summary>
        /// <param name="rr">The RegRound to process</param>
        /// <param name="args">Additional arguments</param>
        /// <returns>null</returns>
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// ResultsRounds have no bouts so they aren't needed
        /// </summary>
        /// <param name="rr">The ResultsRound to process</param>
        /// <param name="args">Additional arguments</param>
        /// <returns>null</returns>
        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }

        #endregion IRoundVisitor Members

        #region Private Member Variables and Classes

        /// <summary>
        /// Data class for report.
        /// </summary>
        private class TrainerReportData
        {
            /// <summary>
            /// Gets or sets the age category or level
            /// </summary>
            public string AgeOrLevel { get; set; }

            /// <summary>
            /// Gets or sets the gender/mix
            /// </summary>
            public GenderMix Gender { get; set; }

            /// <summary>
            /// Gets or sets the weapon
            /// </summary>
            public Weapon Weapon { get; set; }

            /// <summary>
            /// Gets or sets whether this is a team event
            /// </summary>
            public bool IsTeam { get; set; }

            /// <summary>
            /// Gets or sets the number of competitors or teams
            /// </summary>
            public int NumComps { get; set; }

            /// <summary>
            /// Gets or sets the number of pool bouts
            /// </summary>
            public int NumPoolBouts { get; set; }

            /// <summary>
            /// Gets or sets the number of DE bouts
            /// </summary>
            public int NumElimBouts { get; set; }

            /// <summary>
            /// Gets or sets the number of team bouts
            /// </summary>
            public int NumTeamBouts { get; set; }
        }

        /// <summary>
        /// Data for the report
        /// </summary>
        private List<TrainerReportData> m_reportData;

        #endregion Private Member Variables and Classes
    }
}
