/*
 * Fills and edits the fencer-specific columns of person grids, adding weapon ratings and rankings
 * on top of the inherited person handling. RefreshFencerRow first refreshes the person columns.
 * When a weapon rating presenter is given, it then writes one rating and two rank columns for the
 * event's weapon, or separate foil, epee and saber rating columns when there is no event.
 * OnCellValueChanged lets the base handler vet the edit first, then sends rating and rank edits to
 * the presenter and finally accepts the person change. The authority is fetched on the first
 * refresh that has a presenter and is cached in m_auth after that.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net.Mail;
using System.Drawing.Printing;
using System.Security.AccessControl;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Forms;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Grid utility class for fencer grid presenters used for common event handlers
    /// </summary>
    internal class FencerGridUtil : PersonGridUtil
    {
        /// <summary>
        /// Stays null until RefreshFencerRow runs with a non-null presenter; once set it is never
        /// fetched again for this instance.
        /// </summary>
        private Authority m_auth;

        /// <summary>
        /// The m_authData used throughout is inherited, not declared here.
        /// </summary>
        public FencerGridUtil(IAuthorityData authData)
            : base(authData) { }

        /// <summary>
        /// Refreshes all data for the specified fencer row (including weapon rating)
        /// </summary>
        /// <param name="ev">Fencing Event parent (null in Fencer Management screen)</param>
        /// <param name="pres">Weapon Rating Presenter object.</param>
        /// <param name="row">DataGridViewRow to refresh</param>
        /// <param name="mgr">Grid manager for the DataGridViewRow</param>
        /// <param name="per">Person object to get row data from.</param>
        public void RefreshFencerRow(
            FencingEvent ev, IWeaponRatingPresenter pres, DataGridViewRow row, GridManager mgr, Person per)
        {
            RefreshPersonRow(row, mgr, per);
            // With no presenter only the person columns are refreshed, and any rating or rank
            // cells keep their earlier contents.
            if (pres != null)
            {
                if (m_auth == null)
                {
                    // Looked up by the authority abbreviation only once, so later refreshes skip
                    // the presenter call.
                    m_auth = pres.OnGetAuthority(m_authData.AuthAbbr);
                }

                // Placeholder text for a fencer with no rating, or an empty string when there is
                // no rating factory. OnCellValueChanged compares against the same text, so
                // committing a cell that still shows it clears the rating instead of storing it.
                string strUnrated = m_authData.WeaponRatingFactory == null ?
                    "" : m_authData.WeaponRatingFactory.UnratedStr;

                if (ev != null)
                {
                    // Weapon-specific list
                    WeaponRating wr = pres.OnGetWeaponRating(per, ev.Weapon, m_auth);
                    // The rating is cast to Rating to get its display text.
                    mgr.SetCellValue(row, GridColumnID.WeaponRating, wr == null ? strUnrated : ((Rating)wr).ToString());
                    // Rank1 comes from the seed strategy's primary point list and Rank2 from its
                    // secondary list. A fencer with no ranking in a list gets an empty cell rather
                    // than a zero.
                    RankValue rv = ev.ParentTournament.GetWeaponRanking(per, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
                    mgr.SetCellValue(row, GridColumnID.Rank1, (rv == null) ? "" : ((RankValue)rv).Value.ToString());
                    rv = ev.ParentTournament.GetWeaponRanking(per, ev.Weapon, ev.SeedStrategy.SecondaryPointList);
                    mgr.SetCellValue(row, GridColumnID.Rank2, (rv == null) ? "" : ((RankValue)rv).Value.ToString());
                }
                else
                {
                    // All fencers list
                    WeaponRating wr = pres.OnGetWeaponRating(per, Weapon.Foil, m_auth);
                    // With no event there is no single weapon, so each of the three weapons is
                    // looked up and shown in its own column.
                    mgr.SetCellValue(row, GridColumnID.FoilWeapRating, wr == null ? strUnrated : ((Rating)wr).ToString());
                    wr = pres.OnGetWeaponRating(per, Weapon.Epee, m_auth);
                    mgr.SetCellValue(row, GridColumnID.EpeeWeapRating, wr == null ? strUnrated : ((Rating)wr).ToString());
                    wr = pres.OnGetWeaponRating(per, Weapon.Saber, m_auth);
                    mgr.SetCellValue(row, GridColumnID.SaberWeapRating, wr == null ? strUnrated : ((Rating)wr).ToString());
                }
            }
        }

        /// <summary>
        /// Event handler for cell changes on a Fencer grid
        /// </summary>
        /// <param name="pres">Presenter managing the grid</param>
        /// <param name="cell">DataGridViewCell recieving the change</param>
        /// <param name="mgr">GridManager of datagridview</param>
        /// <param name="colNum">Grid column for this event</param>
        /// <param name="per">Person object to receive changes. Null if currently being created new</param>
        /// <param name="ev">FencingEvent parent, could be null in Fencer List</param>
        /// <param name="t">Tournament parent, could be null in Fencer List</param>
        public override bool OnCellValueChanged(HasPersonGridPresenter pres,
            DataGridViewCell cell, GridManager mgr, GridColumnID colNum,
            Person per, FencingEvent ev, Tournament t)
        {
            // If the base handler rejects the edit, no rating or ranking is written and the change
            // is not accepted.
            if (!base.OnCellValueChanged(pres, cell, mgr, colNum, per, ev, t))
            {
                return false;
            }

            switch (colNum)
            {
                case GridColumnID.WeaponRating:
                    // The weapon comes from the event, so a grid opened without one has no weapon
                    // to store the rating under.
                    if (ev == null)
                    {
                        break;
                    }
                    // FormattedValue is the displayed text, so an empty cell or the unrated
                    // placeholder both lead to a clear, and any other text is passed to the
                    // factory to be parsed as a rating.
                    string strRating = cell.FormattedValue as string;
                    if (string.IsNullOrEmpty(strRating) ||
                        strRating == m_authData.WeaponRatingFactory.UnratedStr)
                    {
                        // Clearing is keyed by authority abbreviation, while setting passes the
                        // rating factory instead.
                        pres.OnClearWeaponRating(per, ev.Weapon, m_authData.AuthAbbr);
                    }
                    else
                    {
                        pres.OnSetWeaponRating(
                            per, m_authData.WeaponRatingFactory, ev.Weapon, strRating);
                    }
                    break;
                // These three cases repeat the event case for a fixed weapon, so they work without
                // an event.
                case GridColumnID.FoilWeapRating:
                    strRating = cell.FormattedValue as string;
                    if (string.IsNullOrEmpty(strRating) ||
                        strRating == m_authData.WeaponRatingFactory.UnratedStr)
                    {
                        pres.OnClearWeaponRating(per, Weapon.Foil, m_authData.AuthAbbr);
                    }
                    else
                    {
                        pres.OnSetWeaponRating(
                            per, m_authData.WeaponRatingFactory, Weapon.Foil, strRating);
                    }
                    break;
                case GridColumnID.EpeeWeapRating:
                    strRating = cell.FormattedValue as string;
                    if (string.IsNullOrEmpty(strRating) ||
                        strRating == m_authData.WeaponRatingFactory.UnratedStr)
                    {
                        pres.OnClearWeaponRating(per, Weapon.Epee, m_authData.AuthAbbr);
                    }
                    else
                    {
                        pres.OnSetWeaponRating(
                            per, m_authData.WeaponRatingFactory, Weapon.Epee, strRating);
                    }
                    break;
                case GridColumnID.SaberWeapRating:
                    strRating = cell.FormattedValue as string;
                    if (string.IsNullOrEmpty(strRating) ||
                        strRating == m_authData.WeaponRatingFactory.UnratedStr)
                    {
                        pres.OnClearWeaponRating(per, Weapon.Saber, m_authData.AuthAbbr);
                    }
                    else
                    {
                        pres.OnSetWeaponRating(
                            per, m_authData.WeaponRatingFactory, Weapon.Saber, strRating);
                    }
                    break;
                case GridColumnID.Rank1:
                    // Only a float value is stored as a ranking; any other value leaves the stored
                    // ranking as it is.
                    if (cell.Value is float)
                    {
                        float fRank = (float)cell.Value;
                        pres.OnSetWeaponRanking(
                            ev.ParentTournament, per, ev.Weapon, ev.SeedStrategy.PrimaryPointList, fRank
                            );
                    }
                    break;
                case GridColumnID.Rank2:
                    if (cell.Value is float)
                    {
                        float fRank = (float)cell.Value;
                        pres.OnSetWeaponRanking(
                            ev.ParentTournament, per, ev.Weapon, ev.SeedStrategy.SecondaryPointList, fRank
                            );
                    }
                    break;
            }

            // Reached for every column once the base handler accepts, including unlisted columns
            // and the weapon-rating case skipped for a missing event.
            pres.OnAcceptPersonChange(per);
            return true;
        }

        /// <summary>
        /// Gives the base class a fencer-specific form, built from the similar people passed in.
        /// </summary>
        protected override Form GetSimilarPersonForm(
            IEnumerable<Person> similarPeople)
        {
            return new SimilarFencerForm(similarPeople);
        }
    }
}
