/*
 * Wraps one Windows Forms DataGridView so screens can build and use it by column id rather than by
 * index. InitialzeGrid must be called first: it stores the grid that every other method reads and
 * hooks the grid events. The Add*Column methods then build columns named and tagged with their
 * GridColumnID. Set-up calls fill shared lookup tables (blank-zero columns, required columns,
 * maximum dates, per-column sorters and the selection column), which the event handlers read later
 * when the grid formats, validates, sorts or is clicked. SaveColumns produces the layout string
 * that LoadColumns reads back, and the grid's visible contents feed the print preview and the CSV
 * export.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using log4net;
using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;
using ValneTix.Presenters;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Sets up and runs one DataGridView: columns are identified by GridColumnID (kept in each
    /// column's Tag), rows carry the object they show in their Tag. It handles sorting with the
    /// column sorters, the selection and button columns, saving and restoring the column layout,
    /// and printing and saving the grid as a report.
    /// </summary>
    internal class GridManager
    {
        /// <summary>
        /// Used to log a layout that fails to load and a report that fails to save.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(GridManager));

        /// <summary>
        /// InitialzeGrid maps these to point sizes: Tiny 7, Small 8.25, Normal 10 and Large 12; any
        /// other value also gets 10.
        /// </summary>
        public enum GridFontSize
        {
            Tiny,
            Small,
            Normal,
            Large
        }

        /// <summary>
        /// The row's Tag holds the object shown in that row, and colID tells which button column
        /// was clicked.
        /// </summary>
        public delegate void RowButtonClickFunc(DataGridViewRow row, GridColumnID colID);

        /// <summary>
        /// bOrderChanged is true when a column's display position changed and false when its
        /// visibility changed.
        /// </summary>
        public delegate void ColumnOrderOrVisibilityChangeFunc(GridManager gridMgr, DataGridViewColumn col, bool bOrderChanged);

        /// <summary>
        /// Raised when a button of a button column is clicked.
        /// </summary>
        public event RowButtonClickFunc RowButtonClicked;

        /// <summary>
        /// Raised when the user moves a column, or a column is shown or hidden.
        /// </summary>
        public event ColumnOrderOrVisibilityChangeFunc OnColumnOrderOrVisibilityChange;

        private DataGridView m_grid;
        /// <summary>
        /// None means the grid is unsortable. AddColumn reads this to set each new column's
        /// SortMode, so it must be set by InitialzeGrid before any column is added.
        /// </summary>
        private GridColumnID m_defaultSortCol = GridColumnID.None;
        /// <summary>
        /// Kept so Grid_RowPostPaint knows whether to paint row numbers into the row headers.
        /// </summary>
        private bool m_bShowRowNumbers;
        /// <summary>
        /// Columns without an entry here are sorted by the grid's own comparison of cell values.
        /// </summary>
        private readonly Dictionary<GridColumnID, IDataGridRowComparer> m_sorters = new Dictionary<GridColumnID, IDataGridRowComparer>();
        /// <summary>
        /// Read by Grid_CellFormatting, which shows zero values in these columns as empty cells.
        /// </summary>
        private readonly HashSet<GridColumnID> m_blankZeroCols = new HashSet<GridColumnID>();
        /// <summary>
        /// Read by Grid_CellValidating, together with the maximum dates below, only while a cell is
        /// being edited.
        /// </summary>
        private readonly HashSet<GridColumnID> m_requiredCols = new HashSet<GridColumnID>();
        private readonly Dictionary<GridColumnID, DateTime> m_maxDates = new Dictionary<GridColumnID, DateTime>();
        /// <summary>
        /// A grid has at most one selection column; a later AddSelectionColumn call replaces it.
        /// While this is None, GetSelectedRows uses the grid's own selection.
        /// </summary>
        private GridColumnID m_selectCol = GridColumnID.None;

        public DataGridView Grid
        {
            get { return m_grid; }
        }

        #region Set-up

        /// <summary>
        /// Call once per grid before using any other member. Each call subscribes the event
        /// handlers again.
        /// </summary>
        public void InitialzeGrid(DataGridView grid, bool bSortable = true, bool bShowRowNumbers = false,
            GridFontSize fontSize = GridFontSize.Normal, GridColumnID defaultSortCol = GridColumnID.LastName)
        {
            m_grid = grid;
            // With bSortable false the default sort column becomes None, so AddColumn marks every
            // column added afterwards as not sortable.
            m_defaultSortCol = bSortable ? defaultSortCol : GridColumnID.None;
            m_bShowRowNumbers = bShowRowNumbers;

            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.RowHeadersVisible = bShowRowNumbers;
            // Header cells hold no text; the numbers are painted by Grid_RowPostPaint.
            if (bShowRowNumbers)
                grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

            float size;
            switch (fontSize)
            {
                case GridFontSize.Tiny: size = 7f; break;
                case GridFontSize.Small: size = 8.25f; break;
                case GridFontSize.Large: size = 12f; break;
                default: size = 10f; break;
            }
            // Both fonts keep the grid's font family; only the size changes, and the headers are
            // bold.
            grid.DefaultCellStyle.Font = new Font(grid.Font.FontFamily, size);
            grid.ColumnHeadersDefaultCellStyle.Font = new Font(grid.Font.FontFamily, size, FontStyle.Bold);

            grid.SortCompare += Grid_SortCompare;
            grid.CellFormatting += Grid_CellFormatting;
            grid.CellValidating += Grid_CellValidating;
            grid.CellContentClick += Grid_CellContentClick;
            grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            // Fires for any change of a column's DisplayIndex, including those made by
            // LoadColumns.
            grid.ColumnDisplayIndexChanged += (s, e) => RaiseColumnChange(e.Column, true);
            grid.ColumnStateChanged += (s, e) =>
            {
                // ColumnStateChanged also reports other states, such as ReadOnly or Selected, and
                // only Visible is passed on.
                if (e.StateChanged == DataGridViewElementStates.Visible)
                    RaiseColumnChange(e.Column, false);
            };
            grid.RowPostPaint += Grid_RowPostPaint;
        }

        /// <summary>
        /// Name is the id's string form, which is how GetColumn finds the column later; for
        /// example, id LastName gets the name "LastName". Tag holds the id itself for the event
        /// handlers, SaveColumns and the CSV export.
        /// </summary>
        private DataGridViewColumn AddColumn(DataGridViewColumn col, GridColumnID id, string header, string desc)
        {
            col.Name = id.ToString();
            col.Tag = id;
            col.HeaderText = header;
            col.ToolTipText = desc ?? "";
            col.SortMode = m_defaultSortCol == GridColumnID.None ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
            m_grid.Columns.Add(col);
            return col;
        }

        public DataGridViewColumn AddTextColumn(GridColumnID id, string header, string desc = "")
        {
            return AddColumn(new DataGridViewTextBoxColumn(), id, header, desc);
        }

        /// <summary>
        /// An integer column; with bBlankZero a zero shows as an empty cell.
        /// </summary>
        public DataGridViewColumn AddIntColumn(GridColumnID id, bool bBlankZero, string header, string desc)
        {
            return AddNumberColumn(typeof(int), id, bBlankZero, header, desc, null);
        }

        public DataGridViewColumn AddUintColumn(GridColumnID id, bool bBlankZero, string header, string desc)
        {
            return AddNumberColumn(typeof(uint), id, bBlankZero, header, desc, null);
        }

        public DataGridViewColumn AddRankPointsColumn(GridColumnID id, bool bBlankZero, string header, string desc)
        {
            return AddNumberColumn(typeof(float), id, bBlankZero, header, desc, "0.##");
        }

        public DataGridViewColumn AddCurrencyColumn(GridColumnID id, bool bBlankZero, string header, string desc)
        {
            return AddNumberColumn(typeof(float), id, bBlankZero, header, desc, "C");
        }

        /// <summary>
        /// ValueType lets the grid turn edited text into the right type. A format of "0.##" shows
        /// 12.5 as "12.5" and 3 as "3", while "C" shows a currency amount in the current culture.
        /// </summary>
        private DataGridViewColumn AddNumberColumn(Type type, GridColumnID id, bool bBlankZero, string header, string desc, string format)
        {
            DataGridViewColumn col = AddColumn(new DataGridViewTextBoxColumn(), id, header, desc);
            col.ValueType = type;
            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (format != null)
                col.DefaultCellStyle.Format = format;
            if (bBlankZero)
                m_blankZeroCols.Add(id);
            return col;
        }

        /// <summary>
        /// A date column; dates after maxDate, when given, are refused.
        /// </summary>
        public DataGridViewColumn AddDateColumn(GridColumnID id, DateTime? maxDate, string header, string desc)
        {
            // Format "d" is the current culture's short date, with no time of day.
            DataGridViewColumn col = AddColumn(new DataGridViewTextBoxColumn(), id, header, desc);
            col.ValueType = typeof(DateTime);
            col.DefaultCellStyle.Format = "d";
            if (maxDate.HasValue)
                m_maxDates[id] = maxDate.Value;
            return col;
        }

        public DataGridViewColumn AddDateTimeColumn(GridColumnID id, string header, string desc)
        {
            // Format "g" is the short date followed by the short time.
            DataGridViewColumn col = AddColumn(new DataGridViewTextBoxColumn(), id, header, desc);
            col.ValueType = typeof(DateTime);
            col.DefaultCellStyle.Format = "g";
            return col;
        }

        public DataGridViewColumn AddTimeSpanColumn(GridColumnID id, string header, string desc)
        {
            DataGridViewColumn col = AddColumn(new DataGridViewTextBoxColumn(), id, header, desc);
            // No format is set, so values show as TimeSpan's own text, such as "01:23:45".
            col.ValueType = typeof(TimeSpan);
            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            return col;
        }

        public DataGridViewColumn AddBoolColumn(GridColumnID id, string header, string desc)
        {
            return AddColumn(new DataGridViewCheckBoxColumn(), id, header, desc);
        }

        /// <summary>
        /// A narrow check box column for picking rows; its heading offers to check or uncheck all
        /// rows or the selected ones.
        /// </summary>
        public DataGridViewColumn AddSelectionColumn(GridColumnID id)
        {
            // The header is blank to keep the column narrow. Its SortMode is set after AddColumn
            // so that it overrides the grid-wide setting.
            DataGridViewColumn col = AddColumn(new DataGridViewCheckBoxColumn(), id, "", "");
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.Width = 24;
            m_selectCol = id;
            return col;
        }

        /// <summary>
        /// With bUseColumnText every button shows text; otherwise each button shows its own cell's
        /// value. SortMode and AutoSizeMode are set after AddColumn, overriding what it chose.
        /// </summary>
        public DataGridViewColumn AddButtonColumn(GridColumnID id, string text, bool bUseColumnText)
        {
            DataGridViewButtonColumn col = new DataGridViewButtonColumn();
            col.Text = text;
            col.UseColumnTextForButtonValue = bUseColumnText;
            AddColumn(col, id, "", "");
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            return col;
        }

        public DataGridViewComboBoxColumn AddComboBoxColumn(GridColumnID id, string header, string desc)
        {
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            // With DisplayStyle Nothing, cells show their value without a drop-down button until
            // they are edited.
            col.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            AddColumn(col, id, header, desc);
            return col;
        }

        public DataGridViewComboBoxColumn AddComboBoxColumn(GridColumnID id, string[] items, string header, string desc)
        {
            DataGridViewComboBoxColumn col = AddComboBoxColumn(id, header, desc);
            col.Items.AddRange(items);
            return col;
        }

        /// <summary>
        /// Gives a combo box column its list; cells hold the items themselves, shown by the named
        /// property.
        /// </summary>
        public void SetComboBoxColumnItems<T>(GridColumnID id, IEnumerable<T> items, string displayMember)
        {
            // A missing column yields null here and the call does nothing; a column of another
            // type makes the cast throw.
            DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)GetColumn(id);
            if (col == null)
                return;
            // The old items are removed before the new ones are added, so repeated calls do not
            // pile up items.
            col.Items.Clear();
            col.DisplayMember = displayMember;
            foreach (T item in items)
                col.Items.Add(item);
        }

        public bool DoesComboColContain(GridColumnID id, object item)
        {
            // Items.Contains compares with Equals, so the item must match one in the list set by
            // SetComboBoxColumnItems or AddComboBoxColumn.
            return ((DataGridViewComboBoxColumn)GetColumn(id)).Items.Contains(item);
        }

        public DataGridViewColumn AddWeaponRatingColumn(GridColumnID id, Weapon w, IWeaponRatingFactory fact, IWeaponRatingPresenter pres, string header, string desc)
        {
            return AddColumn(new LetterRatingColumn(w, fact, pres), id, header, desc);
        }

        public DataGridViewColumn AddMembershipColumn(GridColumnID id, IEnumerable<string> authAbbrs, string header, string desc)
        {
            return AddColumn(new MemberNumColumn(authAbbrs), id, header, desc);
        }

        #endregion

        #region Columns

        private DataGridViewColumn GetColumn(GridColumnID id)
        {
            // Finds the column by the Name that AddColumn gave it and returns null when the grid
            // has no such column. Members that use the result directly expect the column to exist.
            return m_grid.Columns[id.ToString()];
        }

        public bool IsColumnVisible(GridColumnID id)
        {
            DataGridViewColumn col = GetColumn(id);
            return col != null && col.Visible;
        }

        public void SetColumnVisible(GridColumnID id, bool bVisible)
        {
            // Callers name columns a grid may not have (one authority has divisions, another not).
            DataGridViewColumn col = GetColumn(id);
            if (col != null)
                col.Visible = bVisible;
        }

        public void SetColumnReadOnly(GridColumnID id, bool bReadOnly)
        {
            // Unlike SetColumnVisible, this expects the column to exist.
            GetColumn(id).ReadOnly = bReadOnly;
        }

        /// <summary>
        /// Read only, with grey text.
        /// </summary>
        public void SetColumnDisabled(GridColumnID id)
        {
            DataGridViewColumn col = GetColumn(id);
            col.ReadOnly = true;
            col.DefaultCellStyle.ForeColor = SystemColors.GrayText;
        }

        /// <summary>
        /// Cells of the column may not be left empty when edited.
        /// </summary>
        public void SetColumnRequired(GridColumnID id)
        {
            // Checked only while the user edits a cell, so values set in code are not tested.
            m_requiredCols.Add(id);
        }

        public void SetColumnFillWeight(GridColumnID id, int weight)
        {
            // Under the Fill sizing that InitialzeGrid sets, widths share the free space by
            // weight. For example, weights 100 and 300 give the second column three times the
            // width of the first.
            GetColumn(id).FillWeight = weight;
        }

        public void SetColumnTitle(GridColumnID id, string title)
        {
            GetColumn(id).HeaderText = title;
        }

        public void SetColumnAlignment(GridColumnID id, DataGridViewContentAlignment align)
        {
            GetColumn(id).DefaultCellStyle.Alignment = align;
        }

        public void SetColumnSorter(GridColumnID id, IDataGridRowComparer sorter)
        {
            m_sorters[id] = sorter;
        }

        public void SetColumnUnsortable(GridColumnID id)
        {
            // Only this column is affected; SetSortColumn and ReSortGrid do not sort by a column
            // that is not sortable.
            GetColumn(id).SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        public void SetGridUnsortable()
        {
            // Clearing the default as well stops ReSortGrid from falling back to it. Columns added
            // later also become unsortable, through AddColumn.
            m_defaultSortCol = GridColumnID.None;
            foreach (DataGridViewColumn col in m_grid.Columns)
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Columns size to their contents, the last visible one takes the rest of the width.
        /// </summary>
        public void SetLastColumnToFill()
        {
            // Searches the visible columns in display order. When no column is visible the result
            // is null, and every column gets AllCells.
            DataGridViewColumn last = m_grid.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            foreach (DataGridViewColumn col in m_grid.Columns)
                col.AutoSizeMode = col == last ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.AllCells;
        }

        public void ResizeColumnsToContents()
        {
            foreach (DataGridViewColumn col in m_grid.Columns)
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }

        /// <summary>
        /// The column layout (order, visibility and width of each column) as a string for
        /// LoadColumns.
        /// </summary>
        public string SaveColumns()
        {
            // Each column becomes "id,displayIndex,visible,fillWeight" and columns are joined by
            // ';'. For example, "5,0,1,100;9,1,0,50" is two columns, the second of them hidden.
            // Ids are stored as numbers, and the invariant culture keeps the decimal point of the
            // weight a '.', matching the parse in LoadColumns.
            return string.Join(";", m_grid.Columns.Cast<DataGridViewColumn>().Select(c =>
                string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", (int)(GridColumnID)c.Tag, c.DisplayIndex, c.Visible ? 1 : 0, c.FillWeight)));
        }

        /// <summary>
        /// Restores a layout from SaveColumns; false if there is none or it does not fit the grid.
        /// </summary>
        public bool LoadColumns(string layout)
        {
            if (string.IsNullOrEmpty(layout))
                return false;

            try
            {
                var items = layout.Split(';').Select(s => s.Split(',')).ToList();
                // A count that differs means the grid's columns no longer match the saved ones, so
                // the layout is rejected and the current layout stays.
                if (items.Count != m_grid.Columns.Count)
                    return false;

                // Applying the entries from the lowest display index upward puts each column in
                // place before the later ones. This order matters because setting one column's
                // DisplayIndex shifts the others.
                foreach (string[] item in items.OrderBy(i => int.Parse(i[1])))
                {
                    DataGridViewColumn col = GetColumn((GridColumnID)int.Parse(item[0]));
                    if (col == null)
                        return false;
                    col.DisplayIndex = int.Parse(item[1]);
                    col.Visible = item[2] == "1";
                    // A malformed entry, such as too few fields or text that is not a number,
                    // throws and ends up in the catch below.
                    col.FillWeight = float.Parse(item[3], CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (Exception ex)
            {
                s_log.Warn("Unable to load the grid layout", ex);
                return false;
            }
        }

        #endregion

        #region Rows and cells

        /// <summary>
        /// A new row for the grid, not yet added, showing obj.
        /// </summary>
        public DataGridViewRow CreateRow(object obj)
        {
            DataGridViewRow row = new DataGridViewRow();
            // CreateCells makes one cell of the right type for each column the grid has now, so
            // all columns must be added before rows are created.
            row.CreateCells(m_grid);
            row.Tag = obj;
            return row;
        }

        public DataGridViewRow AddRow(object obj)
        {
            DataGridViewRow row = CreateRow(obj);
            m_grid.Rows.Add(row);
            return row;
        }

        public void AddNewRow(DataGridViewRow row)
        {
            m_grid.Rows.Add(row);
        }

        public DataGridViewRow GetRowFor<T>(T obj)
        {
            // Compares each row's Tag with Equals and returns the first match, or null when no row
            // shows obj.
            return m_grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag != null && r.Tag.Equals(obj));
        }

        /// <summary>
        /// The selected rows in grid order; rows of selected cells count as selected.
        /// </summary>
        public List<DataGridViewRow> GetSelectedRows()
        {
            // A grid with a selection column picks its rows by their check boxes.
            if (m_selectCol != GridColumnID.None)
            {
                // EndEdit commits a check box that is still being edited, so its new state counts.
                m_grid.EndEdit();
                return m_grid.Rows.Cast<DataGridViewRow>().Where(r => GetCellValue<bool>(r, m_selectCol)).ToList();
            }
            // The set stops a row from appearing twice when it is selected whole and also has
            // selected cells. Sorting by Index gives the order the rows have on screen.
            HashSet<DataGridViewRow> rows = new HashSet<DataGridViewRow>(m_grid.SelectedRows.Cast<DataGridViewRow>());
            foreach (DataGridViewCell cell in m_grid.SelectedCells)
                rows.Add(cell.OwningRow);
            return rows.OrderBy(r => r.Index).ToList();
        }

        public static DataGridViewCell GetCell(DataGridView grid, int rowIndex, int colIndex)
        {
            // Indexes outside the grid, such as -1 for a header, give null instead of an
            // exception.
            if (rowIndex < 0 || rowIndex >= grid.Rows.Count || colIndex < 0 || colIndex >= grid.Columns.Count)
                return null;
            return grid.Rows[rowIndex].Cells[colIndex];
        }

        public void SetCellValue<T>(DataGridViewRow row, GridColumnID id, T value)
        {
            // Rows are filled for every column a grid might have; absent ones are skipped.
            DataGridViewColumn col = GetColumn(id);
            if (col != null)
                row.Cells[col.Index].Value = value;
        }

        public T GetCellValue<T>(DataGridViewRow row, GridColumnID id)
        {
            // A null value or a value of another type gives default(T); for example, a check box
            // cell that was never set reads as false. The column must exist.
            object value = row.Cells[GetColumn(id).Index].Value;
            return value is T ? (T)value : default(T);
        }

        public T GetCellValue<T>(int rowIndex, GridColumnID id)
        {
            return GetCellValue<T>(m_grid.Rows[rowIndex], id);
        }

        public void SetCellBackgroundColor(DataGridViewRow row, GridColumnID id, Color color)
        {
            // Rows are coloured for every column a grid might have, as SetCellValue fills them.
            DataGridViewColumn col = GetColumn(id);
            if (col != null)
                row.Cells[col.Index].Style.BackColor = color;
        }

        public void SetCellForegroundColor(DataGridViewRow row, GridColumnID id, Color color)
        {
            // Unlike SetCellBackgroundColor, this expects the column to exist.
            row.Cells[GetColumn(id).Index].Style.ForeColor = color;
        }

        #endregion

        #region Sorting

        public void SetSortColumn(GridColumnID id)
        {
            // The id is stored even when the column is missing or unsortable, and ReSortGrid falls
            // back to it later.
            m_defaultSortCol = id;
            DataGridViewColumn col = GetColumn(id);
            if (col != null && col.SortMode != DataGridViewColumnSortMode.NotSortable)
                m_grid.Sort(col, System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Sorts again by the current sort column (after rows changed), or by the default one.
        /// </summary>
        public void ReSortGrid()
        {
            // SortedColumn is null until the grid has been sorted once; after that SortOrder keeps
            // the direction, so re-sorting does not flip it.
            DataGridViewColumn col = m_grid.SortedColumn;
            if (col != null)
            {
                m_grid.Sort(col, m_grid.SortOrder == SortOrder.Descending
                    ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
            }
            else if (m_defaultSortCol != GridColumnID.None && GetColumn(m_defaultSortCol) != null)
            {
                SetSortColumn(m_defaultSortCol);
            }
        }

        /// <summary>
        /// Only columns with a sorter set through SetColumnSorter are handled here. Setting Handled
        /// makes the grid use SortResult instead of its own comparison.
        /// </summary>
        private void Grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            IDataGridRowComparer sorter;
            if (e.Column.Tag is GridColumnID && m_sorters.TryGetValue((GridColumnID)e.Column.Tag, out sorter))
            {
                e.SortResult = sorter.CompareRow(e, e.CellValue1, e.CellValue2);
                e.Handled = true;
            }
        }

        #endregion

        #region Printing and saving

        /// <summary>
        /// Shows the grid as a report in the print preview, from where it can be printed.
        /// </summary>
        public void Print(ReportHeader header, int numMajorColumns = 1, PageSettings pageSettings = null)
        {
            PrintUtil.PrintReportGrid(header, m_grid, numMajorColumns, pageSettings, false, false, null);
        }

        /// <summary>
        /// Saves the visible columns and rows as a CSV file (or through the HTML or FFF writer
        /// when given and chosen).
        /// </summary>
        public void Save(ReportHeader header, HtmlFinalResultsWriter htmlWriter = null, FFFWriter fffWriter = null)
        {
            // The suggested name is the report title with illegal characters replaced, plus
            // ".csv". The dialog may change it through ref, and a false result means the user
            // cancelled.
            string fileName = MakeFileName(header?.Title) + ".csv";
            if (!UIUtil.ShowSaveReportDialog(htmlWriter != null, fffWriter != null, ref fileName))
                return;

            try
            {
                // The final extension picks the writer. ".html" and ".fff" go to their writers
                // only when that writer was given; any other extension is written as CSV.
                string ext = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
                if (htmlWriter != null && ext == ".html")
                    htmlWriter.Write(fileName);
                else if (fffWriter != null && ext == ".fff")
                    fffWriter.Write(fileName);
                else
                    SaveAsCsv(fileName);
            }
            catch (Exception ex)
            {
                // The failure is logged and shown to the user, and is not thrown again.
                s_log.Error("Unable to save " + fileName, ex);
                UIUtil.ShowError(Strings.GridManager_UnableToSave + "\n" + ex.Message, "GridManager");
            }
        }

        private void SaveAsCsv(string fileName)
        {
            // The export takes only the visible data columns, leaving out button columns and the
            // selection column, in the order shown on screen. The cast of Tag needs every column
            // to carry a GridColumnID, as AddColumn gives them.
            List<DataGridViewColumn> cols = m_grid.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible && !(c is DataGridViewButtonColumn) && (GridColumnID)c.Tag != m_selectCol)
                .OrderBy(c => c.DisplayIndex).ToList();

            using (CsvFile csv = new CsvFile())
            {
                csv.BeginSave(fileName);
                csv.WriteHeader(cols.Select(c => c.HeaderText).ToArray());
                foreach (DataGridViewRow row in m_grid.Rows)
                {
                    // Rows hidden from view are left out, so the file matches what the user sees.
                    if (!row.Visible || row.IsNewRow)
                        continue;
                    // FormattedValue is the text as shown, after the column formats and
                    // Grid_CellFormatting, so blanked zeros are saved as empty fields and dates
                    // use the "d" format.
                    csv.WriteRow(cols.Select(c => row.Cells[c.Index].FormattedValue?.ToString() ?? "").ToArray());
                }
            }
        }

        private static string MakeFileName(string title)
        {
            if (string.IsNullOrEmpty(title))
                return "Report";
            // For example, the title "Results: Day 1/2" becomes "Results_ Day 1_2".
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                title = title.Replace(c, '_');
            return title;
        }

        #endregion

        #region Grid events

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells, null values and columns without a GridColumnID are left to the grid's
            // normal formatting.
            if (e.ColumnIndex < 0 || e.Value == null || !(m_grid.Columns[e.ColumnIndex].Tag is GridColumnID))
                return;
            if (m_blankZeroCols.Contains((GridColumnID)m_grid.Columns[e.ColumnIndex].Tag) && !(e.Value is string) && Convert.ToDouble(e.Value) == 0)
            {
                e.Value = "";
                e.FormattingApplied = true;
            }
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn col = m_grid.Columns[e.ColumnIndex];
            // Validation also fires when focus simply leaves a cell, so the checks run only when
            // the cell is in edit mode.
            if (!(col.Tag is GridColumnID) || !m_grid.IsCurrentCellInEditMode)
                return;

            GridColumnID id = (GridColumnID)col.Tag;
            string text = e.FormattedValue?.ToString() ?? "";
            DataGridViewRow row = m_grid.Rows[e.RowIndex];
            // Cleared on each check, so an error mark goes away once the value is fixed.
            row.ErrorText = "";

            DateTime maxDate, date;
            // Text of only spaces counts as empty. Cancel keeps the user in the cell, and the
            // row's error text shows which column is wrong.
            if (m_requiredCols.Contains(id) && text.Trim().Length == 0)
            {
                row.ErrorText = col.HeaderText;
                e.Cancel = true;
            }
            else if (m_maxDates.TryGetValue(id, out maxDate) && DateTime.TryParse(text, out date) && date > maxDate)
            {
                row.ErrorText = col.HeaderText;
                e.Cancel = true;
            }
        }

        private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on header cells come with an index of -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewColumn col = m_grid.Columns[e.ColumnIndex];
            if (col is DataGridViewButtonColumn && RowButtonClicked != null)
                RowButtonClicked(m_grid.Rows[e.RowIndex], (GridColumnID)col.Tag);
        }

        /// <summary>
        /// The heading of the selection column opens a menu to check or uncheck rows.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn col = m_grid.Columns[e.ColumnIndex];
            // Clicks on other headers fall through to the grid's normal sorting.
            if (m_selectCol == GridColumnID.None || !(col.Tag is GridColumnID) || (GridColumnID)col.Tag != m_selectCol)
                return;

            // A new menu is built on each click and shown at the mouse position.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Strings.GridManager_CheckAll, null, (s, a) => SetChecks(m_grid.Rows.Cast<DataGridViewRow>(), true));
            menu.Items.Add(Strings.GridManager_UncheckAll, null, (s, a) => SetChecks(m_grid.Rows.Cast<DataGridViewRow>(), false));
            menu.Items.Add(Strings.GridManager_CheckSelected, null, (s, a) => SetChecks(GetSelectedRows(), true));
            menu.Items.Add(Strings.GridManager_UncheckSelected, null, (s, a) => SetChecks(GetSelectedRows(), false));
            menu.Show(m_grid, m_grid.PointToClient(Cursor.Position));
        }

        private void SetChecks(IEnumerable<DataGridViewRow> rows, bool bChecked)
        {
            // Commits any pending edit first, so that a check box in edit mode does not later
            // overwrite the new value. ToList takes a snapshot of the rows before their cells
            // change.
            m_grid.EndEdit();
            foreach (DataGridViewRow row in rows.ToList())
                SetCellValue(row, m_selectCol, bChecked);
        }

        private void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!m_bShowRowNumbers)
                return;
            // The rectangle covers the row header, minus 4 pixels on the right so that the
            // right-aligned number keeps a margin.
            Rectangle rect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, m_grid.RowHeadersWidth - 4, e.RowBounds.Height);
            // Numbers come from the row's position, so the first row on screen shows "1" even
            // after sorting.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), m_grid.RowHeadersDefaultCellStyle.Font ?? m_grid.Font, rect,
                m_grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void RaiseColumnChange(DataGridViewColumn col, bool bOrderChanged)
        {
            // With no subscriber, the change is simply not reported.
            if (OnColumnOrderOrVisibilityChange != null)
                OnColumnOrderOrVisibilityChange(this, col, bOrderChanged);
        }

        #endregion
    }
}
