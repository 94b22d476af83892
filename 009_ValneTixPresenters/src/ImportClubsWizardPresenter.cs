using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using System.Collections.Generic;


namespace ValneTix.Presenters
{
    /// <summary>
    /// Derived from UowPresenter, this class performs the presentation logic for
    /// the Import Clubs wizard.
    /// </summary>
    public class ImportClubsWizardPresenter : UowPresenter
    {
        #region Variables

        private ICsvImporter m_importer;

        private IImportClubsWizardView m_view;
        private Stack<ImportClubsWizardState> m_stateStack = new Stack<ImportClubsWizardState>();

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="existingUow"></param>
		public ImportClubsWizardPresenter(IImportClubsWizardView view, IUnitOfWork existingUow, string authAbbr, string defCountryAbbr)
			: base(existingUow)
		{
            m_view = view;
            Authority auth = GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, authAbbr);
            // The importer works in this presenter's UnitOfWork, which belongs to the parent UOW
            // passed in.
            m_importer = new ClubCsvImporter(UnitOfWork, auth, defCountryAbbr, ObjectSyncMode.ManualUnlessInternalUnknown);
		}

        #endregion

        #region Properties

        /// <summary>
        /// Gets the CSV importer.
        /// </summary>
        public ICsvImporter Importer
        {
            get { return m_importer; }
        }

		#endregion


		#region Public Methods

        /// <summary>
        /// Called by the dialog view to step through the wizard.
        /// </summary>
        public void RunWizard()
        {
            // The loop ends when ChangeToNextState returns null, which happens after the Summary
            // page, or when the user cancels.
            ImportClubsWizardState? curState = ChangeToNextState(null);
            while (curState != null)
            {
                // Get the view to show the next state.
                WizardAction action = m_view.ShowWizardPage(curState.Value);
                if (action == WizardAction.Cancel)
                {
                    // User cancelled.
                    return;
                }
                else if (action == WizardAction.Back)
                {
                    // User wants to go back.
                    curState = m_stateStack.Pop();
                }
                else
                {
                    // User moved to next state; continue.
                    m_stateStack.Push(curState.Value);
                    // Pushing before advancing keeps the path actually taken. For a known format
                    // that is Intro, CsvType, Browse, Summary, with MapCols skipped.
                    curState = ChangeToNextState(curState.Value);
                }
            }
        }

        /// <summary>
        /// Order: null → Intro → CsvType → Browse → MapCols (only for an unknown format) → Summary
        /// → null, which ends the wizard.
        /// </summary>
        private ImportClubsWizardState? ChangeToNextState(ImportClubsWizardState? curState)
        {
            ImportClubsWizardState? retnState = null;

            if (curState == null)
            {
                retnState = ImportClubsWizardState.Intro;
            }
            else if (curState.Value == ImportClubsWizardState.Intro)
            {
                // The next step is always to choose a file type.
                retnState = ImportClubsWizardState.CsvType;
            }
            else if (curState.Value == ImportClubsWizardState.CsvType)
            {
                // User chose the file type; next browse for the file.
                retnState = ImportClubsWizardState.Browse;
            }
            else if (curState.Value == ImportClubsWizardState.Browse)
            {
                // Either go to the summary if the type is known, or go to the column mapping.
                if (m_importer.SelectedFormat == null)
                    retnState = ImportClubsWizardState.MapCols;
                else
                    retnState = ImportClubsWizardState.Summary;
            }
            else if (curState.Value == ImportClubsWizardState.MapCols)
            {
                // Go to the final summary.
                retnState = ImportClubsWizardState.Summary;
            }

            return retnState;
        }
		#endregion
	}
}
