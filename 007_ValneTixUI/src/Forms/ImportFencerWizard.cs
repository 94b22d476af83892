using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Imports fencers, with their clubs, from a CSV file into the fencer database.
    /// </summary>
    internal class ImportFencerWizard : ImportCsvWizard, IImportFencerWizardView
    {
        private ImportFencerWizardPresenter m_pres;

        public ImportFencerWizard(IUnitOfWork uow, Authority auth)
        {
            m_pres = new ImportFencerWizardPresenter(this, uow, auth);
            SetPresenter(m_pres);
            SetImporter(m_pres.Importer, Strings.ImportFencerWizard_Title,
                "This wizard imports fencers from a CSV file into the fencer database.\n\nFencers already in the database are matched and updated; the others are added, with any new clubs.");
        }

        public void Run()
        {
            m_pres.RunWizard();
        }

        public WizardAction ShowWizardPage(ImportFencerWizardState state)
        {
            return ShowPage((Page)System.Enum.Parse(typeof(Page), state.ToString()));
        }
    }
}
