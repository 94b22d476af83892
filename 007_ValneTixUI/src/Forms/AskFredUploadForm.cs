using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using log4net;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Sends an exported FRD results file to AskFRED for one tournament and shows how it went.
    /// The upload starts as soon as the form is shown; the user closes it when it is done.
    /// </summary>
    internal class AskFredUploadForm : Form, ILocalizable
    {
        static ILog s_log = LogManager.GetLogger(typeof(AskFredUploadForm));

        private readonly string m_username;
        private readonly string m_password;
        private readonly string m_file;
        private readonly long m_fredTournID;
        private readonly Uri m_uploadUrl;

        private Label lblStatus;
        private Button butClose;

        public AskFredUploadForm(string username, string password, string frdFile, long fredTournID, bool bDemoSite)
        {
            m_username = username;
            m_password = password;
            m_file = frdFile;
            m_fredTournID = fredTournID;
            // The upload page sits beside the download page FredConnection uses.
            m_uploadUrl = bDemoSite ? new Uri("http://demo.askfred.net/Committee/FT/upload.php")
                                    : new Uri("https://askfred.net/Committee/FT/upload.php");

            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        private void AskFredUploadForm_Shown(object sender, EventArgs e)
        {
            SetStatus(Strings.AskFredUploadForm_LoggingIn);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!FredConnection.IsOnline())
                {
                    SetStatus(Strings.AskFredUploadForm_UnableToConnect);
                    return;
                }

                SetStatus(Strings.AskFredUploadForm_Uploading);

                string reply;
                using (WebClient client = new WebClient())
                {
                    client.QueryString.Add("username", m_username);
                    client.QueryString.Add("password", m_password);
                    client.QueryString.Add("func", "Core::ssUser->login");
                    client.QueryString.Add("tournament_id", m_fredTournID.ToString(CultureInfo.InvariantCulture));
                    client.QueryString.Add("apiversion", "4.0");
                    reply = Encoding.UTF8.GetString(client.UploadFile(m_uploadUrl, "POST", m_file));
                }

                // The site answers a bad login with its login form, as it does for downloads.
                if (reply.IndexOf("loginform", StringComparison.OrdinalIgnoreCase) >= 0)
                    SetStatus(Strings.AskFredUploadForm_InvalidCredentials);
                else
                    SetStatus("The results were sent to AskFRED.");
            }
            catch (Exception ex)
            {
                s_log.Error("Upload to AskFRED failed", ex);
                SetStatus(Strings.AskFredUploadForm_UnableToConnect);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                butClose.Enabled = true;
            }
        }

        private void SetStatus(string msg)
        {
            lblStatus.Text = msg;
            lblStatus.Refresh();
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.butClose = new Button();
            this.SuspendLayout();

            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Size = new System.Drawing.Size(320, 48);

            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Enabled = false;
            this.butClose.Location = new System.Drawing.Point(257, 66);
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.Text = "Close";

            this.AcceptButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(344, 101);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AskFredUploadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AskFRED";
            this.Shown += new EventHandler(this.AskFredUploadForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
