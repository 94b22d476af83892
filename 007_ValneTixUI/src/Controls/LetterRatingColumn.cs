/*
 * Grid column whose cells are LetterRatingCell. It holds the weapon, rating factory and presenter
 * that each cell hands to its editor when editing begins. Its minimum width is
 * LetterRatingControl.ColumnWidth (100), so the editor fits in the column.
 */
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Controls
{
    public class LetterRatingColumn : DataGridViewColumn
    {
        Weapon m_weapon;
        IWeaponRatingFactory m_factory;
        IWeaponRatingPresenter m_pres;

        public LetterRatingColumn(Weapon w, IWeaponRatingFactory fact, IWeaponRatingPresenter pres)
            : base(new LetterRatingCell())
        {
            m_weapon = w;
            m_factory = fact;
            m_pres = pres;
            MinimumWidth = LetterRatingControl.ColumnWidth;
        }

        public Weapon Weapon
        {
            get { return m_weapon; }
        }

        public IWeaponRatingFactory WeaponRatingFactory
        {
            get { return m_factory; }
        }

        public IWeaponRatingPresenter WeaponRatingPresenter
        {
            get { return m_pres; }
        }
    }
}
