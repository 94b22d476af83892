/*
 * First wizard page, showing only a title and introduction text from resources; Back is disabled
 * because no page comes before it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// First page of the database transfer wizard: tells what the wizard does.
	/// </summary>
	internal class TransferDBWizard_Intro : WizardBaseForm, ILocalizable
	{
		private Label lblIntro;

		public TransferDBWizard_Intro()
		{
			InitializeComponent();
			FontFixer.FixFonts(this);
			butBack.Enabled = false;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferDBWizard_Intro));
			lblIntro = new Label();
			SuspendLayout();
			resources.ApplyResources(lblTitle, "lblTitle");
			lblIntro.Location = new Point(24, 76);
			lblIntro.Size = new Size(444, 220);
			lblIntro.Name = "lblIntro";
			resources.ApplyResources(lblIntro, "lblIntro");
			Controls.Add(lblIntro);
			resources.ApplyResources(this, "$this");
			Name = "TransferDBWizard_Intro";
			ResumeLayout(false);
		}
	}
}
