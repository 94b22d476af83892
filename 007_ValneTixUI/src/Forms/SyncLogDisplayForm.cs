/*
 * Shows the changes recorded by a referee or fencer sync as a read-only grid, one row per log
 * entry with the person's name, the changed field, and the old and new values. The constructor
 * picks a title from the event or tournament passed in, has a GridManager build four text columns,
 * then adds a row per entry, turning each entry's field code into a localized label through
 * GetFieldName. The event and tournament are kept so the print and save handlers can build a
 * matching report header for the same grid. The form has no control box, so the OK button is the
 * way to close it.
 */
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Displays the changes recorded during a referee/fencer sync.
    /// </summary>
    public class SyncLogDisplayForm : Form, ILocalizable
    {
        #region Members

        /// <summary>
        /// Kept for the print and save handlers, which build an event report header when this is
        /// set.
        /// </summary>
        private FencingEvent m_event;
        private Tournament m_tourn;
        /// <summary>
        /// Owns the grid's columns and rows; print and save go through it, so it must stay the same
        /// instance that the constructor filled.
        /// </summary>
        private GridManager m_gridMgr;

        #endregion // Members

        #region Construction, Destruction, Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logEntries">Sync log entries</param>
        public SyncLogDisplayForm(IEnumerable<SyncLogEntry> logEntries,
                                  FencingEvent ev, Tournament t,
                                  bool bReferee, bool bReimport)
        {
            this.m_event = ev;
            this.m_tourn = t;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it works on the controls that call creates.
            FontFixer.FixFonts(this);

            // The event branch runs first and the tournament branch second, so when both are given
            // the tournament title overwrites the event title. When neither is given, the title
            // keeps its designer text.
            if (ev != null)
            {
                if (bReferee)
                {
                    this.lblTitle.Text = Strings.SyncLogDisplayForm_Referee_changes_made_in + " " + EventNameBuilder.Build(ev);
                }
                else
                {
                    this.lblTitle.Text = Strings.SyncLogDisplayForm_Fencer_changes_made_in + " " + EventNameBuilder.Build(ev);
                }
            }
            if (t != null)
            {
                // Reimport wins over referee: bReimport true with bReferee true gives the plain
                // "changes made in" title. bReimport is read only here, so it has no effect when
                // only an event is given.
                if (bReimport)
                {
                    this.lblTitle.Text = Strings.SyncLogDisplayForm_Changes_made_in + " " + t.Name;
                }
                else if (bReferee)
                {
                    this.lblTitle.Text = Strings.SyncLogDisplayForm_Referee_changes_made_in + " " + t.Name;
                }
                else
                {
                    this.lblTitle.Text = Strings.SyncLogDisplayForm_Fencer_changes_made_in + " " + t.Name;
                }
            }

            this.m_gridMgr = new GridManager();
            // The grid must be set up before columns are added to it.
            m_gridMgr.InitialzeGrid(this.gridChanges, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);

            // Add columns to the grid
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Strings.SyncLogDisplayForm_Name, string.Empty);
            // Fill weights 3, 2, 2, 2 are relative, so if the columns fill the grid's width the
            // name column gets 3/9 of it and each other column 2/9.
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 3);
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, Strings.SyncLogDisplayForm_Data_Field, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 2);
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal2, Strings.SyncLogDisplayForm_Changed_From, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal2, 2);
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal3, Strings.SyncLogDisplayForm_Changed_To, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal3, 2);

            // Add changes to grid
            foreach (SyncLogEntry entry in logEntries)
            {
                // Each row is filled in all four cells before it is added to the grid. An empty
                // sequence leaves the grid with headers only.
                DataGridViewRow row = m_gridMgr.CreateRow(entry);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal0, entry.Name);
                // Rating fields get the authority abbreviation in front of their label.
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal1, GetFieldName(entry.Field, entry.AuthAbbr));
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal2, entry.OldValue);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal3, entry.NewValue);
                this.gridChanges.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns field name from the specified field
        /// </summary>
        /// <param name="field">UserSyncDBLogField</param>
        /// <param name="authAbbr">Optional authorty abbreviated name</param>
        /// <returns></returns>
        private string GetFieldName(SyncLogField field, string authAbbr)
        {
            // Maps each log field to its display label. The three classification cases and the
            // three referee rating cases prefix the authority abbreviation and a space; the other
            // listed cases ignore authAbbr.
            switch (field)
            {
                case SyncLogField.LastName:
                    return Strings.SyncLogDisplayForm_Last_name;
                case SyncLogField.FirstName:
                    return Strings.SyncLogDisplayForm_First_name;
                case SyncLogField.MiddleName:
                    return Strings.SyncLogDisplayForm_Middle_name;
                case SyncLogField.Suffix:
                    return Strings.SyncLogDisplayForm_Suffix;
                case SyncLogField.NickName:
                    return Strings.SyncLogDisplayForm_Nickname;
                case SyncLogField.IsMale:
                    return Strings.SyncLogDisplayForm_Gender;
                case SyncLogField.IsLeftHanded:
                    return Strings.SyncLogDisplayForm_Handedness;
                case SyncLogField.BirthDate:
                    return Strings.SyncLogDisplayForm_Birthdate;
                case SyncLogField.BirthDateVerified:
                    return Strings.SyncLogDisplayForm_Birthdate_Verified;
                case SyncLogField.Club1:
                    return Strings.SyncLogDisplayForm_Primary_club;
                case SyncLogField.Club2:
                    return Strings.SyncLogDisplayForm_Secondary_club;
                case SyncLogField.Country:
                    return Strings.SyncLogDisplayForm_Country;
                case SyncLogField.Division:
                    return Strings.SyncLogDisplayForm_Division;

                // For example, authAbbr "X" gives "X" plus a space plus the foil classification
                // text. A null authAbbr concatenates as empty, which leaves only a leading space
                // before the label.
                case SyncLogField.FoilWeaponRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Foil_classification;
                case SyncLogField.EpeeWeaponRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Epee_classification;
                case SyncLogField.SaberWeaponRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Saber_classification;

                case SyncLogField.FoilRefereeRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Foil_referee_rating;
                case SyncLogField.EpeeRefereeRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Epee_referee_rating;
                case SyncLogField.SaberRefereeRating:
                    return authAbbr + " " + Strings.SyncLogDisplayForm_Saber_referee_rating;

                case SyncLogField.Region:
                    return Strings.SyncLogDisplayForm_Region_number;
                case SyncLogField.RegFeePaid:
                    return Strings.SyncLogDisplayForm_Registration_fee_paid;
                case SyncLogField.EventFeePaid:
                    return Strings.SyncLogDisplayForm_Event_fee_paid;
                case SyncLogField.RefereeAdded:
                    return Strings.SyncLogDisplayForm_Referee_in_tournament;
                case SyncLogField.EventStartTime:
                    return Strings.SyncLogDisplayForm_Event_date_and_start_time;
                case SyncLogField.FencerStatusInEvent:
                    return Strings.SyncLogDisplayForm_Fencer_in_event;

                case SyncLogField.RefExpires:
                    return Strings.SyncLogDisplayForm_RefExpiration;

                case SyncLogField.IwasClassification:
                    return Strings.SyncLogDisplayForm_IWAS_Classification;

                case SyncLogField.TeamAdded:
                    return Strings.SyncLogDisplayForm_TeamAdded;

                // A field not listed here gets an empty label, so its Data Field cell stays blank,
                // not an error.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on an explicit dispose, then lets the
            // base form release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Construction, Destruction, Initialization

        #region Event Handlers

        /// <summary>
        /// Print button handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void butPrint_Click(object sender, System.EventArgs e)
        {
            // Chooses the header the same way as the title: an event header first, replaced by a
            // tournament header when a tournament is also set.
            ReportHeader header = null;

            if (m_event != null)
            {
                header = Report.GetEventReportHeader(this.lblTitle.Text, null, m_event);
            }
            if (m_tourn != null)
            {
                header = Report.GetTournamentReportHeader(this.lblTitle.Text, null, m_tourn);
            }
            // With neither an event nor a tournament there is no header, and the click does
            // nothing.
            if (header != null)
            {
                this.m_gridMgr.Print(header);
            }
        }

        /// <summary>
        /// Save button handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void butSave_Click(object sender, System.EventArgs e)
        {
            // Mirrors the print handler, so the saved report gets the same header and title as a
            // printed one.
            ReportHeader header = null;

            if (m_event != null)
            {
                header = Report.GetEventReportHeader(this.lblTitle.Text, null, m_event);
            }
            if (m_tourn != null)
            {
                header = Report.GetTournamentReportHeader(this.lblTitle.Text, null, m_tourn);
            }
            // Nothing is saved when no header could be built.
            if (header != null)
            {
                this.m_gridMgr.Save(header);
            }
        }

        #endregion // Event Handlers

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView gridChanges;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button butPrint;
        /// <summary>
        /// Its DialogResult is Cancel and it is the form's CancelButton, so both clicking it and
        /// pressing Escape close the dialog with Cancel.
        /// </summary>
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butSave;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLogDisplayForm));
            this.gridChanges = new System.Windows.Forms.DataGridView();
            this.lblTitle = new System.Windows.Forms.Label();
            this.butPrint = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridChanges)).BeginInit();
            this.SuspendLayout();
            // 
            // gridChanges
            // 
            resources.ApplyResources(this.gridChanges, "gridChanges");
            this.gridChanges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridChanges.Name = "gridChanges";
            this.gridChanges.ReadOnly = true;
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // SyncLogDisplayForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butOk;
            this.ControlBox = false;
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.gridChanges);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncLogDisplayForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridChanges)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Windows Form Designer generated code
    }
}
