/*
 * Drives the CSV registration import for a single event as a page-by-page wizard on a
 * caller-supplied unit of work. The constructor picks the importer by visiting the event, so
 * individual and team events each get their own importer type. RunWizard asks the view to show
 * each page and pushes every page it moves forward from onto a stack so Back can return to it. It
 * persists the event only after the last page; Cancel returns false without this presenter saving
 * anything.
 */
using System;
using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class ImportEventRegWizardPresenter : UowPresenter, IEventVisitor
    {
        private FencingEvent m_event;
        private ValneTix.Model.CsvImport.ICsvImporter m_importer;
        private IImportEventRegCsvWizardView m_view;
        private Stack<ImportEventRegWizardState> m_stateStack = new Stack<ImportEventRegWizardState>();
        
        public ImportEventRegWizardPresenter(IImportEventRegCsvWizardView view, ValneTix.Model.Repository.IUnitOfWork uow, FencingEvent ev)
            : base(uow)
        {
            m_view = view;
            m_event = ev;
            // The Visit methods below read the unit of work from args[0], so it must be the only
            // extra argument. The returned object is cast to ICsvImporter.
            m_importer = (ValneTix.Model.CsvImport.ICsvImporter)ev.AcceptVisitor(this, uow);
        }
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            ValneTix.Model.Repository.IUnitOfWork uow = (ValneTix.Model.Repository.IUnitOfWork)args[0];
            return new ValneTix.Model.CsvImport.IndividualEventRegCsvImporter(ev, uow, ValneTix.Model.DBSync.ObjectSyncMode.ManualUnlessInternalUnknown);
        }
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            ValneTix.Model.Repository.IUnitOfWork uow = (ValneTix.Model.Repository.IUnitOfWork)args[0];
            return new ValneTix.Model.CsvImport.TeamEventRegCsvImporter(ev, uow, ValneTix.Model.DBSync.ObjectSyncMode.ManualUnlessInternalUnknown);
        }
        public ValneTix.Model.CsvImport.ICsvImporter Importer
        {
            get { return m_importer; }
        }
        public Authority EventAuthority
        {
            get { return m_event.Authority; }
        }
        public bool RunWizard()
        {
            ImportEventRegWizardState? nextState = this.ChangeToNextState(null);
            while(nextState.HasValue)
            {
                WizardAction waCurPage = m_view.ShowWizardPage(nextState.Value);
                if (waCurPage == WizardAction.Cancel)
                    return false;
                // Back pops the page most recently moved forward from. Going forward again
                // recomputes the path, so a changed file format can lead elsewhere. The view must
                // not answer Back on the first page, because the stack is empty there and Pop
                // throws.
                if (waCurPage == WizardAction.Back)
                    nextState = m_stateStack.Pop();
                else
                {
                    // Example path for a known format with no event names: Intro, CsvType, Browse,
                    // Summary. When Summary is passed, the stack holds all four and the loop ends.
                    m_stateStack.Push(nextState.Value);
                    nextState = this.ChangeToNextState(nextState.Value);
                }
            }
            // Persists the event in one transaction on the same unit of work the importer was
            // built with.
            SaveChanges();
            return true;
            
        }
        /// <summary>
        /// Returns null after Summary, and that ends the wizard loop. A known file format skips
        /// column mapping. Event selection is shown only for a file that names events.
        /// </summary>
        private ImportEventRegWizardState? ChangeToNextState(ImportEventRegWizardState? curState)
        {
            var nextState = default(ImportEventRegWizardState?);
            // This hard cast requires m_importer to be an EventRegCsvImporter. It runs on every
            // call, including for states that never read it.
            var eventRegImporter = (ValneTix.Model.CsvImport.EventRegCsvImporter)m_importer;
            if (!curState.HasValue)
                nextState = ImportEventRegWizardState.Intro;
            else if (curState.Value == ImportEventRegWizardState.Intro)
                nextState = ImportEventRegWizardState.CsvType;
            else if (curState.Value == ImportEventRegWizardState.CsvType)
                nextState = ImportEventRegWizardState.Browse;
            else if (curState.Value == ImportEventRegWizardState.Browse)
            {
                if (m_importer.SelectedFormat == null)
                {
                    nextState = ImportEventRegWizardState.MapCols;
                }
                else
                {
                    bool bHasEventName = eventRegImporter.HasEventName;
                    nextState = bHasEventName ? ImportEventRegWizardState.SelectEvent : ImportEventRegWizardState.Summary;
                }
            }
            else if (curState.Value == ImportEventRegWizardState.MapCols)
            {
                bool bHasEventName = eventRegImporter.HasEventName;
                nextState = bHasEventName ? ImportEventRegWizardState.SelectEvent : ImportEventRegWizardState.Summary;
            }
            else if (curState.Value == ImportEventRegWizardState.SelectEvent)
                nextState = ImportEventRegWizardState.Summary;
            return nextState;
        }
        private void SaveChanges()
        {
            ValneTix.Model.Repository.IEventRepository eventRepo = GetRepository<ValneTix.Model.Repository.IEventRepository>();
            UnitOfWork.BeginTransaction();
            eventRepo.Persist(UnitOfWork, m_event);
            UnitOfWork.EndTransaction();
        }
    }
}
