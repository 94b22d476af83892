/*
 * Shows a modal options dialog for language, logo file, screen layout and footer settings, and
 * writes language and the checkbox settings to Program.Language and Settings only when butOk_Click
 * runs. The constructor fills every control from its arguments and Settings, then sets m_bSetup
 * last so handlers fired while filling commit nothing. A language change reloads each control's
 * localized resources by walking the control tree recursively between a full layout suspend and
 * resume. Logo file and screen mode are not stored here; the caller reads them back through
 * LogoFile and SelScreenMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValneTix.Common;
using log4net;

namespace NorroRel
{
	partial class ProgramOptionsForm : Form, ILocalizable
	{
		/// <summary>
		/// Path of the logo being shown; emptied when the chosen file cannot be loaded as an image.
		/// </summary>
		string m_logoFile;
		/// <summary>
		/// False while the constructor runs; butOk_Click does nothing until it turns true.
		/// </summary>
		bool m_bSetup;

		public ProgramOptionsForm(string logoFile, int sm)
		{
			InitializeComponent();

			// Set our Screen to display the menu on if necessary
			if (Settings.MenuOnScreen1) {
				StartPosition = FormStartPosition.Manual;
				// Centers on the primary screen, e.g. a 1920×1080 screen and a 400×300 form give a
				// location of (760, 390).
				Location = new Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);	// center on the first screen
			}

			FontFixer.FixFonts(this);

			var selCulture = CultureInfo.CurrentUICulture;
			if (!String.IsNullOrEmpty(Program.Language))
				selCulture = new CultureInfo(Program.Language);

			cbLanguage.DisplayMember = "DisplayName";
			cbLanguage.Items.AddRange(CultureManager.GetAvailableCultures().ToArray());
			// If selCulture is in the list, selecting it fires cbLanguage_SelectedIndexChanged,
			// which switches the thread's UI culture; ChangeLanguage below then returns early
			// because that culture is already current.
			cbLanguage.SelectedItem = selCulture;

			SetLogoFile(logoFile);

			cbScreenMode.Items.Add(0);
			cbScreenMode.Items.Add(1);
			cbScreenMode.Items.Add(2);
			cbScreenMode.Items.Add(3);
			cbScreenMode.Items.Add(4);
			// sm must be 0–4 to match an item; any other value leaves no item selected, and
			// SelScreenMode has nothing to unbox.
			cbScreenMode.SelectedItem = sm;

			chkMenuOnPriScreen.Checked = Settings.MenuOnScreen1;
			chkShowFooter.Checked = Settings.ShowFooter;
			chkShowClock.Checked = Settings.ShowClock;
			chkShowURL.Checked = Settings.ShowLiveResultsURL;
			panelFooter.Enabled = chkShowFooter.Checked;

			ChangeLanguage(selCulture);

			// Any of the three remote control settings locks the footer checkbox and its panel and
			// shows the notice label.
			if (Settings.RemoteControl1 || Settings.RemoteControl2 || Settings.RemoteControl3) {
				lblRemoteEnabled.Visible = true;
				chkShowFooter.Enabled = false;
				panelFooter.Enabled = false;
			}
			else
				lblRemoteEnabled.Visible = false;

			m_bSetup = true;	// no callbacks until everything is setup
		}

		public string LogoFile => m_logoFile;

		/// <summary>
		/// Items are boxed ints 0–4, so the cast yields the layout index, not its display text.
		/// </summary>
		public int SelScreenMode => (int) cbScreenMode.SelectedItem;

		void cbScreenMode_Format(object sender, ListControlConvertEventArgs e)
		{
			// Turns each stored index into its localized label for display only; any other value
			// keeps its default text.
			switch ((int)e.ListItem) {
				case 0:
					e.Value = Properties.Resources.ProgramOptionsForm_Single_pane;
					break;

				case 1:
					e.Value = Properties.Resources.ProgramOptionsForm_Two_panels_stacked;
					break;

				case 2:
					e.Value = Properties.Resources.ProgramOptionsForm_Two_panels_side_by_side;
					break;

				case 3:
					e.Value = Properties.Resources.ProgramOptionsForm_Three_panels_stacked;
					break;

				case 4:
					e.Value = Properties.Resources.ProgramOptionsForm_Three_panels_side_by_side;
					break;
			}
		}

		void chkShowFooter_CheckedChanged(object sender, EventArgs e)
		{
			panelFooter.Enabled = chkShowFooter.Checked;
		}

		void butOk_Click(object sender, EventArgs e)
		{
			// Stops the call from cbLanguage_SelectedIndexChanged that happens during
			// construction.
			if (!m_bSetup)	// no processing until we're setup
				return;

			if (cbLanguage.SelectedItem == null)
				Program.Language = "en-US";	// Set it now so it is read back before we exit
			else
				Program.Language = ((CultureInfo)cbLanguage.SelectedItem).Name;

			Settings.MenuOnScreen1 = chkMenuOnPriScreen.Checked;
			Settings.ShowFooter = chkShowFooter.Checked;
			Settings.ShowClock = chkShowClock.Checked;
			Settings.ShowLiveResultsURL = chkShowURL.Checked;

			// Logo file and screen mode are not saved here; the caller reads them through LogoFile
			// and SelScreenMode.
			DialogResult = DialogResult.OK;
		}

		void SetLogoFile(string logoFile)
		{
			m_logoFile = logoFile;

			// Display the image and resulting logo
			if (bmpLogo.Image != null) {
				bmpLogo.Image.Dispose();
				bmpLogo.Image = null;
			}
			// An empty or missing path leaves the box empty but keeps the path in m_logoFile; only
			// a file that fails to load resets it to empty.
			if (File.Exists(logoFile)) {
				try {
					bmpLogo.Image = Image.FromFile(logoFile);
				}
				catch {
					bmpLogo.Image = null;
					m_logoFile = "";
				}
			}
		}

		void butBrowse_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			SetLogoFile(openFileDialog.FileName.Trim());
		}

		void butClearLogo_Click(object sender, EventArgs e)
		{
			SetLogoFile("");
		}

		private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			var selCulture = (CultureInfo)cbLanguage.SelectedItem;
			if (!Equals(selCulture, Thread.CurrentThread.CurrentUICulture))
				Thread.CurrentThread.CurrentUICulture = selCulture;
			// After setup, a language choice runs the same commit as OK, including setting
			// DialogResult.
			butOk_Click(sender, e);
		}

		private void ChangeLanguage(CultureInfo cultureInfo)
		{
			Cursor.Current = Cursors.WaitCursor;
			try {
				// Skips the resource reload when the requested culture is already current.
				if (Equals(cultureInfo, Thread.CurrentThread.CurrentUICulture)) return;	// already set

				Thread.CurrentThread.CurrentUICulture = cultureInfo;

				var resources = new ComponentResourceManager(typeof(ProgramOptionsForm));
				SuspendAllLayout(this);	// Do this to avoid moving things around too much
				// "$this" is the resource key for the form's own properties, as in
				// InitializeComponent.
				resources.ApplyResources(this, "$this");

				ForEachChildControl(this, resources);
				ResumeAllLayout(this);
			}
			catch (Exception ex) {
				LogManager.GetLogger(typeof(DisplayOptionsForm)).Error("Error changing language", ex);
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
		}

		void ForEachChildControl(Control parentControl, ComponentResourceManager resources)
		{
			var controls = parentControl.Controls;
			var count = controls.Count;
			for (var i = 0; i < count; ++i) {
				var control = controls[i];
				// Resources are keyed by control name, so a renamed control loses its localized
				// values; the recursion also reaches the checkboxes inside panelFooter.
				resources.ApplyResources(control, control.Name);
				if (control.HasChildren)
					ForEachChildControl(control, resources);
			}
		}

		static void SuspendAllLayout(Control parentControl)
		{
			parentControl.SuspendLayout();
			foreach (var control in parentControl.Controls)
				SuspendAllLayout((Control)control);
		}

		private static void ResumeAllLayout(Control parentControl)
		{
			foreach (var control in parentControl.Controls)
				ResumeAllLayout((Control)control);
			// Children resume first, the reverse of SuspendAllLayout, so each parent lays out
			// after its children have resumed.
			parentControl.ResumeLayout(false);
			parentControl.PerformLayout();
		}
	}
}
