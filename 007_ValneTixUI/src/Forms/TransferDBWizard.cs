using System.Windows.Forms;

using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Moves the local database to another computer: shows the page the presenter asks for and
	/// hands back the button that closed it.
	/// </summary>
	internal class TransferDBWizard : ITransferDatabaseWizardView
	{
		private TransferDatabaseWizardPresenter m_pres;
		private IWin32Window m_owner;

		public TransferDBWizard(IWin32Window owner)
		{
			m_owner = owner;
			m_pres = new TransferDatabaseWizardPresenter(this);
		}

		/// <summary>
		/// True when the program must restart on the database now in place.
		/// </summary>
		public bool Run()
		{
			return m_pres.RunWizard();
		}

		public WizardAction ShowWizardPage(TransferDatabaseWizardState curState)
		{
			if (curState == TransferDatabaseWizardState.Confirm)
			{
				return UIUtil.ShowYesNoPrompt(Properties.Strings.TransferDBWizard_ConfirmReplaceDatabase,
					Properties.Strings.General_ValneTix, false) ? WizardAction.Next : WizardAction.Back;
			}

			WizardBaseForm page;
			switch (curState)
			{
				case TransferDatabaseWizardState.Intro:
					page = new TransferDBWizard_Intro();
					break;
				case TransferDatabaseWizardState.XferMode:
					page = new TransferDBWizard_XferMode(m_pres);
					break;
				case TransferDatabaseWizardState.Browse:
					page = new TransferDBWizard_Browse(m_pres);
					break;
				default:
					page = new TransferDBWizard_Summary(m_pres);
					break;
			}
			using (page)
			{
				page.ShowDialog(m_owner);
				return page.Action;
			}
		}
	}
}
