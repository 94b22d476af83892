using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Manages the scoreboard feeds of a tournament, which the remote monitors show: adds, clones
	/// and deletes feeds and edits a feed's name, events, shown items and display options. Edits
	/// go to the selected feed at once; added and deleted feeds reach the tournament, and all is
	/// persisted, on OK.
	/// </summary>
	internal class FeedConfigForm : Form, ILocalizable
	{
		private readonly IUnitOfWork m_uow;
		private readonly Tournament m_tourn;
		private readonly List<Feed> m_added = new List<Feed>();
		private readonly List<Feed> m_deleted = new List<Feed>();
		// The feed the editor shows; null while the editor is being filled, so the change handlers
		// write nothing back then.
		private Feed m_cur;
		private ComponentResourceManager m_resources;

		private Label lblFeeds;
		private ListBox lbFeeds;
		private Button butAdd;
		private Button butClone;
		private Button butDelete;
		private Panel panelFeed;
		private Label lblName;
		private TextBox txtName;
		private Label lblEvents;
		private CheckedListBox clbEvents;
		private Label lblItems;
		private CheckedListBox clbItems;
		private Label lblOptions;
		private CheckedListBox clbOptions;
		private Button butOk;
		private Button butCancel;

		public FeedConfigForm(long tournID)
		{
			m_uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();
			m_tourn = IoC.Resolve<ITournamentRepository>().GetByID(m_uow, tournID);

			InitializeComponent();
			FontFixer.FixFonts(this);

			foreach (FencingEvent ev in m_tourn.Events)
				clbEvents.Items.Add(ev);
			AddFlags(clbItems, typeof(FeedItemType));
			AddFlags(clbOptions, typeof(FeedDisplayOption));
			foreach (Feed f in m_tourn.Feeds)
				lbFeeds.Items.Add(f);

			if (lbFeeds.Items.Count > 0)
				lbFeeds.SelectedIndex = 0;
			else
				ShowFeed(null);
		}

		/// <summary>
		/// Lists the single-flag values of the enum, leaving out None and combinations.
		/// </summary>
		private static void AddFlags(CheckedListBox clb, Type flagsType)
		{
			foreach (Enum v in Enum.GetValues(flagsType))
			{
				int i = Convert.ToInt32(v);
				if (i != 0 && (i & (i - 1)) == 0)
					clb.Items.Add(v);
			}
		}

		private void ShowFeed(Feed f)
		{
			m_cur = null;
			panelFeed.Enabled = f != null;
			txtName.Text = f == null ? "" : f.Name;
			for (int i = 0; i < clbEvents.Items.Count; i++)
				clbEvents.SetItemChecked(i, f != null && f.Events.Contains((FencingEvent)clbEvents.Items[i]));
			for (int i = 0; i < clbItems.Items.Count; i++)
				clbItems.SetItemChecked(i, f != null && (f.OmittedItems & (FeedItemType)clbItems.Items[i]) == 0);
			for (int i = 0; i < clbOptions.Items.Count; i++)
				clbOptions.SetItemChecked(i, f != null && (f.DisplayOptions & (FeedDisplayOption)clbOptions.Items[i]) != 0);
			m_cur = f;
		}

		private void AddFeed(Feed f)
		{
			m_added.Add(f);
			lbFeeds.Items.Add(f);
			lbFeeds.SelectedItem = f;
		}

		private void lbFeeds_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Re-setting the renamed item below selects it again.
			if (lbFeeds.SelectedItem != m_cur)
				ShowFeed(lbFeeds.SelectedItem as Feed);
		}

		private void butAdd_Click(object sender, EventArgs e)
		{
			AddFeed(new Feed(m_tourn, Strings.FeedConfigForm_NewFeed));
		}

		private void butClone_Click(object sender, EventArgs e)
		{
			Feed f = lbFeeds.SelectedItem as Feed;
			if (f == null)
			{
				UIUtil.ShowWarning(Strings.FeedConfigForm_Please_select_a_feed_to_clone_);
				return;
			}
			AddFeed(new Feed(f, Strings.FeedConfigForm_Copy_of + f.Name));
		}

		private void butDelete_Click(object sender, EventArgs e)
		{
			Feed f = lbFeeds.SelectedItem as Feed;
			if (f == null || !UIUtil.ShowYesNoPrompt(string.Format(Strings.FeedConfigForm_ConfirmDelete, f.Name),
				Strings.FeedConfigForm_ConfirmDeleteFeed, false))
				return;

			lbFeeds.Items.Remove(f);
			if (!m_added.Remove(f))
				m_deleted.Add(f);
			if (lbFeeds.Items.Count > 0)
				lbFeeds.SelectedIndex = 0;
			else
				ShowFeed(null);
		}

		private void txtName_TextChanged(object sender, EventArgs e)
		{
			if (m_cur == null)
				return;
			m_cur.Name = txtName.Text.Trim();
			// The list shows the name, so the item is set again to redraw it.
			lbFeeds.Items[lbFeeds.Items.IndexOf(m_cur)] = m_cur;
		}

		private void clbEvents_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (m_cur == null)
				return;
			FencingEvent ev = (FencingEvent)clbEvents.Items[e.Index];
			if (e.NewValue == CheckState.Checked)
				m_cur.AddEvent(ev);
			else
				m_cur.RemoveEvent(ev);
		}

		/// <summary>
		/// A checked item is shown; the feed stores the items it omits.
		/// </summary>
		private void clbItems_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (m_cur == null)
				return;
			FeedItemType item = (FeedItemType)clbItems.Items[e.Index];
			if (e.NewValue == CheckState.Checked)
				m_cur.OmittedItems &= ~item;
			else
				m_cur.OmittedItems |= item;
		}

		private void clbOptions_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (m_cur == null)
				return;
			FeedDisplayOption opt = (FeedDisplayOption)clbOptions.Items[e.Index];
			if (e.NewValue == CheckState.Checked)
				m_cur.DisplayOptions |= opt;
			else
				m_cur.DisplayOptions &= ~opt;
		}

		private void clbEvents_Format(object sender, ListControlConvertEventArgs e)
		{
			FencingEvent ev = e.ListItem as FencingEvent;
			if (ev != null)
				e.Value = EventNameBuilder.Build(ev);
		}

		/// <summary>
		/// Items and display options are named in the form's resources by their enum names.
		/// </summary>
		private void clbFlags_Format(object sender, ListControlConvertEventArgs e)
		{
			e.Value = m_resources.GetString(e.ListItem.GetType().Name + "." + e.ListItem) ?? e.ListItem.ToString();
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			m_uow.BeginTransaction();
			foreach (Feed f in m_added)
				m_tourn.AddNewFeed(f);
			foreach (Feed f in m_deleted)
				m_tourn.DeleteFeed(f);
			IoC.Resolve<ITournamentRepository>().Persist(m_uow, m_tourn);
			m_uow.EndTransaction();
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_uow.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_resources = new ComponentResourceManager(typeof(FeedConfigForm));
			lblFeeds = new Label();
			lbFeeds = new ListBox();
			butAdd = new Button();
			butClone = new Button();
			butDelete = new Button();
			panelFeed = new Panel();
			lblName = new Label();
			txtName = new TextBox();
			lblEvents = new Label();
			clbEvents = new CheckedListBox();
			lblItems = new Label();
			clbItems = new CheckedListBox();
			lblOptions = new Label();
			clbOptions = new CheckedListBox();
			butOk = new Button();
			butCancel = new Button();
			SuspendLayout();

			lblFeeds.Location = new Point(12, 9);
			lblFeeds.Size = new Size(240, 18);
			lblFeeds.Name = "lblFeeds";
			lbFeeds.Location = new Point(12, 30);
			lbFeeds.Size = new Size(240, 381);
			lbFeeds.Name = "lbFeeds";
			lbFeeds.SelectedIndexChanged += new EventHandler(lbFeeds_SelectedIndexChanged);
			butAdd.Location = new Point(12, 420);
			butAdd.Size = new Size(75, 25);
			butAdd.Name = "butAdd";
			butAdd.Click += new EventHandler(butAdd_Click);
			butClone.Location = new Point(95, 420);
			butClone.Size = new Size(75, 25);
			butClone.Name = "butClone";
			butClone.Click += new EventHandler(butClone_Click);
			butDelete.Location = new Point(177, 420);
			butDelete.Size = new Size(75, 25);
			butDelete.Text = Strings.Button_Delete;
			butDelete.Name = "butDelete";
			butDelete.Click += new EventHandler(butDelete_Click);

			panelFeed.Location = new Point(264, 9);
			panelFeed.Size = new Size(456, 402);
			panelFeed.Name = "panelFeed";
			lblName.Location = new Point(0, 0);
			lblName.Size = new Size(456, 18);
			lblName.Name = "lblName";
			txtName.Location = new Point(0, 21);
			txtName.Size = new Size(456, 20);
			txtName.Name = "txtName";
			txtName.TextChanged += new EventHandler(txtName_TextChanged);
			lblEvents.Location = new Point(0, 50);
			lblEvents.Size = new Size(456, 18);
			lblEvents.Name = "lblEvents";
			clbEvents.Location = new Point(0, 71);
			clbEvents.Size = new Size(456, 109);
			clbEvents.Name = "clbEvents";
			clbEvents.CheckOnClick = true;
			clbEvents.FormattingEnabled = true;
			clbEvents.Format += new ListControlConvertEventHandler(clbEvents_Format);
			clbEvents.ItemCheck += new ItemCheckEventHandler(clbEvents_ItemCheck);
			lblItems.Location = new Point(0, 189);
			lblItems.Size = new Size(220, 18);
			lblItems.Name = "lblItems";
			clbItems.Location = new Point(0, 210);
			clbItems.Size = new Size(220, 192);
			clbItems.Name = "clbItems";
			clbItems.CheckOnClick = true;
			clbItems.FormattingEnabled = true;
			clbItems.Format += new ListControlConvertEventHandler(clbFlags_Format);
			clbItems.ItemCheck += new ItemCheckEventHandler(clbItems_ItemCheck);
			lblOptions.Location = new Point(236, 189);
			lblOptions.Size = new Size(220, 18);
			lblOptions.Name = "lblOptions";
			clbOptions.Location = new Point(236, 210);
			clbOptions.Size = new Size(220, 192);
			clbOptions.Name = "clbOptions";
			clbOptions.CheckOnClick = true;
			clbOptions.FormattingEnabled = true;
			clbOptions.Format += new ListControlConvertEventHandler(clbFlags_Format);
			clbOptions.ItemCheck += new ItemCheckEventHandler(clbOptions_ItemCheck);
			panelFeed.Controls.AddRange(new Control[] { lblName, txtName, lblEvents, clbEvents, lblItems, clbItems, lblOptions, clbOptions });

			butOk.Location = new Point(564, 420);
			butOk.Size = new Size(75, 25);
			butOk.Text = Strings.Button_OK;
			butOk.Name = "butOk";
			butOk.Click += new EventHandler(butOk_Click);
			butCancel.Location = new Point(645, 420);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";

			foreach (Control c in new Control[] { lblFeeds, butAdd, butClone, lblName, lblEvents, lblItems, lblOptions })
				m_resources.ApplyResources(c, c.Name);
			Controls.AddRange(new Control[] { lblFeeds, lbFeeds, butAdd, butClone, butDelete, panelFeed, butOk, butCancel });
			CancelButton = butCancel;
			ClientSize = new Size(732, 457);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FeedConfigForm";
			m_resources.ApplyResources(this, "$this");
			ResumeLayout(false);
		}
	}
}
