/*
 * Writes one spreadsheet of final individual results for the classification change report, one row
 * per fencer. Create writes the header in row 5 and then passes each finished event to itself as a
 * visitor, threading the next free row number through each AcceptVisitor call and back as the
 * return value. Individual events add rows starting at 6, and team events add none. The notice
 * lines in rows 1–4 are written last, after the columns are resized.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;

using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Represents a spreadsheet that contains data to be submitted to the USFA.
    /// </summary>
    public class ClassificationChangeSpreadsheet : XlsFile, IEventVisitor
    {
        /// <summary>
        /// Sets the document's company and subject properties, which are written as fixed strings.
        /// </summary>
        public ClassificationChangeSpreadsheet()
        {
            Company = "ValneTix, LLC";
            Subject = "Classification Change Report";
        }

        /// <summary>
        /// Puts the given tournament's USFA-relevant result data in this spreadsheet.
        /// </summary>
        /// <param name="t">The Tournament to generate the report for.</param>
        public void Create(Tournament t)
        {
            // The worksheet has to exist before any SetCellValue call, so it is created first.
            CreateWorksheet("Results", true);
            int numFields = CreateHeader();

            // Data rows start right below the header row (row 5) that CreateHeader writes.
            int rowNum = 6;
            foreach (FencingEvent ev in t.Events)
            {
                if (ev.IsFinished)
                {
                    // Each visit returns the row after its last written row, so events stack
                    // without gaps; unfinished events are skipped entirely.
                    rowNum = (int)ev.AcceptVisitor(this, rowNum);
                }
            }

            // Cell columns are 1-based, so header field i sits in column i + 1.
            for (int i = 0; i < numFields; i++)
            {
                ResizeColumn(i + 1);
            }

            SetCellValue(1, 1, "This spreadsheet contains result data formatted specifically for use by the USFA.");
            SetCellValue(1, 2, "Do NOT alter this spreadsheet before submitting it to the USFA.");
            SetCellValue(1, 3, "For general-purpose results, please use one of the other result reports produced by ValneTix.");
            SetCellValue(1, 4, string.Empty);
        }

        /// <summary>
        /// Writes one row per final result, in the order GetFinalResults returns them, and returns
        /// the next free row as a boxed int.
        /// </summary>
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            // Create passes the starting row as the only argument.
            int rowNum = (int)args[0];

            string usfaEvCode = ev.GetUsfaEventCode();
            var sortedResults = ev.GetFinalResults(GenderMix.Mixed);
            foreach (IndividualResult ir in sortedResults)
            {
                SavePlace(ir, sortedResults, rowNum);

                // First() throws if the competitor has no event fencers; only the first fencer's
                // name is used.
                Person p = ir.Competitor.EventFencers.First().Fencer;

                string lastName = p.LastName;
                if (!string.IsNullOrEmpty(p.Suffix))
                {
                    lastName += " " + p.Suffix;
                }

                string givenName = p.FirstName;
                if (!string.IsNullOrEmpty(p.MiddleName))
                {
                    givenName += " " + p.MiddleName;
                }

                SetCellValue(3, rowNum, lastName);
                SetCellValue(4, rowNum, givenName);
                // Fencers with no division whose country is not "USA" get the country name;
                // everyone else gets the division abbreviation or an empty cell.
                if (ir.Division == null && ir.Country != null &&
                    ir.Country.Abbreviation != "USA")
                {
                    SetCellValue(5, rowNum, ir.Country.Name);
                }
                else
                {
                    SetCellValue(5, rowNum, ir.Division == null ? string.Empty
                                                                : ir.Division.Abbreviation);
                }
                SetCellValue(6, rowNum, ir.Club1 == null ? string.Empty : ir.Club1.Name);
                // An unrated fencer is written as "U".
                SetCellValue(7, rowNum, ir.OldRating == null ? "U" : ir.OldRating.ToString());
                SetCellValue(8, rowNum, ir.BirthYear);
                uint memNum;
                // The membership number is written as a number only when it parses as a positive
                // uint; otherwise the cell is left unset.
                if (uint.TryParse(ir.MemberNum, out memNum) && memNum > 0)
                {
                    SetCellValue(9, rowNum, memNum);
                }
                // Only a rating change is reported, and only its first character, e.g. a new
                // rating whose text starts with "B" writes "B".
                if (ir.NewRating != null && ir.NewRating != ir.OldRating)
                {
                    SetCellValue(10, rowNum, ir.NewRating.ToString().Substring(0, 1));
                }
                else
                {
                    SetCellValue(10, rowNum, string.Empty);
                }

                SetCellValue(11, rowNum, usfaEvCode);
                rowNum++;
            }

            return rowNum;
        }

        /// <summary>
        /// Team events write nothing; the incoming row number is passed back unchanged.
        /// </summary>
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            return args[0];
        }

        /// <summary>
        /// Writes the 11 column titles into row 5 and returns their count for column resizing.
        /// </summary>
        private int CreateHeader()
        {
            string[] fields = { "Place", "Tie", "Last", "First", "Division", "Club", "Classification",
                              "BY", "Mship", "NewRating", "Event" };
            for (int i = 0; i < fields.Length; i++)
            {
                SetCellValue(i + 1, 5, fields[i]);
            }

            return fields.Length;
        }

        /// <summary>
        /// Fills the Place column (1) and blanks the Tie column (2) for one result row.
        /// </summary>
        private void SavePlace(FinalResult res, IEnumerable<FinalResult> results, int rowNum)
        {
            // A did-not-finish place is written as its own text, ahead of the black-card check.
            if (res.FinalPlace.DidNotFinish)
            {
                SetCellValue(1, rowNum, res.FinalPlace.ToString());
            }
            else if (res.BlackCarded)
            {
                SetCellValue(1, rowNum, "EXC");
            }
            else
            {
                // Ties are counted across the whole result list by equal place value.
                int tiedCount = results.Count(r => r.FinalPlace.Value == res.FinalPlace.Value);

                // for some reason, USFA wants tied 3s shown as tied for 3, not 3.5
                if (res.FinalPlace.Value == 3) { tiedCount = 1; }

                // Tied places are shown as place + 1/tiedCount, e.g. two fencers tied at 5 give
                // 5.5 and three at 9 give 9.33 under the "#.##" format; place 3 is forced to a tie
                // count of 1, so it stays "3".
                float pl = res.FinalPlace.Value;
                if (tiedCount > 1) { pl += (1.0f / tiedCount); }
                SetCellValue(1, rowNum, string.Format("{0:#.##}", pl));
            }

            SetCellValue(2, rowNum, string.Empty);
        }
    }
}
