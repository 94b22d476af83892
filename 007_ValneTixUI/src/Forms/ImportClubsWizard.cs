/*
 * Plugs a club import into the shared CSV wizard pages. The constructor makes a presenter with
 * this form as its view and gives the base that presenter's importer. Run then lets the presenter
 * drive, calling ShowWizardPage for each step.
 */
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Imports clubs from a CSV file into the club database.
    /// </summary>
    internal class ImportClubsWizard : ImportCsvWizard, IImportClubsWizardView
    {
        private ImportClubsWizardPresenter m_pres;

        public ImportClubsWizard(IUnitOfWork uow, string authAbbr, string defCountryAbbr)
        {
            m_pres = new ImportClubsWizardPresenter(this, uow, authAbbr, defCountryAbbr);
            SetPresenter(m_pres);
            SetImporter(m_pres.Importer, Strings.ImportClubsWizard_Title,
                "This wizard imports clubs from a CSV file into the club database.\n\nClubs already in the database are matched and updated; the others are added.");
        }

        public void Run()
        {
            m_pres.RunWizard();
        }

        public WizardAction ShowWizardPage(ImportClubsWizardState state)
        {
            // Maps the state to a Page by name, so a state name with no matching Page member makes
            // Enum.Parse throw.
            return ShowPage((Page)System.Enum.Parse(typeof(Page), state.ToString()));
        }
    }
}
