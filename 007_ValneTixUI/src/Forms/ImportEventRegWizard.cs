/*
 * Specializes the shared CSV wizard for one event's registrations. The constructor builds a
 * presenter for the event with this form as view, and Run hands control to that presenter, which
 * shows pages through ShowWizardPage. The choice-page overrides fill the shared list with the
 * event names the importer reports and store the single checked name as the importer's selected
 * event.
 */
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Imports the registrations of one event from a CSV file: fencers (or teams) found in the
    /// database are entered into the event.
    /// </summary>
    internal class ImportEventRegWizard : ImportCsvWizard, IImportEventRegCsvWizardView
    {
        private ImportEventRegWizardPresenter m_pres;

        public ImportEventRegWizard(IUnitOfWork uow, FencingEvent ev)
        {
            m_pres = new ImportEventRegWizardPresenter(this, uow, ev);
            SetPresenter(m_pres);
            SetImporter(m_pres.Importer, Strings.ImportEventRegWizard_Title,
                "This wizard enters the competitors listed in a CSV file into the event " + EventNameBuilder.Build(ev) + ".");
        }

        /// <summary>
        /// False when the user cancels; nothing is saved then.
        /// </summary>
        public bool Run()
        {
            return m_pres.RunWizard();
        }

        public WizardAction ShowWizardPage(ImportEventRegWizardState state)
        {
            return ShowPage((Page)System.Enum.Parse(typeof(Page), state.ToString()));
        }

        protected override void ShowSelectPage(Page page)
        {
            EventRegCsvImporter importer = (EventRegCsvImporter)m_pres.Importer;
            List<string> events = importer.GetEventList();
            // An empty list only warns; the page still opens, and Next stays blocked because
            // nothing can be checked.
            if (!events.Any())
                UIUtil.ShowWarning(Strings.ImportEventRegCsvWizard_SelectEvent_NoEvents);
            SetSelectList("Select the event of the file to import into this event:", events.Cast<object>(), importer.SelectedEvent);
        }

        protected override bool AcceptSelectPage(Page page, object selected)
        {
            // With nothing checked, the page stays open and no message is shown.
            if (selected == null)
                return false;
            ((EventRegCsvImporter)m_pres.Importer).SelectedEvent = (string)selected;
            return true;
        }
    }
}
