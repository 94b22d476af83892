using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The main window's tabs, one per open event; each page's Tag holds the event ID. Its menu
    /// closes the tab under the mouse, all tabs, or all but that one.
    /// </summary>
    internal class EventTabControl : TabControl
    {
        private readonly ContextMenuStrip m_menu = new ContextMenuStrip();
        private TabPage m_menuPage;

        public EventTabControl()
        {
            m_menu.Items.Add(Strings.EventTabControl_CloseMenu, null, (s, e) => CloseTab(m_menuPage));
            m_menu.Items.Add(Strings.EventTabControl_CloseAllMenu, null, (s, e) => CloseAllTabs());
            m_menu.Items.Add(Strings.EventTabControl_CloseAllButThisMenu, null, (s, e) => CloseAllButThis(m_menuPage));
        }

        /// <summary>
        /// Zero when no tab is open.
        /// </summary>
        public long SelectedEventID
        {
            get { return SelectedTab == null ? 0 : (long)SelectedTab.Tag; }
        }

        public Control SelectedContent
        {
            get { return SelectedTab == null || SelectedTab.Controls.Count == 0 ? null : SelectedTab.Controls[0]; }
        }

        /// <summary>
        /// Selects the event's tab; createContent makes the tab's content only when the tab is new.
        /// Returns true for a new tab.
        /// </summary>
        public bool ShowEventTab(long eventID, string title, Func<Control> createContent)
        {
            TabPage page = FindPage(eventID);
            bool bNew = page == null;
            if (bNew)
            {
                page = new TabPage(title) { Tag = eventID };
                // Placed (and sized) before it is filled: adding the first page selects it at once.
                TabPages.Add(page);
                Control content = createContent();
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
            }
            else
            {
                page.Text = title;
            }
            SelectedTab = page;
            return bNew;
        }

        public void CloseEventTab(long eventID)
        {
            CloseTab(FindPage(eventID));
        }

        public void CloseAllTabs()
        {
            foreach (TabPage page in TabPages.Cast<TabPage>().ToList())
                CloseTab(page);
        }

        /// <summary>
        /// Closes the tabs of events that are no longer in the tournament, telling the user.
        /// </summary>
        public void CloseMissingEvents(ICollection<long> eventIDs)
        {
            foreach (TabPage page in TabPages.Cast<TabPage>().Where(p => !eventIDs.Contains((long)p.Tag)).ToList())
            {
                string name = page.Text;
                CloseTab(page);
                MessageBox.Show(string.Format(Strings.EventTabControl_EventCancelled, name), Strings.EventTabControl_EventCancelledTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private TabPage FindPage(long eventID)
        {
            return TabPages.Cast<TabPage>().FirstOrDefault(p => (long)p.Tag == eventID);
        }

        private void CloseAllButThis(TabPage keep)
        {
            foreach (TabPage page in TabPages.Cast<TabPage>().Where(p => p != keep).ToList())
                CloseTab(page);
        }

        private void CloseTab(TabPage page)
        {
            if (page == null)
                return;
            TabPages.Remove(page);
            page.Dispose();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
                return;

            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location))
                {
                    m_menuPage = TabPages[i];
                    m_menu.Show(this, e.Location);
                    return;
                }
            }
        }

        /// <summary>
        /// The tabs are owner-drawn (DrawMode is set by the main window's designer).
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0 || e.Index >= TabCount)
                return;

            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
