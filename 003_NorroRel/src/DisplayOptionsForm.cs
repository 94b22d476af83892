using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using NorroRel.Properties;

namespace NorroRel
{
    /// <summary>
    /// Edits how one panel shows its feed: font size, scrolling, page time, background, language
    /// and one specific pool, tableau part or team match. OK writes the values to the panel's
    /// feed manager.
    /// </summary>
    internal partial class DisplayOptionsForm : Form, ILocalizable
    {
        private readonly ClientFeedManager m_feedMgr;

        public DisplayOptionsForm(int screenMode, int panelNum, ClientFeedManager feedMgr)
        {
            InitializeComponent();

            if (Settings.MenuOnScreen1)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);	// center on the first screen
            }

            FontFixer.FixFonts(this);
            m_feedMgr = feedMgr;

            lblPane.Text = GetPaneText(screenMode, panelNum);
            lblSmall.Text = Resources.OptionsForm_Small;
            lblMedium.Text = Resources.OptionsForm_Medium;
            lblLarge.Text = Resources.OptionsForm_Large;
            lblSlow.Text = Resources.OptionsForm_Slow;
            lblNormal.Text = Resources.OptionsForm_Normal;

            // The items are the background class names the style sheets know; cbColor_Format
            // shows their names.
            cbColor.Items.AddRange(new object[] { "", "bgRed", "bgGreen", "bgBlue", "bgYellow" });
            cbLanguage.Items.AddRange(CultureManager.GetAvailableCultures().ToArray());

            // FontSize is a scale factor shown as a percentage, so 1.25 loads as 125. Values out
            // of a slider's range load its default.
            int fontSize = (int)(feedMgr.FontSize * 100.0F);
            trkFontSize.Value = (fontSize < trkFontSize.Minimum || fontSize > trkFontSize.Maximum) ? 125 : fontSize;
            // The scroll slider runs opposite to the stored speed (milliseconds per step).
            trkScroll.Value = (feedMgr.ScrollSpeed < trkScroll.Minimum || feedMgr.ScrollSpeed > trkScroll.Maximum)
                ? 30 : trkScroll.Minimum + trkScroll.Maximum - feedMgr.ScrollSpeed;
            trkPixels.Value = (feedMgr.PixelJump < trkPixels.Minimum || feedMgr.PixelJump > trkPixels.Maximum) ? 1 : feedMgr.PixelJump;
            trkPoolMult.Value = (feedMgr.PoolMultiplier < trkPoolMult.Minimum || feedMgr.PoolMultiplier > trkPoolMult.Maximum) ? 10 : feedMgr.PoolMultiplier;
            udMinSecs.Value = (feedMgr.MinPageSecs < udMinSecs.Minimum || feedMgr.MinPageSecs > udMinSecs.Maximum) ? 4 : feedMgr.MinPageSecs;
            cbColor.SelectedItem = feedMgr.BackgroundClass ?? "";
            txtPoolNum.Text = feedMgr.PoolNum != 0 ? feedMgr.PoolNum.ToString() : "";
            txtPartNum.Text = feedMgr.PartNum != 0 ? feedMgr.PartNum.ToString() : "";
            txtTeamMatchID.Text = feedMgr.TeamMatchID != 0 ? feedMgr.TeamMatchID.ToString() : "";
            chkSwapTeamSides.Checked = feedMgr.SwapTeamSides;
            cbLanguage.SelectedItem = cbLanguage.Items.Cast<CultureInfo>().FirstOrDefault(c => c.Name == feedMgr.Language);
            if (cbLanguage.SelectedIndex == -1)
                cbLanguage.SelectedIndex = 0;
        }

        /// <summary>
        /// Explains which part of the screen this panel is. Panel 1 is on the left or top, the last
        /// visible panel on the right or bottom; the middle of three panes gets no text.
        /// </summary>
        private static string GetPaneText(int screenMode, int panelNum)
        {
            bool bStacked = screenMode == ScreenMode.TwoStacked || screenMode == ScreenMode.ThreeStacked;
            bool bLast = (panelNum == 2 && (screenMode == ScreenMode.TwoStacked || screenMode == ScreenMode.TwoSideBySide)) || panelNum == 3;
            if (panelNum == 1)
                return bStacked ? Resources.DisplayOptionsForm__Top_pane_ : Resources.DisplayOptionsForm__Left_pane_;
            if (bLast)
                return bStacked ? Resources.DisplayOptionsForm__Bottom_pane_ : Resources.DisplayOptionsForm__Right_pane_;
            return "";
        }

        private void cbColor_Format(object sender, ListControlConvertEventArgs e)
        {
            switch (e.ListItem as string)
            {
                case "": e.Value = Resources.DisplayOptionsForm_Default; break;
                case "bgRed": e.Value = Resources.DisplayOptionsForm_Red; break;
                case "bgGreen": e.Value = Resources.DisplayOptionsForm_Green; break;
                case "bgBlue": e.Value = Resources.DisplayOptionsForm_Blue; break;
                case "bgYellow": e.Value = Resources.DisplayOptionsForm_Yellow; break;
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // A blank field means 0, that is, no specific pool, part or team match.
            int poolNum = 0, partNum = 0, teamMatchID = 0;
            if (txtPoolNum.Text.Trim().Length > 0 && !int.TryParse(txtPoolNum.Text.Trim(), out poolNum))
            {
                MessageBox.Show(Resources.OptionsForm_Invalid_pool_number, Resources.OptionsForm_Error);
                return;
            }
            if (txtPartNum.Text.Trim().Length > 0 && !int.TryParse(txtPartNum.Text.Trim(), out partNum))
            {
                MessageBox.Show(Resources.OptionsForm_Invalid_tableau_partition_number, Resources.OptionsForm_Error);
                return;
            }
            if (txtTeamMatchID.Text.Trim().Length > 0 && !int.TryParse(txtTeamMatchID.Text.Trim(), out teamMatchID))
            {
                MessageBox.Show(Resources.DisplayOptionsForm_Invalid_team_match_ID, Resources.OptionsForm_Error);
                return;
            }

            m_feedMgr.FontSize = trkFontSize.Value / 100.0F;
            m_feedMgr.ScrollSpeed = trkScroll.Minimum + trkScroll.Maximum - trkScroll.Value;
            m_feedMgr.PixelJump = trkPixels.Value;
            m_feedMgr.PoolMultiplier = trkPoolMult.Value;
            m_feedMgr.MinPageSecs = (int)udMinSecs.Value;
            m_feedMgr.BackgroundClass = cbColor.SelectedItem as string ?? "";
            m_feedMgr.PoolNum = poolNum;
            m_feedMgr.PartNum = partNum;
            m_feedMgr.TeamMatchID = teamMatchID;
            m_feedMgr.SwapTeamSides = chkSwapTeamSides.Checked;
            m_feedMgr.Language = ((CultureInfo)cbLanguage.SelectedItem).Name;
            DialogResult = DialogResult.OK;
        }
    }
}
