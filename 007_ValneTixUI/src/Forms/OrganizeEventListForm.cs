/*
 * Shows a tournament's events in a list and lets the user reorder them with Up and Down or by
 * clicking a column header to sort, and can import scheduled times through the presenter. The
 * ListView items are the working state: each item's Tag holds its FencingEvent, ListedEvents reads
 * the current order back from them, and every change rebuilds the list through FillList. OK sends
 * the on-screen order of event IDs to the presenter; Cancel closes without calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Puts the events of a tournament in the order the event list shows them, by moving them up
    /// and down or by sorting on a column, and imports scheduled start times from a CSV file.
    /// </summary>
    internal class OrganizeEventListForm : FTForm, ILocalizable
    {
        static ILog s_log = LogManager.GetLogger(typeof(OrganizeEventListForm));

        private readonly OrganizeEventListPresenter m_pres;
        /// <summary>
        /// Column of the last header click; -1 means no sort yet, so the first click on any column
        /// sorts ascending.
        /// </summary>
        private int m_sortColumn = -1;
        private bool m_bSortAscending;

        private Label lblInstructions;
        private ListView lvEvents;
        private Button butUp;
        private Button butDown;
        private Button butImportTimes;
        private Button butOk;
        private Button butCancel;
        private OpenFileDialog openFileDialog;

        public OrganizeEventListForm(long tournID)
        {
            m_pres = new OrganizeEventListPresenter(tournID);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            Text = Strings.OrganizeEventListForm_Title;
            lblInstructions.Text = Strings.OrganizeEventListForm_ClickSort;
            foreach (string col in new[] { Strings.OrganizeEventListForm_EventNameCol, Strings.OrganizeEventListForm_WeaponCol,
                Strings.OrganizeEventListForm_GenderCol, Strings.OrganizeEventListForm_AgeCol, Strings.OrganizeEventListForm_LevelCol,
                Strings.OrganizeEventListForm_SizeCol, Strings.OrganizeEventListForm_StatusCol, Strings.OrganizeEventListForm_ScheduledTimeCol })
                lvEvents.Columns.Add(col, 80);
            // Indexes follow the header array above: 0 is the event name, 6 the status and 7 the
            // scheduled time.
            lvEvents.Columns[0].Width = 200;
            lvEvents.Columns[6].Width = 110;
            lvEvents.Columns[7].Width = 120;

            FillList(m_pres.Events);
        }

        private void FillList(IEnumerable<FencingEvent> events)
        {
            lvEvents.BeginUpdate();
            lvEvents.Items.Clear();
            foreach (FencingEvent ev in events)
            {
                ListViewItem item = new ListViewItem(EventNameBuilder.Build(ev));
                item.SubItems.Add(EventNameBuilder.BuildWeaponName(ev.Weapon, ev.TeamType));
                item.SubItems.Add(EventNameBuilder.BuildGenderName(ev.GenderMix));
                // An event without an age limit shows an empty cell, which sorts before any text
                // in ascending order.
                item.SubItems.Add(ev.AgeLimit == null ? "" : ev.AgeLimit.ToString());
                item.SubItems.Add(EventNameBuilder.BuildLevelName(ev));
                item.SubItems.Add(ev.AbsentAndCheckedInCompetitors.Count().ToString());
                item.SubItems.Add(GetStatus(ev));
                item.SubItems.Add(ev.DateAndTime.ToString("g"));
                // ListedEvents and the column-sort key both find the event through this Tag.
                item.Tag = ev;
                lvEvents.Items.Add(item);
            }
            lvEvents.EndUpdate();
            // Clearing the items drops the selection, so the button states are recomputed after
            // every rebuild.
            UpdateButtons();
        }

        private static string GetStatus(FencingEvent ev)
        {
            if (ev.IsFinished)
                return Strings.OrganizeEventListForm_Finished;
            // An event not yet marked started still counts as in progress once its current round
            // is no longer the registration round.
            if (ev.IsStarted || !(ev.CurrentRound is RegRound))
                return Strings.OrganizeEventListForm_InProgress;
            return Strings.OrganizeEventListForm_Unstarted;
        }

        private List<FencingEvent> ListedEvents
        {
            get { return lvEvents.Items.Cast<ListViewItem>().Select(i => (FencingEvent)i.Tag).ToList(); }
        }

        private void UpdateButtons()
        {
            // MultiSelect is off, so this is the single selected row or -1 for none.
            int idx = lvEvents.SelectedIndices.Count == 1 ? lvEvents.SelectedIndices[0] : -1;
            butUp.Enabled = idx > 0;
            butDown.Enabled = idx >= 0 && idx < lvEvents.Items.Count - 1;
        }

        /// <summary>
        /// delta is -1 or 1; the button states keep idx + delta inside the list. Example: four
        /// events, row 1 moved down: removed at 1, inserted at 2.
        /// </summary>
        private void MoveSelected(int delta)
        {
            if (lvEvents.SelectedIndices.Count != 1)
                return;
            int idx = lvEvents.SelectedIndices[0];
            List<FencingEvent> events = ListedEvents;
            FencingEvent ev = events[idx];
            events.RemoveAt(idx);
            events.Insert(idx + delta, ev);
            FillList(events);
            // FillList clears the selection, so the moved row is reselected at its new index.
            lvEvents.Items[idx + delta].Selected = true;
            lvEvents.Items[idx + delta].EnsureVisible();
        }

        private void lvEvents_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again flips the direction; any other column starts
            // ascending. Example: col 2 first (2 != -1) gives ascending, col 2 again gives
            // descending.
            m_bSortAscending = e.Column != m_sortColumn || !m_bSortAscending;
            m_sortColumn = e.Column;

            Func<FencingEvent, IComparable> key;
            switch (e.Column)
            {
                // Size and time sort on their values, so 10 comes after 9; every other column
                // sorts on its cell text.
                case 5: key = ev => ev.AbsentAndCheckedInCompetitors.Count(); break;
                case 7: key = ev => ev.DateAndTime; break;
                default:
                    int col = e.Column;
                    // Looks up the event's current row by Tag reference; it works because ToList
                    // below runs the whole sort before FillList clears the items.
                    key = ev => lvEvents.Items.Cast<ListViewItem>().First(i => i.Tag == ev).SubItems[col].Text;
                    break;
            }
            List<FencingEvent> events = ListedEvents;
            FillList(m_bSortAscending ? events.OrderBy(key).ToList() : events.OrderByDescending(key).ToList());
        }

        private void butImportTimes_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                // A failed import is logged and shown, and the list is still refilled with
                // whatever times the events now hold.
                m_pres.ImportTimes(openFileDialog.FileName);
            }
            catch (Exception ex)
            {
                s_log.Error("Importing event times failed", ex);
                UIUtil.ShowWarning(Strings.OrganizeEventListForm_An_error_occurred_while_importing_event_times__ + ex.Message);
            }
            // Keeps the order on screen; only the times change.
            FillList(ListedEvents);
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // The presenter receives the event IDs in the order shown on screen.
            m_pres.UpdateEventList(ListedEvents.Select(ev => ev.ID).ToList());
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lvEvents = new ListView();
            this.butUp = new Button();
            this.butDown = new Button();
            this.butImportTimes = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(700, 20);

            this.lvEvents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvEvents.FullRowSelect = true;
            this.lvEvents.HideSelection = false;
            this.lvEvents.Location = new System.Drawing.Point(12, 32);
            this.lvEvents.MultiSelect = false;
            this.lvEvents.Size = new System.Drawing.Size(870, 300);
            this.lvEvents.View = View.Details;
            this.lvEvents.ColumnClick += new ColumnClickEventHandler(this.lvEvents_ColumnClick);
            this.lvEvents.SelectedIndexChanged += delegate { UpdateButtons(); };

            this.butUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.butUp.Location = new System.Drawing.Point(12, 342);
            this.butUp.Size = new System.Drawing.Size(75, 23);
            this.butUp.Text = "Up";
            this.butUp.Click += delegate { MoveSelected(-1); };

            this.butDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.butDown.Location = new System.Drawing.Point(93, 342);
            this.butDown.Size = new System.Drawing.Size(75, 23);
            this.butDown.Text = "Down";
            this.butDown.Click += delegate { MoveSelected(1); };

            this.butImportTimes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.butImportTimes.Location = new System.Drawing.Point(184, 342);
            this.butImportTimes.Size = new System.Drawing.Size(130, 23);
            this.butImportTimes.Text = "Import times...";
            this.butImportTimes.Click += new EventHandler(this.butImportTimes_Click);

            this.openFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";

            this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOk.Location = new System.Drawing.Point(726, 342);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(807, 342);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(894, 377);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lvEvents);
            this.Controls.Add(this.butUp);
            this.Controls.Add(this.butDown);
            this.Controls.Add(this.butImportTimes);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.MinimizeBox = false;
            this.Name = "OrganizeEventListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
