/*
 * Edits the start and end times of an event's preliminary schedule in a three-column grid. The
 * constructor builds the columns through GridManager, labels each row by position from a fixed
 * round-name table chosen by IsTeam, and creates each row from its PrelimScheduleItem. OK reads
 * the times back into the items taken from each row's Tag and hands the whole list to
 * SetPrelimSchedule.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValneTix.UI.Forms {
    public partial class EditPrelimScheduleForm : Form, ILocalizable {
        FencingEvent m_event;
        /// <summary>
        /// Assigned in the constructor, which is why later uses apply the ! operator.
        /// </summary>
        GridManager? m_gridMgr;

        public EditPrelimScheduleForm(FencingEvent ev) {
            m_event = ev;

            InitializeComponent();
            FontFixer.FixFonts(this);

            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridItems, false, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);

            gridItems.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridItems.EditMode = DataGridViewEditMode.EditOnEnter;
            gridItems.AllowUserToOrderColumns = false;

            // The round column is read-only, so only the two time columns can be edited.
            var colRound = m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Strings.General_Round, Strings.General_Round);
            m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal0, true);
            m_gridMgr.SetColumnRequired(GridColumnID.ColOrdinal0);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal0);

            var colStart = m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, Strings.EditPrelimScheduleForm_Start_Time, Strings.EditPrelimScheduleForm_Start_Time);
            m_gridMgr.SetColumnRequired(GridColumnID.ColOrdinal1);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal1);

            var colEnd = m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal2, Strings.EditPrelimScheduleForm_End_Time, Strings.EditPrelimScheduleForm_End_Time);
            m_gridMgr.SetColumnRequired(GridColumnID.ColOrdinal2);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal2);

            // Labels are matched to items by index: item i gets rounds[i], so the schedule can
            // have at most 13 items for a team event or 12 otherwise, or the lookup throws. For
            // example, the fourth individual item (index 3) is labelled "T512".
            string[] rounds;
            if (ev.IsTeam) {
                rounds = new string[] { "T64", "T32", "T16", "T1-8", "T9-16", Strings.General_Semifinals, "T5-8", "T9-12", "T13-16", Strings.General_Gold, Strings.General_Bronze, "Pl. 5-8", "Pl. 9-16" };
            } else {
                rounds = new string[] { Strings.EditPrelimScheduleForm_Pool_flight + " 1", Strings.EditPrelimScheduleForm_Pool_flight + " 2", Strings.EditPrelimScheduleForm_Pool_flight + " 3",
                    "T512", "T256", "T128", "T64", "T32", "T16", "T8", Strings.General_Semifinals, Strings.General_Final };
            }

            var items = ev.GetPrelimSchedule();

            for (int i = 0; i < items.Count; i++) {
                PrelimScheduleItem item = items[i];

                // butOk_Click casts row.Tag back to PrelimScheduleItem, so each row is expected to
                // carry its item as the Tag.
                DataGridViewRow row = m_gridMgr.CreateRow(item);

                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal0, rounds[i]);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal1, item.StartTime);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal2, item.EndTime);

                gridItems.Rows.Add(row);
            }

            // Equal fill weights split the grid width evenly across the three columns.
            colRound.FillWeight = 1.0f;
            colRound.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colStart.FillWeight = 1.0f;
            colStart.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colEnd.FillWeight = 1.0f;
            colEnd.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void butOk_Click(object sender, EventArgs e) {
            List<PrelimScheduleItem> items = new List<PrelimScheduleItem>();

            // Rows are read in grid order; with sorting and column reordering disabled, this keeps
            // the order in which items were loaded.
            foreach (DataGridViewRow row in gridItems.Rows) {
                PrelimScheduleItem item = (PrelimScheduleItem)row.Tag;

                String? start = m_gridMgr!.GetCellValue<String>(row, GridColumnID.ColOrdinal1);
                // A cleared cell can come back null, which is stored as an empty string.
                item.StartTime = start ?? "";
                String? endTime = m_gridMgr!.GetCellValue<String>(row, GridColumnID.ColOrdinal2);
                item.EndTime = endTime ?? "";

                items.Add(item);
            }

            // The full list is passed at once, then setting DialogResult closes the modal dialog
            // with OK.
            m_event.SetPrelimSchedule(items);
            DialogResult = DialogResult.OK;
        }
    }
}
