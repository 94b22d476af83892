/*
 * A fixed dialog of six task buttons plus Close, each task button wired to one command of the
 * shared MainWindowPresenter. The constructor builds the controls, sets their localized labels,
 * then enables butFIE or butUsfa and butFred according to the tournament's rules flag.
 */
using System;
using System.Windows.Forms;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The end-of-tournament tasks in one place: the bulk results exports and the exports to
    /// the FIE, USA Fencing and AskFRED. Each button runs the main window's command for it; the
    /// dialog stays open until closed so several tasks can be run in turn.
    /// </summary>
    internal class FinishTournForm : Form, ILocalizable
    {
        private readonly MainWindowPresenter m_pres;

        private Label lblInstructions;
        private Button butHtml;
        private Button butFFF;
        private Button butRefReports;
        private Button butFIE;
        private Button butUsfa;
        private Button butFred;
        private Button butClose;

        public FinishTournForm(MainWindowPresenter pres)
        {
            m_pres = pres;
            InitializeComponent();
            FontFixer.FixFonts(this);

            butHtml.Text = Strings.MainWindow_ExportHTMLResults;
            butFFF.Text = Strings.MainWindow_ExportFFFResults;
            butRefReports.Text = Strings.MainWindow_ExportRefereeReports;
            butFIE.Text = Strings.FinishTournForm_ExportFIE;

            // FIE-rule tournaments report to the FIE; the others to USA Fencing and AskFRED.
            bool bFIE = pres.TournUsesFIERules;
            // Exactly one group is enabled: butFIE when the flag is true, butUsfa and butFred when
            // it is false. The other three export buttons stay enabled either way.
            butFIE.Enabled = bFIE;
            butUsfa.Enabled = !bFIE;
            butFred.Enabled = !bFIE;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.butHtml = new Button();
            this.butFFF = new Button();
            this.butRefReports = new Button();
            this.butFIE = new Button();
            this.butUsfa = new Button();
            this.butFred = new Button();
            this.butClose = new Button();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(300, 32);
            this.lblInstructions.Text = "Choose the tasks to run now that the tournament is over.";

            Button[] buttons = { this.butHtml, this.butFFF, this.butRefReports, this.butFIE, this.butUsfa, this.butFred };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new System.Drawing.Point(12, 46 + i * 30);
                buttons[i].Size = new System.Drawing.Size(300, 25);
                this.Controls.Add(buttons[i]);
            }
            this.butUsfa.Text = "Export results to USA Fencing...";
            this.butFred.Text = "Export results to AskFRED...";
            this.butHtml.Click += delegate { m_pres.ExportAllHtmlResultsCommand(); };
            this.butFFF.Click += delegate { m_pres.ExportAllFFFResultsCommand(); };
            this.butRefReports.Click += delegate { m_pres.SaveAllRefereeReportsCommand(); };
            this.butFIE.Click += delegate { m_pres.ExportToFIECommand(); };
            this.butUsfa.Click += delegate { m_pres.ExportUsfaResultsCommand(); };
            this.butFred.Click += delegate { m_pres.ExportToFREDCommand(); };

            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(237, 232);
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.Text = "Close";

            this.AcceptButton = this.butClose;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(324, 267);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FinishTournForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "End of Tournament";
            this.ResumeLayout(false);
        }
    }
}
