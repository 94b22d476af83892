using System;
using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// A details ListView whose sub-items can hold a check box. A checked sub-item keeps its state
    /// in its Tag and shows it as a check mark; clicks on any cell are reported through ContentClick.
    /// </summary>
    internal class CheckedListView : ListView
    {
        private const string kChecked = "\u2714";

        public class ListViewContentClickEventArgs : EventArgs
        {
            public ListViewContentClickEventArgs(ListViewItem item, int columnIndex)
            {
                Item = item;
                ColumnIndex = columnIndex;
            }

            public ListViewItem Item { get; private set; }
            public int ColumnIndex { get; private set; }
        }

        public delegate void ListViewContentClickHandler(object sender, ListViewContentClickEventArgs e);

        /// <summary>
        /// Raised when the user clicks a cell of an item.
        /// </summary>
        public event ListViewContentClickHandler ContentClick;

        public void AddCheckedSubItem(ListViewItem item, bool bChecked)
        {
            ListViewItem.ListViewSubItem sub = item.SubItems.Add("");
            SetCheck(sub, bChecked);
        }

        public void SetCheck(ListViewItem item, int columnIndex, bool bChecked)
        {
            SetCheck(item.SubItems[columnIndex], bChecked);
        }

        public bool IsChecked(int itemIndex, int columnIndex)
        {
            return IsChecked(Items[itemIndex].SubItems[columnIndex]);
        }

        public static bool IsChecked(ListViewItem.ListViewSubItem sub)
        {
            return sub.Tag is bool && (bool)sub.Tag;
        }

        private static void SetCheck(ListViewItem.ListViewSubItem sub, bool bChecked)
        {
            sub.Tag = bChecked;
            sub.Text = bChecked ? kChecked : "";
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            ListViewItem item = GetItemAt(e.X, e.Y);
            if (item == null || ContentClick == null)
                return;

            // Find the column from the column widths, in display order
            int x = e.X;
            int left = item.Bounds.Left;
            for (int i = 0; i < Columns.Count; i++)
            {
                left += Columns[i].Width;
                if (x < left)
                {
                    if (i < item.SubItems.Count)
                        ContentClick(this, new ListViewContentClickEventArgs(item, i));
                    return;
                }
            }
        }
    }
}
