/*
 * Edits the remote monitor configs held by a RemoteControlPresenter: the left list box holds the
 * config objects themselves, and the right-hand controls show the fields of whichever one is
 * selected. When the selection changes, SaveCurrentConfig first writes the controls back into the
 * previously shown config and blocks the change if a field fails validation; SelectConfig then
 * loads the newly selected config into the controls. m_curIndex records which list index the
 * controls currently represent, so it has to stay in step with the list whenever items are added
 * or removed. OK writes back the current config and then calls the presenter's SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Form for displaying/editing the Remote Monitor configs.
    /// </summary>
    internal partial class RemoteControlForm : Form, ILocalizable
    {
        #region Members

        /// <summary>
        /// Owns the config collection; the form adds and removes configs through it and mirrors
        /// each change in lbConfigs.
        /// </summary>
        private RemoteControlPresenter m_pres;
        /// <summary>
        /// List index of the config whose values are in the controls; -1 means none, so
        /// SaveCurrentConfig has nothing to write back.
        /// </summary>
        private int m_curIndex = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Public constructor.
        /// </summary>
        public RemoteControlForm(IUnitOfWork uow)
        {
            m_pres = new RemoteControlPresenter(uow);

            InitializeComponent();
            FontFixer.FixFonts(this);

            // add the color choices.
            this.cbColor.Items.Add("");
            // The items are the raw background class strings stored in BackgroundClass;
            // cbColor_Format shows localized names for them, and the empty string means no
            // background.
            this.cbColor.Items.Add("bgRed");
            this.cbColor.Items.Add("bgGreen");
            this.cbColor.Items.Add("bgBlue");
            this.cbColor.Items.Add("bgYellow");

            // add the configs.
            
            foreach(RemoteMonitorConfig cfg in m_pres.RemoteMonitorConfigs)
                this.lbConfigs.Items.Add(cfg);

            // Cultures must be loaded before the first selection below, because that selection
            // runs SelectConfig, which picks a culture from cbLanguage.
            cbLanguage.Items.AddRange(CultureManager.GetAvailableCultures().ToArray());


            // Setting SelectedIndex raises SelectedIndexChanged, so the handler loads the config;
            // with no configs SelectConfig(null) hides the editing groups instead.
            if (this.lbConfigs.Items.Count > 0)
                this.lbConfigs.SelectedIndex = 0;
            else
                SelectConfig(null);
        }

        #endregion

        #region Event Handlers

        private void lbConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stops re-entry: reverting to m_curIndex below raises this event again, and that call
            // returns here at once.
            if (this.lbConfigs.SelectedIndex == m_curIndex)
                return;

            // Save the current config.
            if (!SaveCurrentConfig())
            {
                // revert back to the previous selection.
                this.lbConfigs.SelectedIndex = m_curIndex;
            }
            else
            {
                m_curIndex = lbConfigs.SelectedIndex;
                // lbConfigs is sorted, so the selected index is a position in display order, not
                // in the presenter's collection.
                RemoteMonitorConfig cfg = lbConfigs.SelectedItem as RemoteMonitorConfig;
                SelectConfig(cfg);
            }            
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            // Get existing monitor codes.
            List<string> codes = new List<string>();
            foreach (RemoteMonitorConfig cfg in this.lbConfigs.Items)
                codes.Add(cfg.Code);

            // Show the add monitor form.
            AddMonitorForm frm = new AddMonitorForm(codes);
            using (frm)
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                // Add a new monitor config.
                RemoteMonitorConfig cfg = new RemoteMonitorConfig(
                    frm.Code, frm.DeviceType);
                m_pres.AddConfig(cfg);
                // Because lbConfigs is sorted, adding an item can shift the current config, so it
                // is captured first and its index is looked up again afterwards. Example: current
                // "B" at index 1, adding "A" moves "B" to index 2, and the save triggered by the
                // next line must still target "B".
                RemoteMonitorConfig cur = m_curIndex == -1 ? null : lbConfigs.Items[m_curIndex] as RemoteMonitorConfig;
                lbConfigs.Items.Add(cfg);
                if (cur != null)
                    m_curIndex = lbConfigs.Items.IndexOf(cur);
                // This raises SelectedIndexChanged, which saves the previous config and loads the
                // new one; if that save fails, the selection returns to the previous config.
                lbConfigs.SelectedItem = cfg;
            }
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            // Remove the current selection.
            RemoteMonitorConfig cfg = this.lbConfigs.SelectedItem as RemoteMonitorConfig;
            if (cfg != null)
            {
                // Clearing the selection first goes through SelectedIndexChanged while cfg is
                // still in the list, so its edits are written back, m_curIndex becomes -1 and the
                // groups are hidden before the item is removed.
                this.lbConfigs.SelectedItem = null;
                m_pres.RemoveConfig(cfg);
                this.lbConfigs.Items.Remove(cfg);
            }            
        }

        private void cbColor_Format(object sender, ListControlConvertEventArgs e)
        {
            // Only string items are handled; any string other than the five added in the
            // constructor keeps its default text.
            string str = e.ListItem as string;
            if (str != null)
            {
                switch (str)
                {
                    case "":
                        e.Value = Strings.General_None;
                        break;

                    case "bgRed":
                        e.Value = Strings.General_Red;
                        break;

                    case "bgBlue":
                        e.Value = Strings.General_Blue;
                        break;

                    case "bgGreen":
                        e.Value = Strings.General_Green;
                        break;

                    case "bgYellow":
                        e.Value = Strings.General_Yellow;
                        break;
                }
            }
        }

        private void chkShowFooter_CheckedChanged(object sender, EventArgs e)
        {
            // The footer options are usable only when the footer checkbox is itself enabled and
            // ticked.
            panelFooter.Enabled = chkShowFooter.Enabled && chkShowFooter.Checked;
        }

        private void butSelectFeed_Click(object sender, EventArgs e)
        {
            // Get the list of feeds.
            Cursor.Current = Cursors.WaitCursor;
            List<Feed> feeds = m_pres.GetFeeds();
            Cursor.Current = Cursors.Default;
            // With no feeds a warning is shown, no dialog opens and the current feed stays as it
            // is.
            if (!feeds.Any())
            {
                UIUtil.ShowWarning(Strings.RemoteControlForm_No_feeds_found_);
                return;
            }

            SelectFeedForm frm = new SelectFeedForm(feeds);
            using (frm)
            {
                // Only Cancel aborts; any other result applies SelectedFeed, and a null feed
                // clears the label.
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return;

                // Update the feed.
                SetFeed(frm.SelectedFeed);
            }
        }

        private void butCopy_Click(object sender, EventArgs e)
        {
            // Copy values from selected config and apply to current config.
            RemoteMonitorConfig copyFrom = cbCopyFrom.SelectedItem as RemoteMonitorConfig;
            RemoteMonitorConfig copyTo = lbConfigs.SelectedItem as RemoteMonitorConfig;

            // The leading empty-string entry of cbCopyFrom is not a config, so the cast gives null
            // and choosing it does nothing.
            if (copyFrom != null && copyTo != null)
            {
                copyTo.CopyFrom(copyFrom);
                // CopyFrom writes straight into the config object, so the controls are reloaded;
                // otherwise the next SaveCurrentConfig would overwrite the copied values with the
                // old control contents.
                SelectConfig(copyTo);
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Save any changes.
            if (SaveCurrentConfig())
            {
                // Runs only after the current config has been validated and written back; on
                // failure the dialog stays open and DialogResult is left unset.
                m_pres.SaveChanges();
                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the selected feed.
        /// </summary>
        /// <param name="f"></param>
        private void SetFeed(Feed f)
        {
            // The Tag holds the Feed object itself, and SaveCurrentConfig reads the feed from it
            // rather than from the label text.
            lblFeed.Tag = f;

            if (f == null)
                lblFeed.Text = "";
            else
                lblFeed.Text = string.Format("{0} - {1}", f.ParentTournament.Name, f.Name);
        }        

        /// <summary>
        /// Updates the currently selected config with the values in the form.
        /// </summary>
        /// <returns></returns>
        private bool SaveCurrentConfig()
        {
            // With nothing shown there is nothing to write back, so this counts as success and
            // lets a selection change go ahead.
            if (m_curIndex == -1)
                return true;

            // Get the current configuration.
            RemoteMonitorConfig cfg = lbConfigs.Items[m_curIndex] as RemoteMonitorConfig;
            if (cfg == null)
                return false;

            // Validate the form values.
            int poolNum = 0;
            string strPoolNum = this.txtPoolNum.Text.Trim();
            // An empty field is stored as 0, which SelectConfig shows again as an empty field;
            // non-numeric text stops the save and keeps the selection where it is.
            if (!string.IsNullOrEmpty(strPoolNum) && !int.TryParse(strPoolNum, out poolNum))
            {
                MessageBox.Show(Strings.RemoteControlForm_Invalid_pool_number, Strings.General_Error);
                return false;
            }

            int partNum = 0;
            string strPartNum = this.txtPartNum.Text.Trim();
            if (!string.IsNullOrEmpty(strPartNum) && !int.TryParse(strPartNum, out partNum))
            {
                MessageBox.Show(Strings.RemoteControlForm_Invalid_tableau_partition_number, Strings.General_Error);
                return false;
            }

            int teamMatchID = 0;
            string strTeamMatchID = txtTeamMatchID.Text.Trim();
            if (!string.IsNullOrEmpty(strTeamMatchID) && !int.TryParse(strTeamMatchID, out teamMatchID))
            {
                MessageBox.Show(Strings.RemoteControlForm_Invalid_team_match_ID, Strings.General_Error);
                return false;
            }

            // Update the settings.
            float fontSize = ((float)this.trkFontSize.Value)/100.0F;
            // The scroll slider is reversed. With range 5 to 50, a slider value of 45 stores 5 +
            // 50 - 45 = 10, and SelectConfig applies the same formula to put 10 back at 45.
            int scrollSpeed = trkScroll.Minimum + trkScroll.Maximum - trkScroll.Value;
            int pixels = trkPixels.Value;
            int poolMult = trkPoolMult.Value;
            int min = (int)udMinSecs.Value;
            CultureInfo culture = cbLanguage.SelectedItem as CultureInfo;
            if (culture != null)
            {
                cfg.Language = culture.Name;
            }
            else
                cfg.Language = "en-US";

            // Update the feed.
            Feed feed = lblFeed.Tag as Feed;
            // No selected feed is stored as FeedID 0.
            if (feed == null)
                cfg.FeedID = 0;
            else
                cfg.FeedID = feed.ID;
            cfg.Description = this.txtDescription.Text.Trim();
            cfg.FontSize = fontSize;
            cfg.ScrollSpeed = scrollSpeed;
            cfg.PixelJump = pixels;
            cfg.PoolMultiplier = poolMult;
            cfg.MinPageSecs = min;
            cfg.BackgroundClass = this.cbColor.SelectedItem as string;
            cfg.PoolNum = poolNum;
            cfg.PartNum = partNum;
            cfg.TeamMatchID = teamMatchID;
            cfg.SwapTeamSides = chkSwapTeamSides.Checked;

            cfg.ShowFooter = chkShowFooter.Checked;
            cfg.ShowClock = chkShowClock.Checked;
            cfg.ShowUrl = chkShowURL.Checked;

            return true;
        }

        /// <summary>
        /// Selects the specified config.
        /// </summary>
        /// <param name="cfg"></param>
        private void SelectConfig(RemoteMonitorConfig cfg)
        {
            if (cfg == null)
            {
                this.gbMonitor.Visible = false;
                this.gbDisplayLimits.Visible = false;
                this.gbFooter.Visible = false;
                this.panelCopy.Visible = false;
                return;
            }

            this.gbMonitor.Visible = true;
            this.gbDisplayLimits.Visible = true;
            this.gbFooter.Visible = true;
            this.panelCopy.Visible = true;

            Feed f = m_pres.GetFeed(cfg.FeedID);
            SetFeed(f);

            this.txtDescription.Text = cfg.Description;

            // Reverses the hundredths scaling (1.25 becomes 125); values outside 100 to 200 fall
            // back to 125.
            int fontSize = (int)(cfg.FontSize*100.0F);
            if (fontSize < this.trkFontSize.Minimum || fontSize > this.trkFontSize.Maximum)
                trkFontSize.Value = 125;
            else
                trkFontSize.Value = fontSize;

            // An out-of-range stored speed puts the slider at 30, which would be saved back as 5 +
            // 50 - 30 = 25.
            if (cfg.ScrollSpeed < trkScroll.Minimum || cfg.ScrollSpeed > trkScroll.Maximum)
                trkScroll.Value = 30;
            else
                trkScroll.Value = trkScroll.Minimum + trkScroll.Maximum - cfg.ScrollSpeed;

            if (cfg.PixelJump < trkPixels.Minimum || cfg.PixelJump > trkPixels.Maximum)
                trkPixels.Value = 1;
            else
                trkPixels.Value = cfg.PixelJump;

            if (cfg.PoolMultiplier < trkPoolMult.Minimum || cfg.PoolMultiplier > trkPoolMult.Maximum)
                trkPoolMult.Value = 10;
            else
                trkPoolMult.Value = cfg.PoolMultiplier;

            // Values outside 1 to 60 fall back to 4 seconds.
            if (cfg.MinPageSecs < udMinSecs.Minimum || cfg.MinPageSecs > udMinSecs.Maximum)
                udMinSecs.Value = 4;
            else
                udMinSecs.Value = cfg.MinPageSecs;

            cbColor.SelectedItem = cfg.BackgroundClass;
            // Zero is shown as an empty field, matching SaveCurrentConfig, which stores an empty
            // field as 0.
            if (cfg.PoolNum != 0)
                this.txtPoolNum.Text = cfg.PoolNum.ToString();
            else
                this.txtPoolNum.Text = "";

            if (cfg.PartNum != 0)
                this.txtPartNum.Text = cfg.PartNum.ToString();
            else
                this.txtPartNum.Text = "";

            if (cfg.TeamMatchID != 0)
                this.txtTeamMatchID.Text = cfg.TeamMatchID.ToString();
            else
                this.txtTeamMatchID.Text = "";

            chkSwapTeamSides.Checked = cfg.SwapTeamSides;

            // Clearing the selection first keeps the previous config's language from carrying over
            // when no culture name matches; in that case the first culture is chosen.
            cbLanguage.SelectedIndex = -1;
            foreach (CultureInfo c in cbLanguage.Items)
            {
                if (c.Name == cfg.Language)
                {
                    cbLanguage.SelectedItem = c;
                    break;
                }
            }

            // Default to the first item if nothing else was selected.
            if (cbLanguage.SelectedIndex == -1)
                cbLanguage.SelectedIndex = 0;


            chkShowFooter.Checked = cfg.ShowFooter;
            chkShowClock.Checked = cfg.ShowClock;
            chkShowURL.Checked = cfg.ShowUrl;
            // Set directly because CheckedChanged does not fire when the checked state is the same
            // as for the previous config.
            panelFooter.Enabled = chkShowFooter.Checked;

            // Update the list of configs used for copying.
            cbCopyFrom.Items.Clear();
            // The empty entry is the no-choice item; the config being edited is left out, so a
            // config cannot be copied onto itself.
            cbCopyFrom.Items.Add("");
            foreach(RemoteMonitorConfig c in this.lbConfigs.Items)
            {
                if (c != cfg)
                    cbCopyFrom.Items.Add(c);
            }
        }
        #endregion
    }
}
