using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Controls behavior of a RefereeSearchControl
    /// </summary>
    internal class RefereeSearchControlManager
    {
        /// <summary>
        /// Delegate type for OnNewSearch event
        /// </summary>
        /// <param name="psc">Person search criteria</param>
        /// <param name="maxResults">Maximum results to return</param>
        public delegate void UpdateSearchFunc(PersonSearchCriteria psc, int maxResults);

        /// <summary>
        /// Called when the control wants to present a new search
        /// </summary>
        public event UpdateSearchFunc OnNewSearch;

        /// <summary>
        /// Delegate for OnClearSearch event
        /// </summary>
        public delegate void ClearSearchFunc();

        /// <summary>
        /// Called when the control wants to clear its displayed list
        /// </summary>
        public event ClearSearchFunc OnClearSearch;

        IAuthorityData m_authData;
        IRefRatingEditor m_pres;

        TextBox m_txtFirstName;
        TextBox m_txtLastName;
        TextBox m_txtNickName;
        ComboBox m_cbWeapon;
        ComboBox m_cbRatingOp;
        ComboBox m_cbRating;
        ComboBox m_cbCountry;
        ComboBox m_cbDivision;
        ComboBox m_cbClub;
        TextBox m_txtMemNum;
        ComboBox m_cbTop;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="txtFirstName">First name text box</param>
        /// <param name="txtLastName">Last name text box</param>
        /// <param name="txtNickName">Nick name text box</param>
        /// <param name="cbWeapon">Weapon combo box</param>
        /// <param name="cbRatingOp">Rating operator combo box</param>
        /// <param name="cbRating">Rating combo box</param>
        /// <param name="cbCountry">Country combo box</param>
        /// <param name="cbDivision">Division combo box</param>
        /// <param name="cbClub">Club combo box</param>
        /// <param name="txtMemNum">Membership number text box</param>
        /// <param name="butClear">Clear button</param>
        /// <param name="butSearch">Search button</param>
        /// <param name="cbTop">Top combo box</param>
        /// <param name="authData">Active authority data</param>
        /// <param name="pres">Editor presenter interface</param>
        public RefereeSearchControlManager(TextBox txtFirstName, TextBox txtLastName, TextBox txtNickName,
            ComboBox cbWeapon, ComboBox cbRatingOp, ComboBox cbRating,
            ComboBox cbCountry, ComboBox cbDivision, ComboBox cbClub,
            TextBox txtMemNum, Button butClear, Button butSearch, ComboBox cbTop,
            IAuthorityData authData, IRefRatingEditor pres)
        {
            m_authData = authData;
            m_pres = pres;

            m_txtFirstName = txtFirstName;
            m_txtLastName = txtLastName;
            m_txtNickName = txtNickName;
            m_cbWeapon = cbWeapon;
            m_cbRatingOp = cbRatingOp;
            m_cbRating = cbRating;
            m_cbCountry = cbCountry;
            m_cbDivision = cbDivision;
            m_cbClub = cbClub;
            m_txtMemNum = txtMemNum;
            m_cbTop = cbTop;

            // Item order is fixed: butSearch_Click maps index 0 to any weapon and 1, 2, 3 to foil,
            // epee and sabre.
            m_cbWeapon.Items.Clear();
            m_cbWeapon.Items.AddRange(new object[]
            {
                Properties.Strings.RefereeSearchControlManager_AnyWeapon,
                Properties.Strings.General_Foil, Properties.Strings.General_Epee, Properties.Strings.General_Saber
            });

            // Index order is relied on: 0 = "is", 1 = "is at most", 2 = "is at least". ResetAll
            // and butSearch_Click treat index 2 as the default.
            m_cbRatingOp.Items.Clear();
            m_cbRatingOp.Items.AddRange(new object[]
            {
                Properties.Strings.RefereeSearchControlManager_RatingIs,
                Properties.Strings.RefereeSearchControlManager_RatingIsAtMost,
                Properties.Strings.RefereeSearchControlManager_RatingIsAtLeast
            });

            // "Unrated" must stay at index 0, with authority ranks after it. The search code reads
            // index 0 as "no rank".
            m_cbRating.Items.Clear();
            m_cbRating.Items.Add(Properties.Strings.RefereeSearchControlManager_RatingUnrated);
            m_cbRating.Items.AddRange(authData.RefRatingFactory.RankStrings.ToArray());

            // Only the name boxes run a search on Enter; the membership number box does not.
            m_txtFirstName.KeyUp += TextBox_KeyUp;
            m_txtLastName.KeyUp += TextBox_KeyUp;
            m_txtNickName.KeyUp += TextBox_KeyUp;

            butClear.Click += butClear_Click;
            butSearch.Click += butSearch_Click;
        }

        #region Public functions

        /// <summary>
        /// Initialize the control, passing its two "sticky" lists
        /// </summary>
        /// <param name="clubList">List of clubs, returned from the search tab</param>
        /// <param name="divisionList">List of divisions, returned from the search tab</param>
        /// <param name="countryList">List of countries, returned from the search tab</param>
        public void Init(IEnumerable<FencingClub> clubList, IEnumerable<Division> divisionList, IEnumerable<Country> countryList)
        {
            // Passing null selects the "All clubs" placeholder rather than keeping an earlier
            // choice.
            RefreshClubList(clubList, null);

            // Country and division items are appended without clearing, so calling Init a second
            // time would list each entry twice.
            m_cbCountry.Items.Add(Properties.Strings.RefereeSearchControlManager_AllCountries);
            foreach (Country c in countryList)
            {
                if (c != null)
                {
                    m_cbCountry.Items.Add(c);
                }
            }
            // Country items are shown by their abbreviation through cbCountry_Format; the
            // placeholder string is shown as is.
            m_cbCountry.FormattingEnabled = true;
            m_cbCountry.Format += cbCountry_Format;

            m_cbDivision.Items.Add(Properties.Strings.RefereeSearchControlManager_AllDivisions);
            foreach (Division d in divisionList)
            {
                if (d != null)
                    m_cbDivision.Items.Add(d);
            }
            // Only the "All divisions" placeholder is present, so there is nothing to choose from.
            if (m_cbDivision.Items.Count < 2)
                m_cbDivision.Enabled = false;

            // This must run after the lists are filled, because it selects index 0 in each combo
            // box.
            ResetAll();
        }

        void ResetAll()
        {
            m_txtFirstName.Text = "";
            m_txtLastName.Text = "";
            m_txtNickName.Text = "";
            m_txtMemNum.Text = "";
            m_cbWeapon.SelectedIndex = 0;
            // "At least" plus "Unrated" (index 0) is the neutral default. butSearch_Click checks
            // for exactly these indices to decide that no rating filter is wanted.
            m_cbRatingOp.SelectedIndex = 2;
            m_cbRating.SelectedIndex = 0;
            m_cbClub.SelectedIndex = 0;
            m_cbDivision.SelectedIndex = 0;
            m_cbCountry.SelectedIndex = 0; // "All countries"
            // This is the same default that butSearch_Click applies when the Top box holds zero or
            // no number.
            m_cbTop.Text = "500";
        }

        /// <summary>
        /// Refreshes the "sticky" list of clubs
        /// </summary>
        /// <param name="clubList">List of clubs, returned from the search tab</param>
        public void RefreshClubList(IEnumerable<FencingClub> clubList)
        {
            // This is null when the "All clubs" string is selected, so the refresh then falls back
            // to index 0.
            FencingClub selClub = m_cbClub.SelectedItem as FencingClub;
            RefreshClubList(clubList, selClub);
        }

        /// <summary>
        /// Refreshes the displayed list of clubs
        /// </summary>
        /// <param name="clubList">List of clubs, returned from the search tab</param>
        /// <param name="selClub">Club to set as selected once the list is updated</param>
        void RefreshClubList(IEnumerable<FencingClub> clubList, FencingClub selClub)
        {
            // The placeholder is re-added first so that it stays at index 0 after every refresh.
            m_cbClub.Items.Clear();
            m_cbClub.Items.Add(Properties.Strings.RefereeSearchControlManager_AllClubs);
            foreach (FencingClub c in clubList)
            {
                if (c != null)
                    m_cbClub.Items.Add(c);
            }

            if (selClub == null)
                m_cbClub.SelectedIndex = 0; // "All clubs"
            else
                m_cbClub.SelectedItem = selClub;
        }

        #endregion // Public functions

        #region Control event handlers

        // User pressed Enter while an edit was active
        void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true; // prevents ding, since this came from the keyboard
                // Enter triggers the same path as clicking Search.
                butSearch_Click(sender, e);
            }
        }

        // Clear button pressed
        void butClear_Click(object sender, EventArgs e)
        {
            ResetAll();

            // The criteria are reset before listeners are told, so any handler that reads the
            // controls sees the default state.
            OnClearSearch?.Invoke();
        }

        // Combo box is about to display an item, format it
        void cbCountry_Format(object sender, ListControlConvertEventArgs e)
        {
            Country c = e.ListItem as Country;
            if (c != null)
            {
                e.Value = c.NameAbbr;
            }
        }

        // Search button
        void butSearch_Click(object sender, EventArgs e)
        {
            PersonSearchCriteria psc = new PersonSearchCriteria();

            string str = m_txtFirstName.Text.Trim();
            if (!String.IsNullOrEmpty(str))
                psc.FirstName = str;

            str = m_txtLastName.Text.Trim();
            if (!String.IsNullOrEmpty(str))
                psc.LastName = str;

            str = m_txtNickName.Text.Trim();
            if (!String.IsNullOrEmpty(str))
                psc.NickName = str;

            // When a placeholder string is selected, "as" yields null, which leaves that field
            // unfiltered.
            psc.Country = m_cbCountry.SelectedItem as Country;
            psc.Division = m_cbDivision.SelectedItem as Division;
            psc.Club = m_cbClub.SelectedItem as FencingClub;

            str = m_txtMemNum.Text.Trim();
            if (!String.IsNullOrEmpty(str))
                psc.MemberNum = str;

            // A rating filter is built only when one of the three combos differs from the ResetAll
            // defaults (0, 2, 0).
            if ((m_cbWeapon.SelectedIndex != 0) || (m_cbRatingOp.SelectedIndex != 2) || (m_cbRating.SelectedIndex != 0))
            {
                psc.RefRating = new RatingSearchCriteria();

                // Weapon
                if (m_cbWeapon.SelectedIndex == 1)
                    psc.RefRating.Weapon = Weapon.Foil;
                else if (m_cbWeapon.SelectedIndex == 2)
                    psc.RefRating.Weapon = Weapon.Epee;
                else if (m_cbWeapon.SelectedIndex == 3)
                    psc.RefRating.Weapon = Weapon.Saber;
                else
                    psc.RefRating.Weapon = null; // "Any weapon"

                // Operation
                if (m_cbRatingOp.SelectedIndex == 0) // is
                    psc.RefRating.Operation = SearchCompareOp.Equals;
                else if (m_cbRatingOp.SelectedIndex == 1) // is at most
                {
                    // Nothing ranks below unrated, so "at most unrated" is treated the same as "is
                    // unrated".
                    if (m_cbRating.SelectedIndex == 0) // "Unrated"
                        psc.RefRating.Operation = SearchCompareOp.Equals;
                    else
                        psc.RefRating.Operation = SearchCompareOp.LessOrEqual;
                }
                else // is at least
                    psc.RefRating.Operation = SearchCompareOp.GreaterOrEqual;

                // Rating and rank
                if (m_cbRating.SelectedIndex == 0) // "Unrated"
                    psc.RefRating.Rank = null;
                else
                {
                    // Foil is passed only to build a RefRating from the chosen text. Only its Rank
                    // is kept, and the weapon filter is set separately above.
                    RefRating rr = m_pres.OnCreateRefRating(m_authData.RefRatingFactory, Weapon.Foil, m_cbRating.Text, m_authData.AuthAbbr);
                    psc.RefRating.Rank = rr.Rank;
                }

                // Authority
                psc.RefRating.Authority = m_pres.OnGetAuthority(m_authData.AuthAbbr);
            }

            int maxResults;
            // If parsing fails, maxResults is left at 0. For example, "abc" or "0" both become
            // 500. Only a value of zero is replaced.
            Int32.TryParse(m_cbTop.Text, out maxResults);
            if (maxResults == 0)
            {
                m_cbTop.Text = "500";
                maxResults = 500;
            }

            // Search
            OnNewSearch?.Invoke(psc, maxResults);
        }
        #endregion // Control event handlers
    }
}
