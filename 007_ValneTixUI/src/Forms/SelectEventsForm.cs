using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks events from a list by ticking them; SelectedEvents gives the ticked ones.
    /// </summary>
    internal class SelectEventsForm : Form, ILocalizable
    {
        private readonly bool m_bSingle;
        private Label lblPrompt;
        private CheckedListBox lbEvents;
        private Button butOk;
        private Button butCancel;

        /// <param name="bSingle">Only one event may be ticked.</param>
        /// <param name="bCheckAll">All events start ticked.</param>
        /// <param name="bShowDates">Each event shows its date.</param>
        /// <param name="bFinishedOnly">Only finished events are listed.</param>
        public SelectEventsForm(List<FencingEvent> events, string prompt, bool bSingle, bool bCheckAll, bool bShowDates, bool bFinishedOnly)
        {
            m_bSingle = bSingle;
            InitializeComponent();
            FontFixer.FixFonts(this);
            lblPrompt.Text = prompt;
            foreach (FencingEvent ev in events.Where(e => !bFinishedOnly || e.IsFinished))
            {
                string name = EventNameBuilder.Build(ev);
                if (bShowDates)
                    name = ev.DateAndTime.ToShortDateString() + "  " + name;
                lbEvents.Items.Add(new ItemInList<FencingEvent>(ev, name), bCheckAll);
            }
        }

        public IEnumerable<FencingEvent> SelectedEvents
        {
            get { return lbEvents.CheckedItems.Cast<ItemInList<FencingEvent>>().Select(i => i.Value).ToList(); }
        }

        private void lbEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!m_bSingle || e.NewValue != CheckState.Checked)
                return;
            foreach (int i in lbEvents.CheckedIndices.Cast<int>().ToList())
                if (i != e.Index)
                    lbEvents.SetItemChecked(i, false);
        }

        private void InitializeComponent()
        {
            lblPrompt = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) };
            lbEvents = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            lbEvents.ItemCheck += new ItemCheckEventHandler(lbEvents_ItemCheck);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            butCancel = new Button { Text = Strings.Button_Cancel, DialogResult = DialogResult.Cancel };
            butOk = new Button { Text = Strings.Button_OK, DialogResult = DialogResult.OK };
            buttons.Controls.Add(butCancel);
            buttons.Controls.Add(butOk);

            SuspendLayout();
            Controls.Add(lbEvents);
            Controls.Add(lblPrompt);
            Controls.Add(buttons);
            AcceptButton = butOk;
            CancelButton = butCancel;
            ClientSize = new System.Drawing.Size(420, 360);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SelectEventsForm";
            Text = Strings.General_Events;
            ResumeLayout(false);
        }
    }
}
