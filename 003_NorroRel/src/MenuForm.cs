using System;
using System.Drawing;
using System.Windows.Forms;
using NorroRel.Properties;

namespace NorroRel
{
    /// <summary>
    /// The menu of one panel, opened by clicking its header. The button pressed comes back as the
    /// DialogResult: Yes selects a feed, OK opens the display options, No the program options,
    /// Abort closes the program and Cancel returns to the display. The remote control settings are
    /// written to the panel's feed manager when the menu closes.
    /// </summary>
    internal partial class MenuForm : Form, ILocalizable
    {
        private readonly int m_panelNum;
        private readonly ClientFeedManager m_feedMgr;

        public MenuForm(int panelNum, ClientFeedManager feedMgr)
        {
            InitializeComponent();

            if (Settings.MenuOnScreen1)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);	// center on the first screen
            }

            FontFixer.FixFonts(this);

            m_panelNum = panelNum;
            m_feedMgr = feedMgr;
            Text = Resources.Program_ValneTix_Remote_Monitor;
            butExit.Text = Resources.MenuForm_Exit;
            chkRemoteControl.Checked = feedMgr.RemoteControl;
            txtRemoteCode.Text = feedMgr.RemoteCode;
            txtRemoteCode.Enabled = feedMgr.RemoteControl;
        }

        private void chkRemoteControl_CheckedChanged(object sender, EventArgs e)
        {
            txtRemoteCode.Enabled = chkRemoteControl.Checked;
        }

        private void butFeedState_Click(object sender, EventArgs e)
        {
            using (var f = new FeedStateForm(m_feedMgr.FeedState))
                f.ShowDialog(this);
        }

        private void butExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.MenuForm_ConfirmExit, Resources.Program_ValneTix_Remote_Monitor, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                DialogResult = DialogResult.Abort;
        }

        private void MenuForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The program is closing, so the remote control settings no longer matter.
            if (DialogResult == DialogResult.Abort)
                return;

            string code = txtRemoteCode.Text.Trim();
            if (chkRemoteControl.Checked && code.Length == 0)
            {
                MessageBox.Show(Resources.MenuForm_You_must_enter_a_monitor_code_when_using_remote_control_, Resources.MenuForm_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            m_feedMgr.RemoteControl = chkRemoteControl.Checked;
            m_feedMgr.RemoteCode = code;
            // The program options lock the footer settings while any panel is remote controlled.
            switch (m_panelNum)
            {
                case 1:
                    Settings.RemoteControl1 = m_feedMgr.RemoteControl;
                    Settings.RemoteCode1 = code;
                    break;
                case 2:
                    Settings.RemoteControl2 = m_feedMgr.RemoteControl;
                    Settings.RemoteCode2 = code;
                    break;
                case 3:
                    Settings.RemoteControl3 = m_feedMgr.RemoteControl;
                    Settings.RemoteCode3 = code;
                    break;
            }
        }
    }
}
