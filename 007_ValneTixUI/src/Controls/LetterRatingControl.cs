/*
 * Edits a rating as a letter plus a year. The letter box lists the factory's RankStrings followed
 * by "U" for unrated; the year box is enabled only while a letter other than U is chosen.
 * Initialize must run before the control is used, and only its first call has any effect. Rating
 * builds a WeaponRating by passing the letter and the year, joined as one string, to the
 * presenter. Changes in either box call the virtual OnValueChanged hook, which subclasses
 * override.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI.Controls
{
    public partial class LetterRatingControl : UserControl
    {
        protected Weapon m_weapon;
        protected IWeaponRatingFactory m_fact;
        protected IWeaponRatingPresenter m_pres;
        /// <summary>
        /// Upper-cased letters in the same order as the letter box items, so a character's index
        /// here is the item index to select.
        /// </summary>
        String m_validLets;
        bool m_bInitialized = false;

        public LetterRatingControl()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        public void Initialize(IWeaponRatingFactory fact, IWeaponRatingPresenter pres)
        {
            // Calls after the first are ignored, even when they pass a different factory or
            // presenter.
            if (m_bInitialized)
                return;
            m_bInitialized = true;

            m_fact = fact;
            m_pres = pres;

            udLetter.Items.AddRange(fact.RankStrings);
            udLetter.Items.Add("U");
            udLetter.SelectedItem = "U";
            numYear.Enabled = false;
            // The year is capped at, and starts from, the current year.
            numYear.Maximum = DateTime.Now.Year;
            numYear.Value = DateTime.Now.Year;

            m_validLets = "";
            // Each rank string must be one character long for indexes to line up. For example,
            // ranks "A", "B" and "C" give "ABCU", and pressing 'c' selects index 2, "C".
            foreach (String s in m_fact.RankStrings)
                m_validLets += s;
            m_validLets += "U";
            m_validLets = m_validLets.ToUpper();
        }

        public Weapon Weapon
        {
            get { return m_weapon; }
            set { m_weapon = value; }
        }

        public WeaponRating Rating
        {
            get
            {
                String s = udLetter.SelectedItem as String;
                // No selection, or U, means unrated and gives null.
                if (String.IsNullOrEmpty(s) || (s == "U"))
                    return null;
                else
                    return m_pres.OnCreateWeaponRating(m_fact, m_weapon, s + numYear.Value.ToString());
            }
            set
            {
                if (value == null)
                    udLetter.SelectedItem = "U";
                else
                {
                    // The letter is set first, which enables the year box through its handler, and
                    // then the year is set.
                    udLetter.SelectedItem = LetterRatingFactory.GetLetterFromRating(value).ToString();
                    numYear.Value = value.Year;
                }
            }
        }

        public static int ColumnWidth
        {
            get { return 100; }
        }

        /// <summary>
        /// Hook with no base behavior. LetterRatingEditingControl overrides it to mark the grid
        /// cell dirty.
        /// </summary>
        protected virtual void OnValueChanged()
        {
        }

        /// <summary>
        /// The preferred size is always MinimumSize, whatever size is proposed.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return MinimumSize;
        }

    #region UI Handlers
        private void udLetter_SelectedItemChanged(object sender, EventArgs e)
        {
            String s = udLetter.SelectedItem as String;
            if (String.IsNullOrEmpty(s))
                s = "U";

            // Choosing U disables the year box and resets it, so a later letter choice starts from
            // the current year.
            if (s == "U")
            {
                numYear.Enabled = false;
                numYear.Value = DateTime.Now.Year;
            }
            else
            {
                numYear.Enabled = true;
            }

            OnValueChanged();
        }

        private void numYear_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        private void RatingKeypress(object sender, KeyPressEventArgs e)
        {
            // Keys are matched case-insensitively; an unknown key changes nothing. Handled is
            // always set, so no typed text reaches the letter box.
            int index = m_validLets.IndexOf(Char.ToUpper(e.KeyChar));
            if (index != -1)
                ((DomainUpDown)sender).SelectedIndex = index;
            e.Handled = true;
        }

        private void InhibitYearKeypress(object sender, KeyPressEventArgs e)
        {
            // Years cannot be typed; only the spinner changes them.
            e.Handled = true;
        }
    #endregion
    }
}
