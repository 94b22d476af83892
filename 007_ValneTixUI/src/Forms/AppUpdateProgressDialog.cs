/*
 * Installs application updates on a thread-pool thread while this dialog shows progress for each
 * file. Loading the form queues the install. The updater's UpdateStatus events drive the label and
 * the progress bar, and are marshalled onto the UI thread when raised from another thread. When
 * installation ends, whether it succeeds or fails, the dialog closes itself. Any exception caught
 * on the worker is kept for the caller to read through ThreadException.
 */
using System;
using System.Windows.Forms;
using ValneTix.Common;
using log4net;
using System.Threading;
using System.ComponentModel;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    /// <summary> Dialog that shows progress on installing application updates, along with
    /// a progress bar. </summary>
    internal class AppUpdateProgressDialog : Form, ILocalizable
    {
        private static ILog s_log = LogManager.GetLogger( typeof( AppUpdateProgressDialog ) );

        private AppUpdater m_updater;
        /// <summary>
        /// Written only on the worker thread; null after a run means InstallUpdates returned
        /// without throwing.
        /// </summary>
        private Exception m_threadException;

        public AppUpdateProgressDialog(AppUpdater updater)
        {
            this.m_updater = updater;

            this.InitializeComponent();
            FontFixer.FixFonts( this);
            // Subscribed before the form loads, so status events for the first file already reach
            // the dialog.
            updater.UpdateStatus += this.OnUpdateStatus;
        }//end method

        public Exception ThreadException { get { return this.m_threadException; } }

        private void LoadTournamentProgressDialog_Load(object sender, EventArgs e)
        {
            // Runs the install off the UI thread so the form keeps painting and can receive the
            // marshalled status and close calls.
            ThreadPool.QueueUserWorkItem( this.InstallUpdatesThreadFunc );
        }

        private void InstallUpdatesThreadFunc(object arg)
        {
            s_log.Debug( "Start install update thread" );
            try
            {
                this.m_threadException = null;
                this.m_updater.InstallUpdates();
            }
            catch( Exception ex )
            {
                s_log.Error( "Exception thrown in install update thread", ex );
                this.m_threadException = ex;
            }
            finally
            {
                // In finally so the dialog closes whether InstallUpdates succeeds or throws; on
                // failure the exception is recorded before this runs.
                this.OnEndUpdate();
            }//end try-catch

            s_log.Debug( "Exit install update thread" );
        }//end method

        private void OnUpdateStatus(int fileNum, int totalNumFiles)
        {
            // Status events may arrive on the worker thread; Invoke reruns this method on the UI
            // thread and blocks the worker until it returns.
            if( this.InvokeRequired )
            {
                this.Invoke( new UIUpdateStatusFunc( this.OnUpdateStatus ), fileNum, totalNumFiles );
                return;
            }//end if

            this.lblMessage.Text = string.Format( Properties.Strings.AppUpdateProgressDialog_InstallingUpdate, fileNum, totalNumFiles );
            // Percent complete by integer division: file 3 of 4 gives 300 / 4 = 75. totalNumFiles
            // must be nonzero.
            this.progressBar.Value = fileNum * 100 / totalNumFiles;
        }//end method

        private delegate void UIUpdateStatusFunc(int fileNum, int totalNumFiles);

        private void OnEndUpdate()
        {
            if( this.InvokeRequired )
            {
                this.Invoke( new UIEndFunction( this.OnEndUpdate ), null );
                return;
            }//end if

            this.Close();
        }//end method

        private delegate void UIEndFunction();

        /// <summary> Clean up any resources being used. </summary>
        ///
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (this.components != null) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AppUpdateProgressDialog ) );
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources( this.progressBar, "progressBar" );
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblMessage
            // 
            resources.ApplyResources( this.lblMessage, "lblMessage" );
            this.lblMessage.Name = "lblMessage";
            // 
            // AppUpdateProgressDialog
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add( this.lblMessage );
            this.Controls.Add( this.progressBar );
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AppUpdateProgressDialog";
            this.Load += new System.EventHandler( this.LoadTournamentProgressDialog_Load );
            this.ResumeLayout( false );

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblMessage;

        #endregion Windows Form Designer generated code
    }
}
