using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// One authority's foil, epee and saber ratings (weapon classifications or referee ratings) in
    /// the person sync form. Where the external record differs from the local one, both are
    /// offered with the external one selected; otherwise the local rating is only shown.
    /// </summary>
    public class SyncRatingControl : UserControl
    {
        private static readonly Weapon[] s_weapons = { Weapon.Foil, Weapon.Epee, Weapon.Saber };
        private ExternalRating[] m_external = new ExternalRating[3];

        public SyncRatingControl(Authority auth, bool bRefRating)
        {
            RatingAuth = auth;
            IsRefRating = bRefRating;
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        public Authority RatingAuth { get; private set; }

        public bool IsRefRating { get; private set; }

        public string Title
        {
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// The external ratings offered; null when the external record has none for the weapon,
        /// which clears the local rating if selected.
        /// </summary>
        public ExternalRating ExternalFoil { get { return m_external[0]; } }
        public ExternalRating ExternalEpee { get { return m_external[1]; } }
        public ExternalRating ExternalSaber { get { return m_external[2]; } }

        public bool ExternalFoilSelected { get { return IsExternalSelected(0); } }
        public bool ExternalEpeeSelected { get { return IsExternalSelected(1); } }
        public bool ExternalSaberSelected { get { return IsExternalSelected(2); } }

        public bool AnyExternalSelected
        {
            get { return ExternalFoilSelected || ExternalEpeeSelected || ExternalSaberSelected; }
        }

        private bool IsExternalSelected(int ii)
        {
            // The external value is always the first entry of a visible choice.
            return m_choices[ii].Visible && m_choices[ii].SelectedIndex == 0;
        }

        public void SetRatingsToSync(IEnumerable<Rating> internalRatings, IEnumerable<ExternalRating> externalRatings)
        {
            for (int ii = 0; ii < s_weapons.Length; ++ii)
            {
                string internalStr = RatingText(internalRatings, s_weapons[ii]);
                ExternalRating ext = externalRatings == null ? null : externalRatings.FirstOrDefault(r => r.Weapon == s_weapons[ii]);
                string externalStr = ext == null ? "" : ext.Value;
                if (string.Compare(internalStr, externalStr, true) == 0)
                {
                    ShowOnly(ii, internalStr);
                    continue;
                }
                m_external[ii] = ext;
                m_choices[ii].Items.Clear();
                m_choices[ii].Items.Add(Missing(externalStr));
                m_choices[ii].Items.Add(Missing(internalStr));
                m_choices[ii].SelectedIndex = 0;
                m_choices[ii].Visible = true;
                m_labels[ii].Visible = false;
            }
        }

        public void SetRatingsNoSync(IEnumerable<Rating> internalRatings)
        {
            for (int ii = 0; ii < s_weapons.Length; ++ii)
                ShowOnly(ii, RatingText(internalRatings, s_weapons[ii]));
        }

        private void ShowOnly(int ii, string text)
        {
            m_labels[ii].Text = Missing(text);
            m_labels[ii].Visible = true;
            m_choices[ii].Visible = false;
        }

        private static string RatingText(IEnumerable<Rating> ratings, Weapon w)
        {
            Rating r = ratings == null ? null : ratings.FirstOrDefault(rr => rr.Weapon == w);
            return r == null ? "" : r.ToString();
        }

        private static string Missing(string s)
        {
            return string.IsNullOrEmpty(s) ? Strings.SyncItemControl_UnknownOrNone : s;
        }

        #region Component Designer generated code

        private Label lblTitle;
        private Label[] m_labels = new Label[3];
        private ListBox[] m_choices = new ListBox[3];

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label();
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Size = new System.Drawing.Size(140, 40);
            this.Controls.Add(this.lblTitle);
            string[] weapons = { Strings.General_Foil, Strings.General_Epee, Strings.General_Saber };
            for (int ii = 0; ii < 3; ++ii)
            {
                Label lblWeapon = new Label();
                lblWeapon.Location = new System.Drawing.Point(144 + ii * 120, 0);
                lblWeapon.Size = new System.Drawing.Size(116, 14);
                lblWeapon.Text = weapons[ii];
                m_labels[ii] = new Label();
                m_labels[ii].Location = new System.Drawing.Point(144 + ii * 120, 16);
                m_labels[ii].Size = new System.Drawing.Size(116, 20);
                m_choices[ii] = new ListBox();
                m_choices[ii].Location = new System.Drawing.Point(144 + ii * 120, 14);
                m_choices[ii].Size = new System.Drawing.Size(116, 28);
                m_choices[ii].Visible = false;
                this.Controls.Add(lblWeapon);
                this.Controls.Add(m_labels[ii]);
                this.Controls.Add(m_choices[ii]);
            }
            this.Name = "SyncRatingControl";
            this.Size = new System.Drawing.Size(508, 42);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
