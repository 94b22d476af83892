/*
 * Lists tournaments from a TournamentDatabasePresenter in a sortable ListView and lets the user
 * hide, unhide or delete one before closing the dialog. PopulateList is the single refresh path.
 * It reloads from the presenter, keeps the prior selection, reapplies any chosen column sort, then
 * calls UpdateButtons to set which actions are enabled. The caller reads the outcome from
 * DialogResult: OK comes from the Load button or a double-click and means SelectedTournamentID is
 * valid, Retry comes from the Load-Ftx button, and Cancel from the cancel button.
 */
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Dialog window that allows the user to open an existing or new tournament
	/// </summary>
	internal class TournamentDatabaseForm : FTForm, ILocalizable
	{
		/// <summary>
		/// Created with a null unit of work. The cast picks the IUnitOfWork constructor overload.
		/// </summary>
		private TournamentDatabasePresenter m_pres;
		/// <summary>
		/// Stays at -1 until a header is clicked; until then rows keep PopulateList's start-date
		/// order.
		/// </summary>
		private int m_curSortCol = -1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button butLoad;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lvTournaments;
		private System.Windows.Forms.CheckBox chkShowHidden;
		private System.Windows.Forms.Button butHide;
		private System.Windows.Forms.Button butShow;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colStartDate;
		private System.Windows.Forms.ColumnHeader colLocation;
		private System.Windows.Forms.ColumnHeader colEndDate;
		private System.Windows.Forms.Button butDelete;
		private System.Windows.Forms.Button butLoadFtx;
		/// <summary>
		/// One sorter per column, with list index equal to column index. ColumnNum tells each
		/// sorter which subitem to compare.
		/// </summary>
		List<ListViewColumnSorter> m_colSorters = new List<ListViewColumnSorter>();
		public TournamentDatabaseForm()
		{
			m_pres = new TournamentDatabasePresenter((IUnitOfWork)null);
			this.SetPresenter(m_pres);

			InitializeComponent();
			FontFixer.FixFonts(this);

			// Columns 1 and 2 get date sorters; PopulateList stores the raw DateTime in those
			// subitems' Tag next to the formatted text.
			ListViewColumnSorter cs = new StringListViewColumnSorter();
			cs.ColumnNum = 0;
			m_colSorters.Add(cs);
			cs = new DateTimeListViewColumnSorter();
			cs.ColumnNum = 1;
			m_colSorters.Add(cs);
			cs = new DateTimeListViewColumnSorter();
			cs.ColumnNum = 2;
			m_colSorters.Add(cs);
			cs = new StringListViewColumnSorter();
			cs.ColumnNum = 3;
			m_colSorters.Add(cs);

			this.PopulateList();
		}
		private void PopulateList()
		{			
			IEnumerable<Tournament> tournaments = m_pres.GetTournaments(chkShowHidden.Checked);

			// The selection is captured before Items.Clear, which discards it.
			Tournament selected = null;
			if (lvTournaments.SelectedItems.Count > 0)
			{
				selected = lvTournaments.SelectedItems[0].Tag as Tournament;
			}
			lvTournaments.Items.Clear();
			// Newest start date first.
			foreach (Tournament tourn in tournaments.OrderByDescending(tt => tt.StartDate).ToList())
			{
				var item = new ListViewItem();
				item.Text = tourn.Name;					
				item.SubItems.Add(tourn.StartDate.ToShortDateString()).Tag = tourn.StartDate;
				item.SubItems.Add(tourn.EndDate.ToShortDateString()).Tag = tourn.EndDate;					
				item.SubItems.Add(tourn.Venue);
				if (tourn.Hidden)
				{
					item.ForeColor = Color.Gray;
				}
				item.Tag = tourn;
				lvTournaments.Items.Add(item);
				// Reselects the row whose tournament equals the earlier selection under FTEntity's
				// == operator. When nothing was selected, selected is null.
				if ((FTEntity)tourn == (FTEntity)selected) { item.Selected = true; }
			}
			// Reapplies the user's chosen column order over the default date order.
			if (m_curSortCol != -1)
			{
				lvTournaments.Sort();
			}

			UpdateButtons();
		}
		private void UpdateButtons()
		{
			// With no selection, every selection-based action is disabled.
			if (lvTournaments.SelectedItems.Count == 0)
			{
				butHide.Enabled = false;
				butShow.Enabled = false;
				butDelete.Enabled = false;
				butLoad.Enabled = false;
			}
			else
			{
				Tournament tourn = (Tournament)lvTournaments.SelectedItems[0].Tag;
				butHide.Enabled = !tourn.Hidden;
				butShow.Enabled = tourn.Hidden;
				butDelete.Enabled = true;
				butLoad.Enabled = true;
			}
			// Check-in mode overrides the choices above, disabling hide, show, delete and
			// Load-Ftx. butLoad keeps its selection-based state.
			if (AppInitializer.CheckInMode)
			{
				butHide.Enabled = false;
				butShow.Enabled = false;
				butDelete.Enabled = false;
				butLoadFtx.Enabled = false;
			}
		}
		private void chkShowHidden_CheckedChanged(object sender, EventArgs e)
		{
			this.PopulateList();
		}
		private void lvTournaments_DoubleClick(object sender, EventArgs e)
		{
			// MultiSelect is off, so this only stops a double-click with nothing selected from
			// closing the dialog.
			if (lvTournaments.SelectedItems.Count != 1) { return; }
			this.DialogResult = DialogResult.OK;
		}
		private void butHide_Click(object sender, EventArgs e)
		{
			// Assumes a selected row, which UpdateButtons ensures by disabling the button when
			// there is none. The hidden flag changes through the presenter, and the list reloads
			// to show it.
			Tournament tourn = (Tournament)lvTournaments.SelectedItems[0].Tag;
			m_pres.SetHidden(tourn, true);
			this.PopulateList();
			lvTournaments.Focus();
		}
		private void butShow_Click(object sender, EventArgs e)
		{
			Tournament tourn = (Tournament)lvTournaments.SelectedItems[0].Tag;
			m_pres.SetHidden(tourn, false);
			this.PopulateList();
			lvTournaments.Focus();
		}
		private void lvTournaments_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}
		private void butDelete_Click(object sender, EventArgs e)
		{
			Tournament tourn = (Tournament)lvTournaments.SelectedItems[0].Tag;

			// Deletion needs two confirmations. This first prompt defaults to No (Button2), and
			// only a Yes on both prompts deletes.
			var result1 = MessageBox.Show(Strings.TournamentDatabaseForm_ConfrimDelete +
				Environment.NewLine + tourn.Name + Environment.NewLine + Environment.NewLine +
				Strings.TournamentDatabaseForm_ConfirmDelete2,
				Strings.TournamentDatabaseForm_ConfirmDeleteTitle, MessageBoxButtons.YesNo,
				MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);

			if (result1 == DialogResult.Yes)
			{
				bool ok = UIUtil.ShowYesNoPrompt(
					Strings.TournamentDatabaseForm_ConfirmDelete3, Strings.TournamentDatabaseForm_ConfirmDeleteTitle, true);

				if (ok)
				{
					// Wait cursor while the presenter deletes, then a reload drops the row.
					Cursor.Current = Cursors.WaitCursor;
					m_pres.DeleteTournament(tourn);
					Cursor.Current = Cursors.Default;
					this.PopulateList();
				}
			}
		}
		/// <summary>
		/// Valid only while a row is selected; indexing an empty selection throws.
		/// </summary>
		public long SelectedTournamentID
		{
			get
			{
				Tournament tourn = (Tournament)lvTournaments.SelectedItems[0].Tag;
				return tourn.ID;
			}
		}
		private void lvTournaments_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips its order and resorts. Clicking another
			// column installs that column's sorter, and assigning ListViewItemSorter sorts the
			// list using the order that sorter last had.
			if (m_curSortCol == e.Column)
			{
				if (m_colSorters[e.Column].SortOrder == System.Windows.Forms.SortOrder.Ascending)
				{
					m_colSorters[e.Column].SortOrder = System.Windows.Forms.SortOrder.Descending;
				}
				else
				{
					m_colSorters[e.Column].SortOrder = System.Windows.Forms.SortOrder.Ascending;
				}
				lvTournaments.Sort();
			}
			else
			{				
				m_curSortCol = e.Column;
				lvTournaments.ListViewItemSorter = m_colSorters[e.Column];
			}
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null){ components.Dispose(); }
			base.Dispose( disposing );
		}
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TournamentDatabaseForm));
			this.butLoad = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lvTournaments = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colStartDate = new System.Windows.Forms.ColumnHeader();
			this.colEndDate = new System.Windows.Forms.ColumnHeader();
			this.colLocation = new System.Windows.Forms.ColumnHeader();
			this.chkShowHidden = new System.Windows.Forms.CheckBox();
			this.butHide = new System.Windows.Forms.Button();
			this.butShow = new System.Windows.Forms.Button();
			this.butDelete = new System.Windows.Forms.Button();
			this.butLoadFtx = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// butLoad
			// 
			resources.ApplyResources(this.butLoad, "butLoad");
			this.butLoad.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butLoad.Name = "butLoad";
			this.butLoad.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.Text = Strings.Button_Cancel;
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// lvTournaments
			// 
			resources.ApplyResources(this.lvTournaments, "lvTournaments");
			this.lvTournaments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colStartDate,
            this.colEndDate,
            this.colLocation});
			this.lvTournaments.FullRowSelect = true;
			this.lvTournaments.GridLines = true;
			this.lvTournaments.HideSelection = false;
			this.lvTournaments.MultiSelect = false;
			this.lvTournaments.Name = "lvTournaments";
			this.lvTournaments.UseCompatibleStateImageBehavior = false;
			this.lvTournaments.View = System.Windows.Forms.View.Details;
			this.lvTournaments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTournaments_ColumnClick);
			this.lvTournaments.SelectedIndexChanged += new System.EventHandler(this.lvTournaments_SelectedIndexChanged);
			this.lvTournaments.DoubleClick += new System.EventHandler(this.lvTournaments_DoubleClick);
			// 
			// colName
			// 
			this.colName.Text = Strings.TournamentDatabaseForm_Name;
			resources.ApplyResources(this.colName, "colName");
			// 
			// colStartDate
			// 
			this.colStartDate.Text = Strings.TournamentDatabaseForm_StartDate;
			resources.ApplyResources(this.colStartDate, "colStartDate");
			// 
			// colEndDate
			// 
			this.colEndDate.Text = Strings.TournamentDatabaseForm_EndDate;
			resources.ApplyResources(this.colEndDate, "colEndDate");
			// 
			// colLocation
			// 
			resources.ApplyResources(this.colLocation, "colLocation");
			// 
			// chkShowHidden
			// 
			resources.ApplyResources(this.chkShowHidden, "chkShowHidden");
			this.chkShowHidden.Name = "chkShowHidden";
			this.chkShowHidden.Text = Strings.TournamentDatabaseForm_ShowHidden;
			this.chkShowHidden.UseVisualStyleBackColor = true;
			this.chkShowHidden.CheckedChanged += new System.EventHandler(this.chkShowHidden_CheckedChanged);
			// 
			// butHide
			// 
			resources.ApplyResources(this.butHide, "butHide");
			this.butHide.Name = "butHide";
			this.butHide.Text = Strings.TournamentDatabaseForm_Hide;
			this.butHide.UseVisualStyleBackColor = true;
			this.butHide.Click += new System.EventHandler(this.butHide_Click);
			// 
			// butShow
			// 
			resources.ApplyResources(this.butShow, "butShow");
			this.butShow.Name = "butShow";
			this.butShow.Text = Strings.TournamentDatabaseForm_Unhide;
			this.butShow.UseVisualStyleBackColor = true;
			this.butShow.Click += new System.EventHandler(this.butShow_Click);
			// 
			// butDelete
			// 
			resources.ApplyResources(this.butDelete, "butDelete");
			this.butDelete.Name = "butDelete";
			this.butDelete.Text = Strings.Button_Delete;
			this.butDelete.UseVisualStyleBackColor = true;
			this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
			// 
			// butLoadFtx
			// 
			resources.ApplyResources(this.butLoadFtx, "butLoadFtx");
			this.butLoadFtx.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.butLoadFtx.Name = "butLoadFtx";
			this.butLoadFtx.UseVisualStyleBackColor = true;
			// 
			// TournamentDatabaseForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.butLoadFtx);
			this.Controls.Add(this.butDelete);
			this.Controls.Add(this.butShow);
			this.Controls.Add(this.butHide);
			this.Controls.Add(this.chkShowHidden);
			this.Controls.Add(this.lvTournaments);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butLoad);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TournamentDatabaseForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
