/*
 * Lets the user choose where tournament data for import comes from: a local FRD file or a download
 * from AskFRED. Either way the caller reads the resulting path from Filename after the dialog
 * returns OK. The network path runs in order: connectivity check, login, fetching up to
 * s_numTournToGet tournaments, picking one from a list, downloading its data as text and writing
 * it as UTF-8 to a temp file. If a step fails, it shows a message, logs any exception and returns
 * with the form still open. Cancelling any nested dialog also returns without closing.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using System.IO;
using log4net;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Form that allows the importer to select a tournament 
    /// </summary>
    internal class AskFredImportForm : Form
    {
        /// <summary>
        /// Shared logger for connection, download and save failures.
        /// </summary>
        static ILog s_log = LogManager.GetLogger(typeof(AskFredImportForm));

        private System.ComponentModel.IContainer components = null;
        private Button butCancel;
        private Label label1;
        private OpenFileDialog openFileDialog;
        private Button butFromNet;
        private Button butFromFile;

        public AskFredImportForm()
        {
            InitializeComponent();
            
            FontFixer.FixFonts(this);   // unncessary, but necessary... sort of.

            // Browsing starts on the desktop, and RestoreDirectory (set in InitializeComponent)
            // resets the working directory after the dialog closes.
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// Called when the Browse for File button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butFromFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The path is stored before the result is set, so Filename is ready when the
                // caller resumes.
                m_frdFile = openFileDialog.FileName;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Called to get the tournament data from AskFRED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butFromNet_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The connectivity check runs before the login prompt, so an offline user is never
            // asked for credentials.
            bool bOnline = FredConnection.IsOnline();
            Cursor.Current = Cursors.Default;

            if (!bOnline)
            {
                MessageBox.Show(Properties.Strings.AskFredImportForm_UnableToConnect, "AskFRED");
                return;
            }

            string          strUsername, strPassword;

            AskFredLoginForm logindlg = new AskFredLoginForm();

            using (logindlg)
            {
                if (logindlg.ShowDialog() != DialogResult.OK)
                    return;

                // Credentials are copied out while the login form is still alive, before the using
                // block disposes it.
                strUsername = logindlg.Username;
                strPassword = logindlg.Password;
            }

            var conn = new FredConnection(strUsername, strPassword, false);
            var tourneys = null as System.Collections.Generic.IEnumerable<FredTournament>;
            
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Requests at most s_numTournToGet (40) tournaments.
                tourneys = conn.GetTournaments(s_numTournToGet);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(Properties.Strings.AskFredImportForm_ConnectError, "AskFRED"); // Error connecting to AskFRED
                s_log.Error("An error occurred while connecting to AskFRED.", ex);
                return;
            }

            // A null list with no exception is treated as a rejected login, which is reported
            // separately from a thrown connection error.
            if (tourneys == null)
            {
                MessageBox.Show(Properties.Strings.AskFredImportForm_InvalidCredentials, "AskFRED"); // Your AskFRED login is not correct
                return;
            }

            var listForm = new AskFredTournListForm(tourneys);
            var tourney = null as FredTournament;
            
            using (listForm)
            {
                if (listForm.ShowDialog() != DialogResult.OK)
                    return;
                
                // The chosen tournament is read before the list form is disposed.
                tourney = listForm.Tournament;
            }

            string s;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The tournament's data comes back as a single string that is saved below.
                s = conn.DownloadPrereg(tourney);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(Properties.Strings.AskFredImportForm_ErrorDownloading, "AskFRED"); // An error has occurred while downloading from AskFRED
                s_log.Error("Error while downloading tournament data from AskFRED", ex);
                return;
            }

            try
            {
                // GetTempFileName creates a new empty file; WriteAllText with Encoding.UTF8 then
                // replaces its contents and writes a byte-order mark first.
                m_frdFile = Path.GetTempFileName();
                File.WriteAllText(m_frdFile, s, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                // Reset so Filename reports empty after a failed save instead of the temp path.
                m_frdFile = "";

                MessageBox.Show(Properties.Strings.AskFredImportForm_ErrorSaving, "AskFRED"); // An error has occurred while saving the AskFRED tournament data.
                s_log.Error("An error occurred while saving the AskFRED tournament data.", ex);

                return;
            }

            // Reached only after every step succeeded, so Filename now names the saved temp file.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Upper bound passed to GetTournaments.
        /// </summary>
        private const int s_numTournToGet = 40; // how many to nab from Feddy
        /// <summary>
        /// Empty until a source is chosen; set by either button handler.
        /// </summary>
        private string m_frdFile = ""; //  the temp file of FRD data that will be imported

        /// <summary>
        /// Gets the AskFRED file
        /// </summary>
        public string Filename
        {
            // Meaningful only after the dialog returned OK; otherwise it can be empty.
            get { return m_frdFile; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskFredImportForm));
            this.butCancel = new Button();
            this.label1 = new Label();
            this.openFileDialog = new OpenFileDialog();
            this.butFromNet = new Button();
            this.butFromFile = new Button();
            this.SuspendLayout();

            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            this.openFileDialog.DefaultExt = "frd";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.RestoreDirectory = true;

            resources.ApplyResources(this.butFromNet, "butFromNet");
            this.butFromNet.Name = "butFromNet";
            this.butFromNet.UseVisualStyleBackColor = true;
            this.butFromNet.Click += new EventHandler(this.butFromNet_Click);

            resources.ApplyResources(this.butFromFile, "butFromFile");
            this.butFromFile.Name = "butFromFile";
            this.butFromFile.UseVisualStyleBackColor = true;
            this.butFromFile.Click += new EventHandler(this.butFromFile_Click);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butFromFile);
            this.Controls.Add(this.butFromNet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AskFredImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
