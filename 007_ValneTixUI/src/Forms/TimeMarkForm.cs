using System;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Lists the times marked in an event, lets the user mark the current time with a
    /// description, delete marks, and turn the automatic marks on or off.
    /// </summary>
    internal class TimeMarkForm : Form, ILocalizable
    {
        private readonly FencingEvent m_event;

        private ListView lvMarks;
        private ColumnHeader colTime;
        private ColumnHeader colDesc;
        private Label lblDesc;
        private TextBox txtDesc;
        private Button butMark;
        private Button butDelete;
        private CheckBox chkAuto;
        private Button butClose;

        public TimeMarkForm(FencingEvent ev)
        {
            m_event = ev;
            InitializeComponent();
            FontFixer.FixFonts(this);

            Text = string.Format(Strings.TimeMarkForm_EventMarkedTimes, EventNameBuilder.Build(ev));
            butMark.Text = Strings.TimeMarkForm_MarkTimeEvent;
            // The CheckedChanged handler is already wired, so this assignment can write the same
            // value back to the event.
            chkAuto.Checked = ev.AutoTimeMark;
            FillMarks();
        }

        private void FillMarks()
        {
            lvMarks.Items.Clear();
            // This sorts the marks by their own ordering, so TimeMark must be comparable to
            // itself.
            foreach (TimeMark tm in m_event.TimeMarks.OrderBy(t => t))
            {
                ListViewItem item = new ListViewItem(tm.Time.ToString("g"));
                item.SubItems.Add(tm.Description);
                item.Tag = tm;
                lvMarks.Items.Add(item);
            }
            // Rebuilding the list drops the selection, so Delete stays off until a row is selected
            // again.
            butDelete.Enabled = false;
        }

        private void lvMarks_SelectedIndexChanged(object sender, EventArgs e)
        {
            butDelete.Enabled = lvMarks.SelectedItems.Count > 0;
        }

        private void butMark_Click(object sender, EventArgs e)
        {
            string desc = txtDesc.Text.Trim();
            // A blank or all-space description falls back to the button caption.
            if (desc.Length == 0)
                desc = Strings.TimeMarkForm_MarkTimeEvent;
            m_event.AddTimeMark(true, desc);
            txtDesc.Clear();
            FillMarks();
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvMarks.SelectedItems)
                m_event.RemoveTimeMark((TimeMark)item.Tag);
            FillMarks();
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            // This takes effect at once. Closing the form does not undo it.
            m_event.AutoTimeMark = chkAuto.Checked;
        }

        private void InitializeComponent()
        {
            this.lvMarks = new ListView();
            this.colTime = new ColumnHeader();
            this.colDesc = new ColumnHeader();
            this.lblDesc = new Label();
            this.txtDesc = new TextBox();
            this.butMark = new Button();
            this.butDelete = new Button();
            this.chkAuto = new CheckBox();
            this.butClose = new Button();
            this.SuspendLayout();

            this.colTime.Text = "Time";
            this.colTime.Width = 130;
            this.colDesc.Text = "Description";
            this.colDesc.Width = 290;
            this.lvMarks.Columns.AddRange(new ColumnHeader[] { this.colTime, this.colDesc });
            this.lvMarks.FullRowSelect = true;
            this.lvMarks.HideSelection = false;
            this.lvMarks.Location = new System.Drawing.Point(12, 12);
            this.lvMarks.Size = new System.Drawing.Size(440, 220);
            this.lvMarks.View = View.Details;
            this.lvMarks.SelectedIndexChanged += new EventHandler(this.lvMarks_SelectedIndexChanged);

            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(12, 246);
            this.lblDesc.Text = "Description:";
            this.txtDesc.Location = new System.Drawing.Point(90, 243);
            this.txtDesc.Size = new System.Drawing.Size(230, 20);

            this.butMark.Location = new System.Drawing.Point(326, 241);
            this.butMark.Size = new System.Drawing.Size(126, 23);
            this.butMark.Click += new EventHandler(this.butMark_Click);

            this.butDelete.Location = new System.Drawing.Point(12, 275);
            this.butDelete.Size = new System.Drawing.Size(75, 23);
            this.butDelete.Text = "Delete";
            this.butDelete.Click += new EventHandler(this.butDelete_Click);

            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new System.Drawing.Point(100, 279);
            this.chkAuto.Text = "Mark times automatically";
            this.chkAuto.CheckedChanged += new EventHandler(this.chkAuto_CheckedChanged);

            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(377, 275);
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.Text = "Close";

            this.AcceptButton = this.butMark;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(464, 310);
            this.Controls.Add(this.lvMarks);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.txtDesc);
            this.Controls.Add(this.butMark);
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.chkAuto);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeMarkForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
