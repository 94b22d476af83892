/*
 * Builds a single-sheet results report for every finished event in a tournament by visiting each
 * one. Create writes the headings on row 1 and sets the shared row counter m_rowNum to 2. Each
 * visit, and SavePlace inside it, writes at m_rowNum and advances it once per result, so rows
 * follow the order of the events and their results. Individual rows carry the fencer's details.
 * Team rows leave the personal columns empty. Column 12 is filled only for events whose tournament
 * has a matching external ID.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class RSResultsSpreadsheet : ValneTix.Common.XlsFile, IEventVisitor
    {
        /// <summary>
        /// The next row to write. Create sets it, and the visit methods and SavePlace read and
        /// advance it, so the visitor methods are meant to run only from Create.
        /// </summary>
        private int m_rowNum;

        public RSResultsSpreadsheet()
            : base()
        {
            this.Company = "ValneTix, LLC";
            this.Subject = "Results Report";
        }

        public void Create(Tournament t)
        {
            // ToList runs the filter once, so Any and the loop see the same events.
            IEnumerable<FencingEvent> finishedEvents = t.Events.Where(e => e.IsFinished).ToList();
            if (!finishedEvents.Any())
            {
                // With no finished events, no worksheet is created at all.
                return;
            }

            base.CreateWorksheet("Results", true);
            int numCols = this.CreateHeader();

            this.m_rowNum = 2;
            foreach (FencingEvent ev in finishedEvents)
            {
                // No arguments are passed and the return value is ignored, because the row
                // position lives in m_rowNum.
                ev.AcceptVisitor(this);
            }

            for (int i = 0; i < numCols; i++)
            {
                base.ResizeColumn(i + 1);
            }
        }

        #region IEventVisitor Members

        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            long ourTournamentID = 0;
            // A failed parse leaves the ID at 0.
            long.TryParse(ev.ExternalID, out ourTournamentID);
            // The ID is kept only when it is nonzero and the parent tournament's external ID type
            // equals the compared string. Otherwise it is 0, and column 12 stays unwritten.
            long railstationTournamentID = ourTournamentID != 0 && ev.ParentTournament.ExternalIDType == "Railstation" ? ourTournamentID : 0;

            string usfaEventCode = ev.GetUsfaEventCode();
            // Unlike the qualifier report, results are requested with the event's own gender mix.
            // The foreach casts each one to IndividualResult.
            IEnumerable<FinalResult> srts = ev.GetFinalResults(ev.GenderMix);
            foreach (IndividualResult res in srts)
            {
                // Called before the row's other cells, while m_rowNum still points at this
                // result's row.
                this.SavePlace(res, srts);

                Person fencer = res.Competitor.EventFencers.First().Fencer;
                
                string lastName = fencer.LastName;
                if (!string.IsNullOrEmpty(fencer.Suffix))
                {
                    lastName += " " + fencer.Suffix;
                }
                string firstName = fencer.FirstName;
                if (!string.IsNullOrEmpty(fencer.MiddleName))
                {
                    firstName += " " + fencer.MiddleName;
                }
                base.SetCellValue(3, this.m_rowNum, lastName);
                base.SetCellValue(4, this.m_rowNum, firstName);

                // A non-USA country name is shown only when there is no division. Otherwise the
                // division abbreviation is shown, or an empty cell.
                if (res.Division == null && res.Country != null && res.Country.Abbreviation != @"USA")
                {
                    base.SetCellValue(5, this.m_rowNum, res.Country.Name);
                }
                else
                {
                    base.SetCellValue(5, this.m_rowNum, res.Division == null ? string.Empty : res.Division.Abbreviation);
                }

                base.SetCellValue(6, this.m_rowNum, res.Club1 == null ? string.Empty : res.Club1.Name);  // Assuming primary club is the one to report to the USFA.
                base.SetCellValue(7, this.m_rowNum, res.OldRating == null ? "U" : res.OldRating.ToString());
                base.SetCellValue(8, this.m_rowNum, res.BirthYear);

                uint usfaNum;
                // Column 9 is left unwritten unless the member number parses as a positive
                // unsigned integer.
                if (uint.TryParse(res.MemberNum, out usfaNum) && usfaNum > 0)
                {
                    base.SetCellValue(9, this.m_rowNum, usfaNum);
                }

                // Column 10 gets the first character of the new rating only when it differs from
                // the old one.
                if (res.NewRating != null && res.NewRating != res.OldRating)
                {
                    base.SetCellValue(10, this.m_rowNum, res.NewRating.ToString().Substring(0, 1));
                }
                else
                {
                    base.SetCellValue(10, this.m_rowNum, string.Empty);
                }
                base.SetCellValue(11, this.m_rowNum, usfaEventCode);
                // A negative parsed ID is also skipped here, because only positive values pass.
                if (railstationTournamentID > 0)    // Only set a specific tournament ID to freeze that tournament in the applier.
                {
                    base.SetCellValue(12, this.m_rowNum, (float)railstationTournamentID);
                }

                // Advancing here, after every cell, keeps the next result from overwriting this
                // row.
                this.m_rowNum++;
            }

            return null;
        }

        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            long ourTournamentID = 0;
            long.TryParse(ev.ExternalID, out ourTournamentID);
            long railstationTournamentID = ourTournamentID != 0 && ev.ParentTournament.ExternalIDType == "Railstation" ? ourTournamentID : 0;

            string usfaEventCode = ev.GetUsfaEventCode();
            IEnumerable<FinalResult> srts = ev.GetFinalResults(ev.GenderMix);
            // Each result is cast to TeamResult. A team row has no name, rating, birth year or
            // member number, so those columns are written empty.
            foreach (TeamResult res in srts)
            {
                this.SavePlace(res, srts);

                base.SetCellValue(3, this.m_rowNum, string.Empty);
                base.SetCellValue(4, this.m_rowNum, string.Empty);

                if (res.Division == null && res.Country != null && res.Country.Abbreviation != @"USA")
                {
                    base.SetCellValue(5, this.m_rowNum, res.Country.Name);
                }
                else
                {
                    base.SetCellValue(5, this.m_rowNum, res.Division == null ? string.Empty : res.Division.Abbreviation);
                }

                base.SetCellValue(6, this.m_rowNum, res.Club1 == null ? string.Empty : res.Club1.Name);  // Assuming primary club is the one to report to the USFA.
                base.SetCellValue(7, this.m_rowNum, string.Empty);
                base.SetCellValue(8, this.m_rowNum, string.Empty);
                base.SetCellValue(9, this.m_rowNum, @"");

                base.SetCellValue(10, this.m_rowNum, string.Empty);
                base.SetCellValue(11, this.m_rowNum, usfaEventCode);
                if (railstationTournamentID > 0)    // Only set a specific tournament ID to freeze that tournament in the applier.
                {
                    base.SetCellValue(12, this.m_rowNum, (float)railstationTournamentID);
                }

                this.m_rowNum++;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Returns the heading count, which Create uses as the number of columns to resize.
        /// </summary>
        private int CreateHeader()
        {
            string[] headerCells = new[] { @"Place", @"Tie", @"Last", @"First", @"Division", @"Club", @"Classification", @"BY", @"Mship", @"NewRating", @"Event", @"CompID" };
            for (int i = 0; i < headerCells.Length; i++)
            {
                base.SetCellValue(i + 1, 1, headerCells[i]);
            }
            return headerCells.Length;
        }

        /// <summary>
        /// Writes the place in column 1 and clears column 2. Non-finishers get their place text,
        /// black-carded results get EXC, and ties add one over the tie count. For example, two tied
        /// at 5 give 5.5.
        /// </summary>
        private void SavePlace(FinalResult res, IEnumerable<FinalResult> results)
        {
            if (res.FinalPlace.DidNotFinish)
            {
                base.SetCellValue(1, this.m_rowNum, res.FinalPlace.ToString());
            }
            else if (res.BlackCarded)
            {
                base.SetCellValue(1, this.m_rowNum, @"EXC");
            }
            else
            {
                int count = results.Count(r => r.FinalPlace.Value == res.FinalPlace.Value);
                // Place 3 never gets a fraction, even when several results share it.
                if (res.FinalPlace.Value == 3)
                {
                    count = 1;     // The straight-as system collapses 3/3T (no 3rd place medal) to 4.
                }
                float finalPlace = (float)res.FinalPlace.Value;
                if (count > 1)
                {
                    finalPlace += (1f / (float)count);
                }
                base.SetCellValue(1, this.m_rowNum, string.Format("{0:#.##}", finalPlace));
            }
            base.SetCellValue(2, this.m_rowNum, string.Empty);
        }
    }
}
