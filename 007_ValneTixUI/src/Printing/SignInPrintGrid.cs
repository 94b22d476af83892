using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// The text of a competitor grid as it is to be printed on a sign-in sheet: the visible data
    /// columns in display order (buttons left out) and the check-in state spelled out. Under FIE
    /// rules the rows are listed by country.
    /// </summary>
    internal class SignInPrintGrid
    {
        public SignInPrintGrid(DataGridView grid, bool bUseFIERules)
        {
            List<DataGridViewColumn> cols = grid.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible && !(c is DataGridViewButtonColumn)).OrderBy(c => c.DisplayIndex).ToList();
            Headers = cols.Select(c => c.HeaderText).ToArray();
            Widths = cols.Select(c => (float)c.Width).ToArray();

            Rows = new List<string[]>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow || !row.Visible)
                    continue;
                Rows.Add(cols.Select(c => CellText(row.Cells[c.Index])).ToArray());
            }

            int countryCol = cols.FindIndex(c => c.Tag is GridColumnID && (GridColumnID)c.Tag == GridColumnID.Country);
            if (bUseFIERules && countryCol >= 0)
                Rows = Rows.OrderBy(r => r[countryCol]).ToList();
        }

        public string[] Headers { get; private set; }

        /// <summary>
        /// The grid's column widths, which the printed widths keep in proportion.
        /// </summary>
        public float[] Widths { get; private set; }

        public List<string[]> Rows { get; private set; }

        private static string CellText(DataGridViewCell cell)
        {
            if (cell.Value is CheckInState)
            {
                switch ((CheckInState)cell.Value)
                {
                    case CheckInState.CheckedIn:
                        return Strings.PrintGrid_Checkedin;
                    case CheckInState.Scratched:
                        return Strings.PrintGrid_Scratch;
                    default:
                        return Strings.PrintGrid_Absent;
                }
            }
            if (cell.Value is bool)
                return (bool)cell.Value ? Strings.General_Yes : "";
            return cell.FormattedValue == null ? "" : cell.FormattedValue.ToString();
        }
    }
}
