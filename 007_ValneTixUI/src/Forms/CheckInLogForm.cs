/*
 * Loads one tournament by ID inside a single unit of work and fills a read-only grid with its
 * check-in log, one row per entry, newest first. ActionText and ResultText turn the stored action
 * and result codes into localized text. The Print button sends that same grid to the printer under
 * a tournament report header.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shows the tournament's check-in log, newest first: when, which event, who, what was asked
    /// for, how it went and from which computer or kiosk.
    /// </summary>
    internal class CheckInLogForm : Form, ILocalizable
    {
        /// <summary>
        /// Kept after the constructor so the Print button can build its report header from the same
        /// tournament.
        /// </summary>
        private Tournament m_tourn;

        /// <summary>
        /// tournID is the key passed to the tournament repository's GetByID.
        /// </summary>
        public CheckInLogForm(long tournID)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            // The tournament and its log are read inside this unit of work. Every row is added
            // before the unit of work is disposed.
            using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
            {
                m_tourn = IoC.Resolve<ITournamentRepository>().GetByID(uow, tournID);
                // Sorting on Time descending puts the latest entry in the first row. Entries with
                // the same time keep their stored order, because OrderByDescending is a stable
                // sort.
                foreach (CheckInLogEntry entry in m_tourn.CheckInLog.OrderByDescending(le => le.Time))
                {
                    // The "g" format is the current culture's short date plus short time. A log
                    // entry with no event shows an empty Event cell. An entry made at a kiosk
                    // shows "Kiosk: " before the computer name, for example "Kiosk: FRONT-DESK";
                    // any other entry shows the bare computer name.
                    grid.Rows.Add(entry.Time.ToString("g"),
                        entry.Event == null ? "" : EventNameBuilder.Build(entry.Event),
                        entry.Name, entry.MemberNum, ActionText(entry.Action), ResultText(entry.Result),
                        entry.UsedKiosk ? "Kiosk: " + entry.ComputerName : entry.ComputerName);
                }
            }
            // The window title appends the tournament name to the localized "Check-In Log"
            // caption, separated by " - ".
            this.Text = Strings.CheckInLogForm_Check_In_Log + " - " + m_tourn.Name;
        }

        /// <summary>
        /// Only CheckedIn, Absent and Scratched have their own text. Any other CheckInState value
        /// falls through to the Unknown string.
        /// </summary>
        private static string ActionText(CheckInState action)
        {
            switch (action)
            {
                case CheckInState.CheckedIn:
                    return Strings.CheckInLogForm_Check_in;
                case CheckInState.Absent:
                    return Strings.CheckInLogForm_Mark_absent;
                case CheckInState.Scratched:
                    return Strings.CheckInLogForm_Scratch;
            }
            return Strings.CheckInLogForm_Unknown;
        }

        /// <summary>
        /// Each listed CheckInResult maps to its own localized success, warning or failure text. A
        /// value not in this switch shows as Unknown instead of throwing.
        /// </summary>
        private static string ResultText(CheckInResult result)
        {
            switch (result)
            {
                case CheckInResult.CheckedIn:
                    return Strings.CheckInLogForm_Succeeded__Checked_in;
                case CheckInResult.AlreadyCheckedIn:
                    return Strings.CheckInLogForm_Warning__Already_checked_in;
                case CheckInResult.MemberNotFound:
                    return Strings.CheckInLogForm_Failed__Member___not_found;
                case CheckInResult.NoEventsToday:
                    return Strings.CheckInLogForm_Failed__Not_in_today_s_events;
                case CheckInResult.RegistrationClosed:
                    return Strings.CheckInLogForm_Failed__Registration_closed;
                case CheckInResult.MembershipIssue:
                    return Strings.CheckInLogForm_Failed__Membership_issue;
                case CheckInResult.NotePresent:
                    return Strings.CheckInLogForm_Failed__Note_present;
                case CheckInResult.Scratched:
                    return Strings.CheckInLogForm_Failed__Marked_as_scratched;
                case CheckInResult.BirthdateIssue:
                    return Strings.CheckInLogForm_Failed__Birthdate_missing_or_needs_verification;
                case CheckInResult.PaymentIssue:
                    return Strings.CheckInLogForm_Failed__Payment_issue;
            }
            return Strings.CheckInLogForm_Unknown;
        }

        /// <summary>
        /// The printout takes its rows straight from the grid, so it matches what is on screen,
        /// including the newest-first order.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader header = Report.GetTournamentReportHeader(Strings.CheckInLogForm_Check_In_Log, null, m_tourn);
            PrintUtil.PrintReportGrid(header, grid, 1, null, true, false, null);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The columns are added in code in InitializeComponent, in the same order as the values in
        /// each Rows.Add call in the constructor. The two lists must be kept in step.
        /// </summary>
        private DataGridView grid;
        private Button butPrint;
        /// <summary>
        /// This button's DialogResult is OK, and it is also the form's CancelButton. That makes
        /// Escape close the form as well.
        /// </summary>
        private Button butClose;

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.butPrint = new Button();
            this.butClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grid.Columns.Add("Time", Strings.GridColumnHeader_Time);
            this.grid.Columns.Add("Event", Strings.GridColumnHeader_EventName);
            this.grid.Columns.Add("Name", Strings.GridColumnHeader_Name);
            this.grid.Columns.Add("MemberNum", Strings.GridColumnHeader_MemberNum);
            this.grid.Columns.Add("Action", Strings.CheckInLogForm_Action);
            this.grid.Columns.Add("Result", Strings.CheckInLogForm_Result);
            this.grid.Columns.Add("Source", Strings.CheckInLogForm_Source);
            this.grid.Columns["Event"].Width = 160;
            this.grid.Columns["Name"].Width = 160;
            this.grid.Columns["Result"].Width = 220;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.Size = new System.Drawing.Size(936, 440);
            // 
            // butPrint
            // 
            this.butPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.butPrint.Location = new System.Drawing.Point(12, 462);
            this.butPrint.Size = new System.Drawing.Size(90, 25);
            this.butPrint.Text = Strings.Button_Print;
            this.butPrint.Click += new EventHandler(this.butPrint_Click);
            // 
            // butClose
            // 
            this.butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(858, 462);
            this.butClose.Size = new System.Drawing.Size(90, 25);
            this.butClose.Text = Strings.Button_Close;
            // 
            // CheckInLogForm
            // 
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(960, 497);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butClose);
            this.MinimizeBox = false;
            this.Name = "CheckInLogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
