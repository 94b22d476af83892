/*
 * Gives a checked list box a context menu with check-all and uncheck-all items. Both menu
 * handlers, and the public SelectAll and SelectNone, end in SetAll, which sets each item by index.
 */
using System.Windows.Forms;

using ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// A CheckedListBox whose right-click menu checks or unchecks every item.
    /// </summary>
    internal class CheckedListBoxWithMenu : CheckedListBox
    {
        public CheckedListBoxWithMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Strings.GridManager_CheckAll, null, (s, e) => SelectAll());
            menu.Items.Add(Strings.GridManager_UncheckAll, null, (s, e) => SelectNone());
            ContextMenuStrip = menu;
        }

        public void SelectAll()
        {
            SetAll(true);
        }

        public void SelectNone()
        {
            SetAll(false);
        }

        private void SetAll(bool bChecked)
        {
            // On an empty list the loop does nothing.
            for (int i = 0; i < Items.Count; i++)
                SetItemChecked(i, bChecked);
        }
    }
}
