/*
 * Builds a single-sheet qualification report by visiting each event in turn. Create writes the
 * headings on row 5. It then passes each event the current row number and takes back the next free
 * row, so all events share one run of rows in the order given. Individual events write one row per
 * final result, and team events write nothing. After the rows are written, the twelve columns are
 * resized and four notice lines go into column 1, rows 1 to 4.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class QualifierSpreadsheet : ValneTix.Common.XlsFile, IEventVisitor
    {
        public QualifierSpreadsheet()
            : base()
        {
            this.Company = "ValneTix, LLC";
            this.Subject = "Qualifier Report";
        }

        public void Create(IEnumerable<FencingEvent> events)
        {
            base.CreateWorksheet("Results", true);
            int numCols = this.CreateHeader();

            // Data starts on row 6 because rows 1 to 4 hold the notices and row 5 holds the
            // headings.
            int rowNum = 6;
            foreach (FencingEvent ev in events)
            {
                // The row number goes in and comes back through the visitor's object arguments, so
                // it must be unboxed after every event.
                rowNum = (int)ev.AcceptVisitor(this, rowNum);
            }

            for (int i = 0; i < numCols; i++)
            {
                base.ResizeColumn(i + 1);
            }

            base.SetCellValue(1, 1, @"This spreadsheet contains result data formatted specifically for use by the USFA.");
            base.SetCellValue(1, 2, @"Do NOT alter this spreadsheet before submitting it to the USFA.");
            base.SetCellValue(1, 3, @"For general-purpose results, please use one of the other result reports produced by ValneTix.");
            base.SetCellValue(1, 4, @"");
        }

        #region IEventVisitor Members

        /// <summary>
        /// Expects args[0] to be the boxed starting row, and returns the row after its last result.
        /// </summary>
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            int rowNum = (int)args[0];

            string usfaEventCode = ev.GetUsfaEventCode();
            // Results are always requested with the mixed setting, whatever the event's own gender
            // mix is, and the foreach casts each one to IndividualResult.
            IEnumerable<FinalResult> srts = ev.GetFinalResults(GenderMix.Mixed);
            foreach (IndividualResult res in srts)
            {
                this.SavePlace(res, srts, rowNum);

                // Only the first fencer on the competitor is reported, and First needs at least
                // one.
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
                base.SetCellValue(3, rowNum, lastName);
                base.SetCellValue(4, rowNum, firstName);

                // A fencer with no division and a country other than USA, for example one
                // abbreviated CAN, gets the country name. Anyone else gets the division
                // abbreviation, or an empty cell.
                if (res.Division == null && res.Country != null && res.Country.Abbreviation != @"USA")
                {
                    base.SetCellValue(5, rowNum, res.Country.Name);
                }
                else
                {
                    base.SetCellValue(5, rowNum, res.Division == null ? string.Empty : res.Division.Abbreviation);
                }

                base.SetCellValue(6, rowNum, res.Club1 == null ? string.Empty : res.Club1.Name);  // Assuming primary club is the one to report to the USFA.
                base.SetCellValue(7, rowNum, res.OldRating == null ? "U" : res.OldRating.ToString());
                base.SetCellValue(8, rowNum, res.BirthYear);

                uint usfaNum;
                // A member number that is not a positive unsigned integer leaves column 9
                // unwritten.
                if (uint.TryParse(res.MemberNum, out usfaNum) && usfaNum > 0)
                {
                    base.SetCellValue(9, rowNum, usfaNum);
                }

                // Only a changed rating is reported, and only its first character.
                if (res.NewRating != null && res.NewRating != res.OldRating)
                {
                    base.SetCellValue(10, rowNum, res.NewRating.ToString().Substring(0, 1));
                }
                else
                {
                    base.SetCellValue(10, rowNum, string.Empty);
                }
                base.SetCellValue(11, rowNum, usfaEventCode);
                base.SetCellValue(12, rowNum, res.GetQualificationString(false));

                rowNum++;
            }

            return rowNum;
        }

        /// <summary>
        /// Returns args[0] unchanged, so Create's row counter does not advance.
        /// </summary>
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            // Do nothing - team events do not count towards qualification.
            return args[0];
        }

        #endregion

        /// <summary>
        /// Returns the heading count, which Create uses as the number of columns to resize.
        /// </summary>
        private int CreateHeader()
        {
            string[] headerCells = new[] { @"Place", @"Tie", @"Last", @"First", @"Division", @"Club", @"Classification", @"BY", @"Mship", @"NewRating", @"Event", @"Qualified" };
            for (int i = 0; i < headerCells.Length; i++)
            {
                base.SetCellValue(i + 1, 5, headerCells[i]);
            }
            return headerCells.Length;
        }

        /// <summary>
        /// Writes the place in column 1 and clears column 2. A tied place gets a fraction of one
        /// over the tie count: two tied at 5 give 5.5, and three tied at 9 give 9.333, formatted as
        /// 9.33.
        /// </summary>
        private void SavePlace(FinalResult res, IEnumerable<FinalResult> results, int rowNum)
        {
            if (res.FinalPlace.DidNotFinish)
            {
                base.SetCellValue(1, rowNum, res.FinalPlace.ToString());
            }
            else if (res.BlackCarded)
            {
                base.SetCellValue(1, rowNum, @"EXC");
            }
            else
            {
                // The count includes the result itself, so an untied place gives 1 and no
                // fraction.
                int count = results.Count(r => r.FinalPlace.Value == res.FinalPlace.Value);
                if (res.FinalPlace.Value == 3)
                {
                    count = 1;     // The straight-as system collapses 3/3T (no 3rd place medal) to 4.
                }
                float finalPlace = (float)res.FinalPlace.Value;
                if (count > 1)
                {
                    finalPlace += (1f / (float)count);
                }
                base.SetCellValue(1, rowNum, string.Format("{0:#.##}", finalPlace));
            }
            base.SetCellValue(2, rowNum, string.Empty);
        }
    }
}
