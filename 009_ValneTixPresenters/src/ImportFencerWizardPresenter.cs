/*
 * Runs the fencer CSV import as a page-by-page wizard over a unit of work supplied by the caller.
 * A FencerCsvImporter for the given authority is created up front and exposed to the view through
 * Importer. RunWizard shows pages in turn, keeping a stack of pages moved forward from for Back.
 * ChangeToNextState picks each next page from the importer's state. Nothing is persisted by this
 * presenter when the wizard ends.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class ImportFencerWizardPresenter : UowPresenter
    {
        private ValneTix.Model.CsvImport.ICsvImporter m_importer;
        private IImportFencerWizardView m_view;
        private System.Collections.Generic.Stack<ImportFencerWizardState> m_stateStack = new System.Collections.Generic.Stack<ImportFencerWizardState>();

        public ImportFencerWizardPresenter(IImportFencerWizardView view, ValneTix.Model.Repository.IUnitOfWork existingUow, Authority auth)
            : base(existingUow)
        {
            m_view = view;
            m_importer = new ValneTix.Model.CsvImport.FencerCsvImporter(UnitOfWork, auth);
        }
        public ValneTix.Model.CsvImport.ICsvImporter Importer
        {
            get { return m_importer; }
        }
        public void RunWizard()
        {
            ImportFencerWizardState? nextState = this.ChangeToNextState(null);
            while (nextState.HasValue)
            {
                WizardAction waCurPage = m_view.ShowWizardPage(nextState.Value);
                if (waCurPage == WizardAction.Cancel)
                    return;
                // Back returns to the page last moved forward from, and an empty stack makes Pop
                // throw. Cancel and normal completion both simply return, so callers cannot tell
                // them apart from this method.
                if (waCurPage == WizardAction.Back)
                    nextState = m_stateStack.Pop();
                else
                {
                    m_stateStack.Push(nextState.Value);
                    nextState = this.ChangeToNextState(nextState.Value);
                }
            }
        }
        /// <summary>
        /// The path runs Intro, CsvType, Browse. A null SelectedFormat detours through MapCols, and
        /// SelectDivs appears only when the importer reports it is needed, always just before
        /// Summary. Example: a known format that needs divisions gives Intro, CsvType, Browse,
        /// SelectDivs, Summary, and then null.
        /// </summary>
        private ImportFencerWizardState? ChangeToNextState(ImportFencerWizardState? curState)
        {
            var nextState = default(ImportFencerWizardState?);
            if (!curState.HasValue)
                nextState = ImportFencerWizardState.Intro;
            else if (curState.Value == ImportFencerWizardState.Intro)
                nextState = ImportFencerWizardState.CsvType;
            else if (curState.Value == ImportFencerWizardState.CsvType)
                nextState = ImportFencerWizardState.Browse;
            else if (curState.Value == ImportFencerWizardState.Browse)
            {
                if (m_importer.SelectedFormat == null)
                {
                    nextState = ImportFencerWizardState.MapCols;
                }
                else if (m_importer.NeedDivisionSelection)
                {
                    nextState = ImportFencerWizardState.SelectDivs;
                }
                else
                {
                    nextState = ImportFencerWizardState.Summary;
                }
            }
            else if (curState.Value == ImportFencerWizardState.MapCols)
            {
                if (m_importer.NeedDivisionSelection)
                {
                    nextState = ImportFencerWizardState.SelectDivs;
                }
                else
                {
                    nextState = ImportFencerWizardState.Summary;
                }
            }
            else if (curState.Value == ImportFencerWizardState.SelectDivs)
                nextState = ImportFencerWizardState.Summary;
            return nextState;
        }
    }
}
