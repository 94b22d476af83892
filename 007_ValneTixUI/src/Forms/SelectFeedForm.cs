using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Picks the scoreboard feed a remote monitor shows, from the feeds of the tournaments.
	/// </summary>
	internal class SelectFeedForm : Form, ILocalizable
	{
		private Label lblFeeds;
		private ListBox lbFeeds;
		private Button butOk;
		private Button butCancel;

		public SelectFeedForm(List<Feed> feeds)
		{
			InitializeComponent();
			FontFixer.FixFonts(this);
			foreach (Feed f in feeds)
				lbFeeds.Items.Add(f);
			if (lbFeeds.Items.Count > 0)
				lbFeeds.SelectedIndex = 0;
		}

		public Feed SelectedFeed
		{
			get { return lbFeeds.SelectedItem as Feed; }
		}

		private void lbFeeds_Format(object sender, ListControlConvertEventArgs e)
		{
			Feed f = e.ListItem as Feed;
			if (f != null)
				e.Value = string.Format("{0} - {1}", f.ParentTournament.Name, f.Name);
		}

		private void lbFeeds_DoubleClick(object sender, EventArgs e)
		{
			if (SelectedFeed != null)
				DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectFeedForm));
			lblFeeds = new Label();
			lbFeeds = new ListBox();
			butOk = new Button();
			butCancel = new Button();
			SuspendLayout();

			lblFeeds.Location = new Point(12, 9);
			lblFeeds.Size = new Size(360, 18);
			lblFeeds.Name = "lblFeeds";
			lbFeeds.FormattingEnabled = true;
			lbFeeds.Location = new Point(12, 30);
			lbFeeds.Size = new Size(360, 212);
			lbFeeds.Name = "lbFeeds";
			lbFeeds.Format += new ListControlConvertEventHandler(lbFeeds_Format);
			lbFeeds.DoubleClick += new EventHandler(lbFeeds_DoubleClick);
			butOk.Location = new Point(216, 252);
			butOk.Size = new Size(75, 25);
			butOk.Text = Strings.Button_OK;
			butOk.DialogResult = DialogResult.OK;
			butOk.Name = "butOk";
			butCancel.Location = new Point(297, 252);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";

			resources.ApplyResources(lblFeeds, "lblFeeds");
			Controls.AddRange(new Control[] { lblFeeds, lbFeeds, butOk, butCancel });
			AcceptButton = butOk;
			CancelButton = butCancel;
			ClientSize = new Size(384, 289);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "SelectFeedForm";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
		}
	}
}
