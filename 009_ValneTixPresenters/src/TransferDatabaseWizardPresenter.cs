/*
 * Steps a user through a database transfer wizard and then performs the transfer. RunWizard shows
 * pages in the order Intro, XferMode, Browse, then Summary for export or Confirm and Summary for
 * import. The view sets ExportMode and Directory through the public properties along the way.
 * DoTransfer reads those properties, so they must hold the chosen values when it runs; export
 * writes TransferFileName into Directory, and import reads from Directory through the in-memory
 * database.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;
using ValneTix.Data;

namespace ValneTix.Presenters
{
    public class TransferDatabaseWizardPresenter
    {
        public const string TransferFileName = "ValneTixTransferData.ft4";
		
		private ITransferDatabaseWizardView m_view;
        /// <summary>
        /// Holds each page left with Next, so Back returns to the page that led to the current one.
        /// </summary>
        private Stack<TransferDatabaseWizardState> m_stateStack = new Stack<TransferDatabaseWizardState>();

        public TransferDatabaseWizardPresenter(ITransferDatabaseWizardView view)
        {
            m_view = view;
            this.Restart = false;
            this.ExportMode = true;
           // Starts in export mode aimed at the user's desktop folder.
           this.Directory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        public bool ExportMode
        {
            get; set;
        }

        public string Directory
        {
            get; set;
        }

        public bool Restart
        {
            get; set;
        }

        /// <summary>
        /// Returns Restart whether the user cancels or finishes the last page.
        /// </summary>
        public bool RunWizard()
        {
            TransferDatabaseWizardState? state = ChangeToNextState(null);

            while(state != null)
            {
                var action = m_view.ShowWizardPage(state.Value);
                
                if(action == WizardAction.Cancel)
                {
                    return this.Restart;
                }
                else if(action == WizardAction.Back)
                {
                    // Back restores the state that was pushed when that page was left.
                    state = m_stateStack.Pop();
                    
                }
                else
                {
                    m_stateStack.Push(state.Value);
                    // Leaving Summary yields null, which ends the wizard.
                    state = ChangeToNextState(state);
                    if (state == null)
                        return this.Restart;
                }
            }
            return this.Restart;
        }

        private TransferDatabaseWizardState? ChangeToNextState(TransferDatabaseWizardState? curState)
        {
            TransferDatabaseWizardState? nextState = null;
            if(curState == null)
            {
                nextState = TransferDatabaseWizardState.Intro;
            }
            else if(curState.Value == TransferDatabaseWizardState.Intro)
            {
                nextState = TransferDatabaseWizardState.XferMode;
            }
            else if(curState.Value == TransferDatabaseWizardState.XferMode)
            {
                nextState = TransferDatabaseWizardState.Browse;
            }
            else if(curState.Value == TransferDatabaseWizardState.Browse)
            {
                // ExportMode was set on earlier pages, so import mode inserts the Confirm page
                // before Summary.
                if (this.ExportMode)
                    nextState = TransferDatabaseWizardState.Summary;
                else
                    nextState = TransferDatabaseWizardState.Confirm;
            }
            else if(curState.Value == TransferDatabaseWizardState.Confirm)
            {
                nextState = TransferDatabaseWizardState.Summary;
            }
            return nextState;
        }

        public bool DoTransfer()
        {
            // The resolved factory must be a MemoryDatabase, otherwise the cast throws
            // InvalidCastException.
            MemoryDatabase mdb = (MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            
            if (this.ExportMode)
            {
                string fname = Path.Combine(this.Directory, TransferFileName);
                return mdb.TransferDatabaseTo(fname);
            }
            else
            {
                // Import passes the directory itself, not a file path, while export combines it
                // with TransferFileName.
                return mdb.TransferDatabaseFrom(this.Directory);
            }
        }
    }
}
