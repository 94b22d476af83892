/*
 * Startup dialog for choosing a local or named remote server, a screen and windowed mode. It
 * confirms itself after a ten-second countdown unless the user changes a control. The static
 * preference fields seed the controls, and butOk_Click writes them back only when the choice is
 * valid. ServerName and RunWindowed read those statics, so they reflect the new choice only after
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Common;

namespace NorroRel
{
	internal partial class SelectServerForm : Form, ILocalizable
	{
		public SelectServerForm()
		{
			InitializeComponent();

			// Centers the dialog on the primary screen by its bounds instead of using the designer
			// start position.
			if (Settings.MenuOnScreen1)
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Location = new System.Drawing.Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
			}

			FontFixer.FixFonts(this);

			// These assignments fire the change handlers, which call StopCountdown, so the timer
			// and label are switched back on at the end of the constructor.
			rbLocal.Checked = s_bConnectLocal;
			rbServer.Checked = !s_bConnectLocal;
			txtServer.Text = s_serverName;
			txtServer.Enabled = !s_bConnectLocal;
			chkRunWindowed.Checked = s_bRunWindowed;

			// Show the available screens
			cbScreens.Items.AddRange(Screen.AllScreens);
			// Select the last one (the one saved as the last used)
			if (s_screenIndex < cbScreens.Items.Count)
				cbScreens.SelectedIndex = s_screenIndex;
            else
				cbScreens.SelectedIndex = 0;

			startTimer.Enabled = true;
			lblCountdown.Visible = true;
		}

		public string ServerName
		{
			get { return s_serverName; }
		}

		public Screen SelectedScreen
		{
			get { return cbScreens.SelectedItem as Screen; }
		}

		public bool RunWindowed
		{
			get { return s_bRunWindowed; }
		}

		private void rbLocal_CheckedChanged(object sender, EventArgs e)
		{
			txtServer.Enabled = !rbLocal.Checked;
			StopCountdown();
		}

		private void rbServer_CheckedChanged(object sender, EventArgs e)
		{
			txtServer.Enabled = !rbLocal.Checked;
			StopCountdown();
		}

		private void txtServer_TextChanged(object sender, EventArgs e)
		{
			StopCountdown();
		}

		private void cbScreens_SelectedIndexChanged(object sender, EventArgs e)
		{
			StopCountdown();
		}

		private void chkRunWindowed_CheckedChanged(object sender, EventArgs e)
		{
			StopCountdown();
		}

		private void cbScreens_Format(object sender, ListControlConvertEventArgs e)
		{
			Screen screen = e.ListItem as Screen;
			if (screen == null)
				return;
			// Shows each screen's 1-based list position and its resolution; the second of two
			// 1920x1080 screens gets the arguments 2, 1920, 1080.
			e.Value = String.Format(Properties.Resources.SelectServerForm_ScreenNum, cbScreens.Items.IndexOf(e.ListItem) + 1, screen.Bounds.Width, screen.Bounds.Height);
		}

		private void startTimer_Tick(object sender, EventArgs e)
		{
			// m_countdown starts at 10 and the timer ticks every 1000 ms, so the label shows 9
			// down to 0 and the eleventh tick takes the OK path.
			--m_countdown;
			if (m_countdown < 0)
			{
				this.butOk_Click(null, null);
				return;	// Starts a modal dialog - don't wait for the timer
			}
			lblCountdown.Text = String.Format(Properties.Resources.SelectServerForm_AutoStart, m_countdown);
			startTimer.Enabled = true;
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			StopCountdown();
			// A blank remote name shows a warning and leaves the dialog open with the countdown
			// already stopped. In local mode the name becomes null, which ServiceClient.Initialize
			// maps to the local port.
			String sName = txtServer.Text.Trim();
			if (rbServer.Checked)
			{
				if (sName.Length == 0)
				{
					MessageBox.Show(Properties.Resources.SelectServerForm_Please_specify_a_server_name, Properties.Resources.SelectServerForm_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			else
				sName = null;
			s_bConnectLocal = rbLocal.Checked;
			s_serverName = sName;
			s_screenIndex = cbScreens.SelectedIndex;
			s_bRunWindowed = chkRunWindowed.Checked;
			DialogResult = DialogResult.OK;
		}

		private void StopCountdown()
		{
			startTimer.Enabled = false;
			lblCountdown.Visible = false;
		}

		private int m_countdown = 10;

		[FTPreference("Server", "ServerName")]
		private static string s_serverName = "localhost";
		[FTPreference("Server", "ConnectLocal")]
		private static bool s_bConnectLocal = true;
		[FTPreference("Display", "ScreenIndex")]
		private static int s_screenIndex = 0;
		[FTPreference("Display", "RunWindowed")]
		private static bool s_bRunWindowed = false;
	}
}
