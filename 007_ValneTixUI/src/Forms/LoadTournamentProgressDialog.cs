/*
 * Shows a progress window while a tournament file is loaded on a thread-pool thread, and routes
 * the loader's progress reports and questions back to the UI thread. The form's Load event queues
 * LoadTournamentThreadFunc, which passes the stored options and the form itself, as responder, to
 * the tournament file manager. The manager calls back through the On* methods. Each one marshals
 * onto the UI thread with Invoke when needed, then either updates the label and bar itself or
 * hands off to the shared DBSyncFormLogic. The worker records the loaded tournament ID or the
 * caught exception, then asks the form to close; LoadedTournID and ThreadException expose those
 * results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using ValneTix.UI.Properties;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Common;


namespace ValneTix.UI.Forms
{
    internal class LoadTournamentProgressDialog : Form, ILoadTournamentResponder, IDBSyncResponder, ILocalizable
	{
        static private log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(LoadTournamentProgressDialog));

        private IUnitOfWork m_uow;
        private ITournamentFileManager m_tournFileMgr;
        private string m_tournFile;
        private bool m_bReseed;
        private bool m_bSortByDate;
        private bool m_bFixNameCase;
        private bool m_bIgnoreRefRatings;
        /// <summary>
        /// Set only when LoadTournament returns; if the load throws, it keeps its previous value,
        /// which is 0 on a new dialog.
        /// </summary>
        private long m_tournID;
        /// <summary>
        /// Written on the worker thread and read through ThreadException: null after a successful
        /// load, otherwise the exception that stopped it.
        /// </summary>
        private Exception m_threadException;
        private DBSyncFormLogic m_formLogic;

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar;
        private Label lblMessage;

        /// <summary>
        /// Each delegate matches the signature of one callback below, so that callback can wrap
        /// itself and re-run on the UI thread through Invoke.
        /// </summary>
        private delegate void UIItemUpdateFunction(int percent, int numDone, int numTotal);
        private delegate void UITournUpdateFunction(int percent);
        private delegate void UIEndFunction();
        private delegate bool UISyncClubFunc(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub,
            IEnumerable<ClubSyncFields> fieldsToSync, ClubSynchronizer clubSync);
        private delegate bool UISyncPersonFunc(IUnitOfWork uow, Person ftPer, ExternalPerson extPer,
            IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap);
        private delegate Dictionary<ExternalClub, FencingClub> UISimilarClubsFunc(Dictionary<ExternalClub,
            IEnumerable<FencingClub>> matchList);
        private delegate Dictionary<ExternalPerson, Person> UISimilarPeopleFunc(
            Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap);

		public LoadTournamentProgressDialog(IUnitOfWork uow, ITournamentFileManager tournFileMgr, string tournFile,
            bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, bool bAcceptExternal)
		{
            m_uow = uow;
            m_tournFileMgr = tournFileMgr;
            m_tournFile = tournFile;
            m_bReseed = bReseedEvents;
            m_bSortByDate = bSortByDate;
            m_bFixNameCase = bFixNameCase;
            m_bIgnoreRefRatings = bIgnoreRefRatings;

			InitializeComponent();
            FontFixer.FixFonts(this);
            // The form logic draws on the same label and progress bar as tournament progress, so
            // club, person and tournament stages share one display. bAcceptExternal is used only
            // here and is not kept in a field.
            m_formLogic = new DBSyncFormLogic(this, lblMessage, progressBar, bAcceptExternal);
		}

        public long LoadedTournID
        {
            get { return m_tournID; }
        }

        public Exception ThreadException
        {
            get { return m_threadException; }
        }

        private void LoadTournamentProgressDialog_Load(object sender, EventArgs e)
        {
            // Starting work from Load means the window handle already exists, which Invoke needs
            // when the worker calls back.
            ThreadPool.QueueUserWorkItem(LoadTournamentThreadFunc);
        }

        private void LoadTournamentThreadFunc(object arg)
        {
            s_log.Debug("Start load tournament thread");

            try
            {
                // Cleared first so an exception from an earlier run on the same dialog is not
                // reported again.
                m_threadException = null;
                m_tournID = m_tournFileMgr.LoadTournament(m_tournFile, m_bReseed, m_bSortByDate, m_bFixNameCase,
                    m_bIgnoreRefRatings, this, m_uow);
            }
            catch (Exception ex)
            {
                s_log.Error("Exception thrown in load tournament thread", ex);
                // The exception is stored rather than rethrown, because an unhandled exception on
                // a thread-pool thread would end the process.
                m_threadException = ex;
            }
            finally
            {
                // In finally, so the dialog is asked to close whether the load succeeded or threw.
                this.OnEndSync();
            }

            s_log.Debug("Exit load tournament thread");
        }

        public bool ConfirmLoadDuplicateTournament()
        {
            // The user's yes/no answer goes straight back to the loader, which decides whether to
            // load a tournament that already exists.
            return UIUtil.ShowYesNoPrompt(Strings.LoadTournamentProgressDialog_DuplicateTournament,
                Strings.LoadTournamentProgressDialog_DuplicateTournamentCaption, true);
        }

        public void OnUpdateClubProgress(int percent, int numDone, int numTotal)
        {
            // On the worker thread, Invoke blocks until the UI thread has re-entered this method,
            // where InvokeRequired is false. The return stops the update from running twice.
            if (this.InvokeRequired)
            {
                UIItemUpdateFunction del = new UIItemUpdateFunction(this.OnUpdateClubProgress);
                this.Invoke(del, new object[] { percent, numDone, numTotal });
                return;
            }

            m_formLogic.UpdateClubProgress(percent, numDone, numTotal);
        }

        public void OnUpdatePersonProgress(int percent, int numDone, int numTotal)
        {
            if (this.InvokeRequired)
            {
                UIItemUpdateFunction del = new UIItemUpdateFunction(this.OnUpdatePersonProgress);
                this.Invoke(del, new object[] { percent, numDone, numTotal });
                return;
            }

            m_formLogic.UpdaterPersonProgress(percent, numDone, numTotal);
        }

        public void OnUpdateTournamentProgress(int percent)
        {
            if (this.InvokeRequired)
            {
                UITournUpdateFunction del = new UITournUpdateFunction(this.OnUpdateTournamentProgress);
                this.Invoke(del, new object[] { percent });
                return;
            }

            this.lblMessage.Text = Strings.LoadTournamentProgressDialog_LoadingTournament;
            // The percent value goes straight to Value, so it must lie between the bar's Minimum
            // and Maximum (set from resources), or the setter throws.
            this.progressBar.Value = percent;
        }


        private void OnEndSync()
        {
            // Invoke needs a window handle. Without one, the code falls through and calls Close on
            // the current thread.
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                UIEndFunction del = new UIEndFunction(this.OnEndSync);
                this.Invoke(del, null);
                return;
            }

            this.Close();
        }

        public bool OnSynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub,
            IEnumerable<ClubSyncFields> fieldsToSync, ClubSynchronizer clubSync)
        {
            bool bCancel = false;
            if (this.InvokeRequired)
            {
                UISyncClubFunc del = new UISyncClubFunc(this.OnSynchronizeClub);
                // Invoke returns object, so the form logic's bool result from the UI thread is
                // unboxed here and handed back to the waiting loader.
                bCancel = (bool)this.Invoke(del, new object[] { uow, ftClub, extClub, fieldsToSync, clubSync });
            }
            else
            {
                bCancel = m_formLogic.SynchronizeClub(uow, ftClub, extClub, fieldsToSync, clubSync);
            }

            return bCancel;
        }

        public bool OnSynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer,
            IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
        {
            bool bCancel = false;
            if (this.InvokeRequired)
            {
                UISyncPersonFunc del = new UISyncPersonFunc(this.OnSynchronizePerson);
                bCancel = (bool)this.Invoke(del, new object[] { uow, ftPer, extPer, fieldsToSync, perSync, clubMap });
            }
            else
            {
                bCancel = m_formLogic.SynchronizePerson(uow, ftPer, extPer, fieldsToSync, perSync, clubMap);
            }

            return bCancel;
        }

        public Dictionary<ExternalClub, FencingClub> OnMatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            Dictionary<ExternalClub, FencingClub> matched = null;
            if (this.InvokeRequired)
            {
                UISimilarClubsFunc del = new UISimilarClubsFunc(this.OnMatchSimilarClubs);
                // The matched map is built on the UI thread and returned unchanged to the worker;
                // it is whatever MatchSimilarClubs returns, including null.
                matched = (Dictionary<ExternalClub, FencingClub>)this.Invoke(del, new object[] { matchList });
            }
            else
            {
                matched = m_formLogic.MatchSimilarClubs(matchList);
            }

            return matched;
        }

        public Dictionary<ExternalPerson, Person> OnMatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList,
            IDictionary<long, FencingClub> clubMap)
        {
            Dictionary<ExternalPerson, Person> matched = null;
            if (this.InvokeRequired)
            {
                UISimilarPeopleFunc del = new UISimilarPeopleFunc(this.OnMatchSimilarPeople);
                // Same pattern as for clubs. clubMap travels along so the person matching runs
                // against the same club lookup the loader uses.
                matched = (Dictionary<ExternalPerson, Person>)this.Invoke(del, new object[] { matchList, clubMap });
            }
            else
            {
                matched = m_formLogic.MatchSimilarPeople(matchList, clubMap);
            }

            return matched;
        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer added non-control components; controls are
            // disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the window has no close button and normally closes only through
        /// OnEndSync. Sizes, positions and text come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadTournamentProgressDialog));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // LoadTournamentProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoadTournamentProgressDialog";
            this.Load += new System.EventHandler(this.LoadTournamentProgressDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
