/*
 * Lets the user mark which items count as printed. The constructor fills a checked list with the
 * items and ticks each one from its current printed flag. The select-all and select-none buttons
 * only change the ticks. The flags are written back only when OK is clicked, so Cancel leaves
 * every item unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Used when toggling media items between printed and not printed
    /// </summary>
    public partial class TogglePrintedForm : Form, ILocalizable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">The items to toggle printed status over</param>
        public TogglePrintedForm(PrintableItem[] items)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            lbItems.Items.AddRange(items.ToArray());

            for (var i = 0; i < lbItems.Items.Count; ++i)
            {
                // AddRange keeps the array order, so list index i refers to items[i].
                lbItems.SetItemChecked(i, items[i].Item.IsPrinted);
            }
        }

        private void lbEvents_Format(object sender, ListControlConvertEventArgs e)
        {
            // Each entry shows its Name instead of the object's default text.
            var item = (PrintableItem)e.ListItem;
            e.Value = item.Name;
        }

        private void butSelNone_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < lbItems.Items.Count; ++i)
            {
                lbItems.SetItemChecked(i, false);
            }
        }

        private void butSelAll_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < lbItems.Items.Count; ++i)
            {
                lbItems.SetItemChecked(i, true);
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Any check state other than Checked stores false.
            for (var i = 0; i < lbItems.Items.Count; ++i)
            {
                ((PrintableItem)lbItems.Items[i]).Item.IsPrinted = (lbItems.GetItemCheckState(i) == CheckState.Checked);
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Printable item
    /// </summary>
    public class PrintableItem
    {
        /// <summary>
        /// Name of item
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Item
        /// </summary>
        public IPrintable Item { get; set; }
    }
}
