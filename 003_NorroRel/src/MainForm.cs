/*
 * Shows up to three feed panels on one screen, each pairing an EventHeader with a WebBrowser under
 * its own ClientFeedManager. On load the form creates the three managers, restores their feeds
 * from static fields marked with FTPreference, then applies the saved screen mode, logo and footer
 * flags. Clicking a header opens a menu dialog whose result chooses the next step: restart remote
 * control, pick a feed, edit program options, edit display options, or close. On closing, splitter
 * positions and current feed IDs are copied back into those static fields before preferences are
 * saved.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using log4net;
using ValneTix.Common;

namespace NorroRel
{
    partial class MainForm : Form
    {
        public MainForm(Screen s, bool bRunWindowed)
        {
            InitializeComponent();

            // Bounds is assigned again after the border style changes so that the window still
            // matches the screen's bounds in sizable mode.
            Bounds = s.Bounds;

            if (bRunWindowed)
                FormBorderStyle = FormBorderStyle.Sizable;
            
            Bounds = s.Bounds;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Only the first panel's manager gets the footer; the other two are passed null.
            m_feedMgr1 = new ClientFeedManager(header1, webBrowser1, footerPanel, this);
            m_feedMgr2 = new ClientFeedManager(header2, webBrowser2, null, this);
            m_feedMgr3 = new ClientFeedManager(header3, webBrowser3, null, this);

            // Feed settings are loaded before any SetFeed call, and the restored IDs come from the
            // static LastFeed fields.
            Settings.LoadFeedSettings(m_feedMgr1, m_feedMgr2, m_feedMgr3);
            m_feedMgr1.SetFeed(m_lastFeed1ID);
            m_feedMgr2.SetFeed(m_lastFeed2ID);
            m_feedMgr3.SetFeed(m_lastFeed3ID);

            // Layout runs after the saved feeds are set, so in modes with fewer panels it resets
            // the hidden panels to feed 0 after they were restored.
            UpdateScreenMode();
            UpdateUserLogo();
            UpdateFooter();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The live splitter positions and feed IDs are captured first so that the save below
            // persists the state at close.
            m_splitDist = splitContainer.SplitterDistance;
            m_splitDist2 = splitContainer2.SplitterDistance;
            m_lastFeed1ID = m_feedMgr1.FeedID;
            m_lastFeed2ID = m_feedMgr2.FeedID;
            m_lastFeed3ID = m_feedMgr3.FeedID;
            // A save failure is only logged, and closing goes ahead.
            try
            {
				Settings.SaveFeedSettings(m_feedMgr1, m_feedMgr2, m_feedMgr3);
                ValneTix.Common.Preferences.Save();
            }
            catch (Exception ex)
            {
                s_log.Error("Error saving preferences", ex);
            }
        }

        private void header1_Click(object sender, EventArgs e)
        {
            ShowMenuForm(1, m_feedMgr1);
        }

        private void header2_Click(object sender, EventArgs e)
        {
            ShowMenuForm(2, m_feedMgr2);
        }

        private void header3_Click(object sender, EventArgs e)
        {
            ShowMenuForm(3, m_feedMgr3);
        }

        /// <summary>
        /// RemoteControl and RemoteCode are read before the menu opens so that after Cancel the
        /// code can tell whether the dialog changed them.
        /// </summary>
        private void ShowMenuForm(int panelNum, ClientFeedManager feedMgr)
        {
            bool bRemCtrl = feedMgr.RemoteControl;
            string remCode = feedMgr.RemoteCode;

            MenuForm form = new MenuForm(panelNum, feedMgr);
            using (form)
            {
                DialogResult r = form.ShowDialog(this);
                switch (r)
                {
                    case DialogResult.Cancel:
                        // Remote control restarts only when the flag or the code differs from its
                        // value before the dialog.
                        if (bRemCtrl != feedMgr.RemoteControl || remCode != feedMgr.RemoteCode)
                            feedMgr.StartRemoteControl();
                        break;
                    case DialogResult.Yes:
                        SelectFeedForm selForm = new SelectFeedForm();
                        using (selForm)
                        {
                            // Any result except Cancel applies the selected feed's ID to this
                            // panel.
                            if (selForm.ShowDialog() != DialogResult.Cancel)
                            {
                                feedMgr.SetFeed(selForm.SelectedFeed.ID);
                            }
                        }
                        break;
                    case DialogResult.No:
                        ProgramOptionsForm popForm = new ProgramOptionsForm(m_logoFile, m_screenMode);
                        using (popForm)
                        {
                            if (popForm.ShowDialog() == DialogResult.OK)
                            {
                                m_logoFile = popForm.LogoFile;
                                // The layout is rebuilt only when the mode actually changed, but
                                // the logo and footer are refreshed after every OK.
                                if (m_screenMode != popForm.SelScreenMode)
                                {
                                    m_screenMode = popForm.SelScreenMode;
                                    UpdateScreenMode();
                                }
                                UpdateUserLogo();
                                UpdateFooter();
                            }
                        }
                        break;
                    case DialogResult.OK:
                        DisplayOptionsForm dodForm = new DisplayOptionsForm(m_screenMode, panelNum, feedMgr);
                        using (dodForm)
                        {
                            dodForm.ShowDialog();
                        }
                        break;
                    case DialogResult.Abort:
                        // Closing goes through FormClosing, so the current state is saved as on
                        // any other close.
                        this.Close();
                        break;
                }
            }
        }

        private void UpdateScreenMode()
        {
            try
            {
                // A stored distance of zero counts as unset. Distances the container rejects are
                // dropped by the empty catch. Modes 1 to 4 then overwrite them with fixed
                // fractions below, so only mode 0 keeps a restored value.
                if (m_splitDist != 0)
                    splitContainer.SplitterDistance = m_splitDist;
                if (m_splitDist2 != 0)
                    splitContainer2.SplitterDistance = m_splitDist2;
            }
            catch { }
            // A mode value outside 0 to 4 matches no case and leaves the layout as it is.
            switch (m_screenMode)
            {
                case 0:
                    // one panel
                    splitContainer.Panel2Collapsed = true;
                    // Panels hidden in this mode get feed ID 0.
                    m_feedMgr2.SetFeed(0);
                    m_feedMgr3.SetFeed(0);
                    break;
                case 2:
                    // two panels side by side
                    splitContainer.Panel2Collapsed = false;
                    splitContainer.Orientation = Orientation.Vertical;
                    splitContainer.SplitterDistance = splitContainer.Width / 2;
                    splitContainer2.Panel2Collapsed = true;
                    m_feedMgr3.SetFeed(0);
                    break;
                case 1:
                    // two panels stacked
                    splitContainer.Panel2Collapsed = false;
                    splitContainer.Orientation = Orientation.Horizontal;
                    splitContainer.SplitterDistance = splitContainer.Height / 2;
                    splitContainer2.Panel2Collapsed = true;
                    m_feedMgr3.SetFeed(0);
                    break;
                case 3:
                    // three panels stacked
                    splitContainer.Panel2Collapsed = false;
                    splitContainer.Orientation = Orientation.Horizontal;
                    splitContainer.SplitterDistance = splitContainer.Height / 3;
                    splitContainer2.Panel2Collapsed = false;
                    splitContainer2.Orientation = Orientation.Horizontal;
                    splitContainer2.SplitterDistance = splitContainer2.Height / 2;
                    break;
                case 4:
                    // three panels side by side
                    splitContainer.Panel2Collapsed = false;
                    splitContainer.Orientation = Orientation.Vertical;
                    // The outer splitter takes a third of the width, and the nested container
                    // splits its own width in half. For example, 1920 pixels puts the first
                    // splitter at 640.
                    splitContainer.SplitterDistance = splitContainer.Width / 3;
                    splitContainer2.Panel2Collapsed = false;
                    splitContainer2.Orientation = Orientation.Vertical;
                    splitContainer2.SplitterDistance = splitContainer2.Width / 2;
                    break;
            }
        }

        private void UpdateUserLogo()
        {
            // The previous image is disposed before loading so that replacing the logo does not
            // leak it.
            if (m_logo != null)
            {
                m_logo.Dispose();
                m_logo = null;
            }
            if (File.Exists(m_logoFile))
            {
                try
                {
                    m_logo = Image.FromFile(m_logoFile);
                }
                catch
                {
                    m_logo = null;
                    m_logoFile = "";
                }
            }
            // All three headers receive the same Image instance, which is null when no logo
            // loaded.
            header1.SetLogo(m_logo);
            header2.SetLogo(m_logo);
            header3.SetLogo(m_logo);
        }

        public void UpdateFooter()
        {
            // The three footer properties are copied from Settings each time this runs.
            footerPanel.Visible = Settings.ShowFooter;
            footerPanel.ShowClock = Settings.ShowClock;
            footerPanel.ShowLiveResults = Settings.ShowLiveResultsURL;
        }

        private static log4net.ILog s_log
            = log4net.LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// These static fields carry the "Display" preference keys. They keep their defaults until
        /// preference loading assigns them, and MainForm_FormClosing updates them before
        /// Preferences.Save.
        /// </summary>
        [FTPreference("Display", "ScreenMode")]
        private static int m_screenMode = 0;
        [FTPreference("Display", "SplitDist")]
        private static int m_splitDist = 0;
        [FTPreference("Display", "SplitDist2")]
        private static int m_splitDist2 = 0;
        [FTPreference("Display", "LogoFile")]
        private static string m_logoFile = "";
        [FTPreference("Display", "LastFeed1ID")]
        private static long m_lastFeed1ID = 0;
        [FTPreference("Display", "LastFeed2ID")]
        private static long m_lastFeed2ID = 0;
        [FTPreference("Display", "LastFeed3ID")]
        private static long m_lastFeed3ID = 0;
        /// <summary>
        /// The managers are created in MainForm_Load, so header clicks and UpdateScreenMode rely on
        /// that having run.
        /// </summary>
        private ClientFeedManager m_feedMgr1;
        private ClientFeedManager m_feedMgr2;
        private ClientFeedManager m_feedMgr3;
        /// <summary>
        /// The form owns this image and disposes it in UpdateUserLogo when it is replaced.
        /// </summary>
        private Image m_logo = null;
    }
}
