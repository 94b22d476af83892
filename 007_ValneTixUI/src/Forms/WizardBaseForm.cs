/*
 * Builds a fixed-size wizard page in code and turns its buttons into a WizardAction. Back closes
 * with Retry; Next runs ValidatePage first and closes with OK; Cancel closes through the form's
 * CancelButton. Subclasses add their controls between the two rules and override ValidatePage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// One page of a wizard: a title band, the page's own controls between two rules, and Back,
	/// Next and Cancel. Closing the page gives the button pressed as Action.
	/// </summary>
	internal class WizardBaseForm : Form
	{
		protected Panel titlePanel;
		protected Label lblTitle;
		protected Label sep1;
		protected Label sep2;
		protected Button butBack;
		protected Button butNext;
		protected Button butCancel;

		public WizardBaseForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The button that closed the page; Cancel when the page was closed any other way.
		/// </summary>
		public WizardAction Action { get; private set; }

		/// <summary>
		/// Checks the page's entries before Next closes it.
		/// </summary>
		protected virtual bool ValidatePage()
		{
			return true;
		}

		private void butBack_Click(object sender, EventArgs e)
		{
			Action = WizardAction.Back;
			DialogResult = DialogResult.Retry;
		}

		private void butNext_Click(object sender, EventArgs e)
		{
			// A page that fails its check stays open and keeps its Action. Enter also reaches this
			// check, because butNext is the AcceptButton.
			if (!ValidatePage())
				return;
			Action = WizardAction.Next;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			titlePanel = new Panel();
			lblTitle = new Label();
			sep1 = new Label();
			sep2 = new Label();
			butBack = new Button();
			butNext = new Button();
			butCancel = new Button();
			titlePanel.SuspendLayout();
			SuspendLayout();

			titlePanel.BackColor = Color.White;
			titlePanel.Dock = DockStyle.Top;
			titlePanel.Height = 58;
			titlePanel.Name = "titlePanel";
			titlePanel.Controls.Add(lblTitle);

			lblTitle.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
			lblTitle.Location = new Point(16, 16);
			lblTitle.Size = new Size(460, 28);
			lblTitle.Name = "lblTitle";

			sep1.BorderStyle = BorderStyle.Fixed3D;
			sep1.Location = new Point(0, 58);
			sep1.Size = new Size(500, 2);
			sep1.Name = "sep1";

			sep2.BorderStyle = BorderStyle.Fixed3D;
			sep2.Location = new Point(0, 312);
			sep2.Size = new Size(500, 2);
			sep2.Name = "sep2";

			butBack.Location = new Point(236, 324);
			butBack.Size = new Size(75, 25);
			butBack.Text = "< &Back";
			butBack.Name = "butBack";
			butBack.Click += new EventHandler(butBack_Click);

			butNext.Location = new Point(313, 324);
			butNext.Size = new Size(75, 25);
			butNext.Text = "&Next >";
			butNext.Name = "butNext";
			butNext.Click += new EventHandler(butNext_Click);

			butCancel.Location = new Point(402, 324);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Properties.Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";

			AcceptButton = butNext;
			CancelButton = butCancel;
			ClientSize = new Size(492, 360);
			Controls.Add(titlePanel);
			Controls.Add(sep1);
			Controls.Add(sep2);
			Controls.Add(butBack);
			Controls.Add(butNext);
			Controls.Add(butCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "WizardBaseForm";
			titlePanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
