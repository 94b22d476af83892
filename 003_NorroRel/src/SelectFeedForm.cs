/*
 * Lets the user pick one feed from the tournaments returned by ServiceClient, shown as a tree of
 * tournaments with their feeds beneath. DoSearch rebuilds the tree on load and whenever the
 * show-without-feeds box changes, and preselects the first leaf. OK is enabled only while the
 * selected node carries a feed in its Tag; on closing, the form copies that feed into SelectedFeed
 * and keeps the checkbox state in a static field for the next instance.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using Api = ValneTix.Api;

namespace NorroRel
{
	internal partial class SelectFeedForm : Form, ILocalizable
	{
		/// <summary>
		/// Static, so the checkbox state carries over between instances of the form.
		/// </summary>
		[FTPreference("Feeds", "ShowTournsWithoutFeeds")]
		static bool s_bShowWithoutFeds;

		public SelectFeedForm()
		{
			InitializeComponent();

			// Set our Screen to display the menu on if necessary
			if (Settings.MenuOnScreen1) {
				StartPosition = FormStartPosition.Manual;
				Location = new Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);	// center on the first screen
			}

			FontFixer.FixFonts(this);

			// Stays disabled until a node holding a feed is selected.
			butOk.Enabled = false;
			chkShowNoFeeds.Checked = s_bShowWithoutFeds;
		}

		public Api.v1.Feed SelectedFeed => m_selectedFeed;

		Api.v1.Feed m_selectedFeed;

		void SelectFeedForm_Load(object sender, EventArgs e)
		{
			DoSearch();
		}

		void SelectFeedForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			s_bShowWithoutFeds = chkShowNoFeeds.Checked;	// remember for next time
			m_selectedFeed = tvTournFeeds.SelectedNode?.Tag as Api.v1.Feed;	// taken now: Mono's TreeView drops its selection once the dialog has closed
		}

		private void DoSearch()
		{
			lblStatus.Text = Properties.Resources.SelectFeedForm_Searching_for_feeds;
			lblStatus.Update();

			Cursor.Current = Cursors.WaitCursor;
			// The call runs directly on the UI thread, so the wait cursor is the only feedback
			// until it returns.
			var tourns = ServiceClient.GetTournaments();
			Cursor.Current = Cursors.Default;

			TreeNode firstLeafNode = null;
			// A null result shows the connection error without clearing the tree, so earlier nodes
			// stay and firstLeafNode remains null.
			if (tourns == null) {
				UIUtil.ShowConnectionError();
			}
			else {
				tvTournFeeds.Nodes.Clear();
				foreach (var tourn in tourns) {
					// Tournaments without feeds appear only when the checkbox is ticked; they get
					// a placeholder child whose null Tag keeps it from being confirmed.
					if (tourn.Feeds.Any() || chkShowNoFeeds.Checked) {
						var node = tvTournFeeds.Nodes.Add(String.Format("{0} ({1})", tourn.Name, tourn.StartDate.ToShortDateString()));	// tourn nodes added at root level
						if (!tourn.Feeds.Any()) {
							var feedNode = node.Nodes.Add(Properties.Resources.SelectFeedForm_No_feeds_in_this_tournament);
							feedNode.Tag = null;
							// The first leaf may be such a placeholder, in which case the
							// preselection below leaves OK disabled.
							if (firstLeafNode == null)
								firstLeafNode = feedNode;
						}
						else {
							foreach (var feed in tourn.Feeds) {
								var feedNode = node.Nodes.Add(feed.Name);	// feed nodes indended under tourn nodes
								feedNode.Tag = feed;
								if (firstLeafNode == null)
									firstLeafNode = feedNode;
							}
						}
					}
				}
			}

			butOk.Enabled = false;	// no selection just yet
			tvTournFeeds.ExpandAll();

			if (tvTournFeeds.Nodes.Count == 0) {
				lblStatus.Text = Properties.Resources.SelectFeedForm_No_feeds_found;
			}
			else {
				lblStatus.Text = Properties.Resources.SelectFeedForm_Select_the_feed_to_display_on_this_screen;
				tvTournFeeds.Select();
				tvTournFeeds.SelectedNode = firstLeafNode;	// highlight first valid node
			}
		}

		void tvTournFeeds_AfterSelect(object sender, TreeViewEventArgs e)
		{
			var node = tvTournFeeds.SelectedNode;
			// Tournament nodes and placeholders have a null Tag, so only feed nodes enable OK.
			if (node == null || node.Tag == null)
				butOk.Enabled = false;
			else
				butOk.Enabled = true;
		}

		void tvTournFeeds_DoubleClick(object sender, EventArgs e)
		{
			var node = tvTournFeeds.SelectedNode;
			if (node == null || node.Tag == null) {
				butOk.Enabled = false;
				return;
			}
			// Closing through DialogResult still runs SelectFeedForm_FormClosing, which captures
			// the selected feed.
			DialogResult = DialogResult.OK;
		}

		void chkShowNoFeeds_CheckedChanged(object sender, EventArgs e)
		{
			// Rebuilds the whole tree from a new service call rather than filtering the existing
			// nodes.
			DoSearch();
		}
	}
}
