/*
 * Loads the presenter's person into the controls, then on OK parses, validates and checks the
 * input before any field of the person is changed. The per-weapon rating lists are filled from the
 * authority data. A bad birth value, a failed validation, a cancelled similar-name check or an
 * unparsable classification each return early, leaving the person untouched and the dialog open.
 * After the checks, the presenter records the changes, the person's fields, memberships and
 * ratings are written, and OnAcceptChanges comes last. New-club buttons go through the presenter,
 * which calls back EditNewClub and UpdateClubList.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Edits one person of the database (fencer or referee): name, personal data, affiliations,
    /// the membership, weapon classifications and referee ratings under the given authority. An ID
    /// that matches no person creates a new one. EditedPersonID holds the saved person's ID.
    /// </summary>
    internal class EditPersonForm : FTForm, IEditPersonView, ILocalizable
    {
        /// <summary>
        /// Fixed weapon order: index ii here is the same index into m_weapRatings and m_refRatings,
        /// so all three arrays must stay in foil, epee, saber order.
        /// </summary>
        private static readonly Weapon[] s_weapons = { Weapon.Foil, Weapon.Epee, Weapon.Saber };

        private EditPersonPresenter m_pres;
        private Authority m_auth;
        private IAuthorityData m_authData;
        /// <summary>
        /// Classification boxes, one per entry of s_weapons and in the same order; DropDown style,
        /// so free text can be typed.
        /// </summary>
        private ComboBox[] m_weapRatings;
        /// <summary>
        /// Referee rating boxes, parallel to s_weapons; DropDownList style, so only listed strings
        /// can be chosen.
        /// </summary>
        private ComboBox[] m_refRatings;

        public EditPersonForm(IUnitOfWork uow, long id, Authority auth, Tournament t)
        {
            // The presenter is built first because it supplies the Person that fills the controls
            // below.
            m_pres = new EditPersonPresenter(this, uow, id, t, auth.Abbreviation, UIPreferences.DefaultCountryAbbr,
                UIPreferences.DefaultDivisionAbbr, UIPreferences.DefaultClubID);
            SetPresenter(m_pres);
            m_auth = auth;
            // Decides whether divisions, classifications and referee ratings are offered at all.
            m_authData = AuthDataFactory.GetAuthData(auth);

            InitializeComponent();
            FontFixer.FixFonts(this);
            // Built after InitializeComponent has created the boxes; the order matches s_weapons.
            m_weapRatings = new ComboBox[] { cbFoil, cbEpee, cbSaber };
            m_refRatings = new ComboBox[] { cbRefFoil, cbRefEpee, cbRefSaber };

            Person p = m_pres.Person;
            txtFirst.Text = p.FirstName;
            txtMiddle.Text = p.MiddleName;
            txtLast.Text = p.LastName;
            txtSuffix.Text = p.Suffix;
            txtNick.Text = p.NickName;
            cbGender.Items.AddRange(new object[] { Strings.General_Male, Strings.General_Female });
            // Index 0 is male here, and butOk_Click reads index 0 as male, so the item order must
            // not change.
            cbGender.SelectedIndex = p.IsMale ? 0 : 1;
            cbHand.Items.AddRange(new object[] { Strings.General_Right, Strings.General_Left });
            cbHand.SelectedIndex = p.IsLeftHanded ? 1 : 0;
            if (UIPreferences.BirthYearsOnly)
            {
                lblBirth.Text = Strings.EditPersonForm_BirthYear;
                // A stored year of 0 shows as blank, and butOk_Click reads blank as an unknown
                // birth date.
                txtBirth.Text = p.BirthYear == 0 ? "" : p.BirthYear.ToString();
            }
            else
            {
                lblBirth.Text = Strings.EditPersonForm_Birthdate;
                txtBirth.Text = p.BirthDate.HasValue ? p.BirthDate.Value.ToShortDateString() : "";
            }
            chkVerified.Checked = p.BirthdateVerified;

            FillClubLists();
            cbClub1.SelectedItem = p.Club1;
            cbClub2.SelectedItem = p.Club2;

            // The leading blank entry stands for no division; reading it back with "as Division"
            // yields null.
            cbDivision.Items.Add("");
            if (m_authData.HasDivisions)
                cbDivision.Items.AddRange(m_pres.GetDivisionList(auth.Abbreviation).Where(d => d != null).ToArray());
            cbDivision.Enabled = m_authData.HasDivisions;
            // A division missing from the list, or none at all, falls back to the blank entry.
            SelectOrFirst(cbDivision, p.Division);

            cbCountry.Items.Add("");
            cbCountry.Items.AddRange(m_pres.OnGetCountryList(false).ToArray());
            SelectOrFirst(cbCountry, p.Country);

            lblMemNum.Text = auth.Abbreviation + " " + Strings.EditFencerForm_MemberNum;
            // Without a membership for this authority the number and expiration boxes stay empty.
            Membership mem = p.GetMembership(auth);
            if (mem != null)
            {
                txtMemNum.Text = mem.MemberNum;
                txtMemExp.Text = mem.ExpirationDate.HasValue ? mem.ExpirationDate.Value.ToShortDateString() : "";
            }

            for (int ii = 0; ii < s_weapons.Length; ++ii)
            {
                // Authorities without classifications leave these lists empty and disabled.
                if (m_authData.WeaponRatingFactory != null)
                {
                    // The current classification is set as Text, not SelectedItem, so a value
                    // missing from RankStrings still shows.
                    m_weapRatings[ii].Items.AddRange(m_authData.WeaponRatingFactory.RankStrings);
                    WeaponRating wr = p.GetWeaponRating(s_weapons[ii], auth);
                    m_weapRatings[ii].Text = wr == null ? "" : wr.ToString();
                }
                else
                    m_weapRatings[ii].Enabled = false;

                // The blank first entry means no referee rating and is the fallback choice below.
                m_refRatings[ii].Items.Add("");
                if (m_authData.RefRatingFactory != null)
                {
                    m_refRatings[ii].Items.AddRange(m_authData.RefRatingFactory.RankStrings.ToArray());
                    RefRating rr = m_pres.GetRefRating(s_weapons[ii], auth);
                    // Setting SelectedItem to a string that is not in the list leaves
                    // SelectedIndex at -1, which the next check turns into the blank entry.
                    m_refRatings[ii].SelectedItem = rr == null ? "" : rr.ToString();
                }
                if (m_refRatings[ii].SelectedIndex < 0)
                    m_refRatings[ii].SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The ID of the person edited; for a new person it is set once the person is saved.
        /// </summary>
        public long EditedPersonID
        {
            get { return m_pres.Person.ID; }
        }

        /// <summary>
        /// Selects item, or the first entry when item is null or not in the list. For example, a
        /// club no longer in cbClub1 gives index -1, which becomes 0, the blank entry.
        /// </summary>
        private static void SelectOrFirst(ComboBox cb, object item)
        {
            cb.SelectedItem = item;
            if (cb.SelectedIndex < 0)
                cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds both club lists with a blank entry first and keeps each box's choice where that
        /// club is still listed.
        /// </summary>
        private void FillClubLists()
        {
            // The choices are saved before Items.Clear, which would drop them.
            object sel1 = cbClub1.SelectedItem;
            object sel2 = cbClub2.SelectedItem;
            IEnumerable<FencingClub> clubs = m_pres.OnGetClubList();
            foreach (ComboBox cb in new ComboBox[] { cbClub1, cbClub2 })
            {
                cb.Items.Clear();
                cb.Items.Add("");
                cb.Items.AddRange(clubs.ToArray());
            }
            SelectOrFirst(cbClub1, sel1);
            SelectOrFirst(cbClub2, sel2);
        }

        #region IEditPersonView

        /// <summary>
        /// Opens the club dialog for a new club (ID 0) and returns the saved club's ID, or 0 when
        /// the dialog is not closed with OK.
        /// </summary>
        public long EditNewClub()
        {
            using (EditClubForm dlg = new EditClubForm(m_pres.UnitOfWork, 0, m_authData))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return 0;
                return dlg.EditedClubID;
            }
        }

        /// <summary>
        /// clubNum 1 means cbClub1; any other value selects in cbClub2.
        /// </summary>
        public void UpdateClubList(FencingClub newClub, int clubNum)
        {
            FillClubLists();
            // The new club replaces the choice in the slot it was created for.
            SelectOrFirst(clubNum == 1 ? cbClub1 : cbClub2, newClub);
        }

        #endregion

        private void butNewClub1_Click(object sender, EventArgs e)
        {
            m_pres.OnNewClub1();
        }

        private void butNewClub2_Click(object sender, EventArgs e)
        {
            m_pres.OnNewClub2();
        }

        /// <summary>
        /// Any early return here leaves DialogResult unset, so the dialog stays open and the person
        /// is unchanged.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            Person p = m_pres.Person;
            string first = txtFirst.Text.Trim();
            string last = txtLast.Text.Trim();
            bool bIsMale = cbGender.SelectedIndex == 0;
            // The blank entry is a string, so "as" gives null for no club.
            FencingClub club1 = cbClub1.SelectedItem as FencingClub;
            FencingClub club2 = cbClub2.SelectedItem as FencingClub;
            string memNum = txtMemNum.Text.Trim();

            // Birth date or year: empty means unknown.
            DateTime? birthDate = null;
            string birth = txtBirth.Text.Trim();
            if (birth.Length > 0)
            {
                if (UIPreferences.BirthYearsOnly)
                {
                    int year;
                    // Accepts only whole years from DateTimeUtil.MinDate.Year up to the current
                    // year.
                    if (!int.TryParse(birth, out year) || year < DateTimeUtil.MinDate.Year || year > DateTime.Now.Year)
                    {
                        UIUtil.ShowWarning(Strings.EditPersonForm_InvalidBirthYear);
                        return;
                    }
                    // The month and day of a known date are kept when only the year is shown.
                    birthDate = p.BirthDate.HasValue && p.BirthYear == year ? p.BirthDate : new DateTime(year, 1, 1);
                }
                else
                {
                    DateTime dt;
                    // Parsed with the current culture, the same culture ToShortDateString used to
                    // show the date.
                    if (!DateTime.TryParse(birth, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                    {
                        UIUtil.ShowWarning(Strings.EditPersonForm_Birthdate + ": " + birth);
                        return;
                    }
                    birthDate = dt;
                }
            }
            DateTime? memExp = null;
            DateTime exp;
            // An empty or unparsable expiration date becomes null without any warning.
            if (DateTime.TryParse(txtMemExp.Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out exp))
                memExp = exp;

            try
            {
                m_pres.ValidateName(first, last);
                m_pres.ValidateClubs(club1, club2);
                // The member number is validated only when one was entered.
                if (memNum.Length > 0)
                    m_pres.ValidateMemberNum(m_auth, memNum);
            }
            catch (FTValidationException fte)
            {
                UIUtil.ShowValidationError(fte);
                return;
            }

            // A new name close to someone already in the database is only kept when the user
            // accepts it in the similar-fencer list.
            if (first != p.FirstName || last != p.LastName)
            {
                // ToList runs the search once for both the Any check and the dialog.
                IEnumerable<Person> similar = m_pres.GetSimilarPeople(first, last, txtNick.Text.Trim(), bIsMale).ToList();
                if (similar.Any())
                {
                    using (SimilarFencerForm dlg = new SimilarFencerForm(similar))
                    {
                        // Only Cancel aborts; any other result keeps the new name.
                        if (dlg.ShowDialog() == DialogResult.Cancel)
                            return;
                    }
                }
            }

            // Ratings are checked before anything is changed on the person.
            WeaponRating[] newRatings = new WeaponRating[s_weapons.Length];
            // With no classification factory the loop does not run and every entry of newRatings
            // stays null.
            for (int ii = 0; ii < s_weapons.Length && m_authData.WeaponRatingFactory != null; ++ii)
            {
                string str = m_weapRatings[ii].Text.Trim();
                // A blank box or the factory's unrated string leaves a null entry, meaning no
                // classification.
                if (str.Length == 0 || str == m_authData.WeaponRatingFactory.UnratedStr)
                    continue;
                try
                {
                    // A throwing or null result both count as invalid text; the warning shows the
                    // text and nothing is saved.
                    newRatings[ii] = m_pres.OnCreateWeaponRating(m_authData.WeaponRatingFactory, s_weapons[ii], str);
                }
                catch (Exception)
                {
                    newRatings[ii] = null;
                }
                if (newRatings[ii] == null)
                {
                    UIUtil.ShowWarning(Strings.EditPersonForm_WeaponClassifications + ": " + str);
                    return;
                }
            }

            // Called while the person still holds its old values; the result is handed to
            // OnAcceptChanges at the end.
            bool bReSnapshot = m_pres.RecordChanges(first, last, txtMiddle.Text.Trim(), txtSuffix.Text.Trim(), txtNick.Text.Trim(),
                bIsMale, birthDate, club1, club2, cbDivision.SelectedItem as Division, cbCountry.SelectedItem as Country);

            p.FirstName = first;
            p.LastName = last;
            p.MiddleName = txtMiddle.Text.Trim();
            p.Suffix = txtSuffix.Text.Trim();
            p.NickName = txtNick.Text.Trim();
            p.IsMale = bIsMale;
            // Index 1 is left-handed, matching the item order set in the constructor.
            p.IsLeftHanded = cbHand.SelectedIndex == 1;
            p.BirthDate = birthDate;
            p.BirthdateVerified = chkVerified.Checked;
            p.SetClubs(club1, club2);
            p.Division = cbDivision.SelectedItem as Division;
            p.Country = cbCountry.SelectedItem as Country;

            // Only the membership of this form's authority is edited; the others are kept.
            List<Membership> mems = p.Memberships.Where(m => m.Authority != m_auth).ToList();
            if (memNum.Length > 0)
            {
                Membership old = p.GetMembership(m_auth);
                Membership mem = new Membership(m_auth);
                mem.MemberNum = memNum;
                mem.ExpirationDate = memExp;
                // The rebuilt membership keeps the old local and regional flags; with no old
                // membership, local is allowed and regional is not.
                mem.CanFenceLocal = old == null || old.CanFenceLocal;
                mem.CanFenceRegional = old != null && old.CanFenceRegional;
                mems.Add(mem);
            }
            m_pres.OnUpdateMemberships(mems);

            for (int ii = 0; ii < s_weapons.Length; ++ii)
            {
                if (m_authData.WeaponRatingFactory != null)
                {
                    // Compared with the classification still on the person, so an unchanged value
                    // is neither recorded nor set again.
                    WeaponRating old = p.GetWeaponRating(s_weapons[ii], m_auth);
                    if (newRatings[ii] == null && old != null)
                    {
                        m_pres.RecordWeaponRatingChange(s_weapons[ii], null);
                        m_pres.OnClearWeaponRating(s_weapons[ii], m_auth);
                    }
                    else if (newRatings[ii] != null && newRatings[ii] != old)
                    {
                        m_pres.RecordWeaponRatingChange(s_weapons[ii], newRatings[ii]);
                        m_pres.OnSetWeaponRating(newRatings[ii]);
                    }
                }

                // A referee rating is only touched when its choice was changed.
                string refStr = m_refRatings[ii].SelectedItem as string;
                RefRating oldRef = m_pres.GetRefRating(s_weapons[ii], m_auth);
                if (refStr == (oldRef == null ? "" : oldRef.ToString()))
                    continue;
                if (string.IsNullOrEmpty(refStr))
                    m_pres.ClearRefRating(s_weapons[ii], m_auth);
                else
                    m_pres.SetRefRating(m_authData.RefRatingFactory, s_weapons[ii], refStr, m_auth);
            }

            // Called after every change to the person, memberships and ratings has been made.
            m_pres.OnAcceptChanges(bReSnapshot);
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private Label lblFirst, lblMiddle, lblLast, lblSuffix, lblNick, lblGender, lblHand, lblBirth;
        private Label lblClub1, lblClub2, lblDivision, lblCountry, lblMemNum, lblMemExp;
        private Label lblWeapRatings, lblRefRatings;
        private TextBox txtFirst, txtMiddle, txtLast, txtSuffix, txtNick, txtBirth, txtMemNum, txtMemExp;
        private ComboBox cbGender, cbHand, cbClub1, cbClub2, cbDivision, cbCountry;
        private ComboBox cbFoil, cbEpee, cbSaber, cbRefFoil, cbRefEpee, cbRefSaber;
        private CheckBox chkVerified;
        private Button butNewClub1, butNewClub2, butOk, butCancel;

        /// <summary>
        /// Lays out two columns 324 pixels apart with rows every 28 pixels through AddField; the
        /// rating boxes sit on rows 7 and 8 of the right side.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // The left column holds name and personal data, the right column affiliations.
            // 
            AddField(ref lblLast, Strings.EditFencerForm_LastName, ref txtLast, 0, 0);
            AddField(ref lblFirst, Strings.EditFencerForm_FirstName, ref txtFirst, 0, 1);
            AddField(ref lblMiddle, Strings.EditFencerForm_Middle, ref txtMiddle, 0, 2);
            AddField(ref lblSuffix, Strings.EditFencerForm_Suffix, ref txtSuffix, 0, 3);
            AddField(ref lblNick, Strings.EditFencerForm_Nickname, ref txtNick, 0, 4);
            AddField(ref lblGender, Strings.EditFencerForm_Gender, ref cbGender, 0, 5);
            AddField(ref lblHand, Strings.GridColumnHeader_Hand, ref cbHand, 0, 6);
            AddField(ref lblBirth, Strings.EditFencerForm_Birthdate, ref txtBirth, 0, 7);
            this.chkVerified = new CheckBox();
            this.chkVerified.Location = new System.Drawing.Point(120, 12 + 8 * 28);
            this.chkVerified.Size = new System.Drawing.Size(200, 22);
            this.chkVerified.Text = Strings.GridColumnHeader_Verified;
            this.Controls.Add(this.chkVerified);

            AddField(ref lblClub1, Strings.EditFencerForm_PrimaryClub, ref cbClub1, 1, 0);
            AddField(ref lblClub2, Strings.EditFencerForm_SecondaryClub, ref cbClub2, 1, 1);
            AddField(ref lblDivision, Strings.EditFencerForm_Division, ref cbDivision, 1, 2);
            AddField(ref lblCountry, Strings.EditFencerForm_Country, ref cbCountry, 1, 3);
            AddField(ref lblMemNum, Strings.EditFencerForm_MemberNum, ref txtMemNum, 1, 4);
            AddField(ref lblMemExp, Strings.EditFencerForm_ExpirationDate, ref txtMemExp, 1, 5);
            this.cbClub1.Width = this.cbClub2.Width = 150;
            this.butNewClub1 = new Button();
            this.butNewClub1.Location = new System.Drawing.Point(590, 10);
            this.butNewClub1.Size = new System.Drawing.Size(70, 23);
            this.butNewClub1.Text = Strings.EditFencerForm_NewClub;
            this.butNewClub1.Click += new EventHandler(this.butNewClub1_Click);
            this.butNewClub2 = new Button();
            this.butNewClub2.Location = new System.Drawing.Point(590, 38);
            this.butNewClub2.Size = new System.Drawing.Size(70, 23);
            this.butNewClub2.Text = Strings.EditFencerForm_NewClub;
            this.butNewClub2.Click += new EventHandler(this.butNewClub2_Click);
            this.Controls.Add(this.butNewClub1);
            this.Controls.Add(this.butNewClub2);

            // Ratings: one row each for classifications and referee ratings, foil, epee, saber.
            this.lblWeapRatings = NewLabel(Strings.EditPersonForm_WeaponClassifications, 336, 15 + 7 * 28, 100);
            this.lblRefRatings = NewLabel(Strings.EditRefereeForm_Ratings, 336, 15 + 8 * 28, 100);
            this.cbFoil = NewRatingBox(0, 7, ComboBoxStyle.DropDown);
            this.cbEpee = NewRatingBox(1, 7, ComboBoxStyle.DropDown);
            this.cbSaber = NewRatingBox(2, 7, ComboBoxStyle.DropDown);
            this.cbRefFoil = NewRatingBox(0, 8, ComboBoxStyle.DropDownList);
            this.cbRefEpee = NewRatingBox(1, 8, ComboBoxStyle.DropDownList);
            this.cbRefSaber = NewRatingBox(2, 8, ComboBoxStyle.DropDownList);
            NewLabel(Strings.General_Foil, 440, 15 + 6 * 28, 70);
            NewLabel(Strings.General_Epee, 516, 15 + 6 * 28, 70);
            NewLabel(Strings.General_Saber, 592, 15 + 6 * 28, 70);
            foreach (ComboBox cb in new ComboBox[] { cbGender, cbHand, cbClub1, cbClub2, cbDivision, cbCountry })
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // butOk
            // 
            this.butOk = new Button();
            this.butOk.Location = new System.Drawing.Point(504, 282);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel = new Button();
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(585, 282);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // EditPersonForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(672, 319);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPersonForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.EditFencerForm_Title;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places the label and control of one grid cell. For example, col 1, row 2 puts the label
        /// at (336, 71) and a 220-wide field at (444, 68).
        /// </summary>
        private void AddField<T>(ref Label lbl, string text, ref T field, int col, int row) where T : Control, new()
        {
            lbl = NewLabel(text, 12 + col * 324, 15 + row * 28, 104);
            field = new T();
            field.Location = new System.Drawing.Point(120 + col * 324, 12 + row * 28);
            field.Size = new System.Drawing.Size(col == 0 ? 190 : 220, 21);
            this.Controls.Add(field);
        }

        private Label NewLabel(string text, int x, int y, int width)
        {
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Size = new System.Drawing.Size(width, 20);
            lbl.Text = text;
            this.Controls.Add(lbl);
            return lbl;
        }

        /// <summary>
        /// Places a rating box under its weapon header: x is 440, 516 or 592 for foil, epee and
        /// saber; row 7 gives y 208.
        /// </summary>
        private ComboBox NewRatingBox(int weapon, int row, ComboBoxStyle style)
        {
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = style;
            cb.Location = new System.Drawing.Point(440 + weapon * 76, 12 + row * 28);
            cb.Size = new System.Drawing.Size(70, 21);
            this.Controls.Add(cb);
            return cb;
        }

        #endregion
    }
}
