/*
 * Edits one event's notes and deletes its athlete notes. The constructor fills both from the
 * event. Deleting an athlete note removes it from the event at once and rebuilds the list, while
 * the notes text is written back only on OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shows an event's notes for editing, and lists the notes kept on its athletes so that they
    /// can be deleted.
    /// </summary>
    internal class EventNotesForm : Form, ILocalizable
    {
        private readonly FencingEvent m_event;

        private Label lblNotes;
        private TextBox txtNotes;
        private Label lblAthleteNotes;
        private ListView lvAthleteNotes;
        private ColumnHeader colAthlete;
        private ColumnHeader colType;
        private ColumnHeader colNote;
        private Button butDelete;
        private Button butOk;
        private Button butCancel;

        public EventNotesForm(FencingEvent ev)
        {
            m_event = ev;
            InitializeComponent();
            FontFixer.FixFonts(this);

            // The built event name is the caption, and the delete prompt reuses it as its title.
            Text = EventNameBuilder.Build(ev);
            txtNotes.Text = ev.Notes;
            // Collapses the selection to the caret at position 0.
            txtNotes.Select(0, 0);
            FillAthleteNotes();
        }

        private void FillAthleteNotes()
        {
            lvAthleteNotes.Items.Clear();
            // Rows are sorted by athlete long name; OrderBy is stable, so notes of the same
            // athlete keep their stored order.
            foreach (AthleteNote note in m_event.AthleteNotes.OrderBy(n => NameBuilder.MakeLongName(n.Fencer)))
            {
                ListViewItem item = new ListViewItem(NameBuilder.MakeLongName(note.Fencer));
                item.SubItems.Add(note.Type.ToString());
                item.SubItems.Add(note.Note);
                // The Tag carries the note so the delete handler can recover it from the selected
                // row.
                item.Tag = note;
                lvAthleteNotes.Items.Add(item);
            }
            // Refilling drops any selection, so Delete stays off until a row is picked again.
            butDelete.Enabled = false;
        }

        private void lvAthleteNotes_SelectedIndexChanged(object sender, EventArgs e)
        {
            butDelete.Enabled = lvAthleteNotes.SelectedItems.Count == 1;
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            if (lvAthleteNotes.SelectedItems.Count != 1)
                return;
            AthleteNote note = (AthleteNote)lvAthleteNotes.SelectedItems[0].Tag;
            string msg = string.Format(Strings.EventNotesForm_Are_you_sure_you_want_to_delete_the_note_for__0,
                NameBuilder.MakeLongName(note.Fencer));
            if (!UIUtil.ShowYesNoPrompt(msg, Text, false))
                return;

            // Nothing in this form restores the note if the dialog is then cancelled.
            m_event.RemoveAthleteNote(note);
            FillAthleteNotes();
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            m_event.Notes = txtNotes.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblNotes = new Label();
            this.txtNotes = new TextBox();
            this.lblAthleteNotes = new Label();
            this.lvAthleteNotes = new ListView();
            this.colAthlete = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.colNote = new ColumnHeader();
            this.butDelete = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new System.Drawing.Point(12, 9);
            this.lblNotes.Text = "Event notes:";

            this.txtNotes.AcceptsReturn = true;
            this.txtNotes.Location = new System.Drawing.Point(12, 27);
            this.txtNotes.Multiline = true;
            this.txtNotes.ScrollBars = ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(440, 110);

            this.lblAthleteNotes.AutoSize = true;
            this.lblAthleteNotes.Location = new System.Drawing.Point(12, 146);
            this.lblAthleteNotes.Text = "Athlete notes:";

            this.colAthlete.Text = "Athlete";
            this.colAthlete.Width = 150;
            this.colType.Text = "Type";
            this.colType.Width = 70;
            this.colNote.Text = "Note";
            this.colNote.Width = 210;
            this.lvAthleteNotes.Columns.AddRange(new ColumnHeader[] { this.colAthlete, this.colType, this.colNote });
            this.lvAthleteNotes.FullRowSelect = true;
            this.lvAthleteNotes.HideSelection = false;
            this.lvAthleteNotes.Location = new System.Drawing.Point(12, 164);
            this.lvAthleteNotes.MultiSelect = false;
            this.lvAthleteNotes.Size = new System.Drawing.Size(440, 130);
            this.lvAthleteNotes.View = View.Details;
            this.lvAthleteNotes.SelectedIndexChanged += new EventHandler(this.lvAthleteNotes_SelectedIndexChanged);

            this.butDelete.Location = new System.Drawing.Point(12, 304);
            this.butDelete.Size = new System.Drawing.Size(75, 23);
            this.butDelete.Text = "Delete";
            this.butDelete.Click += new EventHandler(this.butDelete_Click);

            this.butOk.Location = new System.Drawing.Point(296, 304);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(377, 304);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(464, 339);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.lblAthleteNotes);
            this.Controls.Add(this.lvAthleteNotes);
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventNotesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
