/*
 * Adapts MemberNumControl to the DataGridView editing-control contract. The value shown back to
 * the grid is the abbreviation and number, for example "ABC #123". The setter ignores its input,
 * so the editor's state comes only from MemberNumCell calling Initialize. Every change marks the
 * current cell dirty through OnValueChanged.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
    class MemberNumEditingControl : MemberNumControl, IDataGridViewEditingControl
    {
        DataGridView m_dataGridView;
        bool m_valueChanged = false;
        int m_rowIndex;

        public object EditingControlFormattedValue
        {
            // With no authority selected, the abbreviation is empty, giving " #123".
            get { return String.Format("{0} #{1}", SelectedAuthAbbr, SelectedMemberNum); }
            set
            {
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public int EditingControlRowIndex
        {
            get { return m_rowIndex; }
            set
            {
                m_rowIndex = value;
            }
        }

        /// <summary>
        /// Keeps the arrow keys, Home, End and the page keys. Unlike the rating editor, Tab falls
        /// to the default case and goes to the grid when the grid wants it.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            switch (key & Keys.KeyCode)
            {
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
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            // The grid does not reposition this control after value changes.
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return m_dataGridView; }
            set
            {
                m_dataGridView = value;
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

        public System.Windows.Forms.Cursor EditingPanelCursor
        {
            get
            {
                return Cursor;
            }
        }

        /// <summary>
        /// EditingControlDataGridView is used without a null check, so it must be set before any
        /// change fires, including those raised inside Initialize.
        /// </summary>
        protected override void OnValueChanged()
        {
            m_valueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged();
        }
    }
}
