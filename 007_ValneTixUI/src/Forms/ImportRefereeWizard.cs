using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Imports referees from a CSV file into the referee database and, when a tournament is given,
    /// onto its referee list.
    /// </summary>
    internal class ImportRefereeWizard : ImportCsvWizard, IImportRefereeWizardView
    {
        private ImportRefereeWizardPresenter m_pres;

        public ImportRefereeWizard(IUnitOfWork uow, Authority auth)
        {
            m_pres = new ImportRefereeWizardPresenter(this, uow, auth);
            SetPresenter(m_pres);
            SetImporter(m_pres.Importer, Strings.ImportRefereeWizard_Title,
                "This wizard imports referees from a CSV file into the referee database.\n\nReferees already in the database are matched and updated; the others are added.");
        }

        /// <summary>
        /// Returns the referees added to the tournament; empty without one.
        /// </summary>
        public IEnumerable<Referee> Run(Tournament t)
        {
            return m_pres.RunWizard(t);
        }

        public WizardAction ShowWizardPage(ImportRefereeWizardState state)
        {
            return ShowPage((Page)System.Enum.Parse(typeof(Page), state.ToString()));
        }
    }
}
