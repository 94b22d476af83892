/*
 * Grid cell that stores a rating as text and is edited with LetterRatingEditingControl. When
 * editing starts, the cell passes the owning column's factory and presenter to the editor and
 * loads its current text into it.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
    class LetterRatingCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            LetterRatingEditingControl ctl = (LetterRatingEditingControl)DataGridView.EditingControl;
            LetterRatingColumn column = (LetterRatingColumn)OwningColumn;
            ctl.Initialize(column.WeaponRatingFactory, column.WeaponRatingPresenter);

            String strVal = FormattedValue as String;
            ctl.Weapon = column.Weapon;
            // Empty text or text starting with 'U' means unrated and gives a null rating. Any
            // other text is parsed by the presenter for the column's weapon.
            if (String.IsNullOrEmpty(strVal) || (strVal[0] == 'U'))
                ctl.Rating = null;
            else
                ctl.Rating = column.WeaponRatingPresenter.OnCreateWeaponRating(column.WeaponRatingFactory, column.Weapon, strVal);
        }

        public override Type EditType
        {
            get { return typeof(LetterRatingEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(String); }
        }

        /// <summary>
        /// New rows start as unrated.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get { return "U"; }
        }
    }
}
