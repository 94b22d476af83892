/*
 * Adapts LetterRatingControl to the DataGridView editing-control contract. The grid supplies
 * itself and a row index, user changes flow through the overridden OnValueChanged to mark the
 * current cell dirty, and the grid reads the result back as text: "U" when unrated, otherwise the
 * rating's ToString.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using System.Drawing;

namespace ValneTix.UI.Controls
{
    class LetterRatingEditingControl : LetterRatingControl, IDataGridViewEditingControl
    {
        DataGridView m_dataGridView;
        bool m_valueChanged = false;
        int m_rowIndex;

        public DataGridView EditingControlDataGridView
        {
            get { return m_dataGridView; }
            set
            {
                m_dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // Each read of Rating asks the presenter to build a new rating, so this getter
                // builds it twice.
                if (Rating == null)
                    return "U";
                else
                    return Rating.ToString();
            }
            set
            {
                // The value is reset to unrated first; only non-empty text not starting with 'U'
                // is then parsed.
                Rating = null;
                String s = value as String;
                if (!String.IsNullOrEmpty(s) && (s[0] != 'U'))
                    Rating = m_pres.OnCreateWeaponRating(m_fact, m_weapon, (String)value);
            }
        }

        public int EditingControlRowIndex
        {
            get { return m_rowIndex; }
            set
            {
                m_rowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get { return m_valueChanged; }
            set
            {
                m_valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return Cursor;
            }
        }

        /// <summary>
        /// Asks the grid to reposition the control after each value change.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return true; }
        }

        protected override void OnValueChanged()
        {
            // Changes made while no grid is attached are not reported.
            if (m_dataGridView != null)
            {
                m_valueChanged = true;
                m_dataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged();
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Keeps Tab, the arrow keys, Home, End and the page keys so the letter and year boxes
            // receive them rather than the grid.
            switch (key & Keys.KeyCode)
            {
                case Keys.Tab:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Next:
                case Keys.Prior:
                    return true;

                default:
                    // Any other key goes to the control only when the grid does not want it.
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// There is nothing to prepare, and selectAll is ignored.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }
    }
}
