/*
 * Second wizard page: two radio buttons mirror the presenter's ExportMode, and ValidatePage writes
 * the choice back and never rejects it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Second page of the database transfer wizard: export this computer's database, or import
	/// one exported elsewhere.
	/// </summary>
	internal class TransferDBWizard_XferMode : WizardBaseForm, ILocalizable
	{
		private TransferDatabaseWizardPresenter m_pres;
		private RadioButton rbExport;
		private RadioButton rbImport;

		public TransferDBWizard_XferMode(TransferDatabaseWizardPresenter pres)
		{
			m_pres = pres;
			InitializeComponent();
			FontFixer.FixFonts(this);
			rbExport.Checked = pres.ExportMode;
			rbImport.Checked = !pres.ExportMode;
		}

		protected override bool ValidatePage()
		{
			// The Browse page reads this flag when it is built, so its wording and checks follow
			// the choice made here.
			m_pres.ExportMode = rbExport.Checked;
			return true;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferDBWizard_XferMode));
			rbExport = new RadioButton();
			rbImport = new RadioButton();
			SuspendLayout();
			resources.ApplyResources(lblTitle, "lblTitle");
			rbExport.Location = new Point(32, 90);
			rbExport.Size = new Size(430, 40);
			rbExport.Name = "rbExport";
			resources.ApplyResources(rbExport, "rbExport");
			rbImport.Location = new Point(32, 150);
			rbImport.Size = new Size(430, 40);
			rbImport.Name = "rbImport";
			resources.ApplyResources(rbImport, "rbImport");
			Controls.Add(rbExport);
			Controls.Add(rbImport);
			resources.ApplyResources(this, "$this");
			Name = "TransferDBWizard_XferMode";
			ResumeLayout(false);
		}
	}
}
