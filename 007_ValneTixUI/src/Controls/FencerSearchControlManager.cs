/*
 * Wires search text boxes, combo boxes and buttons supplied by a form into one fencer search. The
 * constructor fills the fixed lists and hooks events, Init fills the club, division and country
 * lists and resets everything, and SetDefaultAffiliations sets what a reset returns to. Enter in a
 * name or member-number box, or a click on the search button, turns the current control values
 * into a PersonSearchCriteria, with an optional RatingSearchCriteria, and raises OnNewSearch with
 * a result cap. The clear button resets the controls and raises OnClearSearch. List positions, not
 * texts, carry the meaning of each combo box, so the order in which items are added must match the
 * indexes read in butSearch_Click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Controls behavior of the fencer search controls: it fills their lists and turns them into a
    /// PersonSearchCriteria when the user searches.
    /// </summary>
    internal class FencerSearchControlManager
    {
        /// <summary>
        /// maxResults is never 0 when raised, because butSearch_Click replaces 0 with 500 first.
        /// </summary>
        public delegate void UpdateSearchFunc(PersonSearchCriteria psc, int maxResults);
        public delegate void ClearSearchFunc();

        /// <summary>
        /// Called when the user asks for a new search
        /// </summary>
        public event UpdateSearchFunc OnNewSearch;

        /// <summary>
        /// Called when the user clears the search
        /// </summary>
        public event ClearSearchFunc OnClearSearch;

        /// <summary>
        /// The rating factory is read from the authority data both when the lists are built and
        /// again on each search.
        /// </summary>
        IAuthorityData m_authData;
        IWeaponRatingPresenter m_pres;

        TextBox m_txtFirstName, m_txtLastName, m_txtNickName, m_txtMemNum;
        TextBox m_txtBirthYearFrom, m_txtBirthYearTo, m_txtRating;
        ComboBox m_cbGender, m_cbBirthYearOp, m_cbWeapon, m_cbRatingOp, m_cbRating;
        ComboBox m_cbCountry, m_cbDivision, m_cbClub, m_cbTop;

        /// <summary>
        /// Affiliations that ResetAll selects again. Null, or an item not in the list, falls back
        /// to index 0, the "all" entry.
        /// </summary>
        FencingClub m_defClub;
        Division m_defDiv;
        Country m_defCountry;

        /// <summary>
        /// The controls are passed in ready made, and this manager only fills them and subscribes
        /// to their events. The club, division and country lists stay empty until Init is called.
        /// </summary>
        public FencerSearchControlManager(TextBox txtFirstName, TextBox txtLastName, TextBox txtNickName,
            ComboBox cbGender, TextBox txtMemNum, ComboBox cbBirthYearOp, TextBox txtBirthYearFrom, TextBox txtBirthYearTo,
            ComboBox cbWeapon, ComboBox cbRatingOp, ComboBox cbRating, TextBox txtRating,
            ComboBox cbCountry, ComboBox cbDivision, ComboBox cbClub, Button butClear, Button butSearch, ComboBox cbTop,
            IAuthorityData authData, IWeaponRatingPresenter pres)
        {
            m_authData = authData;
            m_pres = pres;
            m_txtFirstName = txtFirstName;
            m_txtLastName = txtLastName;
            m_txtNickName = txtNickName;
            m_cbGender = cbGender;
            m_txtMemNum = txtMemNum;
            m_cbBirthYearOp = cbBirthYearOp;
            m_txtBirthYearFrom = txtBirthYearFrom;
            m_txtBirthYearTo = txtBirthYearTo;
            m_cbWeapon = cbWeapon;
            m_cbRatingOp = cbRatingOp;
            m_cbRating = cbRating;
            m_txtRating = txtRating;
            m_cbCountry = cbCountry;
            m_cbDivision = cbDivision;
            m_cbClub = cbClub;
            m_cbTop = cbTop;

            // Index order is relied on below: 0 either, 1 male, 2 female.
            m_cbGender.Items.Clear();
            m_cbGender.Items.AddRange(new object[] { Strings.FencerSearchControlManager_EitherGender, Strings.General_Male, Strings.General_Female });

            // 0 any, 1 in, 2 before, 3 after, 4 between.
            m_cbBirthYearOp.Items.Clear();
            m_cbBirthYearOp.Items.AddRange(new object[]
            {
                Strings.FencerSearchControlManager_AnyBirthYear, Strings.FencerSearchControlManager_BirthYearIn,
                Strings.FencerSearchControlManager_BirthYearBefore, Strings.FencerSearchControlManager_BirthYearAfter,
                Strings.FencerSearchControlManager_BirthYearBetween
            });
            // Keeps the year boxes' enabled state in step with the chosen operation whenever it
            // changes.
            m_cbBirthYearOp.SelectedIndexChanged += (s, e) => UpdateBirthYearBoxes();

            // 0 any weapon, then foil, epee, saber.
            m_cbWeapon.Items.Clear();
            m_cbWeapon.Items.AddRange(new object[] { Strings.FencerSearchControlManager_AnyWeapon, Strings.General_Foil, Strings.General_Epee, Strings.General_Saber });

            // 0 is, 1 is at most, 2 is at least (the default).
            m_cbRatingOp.Items.Clear();
            m_cbRatingOp.Items.AddRange(new object[]
            {
                Strings.RefereeSearchControlManager_RatingIs, Strings.RefereeSearchControlManager_RatingIsAtMost,
                Strings.RefereeSearchControlManager_RatingIsAtLeast
            });

            // Letter ratings are picked from the list, numeric ones are typed.
            IWeaponRatingFactory fact = authData.WeaponRatingFactory;
            // Index 0 is always Unrated, so the factory's rank strings start at index 1, and a
            // selection above 0 means a real rating.
            m_cbRating.Items.Clear();
            m_cbRating.Items.Add(Strings.FencerSearchControlManager_Unrated);
            if (fact != null)
                m_cbRating.Items.AddRange(fact.RankStrings);
            bool bNumeric = fact != null && fact.IsNumeric;
            m_cbRating.Visible = !bNumeric;
            m_txtRating.Visible = bNumeric;
            // Without a factory, weapon and rating can't be chosen, and butSearch_Click then
            // builds no rating criteria.
            if (fact == null)
            {
                m_cbWeapon.Enabled = false;
                m_cbRatingOp.Enabled = false;
                m_cbRating.Enabled = false;
            }

            // The birth-year and rating boxes are not hooked, so Enter in them does not start a
            // search.
            m_txtFirstName.KeyUp += TextBox_KeyUp;
            m_txtLastName.KeyUp += TextBox_KeyUp;
            m_txtNickName.KeyUp += TextBox_KeyUp;
            m_txtMemNum.KeyUp += TextBox_KeyUp;

            butClear.Click += butClear_Click;
            butSearch.Click += butSearch_Click;
        }

        /// <summary>
        /// Must run before the first search. Each affiliation list gets an "all" entry at index 0
        /// and skips null items, and then every control is reset.
        /// </summary>
        public void Init(IEnumerable<FencingClub> clubList, IEnumerable<Division> divisionList, IEnumerable<Country> countryList)
        {
            RefreshClubList(clubList);

            m_cbCountry.Items.Clear();
            m_cbCountry.Items.Add(Strings.FencerSearchControlManager_AllCountries);
            foreach (Country c in countryList.Where(c => c != null))
                m_cbCountry.Items.Add(c);
            m_cbCountry.FormattingEnabled = true;
            m_cbCountry.Format += cbCountry_Format;

            m_cbDivision.Items.Clear();
            m_cbDivision.Items.Add(Strings.FencerSearchControlManager_AllDivisions);
            foreach (Division d in divisionList.Where(d => d != null))
                m_cbDivision.Items.Add(d);
            // With only the "all" entry there is nothing to choose, so the division list is
            // disabled.
            if (m_cbDivision.Items.Count < 2)
                m_cbDivision.Enabled = false;

            ResetAll();
        }

        /// <summary>
        /// The club, division and country a new search starts from (null for all).
        /// </summary>
        public void SetDefaultAffiliations(FencingClub club, Division div, Country country)
        {
            // Stored for later resets and applied to the lists at once.
            m_defClub = club;
            m_defDiv = div;
            m_defCountry = country;
            SelectOrFirst(m_cbClub, club);
            SelectOrFirst(m_cbDivision, div);
            SelectOrFirst(m_cbCountry, country);
        }

        public void RefreshClubList(IEnumerable<FencingClub> clubList)
        {
            // The current club is remembered before the list is rebuilt and selected again if the
            // new list still contains it. Otherwise the "all" entry is chosen.
            FencingClub selClub = m_cbClub.SelectedItem as FencingClub;
            m_cbClub.Items.Clear();
            m_cbClub.Items.Add(Strings.FencerSearchControlManager_AllClubs);
            foreach (FencingClub c in clubList.Where(c => c != null))
                m_cbClub.Items.Add(c);
            SelectOrFirst(m_cbClub, selClub);
        }

        /// <summary>
        /// Items.Contains uses the items' equality, so an object equal to a list entry selects that
        /// entry. An empty list is left untouched.
        /// </summary>
        private static void SelectOrFirst(ComboBox cb, object item)
        {
            if (item != null && cb.Items.Contains(item))
                cb.SelectedItem = item;
            else if (cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }

        private void ResetAll()
        {
            m_txtFirstName.Text = "";
            m_txtLastName.Text = "";
            m_txtNickName.Text = "";
            m_txtMemNum.Text = "";
            m_txtBirthYearFrom.Text = "";
            m_txtBirthYearTo.Text = "";
            m_txtRating.Text = "";
            m_cbGender.SelectedIndex = 0;
            m_cbBirthYearOp.SelectedIndex = 0;
            m_cbWeapon.SelectedIndex = 0;
            // Index 2, "at least", is the state butSearch_Click compares against to decide whether
            // a rating filter was set.
            m_cbRatingOp.SelectedIndex = 2;
            m_cbRating.SelectedIndex = 0;
            SelectOrFirst(m_cbClub, m_defClub);
            SelectOrFirst(m_cbDivision, m_defDiv);
            SelectOrFirst(m_cbCountry, m_defCountry);
            // The result cap shown after a reset. The same 500 is used when the box holds 0 or
            // text that does not parse.
            m_cbTop.Text = "500";
            UpdateBirthYearBoxes();
        }

        private void UpdateBirthYearBoxes()
        {
            // "In", "before" and "after" (1 to 3) use only the first box, "between" (4) uses both,
            // and "any" (0) uses neither.
            m_txtBirthYearFrom.Enabled = m_cbBirthYearOp.SelectedIndex > 0;
            m_txtBirthYearTo.Enabled = m_cbBirthYearOp.SelectedIndex == 4;
        }

        void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Marks the key handled and runs the search with the text box as sender.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                butSearch_Click(sender, e);
            }
        }

        void butClear_Click(object sender, EventArgs e)
        {
            ResetAll();
            OnClearSearch?.Invoke();
        }

        void cbCountry_Format(object sender, ListControlConvertEventArgs e)
        {
            Country c = e.ListItem as Country;
            if (c != null)
                e.Value = c.NameAbbr;
        }

        void butSearch_Click(object sender, EventArgs e)
        {
            PersonSearchCriteria psc = new PersonSearchCriteria();

            // Blank or whitespace-only fields are not copied, and the ones that are copied are
            // trimmed.
            string str = m_txtFirstName.Text.Trim();
            if (str.Length > 0)
                psc.FirstName = str;
            str = m_txtLastName.Text.Trim();
            if (str.Length > 0)
                psc.LastName = str;
            str = m_txtNickName.Text.Trim();
            if (str.Length > 0)
                psc.NickName = str;
            str = m_txtMemNum.Text.Trim();
            if (str.Length > 0)
                psc.MemberNum = str;

            // Index 1 gives IsMale true and index 2 false. Index 0, either, leaves IsMale unset.
            if (m_cbGender.SelectedIndex > 0)
                psc.IsMale = m_cbGender.SelectedIndex == 1;

            // The "all" strings at index 0 are not of the entity type, so the as casts yield null
            // for them.
            psc.Country = m_cbCountry.SelectedItem as Country;
            psc.Division = m_cbDivision.SelectedItem as Division;
            psc.Club = m_cbClub.SelectedItem as FencingClub;

            int yearFrom, yearTo;
            bool bFrom = int.TryParse(m_txtBirthYearFrom.Text.Trim(), out yearFrom);
            bool bTo = int.TryParse(m_txtBirthYearTo.Text.Trim(), out yearTo);
            // A year that does not parse sets no bound, so that part of the filter is dropped.
            // Example with 1990 in the first box: "in" gives 1990 to 1990, "before" gives up to
            // 1989 and "after" gives from 1991. "Between" also reads the second box, and either
            // end may be missing.
            switch (m_cbBirthYearOp.SelectedIndex)
            {
                case 1: // in
                    if (bFrom) { psc.BirthYearFrom = yearFrom; psc.BirthYearTo = yearFrom; }
                    break;
                case 2: // before
                    if (bFrom) psc.BirthYearTo = yearFrom - 1;
                    break;
                case 3: // after
                    if (bFrom) psc.BirthYearFrom = yearFrom + 1;
                    break;
                case 4: // between
                    if (bFrom) psc.BirthYearFrom = yearFrom;
                    if (bTo) psc.BirthYearTo = yearTo;
                    break;
            }

            IWeaponRatingFactory fact = m_authData.WeaponRatingFactory;
            // Numeric ratings take the typed text. Otherwise the picked rank string is used, with
            // Unrated at index 0 read as no rating.
            string ratingText = fact != null && fact.IsNumeric ? m_txtRating.Text.Trim() : (m_cbRating.SelectedIndex > 0 ? m_cbRating.Text : "");
            // Rating criteria are built only when a rating control differs from its reset state: a
            // weapon chosen, an operation other than "at least", or a rating given.
            if (fact != null && (m_cbWeapon.SelectedIndex != 0 || m_cbRatingOp.SelectedIndex != 2 || ratingText.Length > 0))
            {
                RatingSearchCriteria rsc = new RatingSearchCriteria();
                if (m_cbWeapon.SelectedIndex > 0)
                    rsc.Weapon = (Weapon)(m_cbWeapon.SelectedIndex - 1);

                // "Is", and "at most" with no rating, both become Equals. "At least" stays
                // GreaterOrEqual even with no rating.
                if (m_cbRatingOp.SelectedIndex == 0 || (m_cbRatingOp.SelectedIndex == 1 && ratingText.Length == 0))
                    rsc.Operation = SearchCompareOp.Equals;
                else if (m_cbRatingOp.SelectedIndex == 1)
                    rsc.Operation = SearchCompareOp.LessOrEqual;
                else
                    rsc.Operation = SearchCompareOp.GreaterOrEqual;

                if (ratingText.Length > 0)
                    rsc.Rank = m_pres.OnCreateWeaponRating(fact, rsc.Weapon ?? Weapon.Foil, ratingText).Rank;

                // The authority is looked up through the presenter by the authority data's
                // abbreviation on each search.
                rsc.Authority = m_pres.OnGetAuthority(m_authData.AuthAbbr);
                psc.WeaponRating = rsc;
            }

            int maxResults;
            // TryParse leaves 0 for text that does not parse, and the next check replaces 0 with
            // 500 and writes it back to the box.
            Int32.TryParse(m_cbTop.Text, out maxResults);
            if (maxResults == 0)
            {
                m_cbTop.Text = "500";
                maxResults = 500;
            }

            // Nothing is raised when no handler is subscribed.
            OnNewSearch?.Invoke(psc, maxResults);
        }
    }
}
