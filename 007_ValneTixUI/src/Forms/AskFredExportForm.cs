/*
 * Lets the user export a tournament's results as an FRD file, either by saving it to a chosen path
 * or by uploading it to AskFRED. Both paths go through CreateFrdFile, which has the presenter
 * write the file behind a wait dialog. On any exception it shows an error, logs it and returns
 * false. The upload path first checks connectivity, writes to a temp file, then asks for a login
 * and hands the credentials, file path and the tournament's ExternalID to the upload form. The
 * form closes with OK by setting DialogResult, and the Cancel button closes it through its own
 * DialogResult.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.Model.Repository;
using log4net;
using System.Threading;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Export AskFRED dialog
    /// </summary>
    internal class AskFredExportForm : FTForm
    {
        /// <summary>
        /// Shared by all instances and used to log export failures with their exceptions.
        /// </summary>
        static ILog s_log = LogManager.GetLogger(typeof(AskFredExportForm));

        /// <summary>
        /// Holds the unit of work and tournament; its Tournament supplies the default file name and
        /// the ExternalID sent on upload.
        /// </summary>
        AskFredExportPresenter  m_pres;

        private System.ComponentModel.IContainer components = null;
        private Button butCancel;
        private Label label1;
        private Button butUpload;
        private Button butSaveFile;
        private SaveFileDialog saveFileDialog;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="t"></param>
        public AskFredExportForm(IUnitOfWork uow, Tournament t)
        {
            // The presenter is built and registered with the base form before the controls are
            // created.
            m_pres = new AskFredExportPresenter(uow, t);
            SetPresenter(m_pres);
            
            InitializeComponent();

            FontFixer.FixFonts(this);   // unncessary, but necessary... sort of.

            // The save dialog opens on the user's desktop.
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// Called to save the export data to a FRD file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSaveFile_Click(object sender, EventArgs e)
        {
            // The suggested name is "RESULTS_" plus the helper's default tournament filename; the
            // dialog's DefaultExt of "frd" supplies the extension if the user types none.
            saveFileDialog.FileName = "RESULTS_" + SaveUtil.GetDefaultTournamentFilename(m_pres.Tournament);

            if(saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The form closes with OK only when the file was written; on failure the error was
                // already shown and the form stays open.
                if (CreateFrdFile(saveFileDialog.FileName))
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Returns true on success and false after reporting the error; both paths close the wait
        /// dialog and restore the cursor.
        /// </summary>
        private bool CreateFrdFile(string fname)
        {
            bool result = true;
            WaitDialog dlg = new WaitDialog();

            try
            {
                dlg.ShowWithMessage(Properties.Strings.AskFredExportForm_SavingResults);
                Cursor.Current = Cursors.WaitCursor;

                // The application's ProductVersion is passed along with the target path.
                m_pres.CreateFrdFile(fname, Application.ProductVersion);
                
                // Keeps the wait dialog up for one more second after the write finishes.
                Thread.Sleep(1000);
                dlg.Close();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                dlg.Close();
                Cursor.Current = Cursors.Default;
                result = false;

                // The user sees only a generic message; the exception details go to the log.
                UIUtil.ShowError(Properties.Strings.AskFredExportForm_UnableToExport, "AskFRED"); // Unable to export data to AskFRED
                s_log.Error("Export FRED data failed", ex);
            }
            return result;
        }

        /// <summary>
        /// Called to upload the data to AskFRED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butUpload_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Connectivity is checked before anything is written, so an offline attempt stops
            // without creating a temp file.
            bool bOnline = FredConnection.IsOnline();
            Cursor.Current = Cursors.Default;

            if (!bOnline)
            {
                UIUtil.ShowError(Properties.Strings.AskFredExportForm_UnableToCconnect, "AskFRED");
                return;
            }

            // first export data
            string sFil = System.IO.Path.GetTempFileName();
            // The results are written to a new temp file, and that path is what the upload form
            // receives.
            if (!CreateFrdFile(sFil))
            {
                return;
            }

            AskFredLoginForm logindlg = new AskFredLoginForm();

            using (logindlg)
            {
                // Cancelling the login abandons the upload, and the form stays open.
                if (logindlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
            }

            var uploadForm = new AskFredUploadForm(logindlg.Username, logindlg.Password, sFil,
                                                    m_pres.Tournament.ExternalID, false);

            using (uploadForm)
            {
                uploadForm.ShowDialog();
            }

            // Closes with OK once the upload form is dismissed, whatever the upload form returned.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskFredExportForm));
            this.butCancel = new Button();
            this.label1 = new Label();
            this.butUpload = new Button();
            this.butSaveFile = new Button();
            this.saveFileDialog = new SaveFileDialog();
            this.SuspendLayout();

            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            resources.ApplyResources(this.butUpload, "butUpload");
            this.butUpload.Name = "butUpload";
            this.butUpload.UseVisualStyleBackColor = true;
            this.butUpload.Click += new EventHandler(this.butUpload_Click);

            resources.ApplyResources(this.butSaveFile, "butSaveFile");
            this.butSaveFile.Name = "butSaveFile";
            this.butSaveFile.UseVisualStyleBackColor = true;
            this.butSaveFile.Click += new EventHandler(this.butSaveFile_Click);

            this.saveFileDialog.DefaultExt = "frd";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butSaveFile);
            this.Controls.Add(this.butUpload);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AskFredExportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
