using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Imports point rankings from a CSV file into one of the tournament's point lists.
    /// </summary>
    internal class ImportPointRanksWizard : ImportCsvWizard, IImportPointRanksWizardView
    {
        private ImportPointRanksWizardPresenter m_pres;

        public ImportPointRanksWizard(IUnitOfWork uow, Authority auth, PointList pl, Weapon w, GenderMix gender)
        {
            m_pres = new ImportPointRanksWizardPresenter(this, uow, auth, pl, w, gender);
            SetPresenter(m_pres);
            SetImporter(m_pres.Importer, Strings.ImportPointRanksWizard_Title,
                "This wizard imports point rankings from a CSV file into a point list of the tournament.");
        }

        /// <summary>
        /// False when the user cancels.
        /// </summary>
        public bool Run()
        {
            return m_pres.RunWizard();
        }

        public WizardAction ShowWizardPage(ImportPointsWizardState state)
        {
            return ShowPage((Page)System.Enum.Parse(typeof(Page), state.ToString()));
        }

        protected override void ShowSelectPage(Page page)
        {
            SetSelectList("Select the point list to import into:", m_pres.Importer.PointLists.Cast<object>(), m_pres.Importer.PointList);
        }

        protected override bool AcceptSelectPage(Page page, object selected)
        {
            if (selected == null)
                return false;
            m_pres.Importer.PointList = (PointList)selected;
            return true;
        }
    }
}
