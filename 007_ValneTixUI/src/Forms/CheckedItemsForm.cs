/*
 * Shows a caption, a prompt and a checked list of ItemInList<T> entries. It starts with the
 * entries ticked whose Value is in a given set. After the dialog closes, CheckedValues reads back
 * the ticked values in list order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// A list of items to tick under a prompt; CheckedValues gives the ticked ones in list order.
    /// </summary>
    internal class CheckedItemsForm<T> : Form, ILocalizable
    {
        private Label lblPrompt;
        private CheckedListBox lbItems;
        private Button butOk;
        private Button butCancel;

        /// <summary>
        /// A value in checkedValues that matches no item is ignored. Duplicate values in
        /// checkedValues have no effect.
        /// </summary>
        public CheckedItemsForm(string caption, string prompt, IEnumerable<ItemInList<T>> items, IEnumerable<T> checkedValues)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            Text = caption;
            lblPrompt.Text = prompt;
            // The HashSet makes each item's tick lookup a constant-time check instead of a scan of
            // checkedValues.
            var set = new HashSet<T>(checkedValues);
            foreach (ItemInList<T> item in items)
                lbItems.Items.Add(item, set.Contains(item.Value));
        }

        public List<T> CheckedValues
        {
            // The cast holds because the constructor only ever adds ItemInList<T> objects. An
            // empty tick set gives an empty list, not null.
            get { return lbItems.CheckedItems.Cast<ItemInList<T>>().Select(i => i.Value).ToList(); }
        }

        /// <summary>
        /// lbItems is added first so it is laid out after the Top and Bottom controls, leaving the
        /// Fill list the space between them. In the right-to-left button panel, Cancel is added
        /// first and so sits rightmost, with OK to its left.
        /// </summary>
        private void InitializeComponent()
        {
            lblPrompt = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(6) };
            lbItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            butCancel = new Button { Text = Strings.Button_Cancel, DialogResult = DialogResult.Cancel };
            butOk = new Button { Text = Strings.Button_OK, DialogResult = DialogResult.OK };
            buttons.Controls.Add(butCancel);
            buttons.Controls.Add(butOk);

            SuspendLayout();
            Controls.Add(lbItems);
            Controls.Add(lblPrompt);
            Controls.Add(buttons);
            AcceptButton = butOk;
            CancelButton = butCancel;
            ClientSize = new System.Drawing.Size(380, 420);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "CheckedItemsForm";
            ResumeLayout(false);
        }
    }
}
