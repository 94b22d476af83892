/*
 * Shows the FIE change reports of a tournament's events in a list view, filtered by a combo box.
 * The combo's first entry is a plain string for all events, followed by each event that has at
 * least one change. Picking an entry rebuilds the list from the tournament's events, newest change
 * first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Lists the changes the DT reported on running events (FIE change reports), newest first,
	/// for all events or one.
	/// </summary>
	internal class ViewChangeReportsForm : Form, ILocalizable
	{
		private Tournament m_tourn;

		private Label lblEvent;
		private ComboBox cbEvent;
		private ListView lvChanges;
		private ColumnHeader colTime;
		private ColumnHeader colEvent;
		private ColumnHeader colType;
		private ColumnHeader colChanges;
		private ColumnHeader colReason;
		private Button butClose;

		public ViewChangeReportsForm(Tournament t)
		{
			m_tourn = t;
			InitializeComponent();
			FontFixer.FixFonts(this);

			cbEvent.Items.Add(Strings.ViewChangeReportsForm_All_events);
			foreach (FencingEvent ev in t.Events.Where(e => e.FIEChanges.Any()))
				cbEvent.Items.Add(ev);
			// Changing the index from -1 to 0 fires SelectedIndexChanged, which fills the list for
			// all events when the form opens.
			cbEvent.SelectedIndex = 0;
		}

		private void cbEvent_Format(object sender, ListControlConvertEventArgs e)
		{
			FencingEvent ev = e.ListItem as FencingEvent;
			if (ev != null)
				e.Value = EventNameBuilder.Build(ev);
		}

		private void cbEvent_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The all-events string is not a FencingEvent, so only is null and every event passes
			// the filter.
			FencingEvent only = cbEvent.SelectedItem as FencingEvent;
			lvChanges.BeginUpdate();
			lvChanges.Items.Clear();
			// Changes from all chosen events are merged and sorted by time, newest first: changes
			// at 10:00 and 12:00 in one event and 11:00 in another list as 12:00, 11:00, 10:00.
			foreach (FIEChange ch in m_tourn.Events.Where(ev => only == null || ev == only)
				.SelectMany(ev => ev.FIEChanges).OrderByDescending(ch => ch.Time))
			{
				// Times are shown in local time in the short general date-time format.
				ListViewItem item = new ListViewItem(ch.Time.ToLocalTime().ToString("g"));
				item.SubItems.Add(EventNameBuilder.Build(ch.Event));
				item.SubItems.Add(ChangeTypeName(ch.ChangeType));
				item.SubItems.Add(string.Join("; ", ch.Changes));
				item.SubItems.Add(string.Join("; ", ch.Reason));
				lvChanges.Items.Add(item);
			}
			lvChanges.EndUpdate();
		}

		private static string ChangeTypeName(DTChangeType type)
		{
			switch (type)
			{
				case DTChangeType.AbortRound: return Strings.ViewChangeReportsForm_Aborted_round;
				case DTChangeType.UnfinishEvent: return Strings.ViewChangeReportsForm_Unfinished_event;
				case DTChangeType.MovePoolCompetitor: return Strings.ViewChangeReportsForm_Moved_pool_competitor;
				case DTChangeType.MoveDECompetitor: return Strings.ViewChangeReportsForm_Moved_tableau_competitor;
				case DTChangeType.UnWDX: return Strings.ViewChangeReportsForm_Undo_withdrawal_exclusion;
				case DTChangeType.RefereeChange: return Strings.ViewChangeReportsForm_Referee_s__changed;
				case DTChangeType.RedrewReferees: return Strings.ViewChangeReportsForm_Referees_Redrwan;
				case DTChangeType.ClearedReferees: return Strings.ViewChangeReportsForm_Referees_cleared;
				case DTChangeType.CancelRefDraw: return Strings.ViewChangeReportsForm_Cancelled_draw;
				case DTChangeType.ChangeTeamSides: return Strings.ViewChangeReportsForm_Changed_team_sides;
			}
			// Change types without a mapped text fall back to the enum member name.
			return type.ToString();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewChangeReportsForm));
			lblEvent = new Label();
			cbEvent = new ComboBox();
			lvChanges = new ListView();
			colTime = new ColumnHeader();
			colEvent = new ColumnHeader();
			colType = new ColumnHeader();
			colChanges = new ColumnHeader();
			colReason = new ColumnHeader();
			butClose = new Button();
			SuspendLayout();

			lblEvent.Location = new Point(12, 15);
			lblEvent.Size = new Size(60, 20);
			lblEvent.Name = "lblEvent";
			cbEvent.DropDownStyle = ComboBoxStyle.DropDownList;
			cbEvent.FormattingEnabled = true;
			cbEvent.Location = new Point(78, 12);
			cbEvent.Size = new Size(320, 21);
			cbEvent.Name = "cbEvent";
			cbEvent.Format += new ListControlConvertEventHandler(cbEvent_Format);
			cbEvent.SelectedIndexChanged += new EventHandler(cbEvent_SelectedIndexChanged);
			colTime.Width = 110;
			colEvent.Width = 150;
			colType.Width = 140;
			colChanges.Width = 260;
			colReason.Width = 160;
			lvChanges.Columns.AddRange(new ColumnHeader[] { colTime, colEvent, colType, colChanges, colReason });
			lvChanges.View = View.Details;
			lvChanges.FullRowSelect = true;
			lvChanges.GridLines = true;
			lvChanges.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvChanges.Location = new Point(12, 44);
			lvChanges.Size = new Size(840, 360);
			lvChanges.Name = "lvChanges";
			butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			butClose.Location = new Point(777, 414);
			butClose.Size = new Size(75, 25);
			butClose.DialogResult = DialogResult.Cancel;
			butClose.Name = "butClose";

			resources.ApplyResources(lblEvent, "lblEvent");
			resources.ApplyResources(butClose, "butClose");
			colTime.Text = Strings.GridColumnHeader_Time;
			colEvent.Text = Strings.General_Event;
			resources.ApplyResources(colType, "colType");
			resources.ApplyResources(colChanges, "colChanges");
			resources.ApplyResources(colReason, "colReason");
			Controls.AddRange(new Control[] { lblEvent, cbEvent, lvChanges, butClose });
			CancelButton = butClose;
			ClientSize = new Size(864, 451);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ViewChangeReportsForm";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
		}
	}
}
