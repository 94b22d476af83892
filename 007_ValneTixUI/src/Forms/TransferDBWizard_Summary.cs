/*
 * A final wizard page that runs the database transfer as soon as it loads and then reports the
 * outcome. The result of the presenter's DoTransfer and its Restart flag select one of three
 * states: fatal failure, recoverable failure or success. Each state sets the message text and
 * decides whether Back and Cancel stay enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Presenters;
using log4net;

namespace ValneTix.UI.Forms
{
	class TransferDBWizard_Summary : WizardBaseForm, ILocalizable
	{
		private TransferDatabaseWizardPresenter m_pres;
		private static ILog s_log = LogManager.GetLogger(typeof(TransferDBWizard_Summary));

		private IContainer components;
		private Label lblMsg;

		public TransferDBWizard_Summary(TransferDatabaseWizardPresenter pres)
		{
			m_pres = pres;

			InitializeComponent();
			FontFixer.FixFonts(this);
		}

		private void TransferDBWizard_Summary_Load(object sender, EventArgs e)
		{
			bool bOK;
			// Any exception is logged and handled as a fatal failure by forcing Restart, which
			// leaves Back and Cancel disabled.
			try
			{
				bOK = m_pres.DoTransfer();
			}
			catch(Exception ex)
			{
				bOK = false;
				m_pres.Restart = true;

				s_log.Error("Transfer database failed", ex);
			}

			if(m_pres.ExportMode)
				lblTitle.Text = Properties.Strings.TransferDBWizard_Summary_ExportCompleted;
			else
				lblTitle.Text = Properties.Strings.TransferDBWizard_Summary_ImportCompleted;

			if(!bOK)
			{
				// Restart may be set by the catch above or by the presenter itself; in either case
				// the user cannot step back.
				if(m_pres.Restart)
				{
					lblMsg.Text = Properties.Strings.TransferDBWizard_Summary_FatalError;
					butBack.Enabled = false;
					butCancel.Enabled = false;
				}
				else
				{
					lblMsg.Text = Properties.Strings.TransferDBWizard_Summary_Failed;
					butBack.Enabled = true;
					butCancel.Enabled = true;
				}
			}
			else
			{
				butBack.Enabled = false;
				butCancel.Enabled = false;
				
				// The export message receives the fixed transfer file name and a newline as its
				// format arguments.
				if (m_pres.ExportMode)
					lblMsg.Text = string.Format(Properties.Strings.TransferDBWizard_Summary_PostExportInfo, 
						"ValneTixTransferData.ft4", Environment.NewLine);
				else
				{
					lblMsg.Text = Properties.Strings.TransferDBWizard_Summary_PostImportInfo;
					// A successful import also sets Restart, which a successful export does not.
					m_pres.Restart = true;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferDBWizard_Summary));
			lblMsg = new Label();
			titlePanel.SuspendLayout();
			this.SuspendLayout();

			resources.ApplyResources(lblTitle, "lblTitle");
			resources.ApplyResources(butBack, "butBack");
			resources.ApplyResources(butNext, "butNext");
			resources.ApplyResources(butCancel, "butCancel");
			resources.ApplyResources(titlePanel, "titlePanel");
			resources.ApplyResources(sep1, "sep1");
			resources.ApplyResources(sep2, "sep2");

			resources.ApplyResources(lblMsg, "lblMsg");
			lblMsg.Name = "lblMsg";

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(lblMsg);
			this.Name = "TransferDBWizard_Summary";
			this.Load += new EventHandler(TransferDBWizard_Summary_Load);
			this.Controls.SetChildIndex(titlePanel, 0);
			this.Controls.SetChildIndex(sep1, 0);
			this.Controls.SetChildIndex(sep2, 0);
			this.Controls.SetChildIndex(lblMsg, 0);
			this.Controls.SetChildIndex(butCancel, 0);
			this.Controls.SetChildIndex(butNext, 0);
			this.Controls.SetChildIndex(butBack, 0);
			titlePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
