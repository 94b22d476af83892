/*
 * Grid cell for a membership number, edited with MemberNumEditingControl. When editing starts, it
 * gets the person and authority from the row's Tag: an Individual supplies its fencer and
 * membership authority; any other Tag is treated as a Referee, which supplies its person and the
 * tournament's authority. These, together with the column's abbreviation list, initialize the
 * editor.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
    class MemberNumCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            MemberNumEditingControl ctl = (MemberNumEditingControl)DataGridView.EditingControl;
            MemberNumColumn column = (MemberNumColumn)OwningColumn;

            Person p;
            String authAbbr;
            Individual ind = OwningRow.Tag as Individual;
            if (ind != null)
            {
                p = ind.Fencer;
                authAbbr = ind.MembershipAuthority.Abbreviation;
            }
            else
            {
                // A Tag that is neither an Individual nor a Referee makes this cast throw.
                Referee r = (Referee)OwningRow.Tag;
                p = r.Person;
                authAbbr = r.ParentTournament.Authority.Abbreviation;
            }

            ctl.Initialize(column.AllAuthAbbrs, p, authAbbr);
        }

        public override Type EditType
        {
            get { return typeof(MemberNumEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(String); }
        }

        public override object DefaultNewRowValue
        {
            // New rows start empty.
            get { return ""; }
        }
    }
}
