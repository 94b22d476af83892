/*
 * Lets the user edit a PoolOptions object in a modal dialog. The constructor copies the options
 * into the controls, then overrides some of them for team events, for authorities without
 * divisions and for FIE or confederation events. Three CheckedChanged handlers keep dependent
 * controls consistent while the dialog is open. butOk_Click validates the max score and writes the
 * settings back into the same PoolOptions instance before setting DialogResult.OK; Cancel writes
 * nothing.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    internal partial class LayoutPoolOptionsForm : Form, ILocalizable
    {
        /// <summary>
        /// Edited in place, so the caller sees changes only after OK.
        /// </summary>
        PoolOptions m_poolOpts;
        /// <summary>
        /// Decides both the constructor's overrides and the OK path: team events skip max score
        /// validation and never write CanSwapRankedPhase2.
        /// </summary>
        bool m_bTeamEvent;

        public LayoutPoolOptionsForm(PoolOptions opts, bool bTeamEvent, FencingEvent ev)
        {
            m_poolOpts = opts;
            m_bTeamEvent = bTeamEvent;

            // Authority data decides whether the Division entry and the division checkbox are
            // offered.
            IAuthorityData authData = AuthDataFactory.GetAuthData(ev.Authority);

            InitializeComponent();
            FontFixer.FixFonts(this);

            txtMaxScore.Text = m_poolOpts.MaxScore.ToString();

            if( bTeamEvent ) {
                txtMaxScore.Enabled = false;
                chkUseOptimizedAlg.Enabled = false;
                chkUseOptimizedAlg.Checked = false;
                chkSwapRanked.Checked = false;
                chkSwapRanked.Enabled = false;

                // Team events ignore the stored MaxScore and show a fixed value by team type. For
                // example, SixWeapon shows 30 and any unlisted type shows 45. Since the box is
                // disabled, OK writes that value back.
                switch( ev.TeamType ) {
                    case TeamType.DiscreteBout: txtMaxScore.Text = "9"; break;
                    case TeamType.VetWorlds:
                    case TeamType.ParaRelay:
                    case TeamType.SixWeapon: txtMaxScore.Text = "30"; break;
                    case TeamType.ParaMixed: txtMaxScore.Text = "20"; break;
                    case TeamType.MixedGender: txtMaxScore.Text = "40"; break;
                    default: txtMaxScore.Text = "45"; break;
                }
            }  else {
                chkSwapRanked.Checked = m_poolOpts.CanSwapRankedPhase2;
            }

            chkMinConfPriClub.Checked = m_poolOpts.MinimizeClubConflicts;
            chkMinConfNat.Checked = m_poolOpts.MinimizeCountryConflicts;
            chkUseOptimizedAlg.Checked = m_poolOpts.UseOptimizedAlgorithm;
            chkTopSeedBigPools.Checked = m_poolOpts.TopSeedInLargestPool;

            // Items are the enum values themselves, so SelectedItem can be cast back in
            // butOk_Click; cbTeammates_Format supplies the displayed text.
            cbTeammates.Items.Add(AffiliationType.Club);
            if( authData.HasDivisions ) {
                cbTeammates.Items.Add(AffiliationType.Division);
            }
            cbTeammates.Items.Add(AffiliationType.Country);
            cbTeammates.SelectedItem = m_poolOpts.TeammateType;

            // For team events the secondary club option is hidden and cleared, and the primary
            // club checkbox is relabeled.
            if( bTeamEvent ) {
                chkMinConfSecClub.Checked = false;
                chkMinConfSecClub.Visible = false;
                chkMinConfPriClub.Text = Properties.Strings.LayoutPoolOptionsForm_TeamClub;
            }  else {
                chkMinConfSecClub.Checked = m_poolOpts.MinimizeIncludeClub2;
            }

            if( !authData.HasDivisions ) {
                chkMinConfDiv.Enabled = false;
                chkMinConfDiv.Checked = false;
            }  else {
                chkMinConfDiv.Enabled = true;
                chkMinConfDiv.Checked = m_poolOpts.MinimizeDivisionConflicts;
            }

            chkRandomize.Checked = m_poolOpts.RandomizeInPool;

            // These assignments raise the CheckedChanged handlers, which keep the two options
            // exclusive. If the stored options have both grouped pools and shark pools, checking
            // sharks second clears grouped pools.
            chkGroupedPools.Checked = m_poolOpts.UseGroupedPools;
            // A shark pool count of zero means the feature is off.
            chkSharksMinnows.Checked = ( m_poolOpts.NumSharkPools > 0 );
            
            // dont allow number of sharks below 1 to make the UI more consistent
            if( m_poolOpts.NumSharkPools == 0 ) {
                udNumSharks.Value = 1;
            }  else {
                udNumSharks.Value = (decimal)m_poolOpts.NumSharkPools;
            }
            // Set explicitly because the handler does not fire when the checkbox keeps its default
            // unchecked state.
            panelSharks.Enabled = chkSharksMinnows.Checked;

            // max score management for FIE type events
            if( ev.Authority.IsFIEOrConfederation ) {
                // For FIE or confederation events, max score, shark pools and grouped pools stay
                // locked at their loaded values.
                txtMaxScore.Enabled = false;

                chkSharksMinnows.Enabled = false;
                chkGroupedPools.Enabled = false;
            }
        }

        private void cbTeammates_Format(object sender, ListControlConvertEventArgs e)
        {
            // Each affiliation shows under its plural name.
            switch( (AffiliationType)e.ListItem ) {
                case AffiliationType.Club: e.Value = Properties.Strings.LayoutPoolOptionsForm_Clubs; break;
                case AffiliationType.Division: e.Value = Properties.Strings.LayoutPoolOptionsForm_Divisions; break;
                case AffiliationType.Country: e.Value = Properties.Strings.LayoutPoolOptionsForm_Countries; break;
            }
        }

        /// <summary>
        /// Grouped pools disable the conflict options. Checking this box clears shark pools, which
        /// in turn raises that box's handler.
        /// </summary>
        private void chkGroupedPools_CheckedChanged(object sender, EventArgs e)
        {
            panelConflictOpts.Enabled = !chkGroupedPools.Checked;

            if( chkGroupedPools.Checked ) {
                chkSharksMinnows.Checked = false;
            }
        }        

        private void chkSharksMinnows_CheckedChanged(object sender, EventArgs e)
        {
            panelConflictOpts.Enabled = !chkGroupedPools.Checked;
            panelSharks.Enabled = chkSharksMinnows.Checked;

            if( chkSharksMinnows.Checked ) {
                chkGroupedPools.Checked = false;
            }
        }

        /// <summary>
        /// For individual events, the secondary club option applies only while primary club
        /// minimizing is on, and unchecking primary also clears secondary.
        /// </summary>
        private void chkMinConfPriClub_CheckedChanged(object sender, EventArgs e) {
            if( !m_bTeamEvent ) {
                chkMinConfSecClub.Enabled = chkMinConfPriClub.Checked;
                if( !chkMinConfSecClub.Enabled ) {
                    chkMinConfSecClub.Checked = false;
                }
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            int maxScore;

            if( m_bTeamEvent ) {
                // The team path parses without a check; the text comes from the constructor's
                // switch and the box is disabled.
                maxScore = int.Parse(txtMaxScore.Text);
            }  else {
                // For example, " 15 " is trimmed and accepted, while "0" or "abc" shows a warning.
                // The dialog then stays open with nothing written.
                if( !int.TryParse(txtMaxScore.Text.Trim(), out maxScore) ) {
                    UIUtil.ShowWarning(ValneTix.UI.Properties.Strings.PoolSizeForm_MaxScoreError);
                    return;
                }
                if( maxScore < 1 ) {
                    UIUtil.ShowWarning(ValneTix.UI.Properties.Strings.PoolSizeForm_MaxScoreError);
                    return;
                }

                m_poolOpts.CanSwapRankedPhase2 = chkSwapRanked.Checked;
            }

            m_poolOpts.MaxScore = maxScore;

            m_poolOpts.MinimizeClubConflicts = chkMinConfPriClub.Checked;
            m_poolOpts.MinimizeIncludeClub2 = chkMinConfSecClub.Checked;
            m_poolOpts.MinimizeDivisionConflicts = chkMinConfDiv.Checked;
            m_poolOpts.MinimizeCountryConflicts = chkMinConfNat.Checked;
            m_poolOpts.RandomizeInPool = chkRandomize.Checked;
            m_poolOpts.TopSeedInLargestPool = chkTopSeedBigPools.Checked;

            m_poolOpts.UseGroupedPools = chkGroupedPools.Checked;
            if( cbTeammates.SelectedItem != null ) {
                m_poolOpts.TeammateType = (AffiliationType)cbTeammates.SelectedItem;
            }

            m_poolOpts.UseOptimizedAlgorithm = chkUseOptimizedAlg.Checked;

            // When unchecked, 0 is stored whatever the up-down shows, matching the constructor's
            // reading of 0 as off.
            if( chkSharksMinnows.Checked ) {
                m_poolOpts.NumSharkPools = (int)udNumSharks.Value;
            }  else {
                m_poolOpts.NumSharkPools = 0;
            }

            // Closes the modal dialog with OK; the early returns above leave it open.
            DialogResult = DialogResult.OK;
        }
    }
}
