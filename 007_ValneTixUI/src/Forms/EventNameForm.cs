/*
 * Edits the event's AltName in place: the constructor loads the current value, OK writes the
 * trimmed text back and closes, and Cancel or Escape closes without writing.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Sets the name an event is shown under. An empty name goes back to the name built from the
    /// event's weapon, gender and age.
    /// </summary>
    internal class EventNameForm : Form, ILocalizable
    {
        private readonly FencingEvent m_event;

        private Label lblInstructions;
        private TextBox txtName;
        private Button butOk;
        private Button butCancel;

        public EventNameForm(FencingEvent ev)
        {
            m_event = ev;
            InitializeComponent();
            FontFixer.FixFonts(this);

            txtName.Text = ev.AltName;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Trimming turns a whitespace-only entry into an empty name, which selects the
            // standard name.
            m_event.AltName = txtName.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.txtName = new TextBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(340, 32);
            this.lblInstructions.Text = "Enter the name to show for this event. Leave it empty to use the standard event name.";

            this.txtName.Location = new System.Drawing.Point(12, 46);
            this.txtName.Size = new System.Drawing.Size(340, 20);

            this.butOk.Location = new System.Drawing.Point(196, 78);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(277, 78);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(364, 113);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventNameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Event Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
