/*
 * Copies an ODFSettings object into a dialog of text fields, a branding list and a time-zone
 * offset in minutes. Every field is written back onto that same object only when OK passes its
 * check. The layout is built in code: AddRow stacks label-and-control pairs 28 pixels apart and
 * names each label. The labels and check boxes then take their text from the form's resources by
 * those names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Edits how the tournament's ODF messages are sent to the results system (CRS). The values
	/// are stored on OK only; posting needs a URL.
	/// </summary>
	internal class ODFSettingsForm : Form, ILocalizable
	{
		private ODFSettings m_odf;

		private CheckBox chkEnablePost;
		private CheckBox chkTestMode;
		private Label lblUrl;
		private TextBox txtUrl;
		private Label lblToken;
		private TextBox txtToken;
		private Label lblCompCode;
		private TextBox txtCompCode;
		private Label lblVenueCode;
		private TextBox txtVenueCode;
		private Label lblVenueName;
		private TextBox txtVenueName;
		private Label lblSourceCode;
		private TextBox txtSourceCode;
		private Label lblOmit;
		private TextBox txtOmit;
		private Label lblBranding;
		private ComboBox cbBranding;
		private Label lblTZ;
		private NumericUpDown udTZ;
		private Button butOk;
		private Button butCancel;

		public ODFSettingsForm(ODFSettings odf)
		{
			m_odf = odf;
			InitializeComponent();
			FontFixer.FixFonts(this);

			// The empty entry stands for no branding. A stored branding that is not one of these
			// entries leaves the list with no selection, and OK then saves it as empty.
			cbBranding.Items.AddRange(new object[] { "", ODFSettings.BrandingAtos, ODFSettings.BrandingMicroplus, ODFSettings.BrandingBornan });
			chkEnablePost.Checked = odf.EnablePost;
			chkTestMode.Checked = odf.IsTestMode;
			txtUrl.Text = odf.CRSUrl;
			txtToken.Text = odf.Token;
			txtCompCode.Text = odf.CompCode;
			txtVenueCode.Text = odf.VenueCode;
			txtVenueName.Text = odf.VenueName;
			txtSourceCode.Text = odf.SourceCode;
			txtOmit.Text = odf.OmitODF;
			cbBranding.SelectedItem = odf.Branding ?? "";
			// The spin box rejects values outside -840 to 840 minutes (14 hours either way), so
			// the stored offset is clamped first; for example, 900 shows as 840.
			udTZ.Value = Math.Max(udTZ.Minimum, Math.Min(udTZ.Maximum, odf.TZOffsetMins));
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// A URL is required only while posting is turned on; each text field is trimmed before
			// it is stored.
			if (chkEnablePost.Checked && txtUrl.Text.Trim().Length == 0)
			{
				UIUtil.ShowWarning(Strings.ODFSettingsForm_You_must_provide_a_URL_to_enable_posting_to_CRS_);
				return;
			}
			m_odf.EnablePost = chkEnablePost.Checked;
			m_odf.IsTestMode = chkTestMode.Checked;
			m_odf.CRSUrl = txtUrl.Text.Trim();
			m_odf.Token = txtToken.Text.Trim();
			m_odf.CompCode = txtCompCode.Text.Trim();
			m_odf.VenueCode = txtVenueCode.Text.Trim();
			m_odf.VenueName = txtVenueName.Text.Trim();
			m_odf.SourceCode = txtSourceCode.Text.Trim();
			m_odf.OmitODF = txtOmit.Text.Trim();
			m_odf.Branding = (cbBranding.SelectedItem as string) ?? "";
			m_odf.TZOffsetMins = (int)udTZ.Value;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Places a label and its control on the row at y, names the label for the resource lookup,
		/// and moves y down one row for the next call.
		/// </summary>
		private void AddRow(Label lbl, Control ctl, string name, ref int y)
		{
			lbl.Location = new Point(12, y + 3);
			lbl.Size = new Size(130, 20);
			lbl.Name = "lbl" + name;
			ctl.Location = new Point(148, y);
			ctl.Size = new Size(300, 20);
			Controls.Add(lbl);
			Controls.Add(ctl);
			y += 28;
		}

		/// <summary>
		/// The nine rows start at y 44, so y ends at 296; the buttons then sit at 304, and the
		/// client area is 341 high. Because AddRow gives every control a width of 300, the
		/// time-zone box is narrowed afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ODFSettingsForm));
			chkEnablePost = new CheckBox();
			chkTestMode = new CheckBox();
			lblUrl = new Label(); txtUrl = new TextBox();
			lblToken = new Label(); txtToken = new TextBox();
			lblCompCode = new Label(); txtCompCode = new TextBox();
			lblVenueCode = new Label(); txtVenueCode = new TextBox();
			lblVenueName = new Label(); txtVenueName = new TextBox();
			lblSourceCode = new Label(); txtSourceCode = new TextBox();
			lblOmit = new Label(); txtOmit = new TextBox();
			lblBranding = new Label(); cbBranding = new ComboBox();
			lblTZ = new Label(); udTZ = new NumericUpDown();
			butOk = new Button();
			butCancel = new Button();
			((ISupportInitialize)udTZ).BeginInit();
			SuspendLayout();

			chkEnablePost.Location = new Point(12, 12);
			chkEnablePost.Size = new Size(200, 20);
			chkEnablePost.Name = "chkEnablePost";
			chkTestMode.Location = new Point(248, 12);
			chkTestMode.Size = new Size(200, 20);
			chkTestMode.Name = "chkTestMode";
			Controls.Add(chkEnablePost);
			Controls.Add(chkTestMode);
			int y = 44;
			AddRow(lblUrl, txtUrl, "Url", ref y);
			AddRow(lblToken, txtToken, "Token", ref y);
			AddRow(lblCompCode, txtCompCode, "CompCode", ref y);
			AddRow(lblVenueCode, txtVenueCode, "VenueCode", ref y);
			AddRow(lblVenueName, txtVenueName, "VenueName", ref y);
			AddRow(lblSourceCode, txtSourceCode, "SourceCode", ref y);
			AddRow(lblOmit, txtOmit, "Omit", ref y);
			cbBranding.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow(lblBranding, cbBranding, "Branding", ref y);
			udTZ.Minimum = -840;
			udTZ.Maximum = 840;
			AddRow(lblTZ, udTZ, "TZ", ref y);
			udTZ.Width = 80;

			butOk.Location = new Point(292, y + 8);
			butOk.Size = new Size(75, 25);
			butOk.Text = Strings.Button_OK;
			butOk.Name = "butOk";
			butOk.Click += new EventHandler(butOk_Click);
			butCancel.Location = new Point(373, y + 8);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";
			Controls.Add(butOk);
			Controls.Add(butCancel);

			foreach (Control c in new Control[] { chkEnablePost, chkTestMode, lblUrl, lblToken, lblCompCode, lblVenueCode, lblVenueName, lblSourceCode, lblOmit, lblBranding, lblTZ })
				resources.ApplyResources(c, c.Name);
			CancelButton = butCancel;
			ClientSize = new Size(460, y + 45);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ODFSettingsForm";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)udTZ).EndInit();
			ResumeLayout(false);
		}
	}
}
