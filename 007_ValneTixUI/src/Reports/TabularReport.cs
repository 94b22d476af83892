/*
 * Holds a report's data in one DataTable that subclasses fill by adding typed columns and then
 * positional rows. The data is read back by index, copied into a grid through GridManager, or
 * written as CSV. Each column's ordinal doubles as its GridColumnID, so grid columns and grid
 * cells created here refer to the same IDs. The sort column and sortable flag, set by subclasses,
 * take effect only when grid rows are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using ValneTix.Model.CsvImport;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Reports
{
    internal abstract class TabularReport : Report
    {
        protected TabularReport(string title)
            : base(title)
        {
        }

        protected TabularReport(string title, string fieDocNum, FencingEvent ev)
            : base(title, fieDocNum, ev)
        {
        }

        protected TabularReport(string title, string fieDocNum, Tournament t)
            : base(title, fieDocNum, t)
        {
        }

        public bool ShowRowNumbers
        {
            get { return m_bShowRowNumbers; }
        }

        public int InitialSortCol
        {
            get { return m_initialSortCol; }
        }

        public int NumRows
        {
            get { return m_reportData.Rows.Count; }
        }

        public int NumColumns
        {
            get { return m_reportData.Columns.Count; }
        }

        public virtual int NumPrintMajorColumns
        {
            get { return 1; }
        }

        /// <summary>
        /// Out-of-range indexes yield an empty string instead of throwing. A float cell within
        /// 0.0001 of zero also reads as empty, so zero amounts show blank.
        /// </summary>
        public string GetRowData(int rowNum, int colNum)
        {
            if ((rowNum < 0) || (rowNum >= m_reportData.Rows.Count))
                return "";

            if ((colNum < 0) || (colNum >= m_reportData.Columns.Count))
                return "";

            // Suppress data of type single that is ~0
            if ((m_reportData.Columns[colNum].DataType == typeof(float)) && (Math.Abs((float)(m_reportData.Rows[rowNum][colNum])) < 0.0001F))
                return "";

            return m_reportData.Rows[rowNum][colNum].ToString();
        }

        /// <summary>
        /// An out-of-range column reports string, which matches the empty string GetRowData returns
        /// for it.
        /// </summary>
        public Type GetColumnType(int colNum)
        {
            if ((colNum < 0) || (colNum >= m_reportData.Columns.Count))
                return typeof(string);

            return m_reportData.Columns[colNum].DataType;
        }

        /// <summary>
        /// Out-of-range writes are ignored silently.
        /// </summary>
        protected void SetRowData(int rowNum, int colNum, object obj)
        {
            if ((rowNum < 0) || (rowNum >= m_reportData.Rows.Count))
                return;

            if ((colNum < 0) || (colNum >= m_reportData.Columns.Count))
                return;

            m_reportData.Rows[rowNum][colNum] = obj;
        }

        public string GetColumnName(int colNum)
        {
            if ((colNum < 0) || (colNum >= m_reportData.Columns.Count))
                return "";

            return m_reportData.Columns[colNum].Caption;
        }

        /// <summary>
        /// The column does not allow nulls and defaults to an empty string, so every cell converts
        /// to text safely. The other Add*Column helpers follow the same pattern with a zero-like
        /// default.
        /// </summary>
        protected void AddStringColumn(string colName)
        {
            DataColumn col = new DataColumn();
            col.DataType = typeof(string);
            col.AllowDBNull = false;
            col.DefaultValue = "";
            col.Caption = colName;
            m_reportData.Columns.Add(col);
        }

        protected void AddNumericColumn(string colName)
        {
            DataColumn col = new DataColumn();
            col.DataType = typeof(int);
            col.AllowDBNull = false;
            col.DefaultValue = 0;
            col.Caption = colName;
            m_reportData.Columns.Add(col);
        }

        protected void AddCurrencyColumn(string colName)
        {
            DataColumn col = new DataColumn();
            col.DataType = typeof(float);
            col.AllowDBNull = false;
            col.DefaultValue = 0.0F;
            col.Caption = colName;
            m_reportData.Columns.Add(col);
        }

        protected void AddDateTimeColumn(string colName)
        {
            DataColumn col = new DataColumn();
            col.DataType = typeof(DateTime);
            col.AllowDBNull = false;
            col.DefaultValue = DateTime.MinValue;
            col.Caption = colName;
            m_reportData.Columns.Add(col);
        }

        protected void AddTimeSpanColumn(string colName)
        {
            DataColumn col = new DataColumn();
            col.DataType = typeof(TimeSpan);
            col.AllowDBNull = false;
            col.DefaultValue = TimeSpan.Zero;
            col.Caption = colName;
            m_reportData.Columns.Add(col);
        }

        /// <summary>
        /// Items fill columns by position through ItemArray, so their order must match the column
        /// order. DataTable throws when there are more items than columns or when a value can't
        /// convert to its column type.
        /// </summary>
        protected void AddRowData(params object[] items)
        {
            DataRow rowData = m_reportData.NewRow();

            rowData.ItemArray = items;
            m_reportData.Rows.Add(rowData);
        }

        /// <summary>
        /// Maps each column's DataType to a grid column kind, using the ordinal as its ID. A column
        /// of any other type gets no grid column. Fill weights come from the longest text, so wide
        /// data gets a wider share.
        /// </summary>
        public void CreateGridColumns(GridManager gridMgr)
        {
            foreach (DataColumn col in m_reportData.Columns)
            {
                DataGridViewColumn gridCol = null;

                if (col.DataType == typeof(string))
                {
                    gridCol = gridMgr.AddTextColumn((GridColumnID)col.Ordinal, col.Caption, col.Caption);
                }
                else if (col.DataType == typeof(int))
                {
                    gridCol = gridMgr.AddIntColumn((GridColumnID)col.Ordinal, false, col.Caption, col.Caption);
                }
                else if (col.DataType == typeof(uint))
                {
                    gridCol = gridMgr.AddUintColumn((GridColumnID)col.Ordinal, false, col.Caption, col.Caption);
                }
                else if (col.DataType == typeof(DateTime))
                {
                    gridCol = gridMgr.AddDateTimeColumn((GridColumnID)col.Ordinal, col.Caption, col.Caption);
                }
                else if (col.DataType == typeof(TimeSpan))
                {
                    gridCol = gridMgr.AddTimeSpanColumn((GridColumnID)col.Ordinal, col.Caption, col.Caption);
                }
                else if (col.DataType == typeof(float))
                {
                    gridCol = gridMgr.AddCurrencyColumn((GridColumnID)col.Ordinal, true, col.Caption, col.Caption);
                }

                if (gridCol != null)
                {
                    gridCol.FillWeight = (float)GetLongestString(col);
                    gridCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
        }

        /// <summary>
        /// The caption length, floored at 8, is the starting width. A column captioned "V" holding
        /// values like "12" therefore weighs 8.
        /// </summary>
        private int GetLongestString(DataColumn col)
        {
            int length = Math.Max(col.Caption.Length, 8);

            for (int r = 0; r < m_reportData.Rows.Count; r++)
            {
                string datum = m_reportData.Rows[r][col].ToString();
                length = Math.Max(length, datum.Length);
            }

            return length;
        }

        /// <summary>
        /// Each cell is cast to its column's DataType, which the non-null column defaults make
        /// safe. The initial sort is applied after all rows are added, and the grid is made
        /// unsortable unless m_bSortable is set.
        /// </summary>
        public void CreateGridRows(GridManager gridMgr)
        {
            for (int r = 0; r < m_reportData.Rows.Count; r++)
            {
                DataRow rd = m_reportData.Rows[r];
                DataGridViewRow row = gridMgr.CreateRow(null);

                foreach (DataColumn col in m_reportData.Columns)
                {
                    if (col.DataType == typeof(string))
                        gridMgr.SetCellValue<string>(row, (GridColumnID)col.Ordinal, (string)rd[col]);
                    else if (col.DataType == typeof(int))
                        gridMgr.SetCellValue<int>(row, (GridColumnID)col.Ordinal, (int)rd[col]);
                    else if (col.DataType == typeof(uint))
                        gridMgr.SetCellValue<uint>(row, (GridColumnID)col.Ordinal, (uint)rd[col]);
                    else if (col.DataType == typeof(DateTime))
                        gridMgr.SetCellValue<DateTime>(row, (GridColumnID)col.Ordinal, (DateTime)rd[col]);
                    else if (col.DataType == typeof(TimeSpan))
                        gridMgr.SetCellValue<TimeSpan>(row, (GridColumnID)col.Ordinal, (TimeSpan)rd[col]);
                    else if (col.DataType == typeof(float))
                        gridMgr.SetCellValue<float>(row, (GridColumnID)col.Ordinal, (float)rd[col]);
                }

                gridMgr.AddNewRow(row);
            }

            if (m_initialSortCol != -1)
            {
                DataColumn col = m_reportData.Columns[m_initialSortCol];
                gridMgr.SetSortColumn((GridColumnID)col.Ordinal);
            }

            if (m_bSortable == false)
                gridMgr.SetGridUnsortable();
        }

        /// <summary>
        /// Cells are written through ToString with no near-zero suppression, so a zero float column
        /// prints its value here while GetRowData shows it blank.
        /// </summary>
        public void SaveAsCSV(string filename)
        {
            using (CsvFile csvFile = new CsvFile())
            {
                csvFile.BeginSave(filename);

                List<string> header = new List<string>();
                foreach (DataColumn col in m_reportData.Columns)
                    header.Add(col.Caption);
                csvFile.WriteHeader(header.ToArray());

                for (int r = 0; r < m_reportData.Rows.Count; r++)
                {
                    List<string> row = new List<string>();
                    foreach (object o in m_reportData.Rows[r].ItemArray)
                        row.Add(o.ToString());
                    csvFile.WriteRow(row.ToArray());
                }
            }
        }

        protected bool m_bShowRowNumbers;
        /// <summary>
        /// Defaults to false, so CreateGridRows locks sorting unless a subclass sets this.
        /// </summary>
        protected bool m_bSortable;
        /// <summary>
        /// -1 means no initial sort column; any other value must be a valid column index.
        /// </summary>
        protected int m_initialSortCol = -1;

        protected DataTable m_reportData = new DataTable();
    }
}
