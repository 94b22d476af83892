using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Writes the final results of the chosen finished events, one file per event, into a folder:
    /// as HTML pages, or as FFF results files.
    /// </summary>
    internal class BulkReportExportForm : Form, ILocalizable
    {
        static ILog s_log = LogManager.GetLogger(typeof(BulkReportExportForm));

        private readonly List<FencingEvent> m_events;
        private readonly bool m_bFFF;

        private Label lblInstructions;
        private CheckedListBox clbEvents;
        private TextBox txtFolder;
        private Button butBrowse;
        private Button butOk;
        private Button butCancel;

        public BulkReportExportForm(Tournament t, bool bFFF)
        {
            m_bFFF = bFFF;
            m_events = t.Events.Where(ev => ev.IsFinished).OrderBy(ev => ev.DisplayIndex).ToList();

            InitializeComponent();
            FontFixer.FixFonts(this);

            Text = bFFF ? Strings.MainWindow_ExportFFFResults : Strings.MainWindow_ExportHTMLResults;
            lblInstructions.Text = bFFF ? Strings.MainWindow_SelectFFFFolder : Strings.MainWindow_SelectHtmlFolder;
            foreach (FencingEvent ev in m_events)
                clbEvents.Items.Add(ev, true);
            txtFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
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
            string folder = txtFolder.Text.Trim();
            if (!Directory.Exists(folder))
            {
                UIUtil.ShowWarning(Strings.BulkReportExportForm_InvalidFolder);
                return;
            }

            int numWritten = 0;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (FencingEvent ev in m_events.Where(ev => clbEvents.CheckedItems.Contains(ev)))
                {
                    string name = EventNameBuilder.Build(ev);
                    foreach (char c in Path.GetInvalidFileNameChars())
                        name = name.Replace(c, '_');
                    string path = Path.Combine(folder, name + (m_bFFF ? ".fff" : ".html"));
                    if (m_bFFF)
                        new FFFWriter(ev).Write(path);
                    else
                        new HtmlFinalResultsWriter(ev).Write(path);
                    numWritten++;
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                s_log.Error("Bulk results export failed", ex);
                UIUtil.ShowWarning(ex.Message);
                return;
            }
            Cursor.Current = Cursors.Default;

            UIUtil.ShowInfo(string.Format(m_bFFF ? Strings.MainWindow_FFFResultsCreated : Strings.MainWindow_HtmlFilesCreated,
                numWritten, folder), Text);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.clbEvents = new CheckedListBox();
            this.txtFolder = new TextBox();
            this.butBrowse = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(400, 32);

            this.clbEvents.CheckOnClick = true;
            this.clbEvents.FormattingEnabled = true;
            this.clbEvents.IntegralHeight = false;
            this.clbEvents.Location = new System.Drawing.Point(12, 44);
            this.clbEvents.Size = new System.Drawing.Size(400, 160);
            this.clbEvents.Format += new ListControlConvertEventHandler(this.clbEvents_Format);

            this.txtFolder.Location = new System.Drawing.Point(12, 214);
            this.txtFolder.Size = new System.Drawing.Size(319, 20);
            this.butBrowse.Location = new System.Drawing.Point(337, 212);
            this.butBrowse.Size = new System.Drawing.Size(75, 23);
            this.butBrowse.Text = "Browse...";
            this.butBrowse.Click += new EventHandler(this.butBrowse_Click);

            this.butOk.Location = new System.Drawing.Point(256, 248);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(337, 248);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(424, 283);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.clbEvents);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.butBrowse);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BulkReportExportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
