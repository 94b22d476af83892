using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Edits one official communication. The values are stored on OK only, and a communication
	/// needs at least a title.
	/// </summary>
	internal class EditCommunicationForm : Form, ILocalizable
	{
		private OfficialCommunication m_comm;

		private Label lblSource;
		private TextBox txtSource;
		private Label lblAffects;
		private ComboBox cbAffects;
		private Label lblEvent;
		private ComboBox cbEvent;
		private Label lblPhase;
		private TextBox txtPhase;
		private Label lblTitle;
		private TextBox txtTitle;
		private Label lblSummary;
		private TextBox txtSummary;
		private Label lblDetails;
		private TextBox txtDetails;
		private Button butOk;
		private Button butCancel;

		public EditCommunicationForm(OfficialCommunication comm, List<FencingEvent> events)
		{
			m_comm = comm;
			InitializeComponent();
			FontFixer.FixFonts(this);

			cbAffects.Items.AddRange(new object[] { "", Strings.C67_Communication_Schedule, Strings.C67_Communication_Results, Strings.C67_Communication_Other });
			cbEvent.Items.Add("");
			foreach (FencingEvent ev in events)
				cbEvent.Items.Add(EventNameBuilder.Build(ev));

			txtSource.Text = comm.Source;
			cbAffects.Text = comm.Affects;
			cbEvent.Text = comm.EventName;
			txtPhase.Text = comm.Phase;
			txtTitle.Text = comm.Title;
			txtSummary.Text = comm.Summary;
			txtDetails.Text = comm.Details;
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			if (txtTitle.Text.Trim().Length == 0)
			{
				UIUtil.ShowWarning(Strings.EditCommunicationForm_ValidationError);
				return;
			}
			m_comm.Source = txtSource.Text.Trim();
			m_comm.Affects = cbAffects.Text.Trim();
			m_comm.EventName = cbEvent.Text.Trim();
			m_comm.Phase = txtPhase.Text.Trim();
			m_comm.Title = txtTitle.Text.Trim();
			m_comm.Summary = txtSummary.Text.Trim();
			m_comm.Details = txtDetails.Text.Trim();
			DialogResult = DialogResult.OK;
		}

		private static void Place(Control c, int x, int y, int w, int h, string name)
		{
			c.Location = new Point(x, y);
			c.Size = new Size(w, h);
			c.Name = name;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditCommunicationForm));
			lblSource = new Label();
			txtSource = new TextBox();
			lblAffects = new Label();
			cbAffects = new ComboBox();
			lblEvent = new Label();
			cbEvent = new ComboBox();
			lblPhase = new Label();
			txtPhase = new TextBox();
			lblTitle = new Label();
			txtTitle = new TextBox();
			lblSummary = new Label();
			txtSummary = new TextBox();
			lblDetails = new Label();
			txtDetails = new TextBox();
			butOk = new Button();
			butCancel = new Button();
			SuspendLayout();

			Place(lblSource, 12, 15, 110, 20, "lblSource");
			Place(txtSource, 128, 12, 380, 20, "txtSource");
			Place(lblAffects, 12, 43, 110, 20, "lblAffects");
			Place(cbAffects, 128, 40, 180, 21, "cbAffects");
			Place(lblEvent, 12, 71, 110, 20, "lblEvent");
			Place(cbEvent, 128, 68, 380, 21, "cbEvent");
			Place(lblPhase, 12, 99, 110, 20, "lblPhase");
			Place(txtPhase, 128, 96, 380, 20, "txtPhase");
			Place(lblTitle, 12, 127, 110, 20, "lblTitle");
			Place(txtTitle, 128, 124, 380, 20, "txtTitle");
			Place(lblSummary, 12, 155, 110, 20, "lblSummary");
			Place(txtSummary, 128, 152, 380, 70, "txtSummary");
			Place(lblDetails, 12, 233, 110, 20, "lblDetails");
			Place(txtDetails, 128, 230, 380, 130, "txtDetails");
			txtSummary.Multiline = true;
			txtSummary.ScrollBars = ScrollBars.Vertical;
			txtDetails.Multiline = true;
			txtDetails.ScrollBars = ScrollBars.Vertical;
			Place(butOk, 352, 372, 75, 25, "butOk");
			butOk.Text = Strings.Button_OK;
			butOk.Click += new EventHandler(butOk_Click);
			Place(butCancel, 433, 372, 75, 25, "butCancel");
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;

			resources.ApplyResources(lblSource, "lblSource");
			resources.ApplyResources(lblAffects, "lblAffects");
			resources.ApplyResources(lblEvent, "lblEvent");
			resources.ApplyResources(lblPhase, "lblPhase");
			resources.ApplyResources(lblTitle, "lblTitle");
			resources.ApplyResources(lblSummary, "lblSummary");
			resources.ApplyResources(lblDetails, "lblDetails");
			Controls.AddRange(new Control[] { lblSource, txtSource, lblAffects, cbAffects, lblEvent, cbEvent, lblPhase, txtPhase,
				lblTitle, txtTitle, lblSummary, txtSummary, lblDetails, txtDetails, butOk, butCancel });
			CancelButton = butCancel;
			ClientSize = new Size(520, 409);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "EditCommunicationForm";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
