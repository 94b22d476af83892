/*
 * Provides one modal form whose panels are the pages of a CSV import. A subclass's presenter calls
 * ShowPage for each step, which shows only that page's panel, fills it from the shared
 * ICsvImporter and turns the dialog result into a WizardAction. Next checks the page's input and
 * writes it into the importer before closing with OK; rejected input keeps the dialog open, Back
 * closes with Retry and Cancel with Cancel. Only the Summary page changes data: its first Finish
 * calls DoImport, whose database sync prompts and progress come back through this form's
 * IDBSyncResponder methods and are handed to DBSyncFormLogic. Subclasses call SetImporter before
 * any page is shown and override ShowSelectPage and AcceptSelectPage for their own choice pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The pages shared by the CSV import wizards. The wizard's presenter steps through the pages;
    /// each page is shown modally and the button pressed becomes the presenter's WizardAction. The
    /// Summary page does the import itself when the user presses Finish, and reports the result.
    /// </summary>
    internal class ImportCsvWizard : FTForm, IDBSyncResponder, ILocalizable
    {
        /// <summary>
        /// Subclasses map their presenter's states onto these members by name with Enum.Parse, so
        /// renaming a member breaks that mapping.
        /// </summary>
        protected enum Page { Intro, CsvType, Browse, MapCols, SelectDivs, SelectList, SelectEvent, Summary }

        private ICsvImporter m_importer;
        private DBSyncFormLogic m_syncLogic;
        private Page m_page;
        private bool m_bImportDone;

        protected ImportCsvWizard()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            // Created after InitializeComponent because it is given lblProgress and progressBar,
            // which are null until then.
            m_syncLogic = new DBSyncFormLogic(this, lblProgress, progressBar, false);
        }

        /// <summary>
        /// Sets the importer the pages work on, with the wizard's title and introduction.
        /// </summary>
        protected void SetImporter(ICsvImporter importer, string title, string intro)
        {
            m_importer = importer;
            this.Text = title;
            lblIntro.Text = intro;
        }

        /// <summary>
        /// Shows one page and waits for the user: Next (Finish on the summary) moves on, Back goes
        /// back and Cancel or closing the window ends the wizard.
        /// </summary>
        protected WizardAction ShowPage(Page page)
        {
            // Recorded before the dialog opens so that butNext_Click and clbSelect_ItemCheck know
            // which page's input they are handling.
            m_page = page;
            // Every panel is hidden first, and the switch below shows the one for this page; they
            // all share one position.
            foreach (Panel p in new Panel[] { pnlIntro, pnlCsvType, pnlBrowse, pnlMapCols, pnlSelect, pnlSummary })
                p.Visible = false;
            // Intro has nothing before it. The Next text is reset because the Summary page changes
            // it to Finish and later to Close.
            butBack.Enabled = page != Page.Intro;
            butNext.Text = Strings.Wizard_Next;

            switch (page)
            {
                case Page.Intro:
                    pnlIntro.Visible = true;
                    break;
                case Page.CsvType:
                    ShowCsvTypePage();
                    break;
                case Page.Browse:
                    pnlBrowse.Visible = true;
                    break;
                case Page.MapCols:
                    // When the headers can't be read, the error has already been shown, so Back is
                    // returned without opening the dialog at all.
                    if (!ShowMapColsPage())
                        return WizardAction.Back;
                    break;
                case Page.SelectDivs:
                    lblSelect.Text = Strings.ImportCsvWizard_SelectDivs_AtLeastOne;
                    clbSelect.Items.Clear();
                    // Every division is listed and checked when the importer already includes it,
                    // so going Back and forward again keeps earlier choices.
                    foreach (Division d in m_importer.AllDivisions)
                        clbSelect.Items.Add(d, m_importer.DivisionsToInclude.Contains(d));
                    pnlSelect.Visible = true;
                    break;
                case Page.SelectList:
                case Page.SelectEvent:
                    ShowSelectPage(page);
                    break;
                case Page.Summary:
                    // Reaching the summary again after Back starts afresh: no import is marked
                    // done and the progress display is cleared.
                    m_bImportDone = false;
                    txtSummary.Text = Strings.CsvImport_ClickFinish;
                    lblProgress.Text = "";
                    progressBar.Value = 0;
                    butNext.Text = "Finish";
                    pnlSummary.Visible = true;
                    break;
            }

            // ShowDialog blocks until DialogResult is set: Next sets OK, Back sets Retry, and
            // butCancel or closing the window gives Cancel. The same form is reopened for every
            // page.
            switch (this.ShowDialog())
            {
                case DialogResult.OK:
                    return WizardAction.Next;
                case DialogResult.Retry:
                    return WizardAction.Back;
                default:
                    return WizardAction.Cancel;
            }
        }

        /// <summary>
        /// Fills the list of the choice pages that only some wizards have; the base has none.
        /// </summary>
        protected virtual void ShowSelectPage(Page page)
        {
        }

        /// <summary>
        /// Takes the choice made on a wizard's own page; false keeps the page open.
        /// </summary>
        protected virtual bool AcceptSelectPage(Page page, object selected)
        {
            // The base accepts any choice, including none.
            return true;
        }

        /// <summary>
        /// Refills the shared checked list for a subclass's choice page, checking each item that
        /// Equals selected; a null selected leaves all unchecked.
        /// </summary>
        protected void SetSelectList(string title, IEnumerable<object> items, object selected)
        {
            lblSelect.Text = title;
            clbSelect.Items.Clear();
            foreach (object o in items)
                clbSelect.Items.Add(o, o.Equals(selected));
            pnlSelect.Visible = true;
        }

        #region Pages

        /// <summary>
        /// Also called after a format is deleted, so the list is cleared and rebuilt rather than
        /// added to.
        /// </summary>
        private void ShowCsvTypePage()
        {
            lbFormats.Items.Clear();
            foreach (CsvFileFormat ff in m_importer.Formats)
                lbFormats.Items.Add(ff);
            // The trailing string entry stands for a new layout. It is preselected when the
            // importer has no format, so a first import starts on a new layout.
            lbFormats.Items.Add(Strings.CsvImport_NoneOfTheAbove);
            if (m_importer.SelectedFormat != null)
                lbFormats.SelectedItem = m_importer.SelectedFormat;
            else
                lbFormats.SelectedIndex = lbFormats.Items.Count - 1;
            chkSemicolons.Checked = m_importer.SemicolonSeparated;
            pnlCsvType.Visible = true;
        }

        private void lbFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The trailing entry is a string, so the as-cast gives null for it. Deletion is
            // offered only for formats marked as user formats.
            CsvFileFormat ff = lbFormats.SelectedItem as CsvFileFormat;
            // A saved format fixes the separator; only a new layout may choose semicolons.
            chkSemicolons.Enabled = ff == null;
            butDeleteFormat.Enabled = ff != null && ff.IsUserFormat;
        }

        private void butDeleteFormat_Click(object sender, EventArgs e)
        {
            CsvFileFormat ff = lbFormats.SelectedItem as CsvFileFormat;
            // Nothing happens without a selected saved format and a yes to the prompt.
            if (ff == null || !UIUtil.ShowYesNoPrompt(string.Format(Strings.CsvImport_ConfirmDeleteFormat, ff.Description), Strings.CsvImport_DeleteFormat, true))
                return;
            // The deletion is saved at once, then the page is rebuilt, which selects the
            // importer's format or else the new-layout entry.
            m_importer.DeleteFormat(ff);
            m_importer.SaveFormats();
            ShowCsvTypePage();
        }

        /// <summary>
        /// Builds one grid row per CSV header, each with a combo of the ignore entry followed by
        /// the importer's field names.
        /// </summary>
        private bool ShowMapColsPage()
        {
            string[] headers;
            try
            {
                headers = m_importer.GetCsvColumnNames();
            }
            catch (Exception ex)
            {
                UIUtil.ShowError(Strings.CsvImport_UnableToLoad + "\n" + ex.Message, "CsvImport");
                return false;
            }

            List<string> fields = new List<string>();
            // The ignore entry comes first, so fields[0] is the fallback for a header that matches
            // no field.
            fields.Add(Strings.ImportCsvWizard_Fields_IgnoreColumn);
            fields.AddRange(m_importer.GetAvailableFieldNames());
            colField.Items.Clear();
            colField.Items.AddRange(fields.ToArray());

            gridMap.Rows.Clear();
            for (int ii = 0; ii < headers.Length; ++ii)
            {
                // A column already mapped keeps its field; otherwise a header spelled like a
                // field name is taken as that field.
                string field = m_importer.GetMappedFieldName(ii);
                if (field == null)
                    field = fields.FirstOrDefault(f => string.Compare(f, headers[ii].Trim(), StringComparison.CurrentCultureIgnoreCase) == 0);
                gridMap.Rows.Add(headers[ii], field ?? fields[0]);
            }
            // The description box starts empty on each visit, so a format is saved only when a
            // description is typed this time.
            txtFormatDesc.Text = "";
            pnlMapCols.Visible = true;
            return true;
        }

        /// <summary>
        /// Checks the grid and, if it passes, writes it into the importer. False, after a warning,
        /// keeps the page open.
        /// </summary>
        private bool AcceptMapCols()
        {
            // Commits a combo cell still being edited, so its value is seen in the loops below.
            gridMap.EndEdit();
            List<string> used = new List<string>();
            // Any field chosen for two columns is refused with a warning naming it; ignored
            // columns may repeat freely.
            foreach (DataGridViewRow row in gridMap.Rows)
            {
                string field = row.Cells[1].Value as string;
                if (field == Strings.ImportCsvWizard_Fields_IgnoreColumn)
                    continue;
                if (used.Contains(field))
                {
                    UIUtil.ShowWarning(string.Format(Strings.ImportCsvWizard_Fields_MultipleAssignments, field));
                    return false;
                }
                used.Add(field);
            }

            // The mappings are rebuilt from scratch, so a column switched to ignore loses its old
            // field. Each kept field gets the row index as its CSV column index, along with the
            // header text.
            m_importer.ClearColumnMappings();
            foreach (DataGridViewRow row in gridMap.Rows)
            {
                string field = row.Cells[1].Value as string;
                if (field != Strings.ImportCsvWizard_Fields_IgnoreColumn)
                    m_importer.SetCsvColumnIndex(field, row.Index, row.Cells[0].Value as string);
            }
            try
            {
                // Runs only after the mappings are written, since it checks the importer's
                // mappings; a failure shows the error and keeps the page open.
                m_importer.ValidateMappings(false);
            }
            catch (FTValidationException fte)
            {
                UIUtil.ShowValidationError(fte);
                return false;
            }

            // A description saves this layout as a format for the next import.
            string desc = txtFormatDesc.Text.Trim();
            if (desc.Length > 0)
            {
                // A description that is already in use is refused before anything is saved.
                if (m_importer.Formats.Any(f => f.Description == desc))
                {
                    UIUtil.ShowWarning(Strings.CsvImport_DescInUse);
                    return false;
                }
                m_importer.SaveFormatDesc = desc;
                m_importer.SaveFormats();
            }
            return true;
        }

        /// <summary>
        /// Reads the file and brings its data into the database, then lists what was imported and
        /// any warnings. False when the file could not be read or the user cancelled the sync.
        /// </summary>
        private bool DoImport()
        {
            // The wait cursor is restored on both the failure path and the success path.
            Cursor.Current = Cursors.WaitCursor;
            bool bOk;
            try
            {
                // ImportData reads the file. ProcessImportedData gets this form as responder, so
                // its prompts and progress come back through the IDBSyncResponder methods below.
                // Its bool result becomes this method's result.
                m_importer.ImportData();
                bOk = m_importer.ProcessImportedData(this);
            }
            catch (Exception ex)
            {
                // Any exception puts its message in the summary box and returns false, so the
                // Finish handler turns Back on again.
                Cursor.Current = Cursors.Default;
                txtSummary.Text = Strings.CsvImport_ErrorLoading + Environment.NewLine + ex.Message;
                return false;
            }
            Cursor.Current = Cursors.Default;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(bOk ? Strings.CsvImport_Success : Strings.CsvImport_Cancelled);
            // A null list gets no line at all, while an empty one gets the none-imported text
            // instead of a count.
            if (m_importer.ImportedClubs != null)
            {
                int n = m_importer.ImportedClubs.Count();
                sb.AppendLine(n == 0 ? Strings.CsvImport_NoClubsImported : string.Format(Strings.CsvImport_NumClubsImported, n));
            }
            if (m_importer.ImportedPeople != null)
            {
                int n = m_importer.ImportedPeople.Count();
                sb.AppendLine(n == 0 ? Strings.CsvImport_NoPeopleImported : string.Format(Strings.CsvImport_NumPeopleImported, n));
            }
            sb.AppendLine();
            // Warnings come after a blank line, one per line; with no warnings, the no-errors text
            // is shown instead.
            if (m_importer.WarningList.Any())
            {
                sb.AppendLine(Strings.CsvImport_Warnings);
                foreach (string w in m_importer.WarningList)
                    sb.AppendLine(w);
            }
            else
                sb.AppendLine(Strings.CsvImport_NoErrors);
            txtSummary.Text = sb.ToString();
            return bOk;
        }

        #endregion

        #region Buttons

        private void butBack_Click(object sender, EventArgs e)
        {
            // Retry stands in for Back because DialogResult has no Back value; ShowPage maps it to
            // WizardAction.Back.
            this.DialogResult = DialogResult.Retry;
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            // Each case stores this page's input in the importer. A case that returns leaves the
            // dialog open; leaving the switch closes it with OK.
            switch (m_page)
            {
                case Page.CsvType:
                    {
                        // The format is set first, as choosing one resets the separator.
                        m_importer.SelectedFormat = lbFormats.SelectedItem as CsvFileFormat;
                        if (m_importer.SelectedFormat == null)
                            m_importer.SemicolonSeparated = chkSemicolons.Checked;
                        break;
                    }
                case Page.Browse:
                    // A path that doesn't exist keeps the user on this page and never reaches the
                    // importer.
                    if (!File.Exists(txtFile.Text))
                    {
                        UIUtil.ShowWarning(Strings.CsvImport_FileNotFound);
                        return;
                    }
                    m_importer.InputFileName = txtFile.Text;
                    break;
                case Page.MapCols:
                    if (!AcceptMapCols())
                        return;
                    break;
                case Page.SelectDivs:
                    if (clbSelect.CheckedItems.Count == 0)
                    {
                        UIUtil.ShowWarning(Strings.ImportCsvWizard_SelectDivs_AtLeastOne);
                        return;
                    }
                    // The importer's list is replaced, not added to, by the checked divisions in
                    // list order.
                    m_importer.DivisionsToInclude.Clear();
                    m_importer.DivisionsToInclude.AddRange(clbSelect.CheckedItems.Cast<Division>());
                    break;
                case Page.SelectList:
                case Page.SelectEvent:
                    // Only the first checked item is passed. Since these pages allow one check, it
                    // is the choice, or null when nothing is checked.
                    if (!AcceptSelectPage(m_page, clbSelect.CheckedItems.Count > 0 ? clbSelect.CheckedItems[0] : null))
                        return;
                    break;
                case Page.Summary:
                    // The first Finish imports; the result stays on the page until it is closed.
                    if (!m_bImportDone)
                    {
                        // Both buttons are off during the import, because the progress callbacks
                        // call DoEvents and a click could otherwise start a second import.
                        butBack.Enabled = false;
                        butNext.Enabled = false;
                        m_bImportDone = DoImport();
                        butNext.Enabled = true;
                        // After an attempt, Next reads Close. After success, the next press closes
                        // with OK; after failure, Back is on again and pressing Next retries the
                        // import.
                        butNext.Text = Strings.Button_Close;
                        if (!m_bImportDone)
                            butBack.Enabled = true;
                        return;
                    }
                    break;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt|*.*|*.*";
                dlg.Title = Strings.CsvImport_ImportCsv;
                // The chosen path only fills the text box; Next checks that the file exists.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dlg.FileName;
            }
        }

        private void clbSelect_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The choice pages of single items allow one check only.
            if (m_page != Page.SelectDivs && e.NewValue == CheckState.Checked)
            {
                // The indices are copied first because unchecking changes CheckedIndices. Each
                // SetItemChecked raises ItemCheck again with NewValue Unchecked, which the
                // condition above ignores, so there is no recursion.
                foreach (int ii in clbSelect.CheckedIndices.Cast<int>().ToList())
                    if (ii != e.Index)
                        clbSelect.SetItemChecked(ii, false);
            }
        }

        #endregion

        #region IDBSyncResponder

        public void OnUpdateClubProgress(int percent, int numDone, int numTotal)
        {
            m_syncLogic.UpdateClubProgress(percent, numDone, numTotal);
            // The import runs on the UI thread from the Finish click, so DoEvents is what lets the
            // label and bar repaint while it works.
            Application.DoEvents();
        }

        public void OnUpdatePersonProgress(int percent, int numDone, int numTotal)
        {
            m_syncLogic.UpdaterPersonProgress(percent, numDone, numTotal);
            Application.DoEvents();
        }

        /// <summary>
        /// The sync callbacks return DBSyncFormLogic's answers unchanged.
        /// </summary>
        public bool OnSynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync, ClubSynchronizer clubSync)
        {
            return m_syncLogic.SynchronizeClub(uow, ftClub, extClub, fieldsToSync, clubSync);
        }

        public bool OnSynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
        {
            return m_syncLogic.SynchronizePerson(uow, ftPer, extPer, fieldsToSync, perSync, clubMap);
        }

        public Dictionary<ExternalClub, FencingClub> OnMatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            return m_syncLogic.MatchSimilarClubs(matchList);
        }

        public Dictionary<ExternalPerson, Person> OnMatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
        {
            return m_syncLogic.MatchSimilarPeople(matchList, clubMap);
        }

        #endregion

        #region Windows Form Designer generated code

        private Panel pnlIntro;
        private Label lblIntro;
        private Panel pnlCsvType;
        private Label lblCsvType;
        private ListBox lbFormats;
        private CheckBox chkSemicolons;
        private Button butDeleteFormat;
        private Panel pnlBrowse;
        private Label lblBrowse;
        private TextBox txtFile;
        private Button butBrowse;
        private Panel pnlMapCols;
        private DataGridView gridMap;
        private DataGridViewTextBoxColumn colHeader;
        private DataGridViewComboBoxColumn colField;
        private Label lblFormatDesc;
        private TextBox txtFormatDesc;
        private Panel pnlSelect;
        private Label lblSelect;
        /// <summary>
        /// Shared by the divisions page, where many may be checked, and the subclasses'
        /// single-choice pages.
        /// </summary>
        private CheckedListBox clbSelect;
        private Panel pnlSummary;
        private TextBox txtSummary;
        private Label lblProgress;
        private ProgressBar progressBar;
        private Button butBack;
        private Button butNext;
        private Button butCancel;

        /// <summary>
        /// All six page panels are stacked at one spot and size and start hidden, so ShowPage can
        /// show one at a time; Back, Next and Cancel sit below them on the form. Only butCancel has
        /// a DialogResult; Back and Next set it in their handlers, so a failed check can keep the
        /// dialog open.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlIntro = new Panel();
            this.lblIntro = new Label();
            this.pnlCsvType = new Panel();
            this.lblCsvType = new Label();
            this.lbFormats = new ListBox();
            this.chkSemicolons = new CheckBox();
            this.butDeleteFormat = new Button();
            this.pnlBrowse = new Panel();
            this.lblBrowse = new Label();
            this.txtFile = new TextBox();
            this.butBrowse = new Button();
            this.pnlMapCols = new Panel();
            this.gridMap = new DataGridView();
            this.colHeader = new DataGridViewTextBoxColumn();
            this.colField = new DataGridViewComboBoxColumn();
            this.lblFormatDesc = new Label();
            this.txtFormatDesc = new TextBox();
            this.pnlSelect = new Panel();
            this.lblSelect = new Label();
            this.clbSelect = new CheckedListBox();
            this.pnlSummary = new Panel();
            this.txtSummary = new TextBox();
            this.lblProgress = new Label();
            this.progressBar = new ProgressBar();
            this.butBack = new Button();
            this.butNext = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // the page panels, all in the same place
            // 
            foreach (Panel p in new Panel[] { pnlIntro, pnlCsvType, pnlBrowse, pnlMapCols, pnlSelect, pnlSummary })
            {
                p.Location = new System.Drawing.Point(12, 12);
                p.Size = new System.Drawing.Size(560, 300);
                p.Visible = false;
                this.Controls.Add(p);
            }
            // 
            // lblIntro
            // 
            this.lblIntro.Dock = DockStyle.Fill;
            this.pnlIntro.Controls.Add(this.lblIntro);
            // 
            // lblCsvType, lbFormats, chkSemicolons, butDeleteFormat
            // 
            this.lblCsvType.Location = new System.Drawing.Point(0, 0);
            this.lblCsvType.Size = new System.Drawing.Size(560, 20);
            this.lblCsvType.Text = "Select the layout of the file:";
            this.lbFormats.Location = new System.Drawing.Point(0, 24);
            this.lbFormats.Size = new System.Drawing.Size(560, 212);
            this.lbFormats.SelectedIndexChanged += new EventHandler(this.lbFormats_SelectedIndexChanged);
            this.chkSemicolons.Location = new System.Drawing.Point(0, 244);
            this.chkSemicolons.Size = new System.Drawing.Size(360, 22);
            this.chkSemicolons.Text = "Fields separated by semicolons";
            this.butDeleteFormat.Location = new System.Drawing.Point(440, 244);
            this.butDeleteFormat.Size = new System.Drawing.Size(120, 25);
            this.butDeleteFormat.Text = Strings.CsvImport_DeleteFormat;
            this.butDeleteFormat.Click += new EventHandler(this.butDeleteFormat_Click);
            this.pnlCsvType.Controls.AddRange(new Control[] { lblCsvType, lbFormats, chkSemicolons, butDeleteFormat });
            // 
            // lblBrowse, txtFile, butBrowse
            // 
            this.lblBrowse.Location = new System.Drawing.Point(0, 0);
            this.lblBrowse.Size = new System.Drawing.Size(560, 20);
            this.lblBrowse.Text = Strings.CsvImport_ImportCsv;
            this.txtFile.Location = new System.Drawing.Point(0, 26);
            this.txtFile.Size = new System.Drawing.Size(470, 21);
            this.butBrowse.Location = new System.Drawing.Point(476, 24);
            this.butBrowse.Size = new System.Drawing.Size(84, 25);
            this.butBrowse.Text = "...";
            this.butBrowse.Click += new EventHandler(this.butBrowse_Click);
            this.pnlBrowse.Controls.AddRange(new Control[] { lblBrowse, txtFile, butBrowse });
            // 
            // gridMap, lblFormatDesc, txtFormatDesc
            // 
            this.colHeader.HeaderText = "CSV";
            this.colHeader.ReadOnly = true;
            this.colHeader.Width = 230;
            this.colField.HeaderText = Strings.CsvImport_ImportData;
            this.colField.Width = 270;
            this.gridMap.AllowUserToAddRows = false;
            this.gridMap.AllowUserToDeleteRows = false;
            this.gridMap.Columns.AddRange(new DataGridViewColumn[] { colHeader, colField });
            this.gridMap.Location = new System.Drawing.Point(0, 0);
            this.gridMap.RowHeadersVisible = false;
            this.gridMap.Size = new System.Drawing.Size(560, 240);
            this.lblFormatDesc.Location = new System.Drawing.Point(0, 252);
            this.lblFormatDesc.Size = new System.Drawing.Size(240, 20);
            this.lblFormatDesc.Text = Strings.CsvImport_EnterFormatDesc;
            this.txtFormatDesc.Location = new System.Drawing.Point(246, 250);
            this.txtFormatDesc.Size = new System.Drawing.Size(314, 21);
            this.pnlMapCols.Controls.AddRange(new Control[] { gridMap, lblFormatDesc, txtFormatDesc });
            // 
            // lblSelect, clbSelect
            // 
            this.lblSelect.Location = new System.Drawing.Point(0, 0);
            this.lblSelect.Size = new System.Drawing.Size(560, 20);
            this.clbSelect.CheckOnClick = true;
            this.clbSelect.Location = new System.Drawing.Point(0, 24);
            this.clbSelect.Size = new System.Drawing.Size(560, 260);
            this.clbSelect.ItemCheck += new ItemCheckEventHandler(this.clbSelect_ItemCheck);
            this.pnlSelect.Controls.AddRange(new Control[] { lblSelect, clbSelect });
            // 
            // txtSummary, lblProgress, progressBar
            // 
            this.txtSummary.Location = new System.Drawing.Point(0, 0);
            this.txtSummary.Multiline = true;
            this.txtSummary.ReadOnly = true;
            this.txtSummary.ScrollBars = ScrollBars.Vertical;
            this.txtSummary.Size = new System.Drawing.Size(560, 240);
            this.lblProgress.Location = new System.Drawing.Point(0, 248);
            this.lblProgress.Size = new System.Drawing.Size(560, 20);
            this.progressBar.Location = new System.Drawing.Point(0, 272);
            this.progressBar.Size = new System.Drawing.Size(560, 20);
            this.pnlSummary.Controls.AddRange(new Control[] { txtSummary, lblProgress, progressBar });
            // 
            // butBack
            // 
            this.butBack.Location = new System.Drawing.Point(335, 325);
            this.butBack.Size = new System.Drawing.Size(75, 25);
            this.butBack.Text = Strings.Wizard_Back;
            this.butBack.Click += new EventHandler(this.butBack_Click);
            // 
            // butNext
            // 
            this.butNext.Location = new System.Drawing.Point(416, 325);
            this.butNext.Size = new System.Drawing.Size(75, 25);
            this.butNext.Text = Strings.Wizard_Next;
            this.butNext.Click += new EventHandler(this.butNext_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(497, 325);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // ImportCsvWizard
            // 
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportCsvWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
