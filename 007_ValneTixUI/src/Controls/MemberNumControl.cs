/*
 * Lets the user pick a membership authority from a drop-down list and edit a person's member
 * number for it. Initialize stores the person, fills the authority list once and selects the given
 * authority. Selecting an authority loads the person's existing number for it, or clears the box.
 * Both that selection and text edits call the virtual OnValueChanged hook.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
    public partial class MemberNumControl : UserControl
    {
        [JetBrains.Annotations.UsedImplicitly]
        public MemberNumControl()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        Person m_person;

        public void Initialize(IEnumerable<String> allAuthAbbrs, Person per, String selAuthAbbr)
        {
            m_person = per;

            // The list is filled only on the first call; later calls ignore allAuthAbbrs.
            if (cbAuth.Items.Count == 0)
                foreach (String s in allAuthAbbrs)
                    cbAuth.Items.Add(s);
            
            // Clearing first makes the next assignment raise SelectedIndexChanged even when the
            // abbreviation matches the previous one, so the number box reloads for the new person.
            cbAuth.SelectedItem = null;
            cbAuth.SelectedItem = selAuthAbbr;
        }

        public String SelectedAuthAbbr
        {
            get { return cbAuth.SelectedItem as String; }
        }

        public String SelectedMemberNum
        {
            // Surrounding whitespace is not part of the returned number.
            get { return txtMemNum.Text.Trim(); }
        }

        public static int ColumnWidth
        {
            get { return 162; }
        }

        private void cbAuth_SelectedIndexChanged(object sender, EventArgs e)
        {
            String s = cbAuth.SelectedItem as String;
            Membership m = m_person.GetMembership(s);

            if (m != null)
                txtMemNum.Text = m.MemberNum;
            else
                txtMemNum.Text = "";

            OnValueChanged();
        }

        private void txtMemNum_TextChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Hook with no base behavior, overridden by MemberNumEditingControl.
        /// </summary>
        protected virtual void OnValueChanged()
        {
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return MinimumSize;
        }
    }
}
