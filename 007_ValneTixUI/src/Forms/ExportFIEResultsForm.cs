using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Collects what the FIE results export needs: the events, the folder the XML files go to,
    /// the XML version and the tournament's name, season, domain, federation and organiser.
    /// </summary>
    internal class ExportFIEResultsForm : Form, ILocalizable
    {
        private readonly List<FencingEvent> m_events;
        private ExportFIETournParams m_params;

        private Label lblEvents;
        private CheckedListBox clbEvents;
        private Label lblTournName;
        private TextBox txtTournName;
        private Label lblSeason;
        private TextBox txtSeason;
        private Label lblFederation;
        private TextBox txtFederation;
        private Label lblOrganizer;
        private TextBox txtOrganizer;
        private Label lblVersion;
        private ComboBox cbVersion;
        private GroupBox grpDomain;
        private RadioButton rbInternational;
        private RadioButton rbNational;
        private RadioButton rbRegional;
        private RadioButton rbLeague;
        private RadioButton rbClub;
        private Label lblFolder;
        private TextBox txtFolder;
        private Button butBrowse;
        private Button butOk;
        private Button butCancel;

        public ExportFIEResultsForm(Tournament t, List<FencingEvent> events)
        {
            m_events = events;
            InitializeComponent();
            FontFixer.FixFonts(this);

            lblTournName.Text = Strings.ExportFIEResultsForm_TournName;
            lblFolder.Text = Strings.ExportFIEResultsForm_OutputFolder;
            rbInternational.Text = Strings.ExportFIEResultsForm_International;
            rbNational.Text = Strings.ExportFIEResultsForm_National;
            rbRegional.Text = Strings.ExportFIEResultsForm_Regional;
            rbLeague.Text = Strings.ExportFIEResultsForm_League;
            rbClub.Text = Strings.ExportFIEResultsForm_Club;

            foreach (FencingEvent ev in events)
                clbEvents.Items.Add(ev, true);
            txtTournName.Text = t.Name;
            txtSeason.Text = t.StartDate.Year.ToString();
            txtFederation.Text = t.Country == null ? "" : t.Country.Abbreviation;
            rbInternational.Checked = true;
            foreach (XmlVersion v in Enum.GetValues(typeof(XmlVersion)))
                cbVersion.Items.Add(v);
            cbVersion.SelectedItem = XmlVersion.Version2019;
            txtFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// What the user chose; set on OK.
        /// </summary>
        public ExportFIETournParams ExportParams
        {
            get { return m_params; }
        }

        private void clbEvents_Format(object sender, ListControlConvertEventArgs e)
        {
            FencingEvent ev = e.ListItem as FencingEvent;
            if (ev != null)
                e.Value = EventNameBuilder.Build(ev);
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = txtFolder.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFolder.Text = dlg.SelectedPath;
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            List<FencingEvent> events = m_events.Where(ev => clbEvents.CheckedItems.Contains(ev)).ToList();
            if (events.Count == 0)
            {
                UIUtil.ShowWarning("Select at least one event to export.");
                return;
            }
            string folder = txtFolder.Text.Trim();
            if (!Directory.Exists(folder))
            {
                UIUtil.ShowWarning(Strings.BulkReportExportForm_InvalidFolder);
                return;
            }

            // The domain is written as its initial: International, National, Regional, League, Club.
            string domain = rbNational.Checked ? "N" : rbRegional.Checked ? "R" : rbLeague.Checked ? "L" : rbClub.Checked ? "C" : "I";
            m_params = new ExportFIETournParams
            {
                FTVersion = Application.ProductVersion,
                XmlDir = folder,
                XmlVersion = (XmlVersion)cbVersion.SelectedItem,
                Season = txtSeason.Text.Trim(),
                Domain = domain,
                HostCountryAbbr = txtFederation.Text.Trim(),
                Organizer = txtOrganizer.Text.Trim(),
                TournamentName = txtTournName.Text.Trim(),
                Events = events
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblEvents = new Label();
            this.clbEvents = new CheckedListBox();
            this.lblTournName = new Label();
            this.txtTournName = new TextBox();
            this.lblSeason = new Label();
            this.txtSeason = new TextBox();
            this.lblFederation = new Label();
            this.txtFederation = new TextBox();
            this.lblOrganizer = new Label();
            this.txtOrganizer = new TextBox();
            this.lblVersion = new Label();
            this.cbVersion = new ComboBox();
            this.grpDomain = new GroupBox();
            this.rbInternational = new RadioButton();
            this.rbNational = new RadioButton();
            this.rbRegional = new RadioButton();
            this.rbLeague = new RadioButton();
            this.rbClub = new RadioButton();
            this.lblFolder = new Label();
            this.txtFolder = new TextBox();
            this.butBrowse = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.grpDomain.SuspendLayout();
            this.SuspendLayout();

            this.lblEvents.AutoSize = true;
            this.lblEvents.Location = new System.Drawing.Point(12, 9);
            this.lblEvents.Text = "Events:";
            this.clbEvents.CheckOnClick = true;
            this.clbEvents.FormattingEnabled = true;
            this.clbEvents.IntegralHeight = false;
            this.clbEvents.Location = new System.Drawing.Point(12, 27);
            this.clbEvents.Size = new System.Drawing.Size(460, 110);
            this.clbEvents.Format += new ListControlConvertEventHandler(this.clbEvents_Format);

            this.lblTournName.AutoSize = true;
            this.lblTournName.Location = new System.Drawing.Point(12, 150);
            this.txtTournName.Location = new System.Drawing.Point(140, 147);
            this.txtTournName.Size = new System.Drawing.Size(332, 20);

            this.lblSeason.AutoSize = true;
            this.lblSeason.Location = new System.Drawing.Point(12, 178);
            this.lblSeason.Text = "Season:";
            this.txtSeason.Location = new System.Drawing.Point(140, 175);
            this.txtSeason.Size = new System.Drawing.Size(80, 20);

            this.lblFederation.AutoSize = true;
            this.lblFederation.Location = new System.Drawing.Point(240, 178);
            this.lblFederation.Text = "Federation:";
            this.txtFederation.Location = new System.Drawing.Point(320, 175);
            this.txtFederation.Size = new System.Drawing.Size(60, 20);

            this.lblOrganizer.AutoSize = true;
            this.lblOrganizer.Location = new System.Drawing.Point(12, 206);
            this.lblOrganizer.Text = "Organiser:";
            this.txtOrganizer.Location = new System.Drawing.Point(140, 203);
            this.txtOrganizer.Size = new System.Drawing.Size(332, 20);

            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 234);
            this.lblVersion.Text = "XML version:";
            this.cbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbVersion.Location = new System.Drawing.Point(140, 231);
            this.cbVersion.Size = new System.Drawing.Size(140, 21);

            this.rbInternational.Size = new System.Drawing.Size(86, 20);
            this.rbInternational.Location = new System.Drawing.Point(10, 20);
            this.rbNational.Size = new System.Drawing.Size(86, 20);
            this.rbNational.Location = new System.Drawing.Point(100, 20);
            this.rbRegional.Size = new System.Drawing.Size(86, 20);
            this.rbRegional.Location = new System.Drawing.Point(190, 20);
            this.rbLeague.Size = new System.Drawing.Size(86, 20);
            this.rbLeague.Location = new System.Drawing.Point(280, 20);
            this.rbClub.Size = new System.Drawing.Size(86, 20);
            this.rbClub.Location = new System.Drawing.Point(370, 20);
            this.grpDomain.Controls.Add(this.rbInternational);
            this.grpDomain.Controls.Add(this.rbNational);
            this.grpDomain.Controls.Add(this.rbRegional);
            this.grpDomain.Controls.Add(this.rbLeague);
            this.grpDomain.Controls.Add(this.rbClub);
            this.grpDomain.Location = new System.Drawing.Point(12, 260);
            this.grpDomain.Size = new System.Drawing.Size(460, 48);
            this.grpDomain.Text = "Domain";

            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(12, 322);
            this.txtFolder.Location = new System.Drawing.Point(140, 319);
            this.txtFolder.Size = new System.Drawing.Size(251, 20);
            this.butBrowse.Location = new System.Drawing.Point(397, 317);
            this.butBrowse.Size = new System.Drawing.Size(75, 23);
            this.butBrowse.Text = "Browse...";
            this.butBrowse.Click += new EventHandler(this.butBrowse_Click);

            this.butOk.Location = new System.Drawing.Point(316, 354);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(397, 354);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(484, 389);
            this.Controls.Add(this.lblEvents);
            this.Controls.Add(this.clbEvents);
            this.Controls.Add(this.lblTournName);
            this.Controls.Add(this.txtTournName);
            this.Controls.Add(this.lblSeason);
            this.Controls.Add(this.txtSeason);
            this.Controls.Add(this.lblFederation);
            this.Controls.Add(this.txtFederation);
            this.Controls.Add(this.lblOrganizer);
            this.Controls.Add(this.txtOrganizer);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cbVersion);
            this.Controls.Add(this.grpDomain);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.butBrowse);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportFIEResultsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export FIE Results";
            this.grpDomain.ResumeLayout(false);
            this.grpDomain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
