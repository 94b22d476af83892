/*
 * Edits a tournament's notes. The constructor keeps the given text, Load puts it in the box, and
 * OK stores the trimmed box text. Notes therefore returns the edited text after OK and the
 * original text after Cancel.
 */
using System;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Form that is used to edit the notes of a tournament.
	/// </summary>
	internal class TournamentNotesForm : Form, ILocalizable
	{
		private string m_notes;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		public TournamentNotesForm(string notes)
		{
			m_notes = notes;
			InitializeComponent();
			FontFixer.FixFonts(this);
		}
		private void TournamentNotesForm_Load(object sender, EventArgs e)
		{
			txtNotes.Text = m_notes;
			// Clears the selection so the text does not open fully highlighted.
			txtNotes.DeselectAll();
		}
		private void butOk_Click(object sender, EventArgs e)
		{
			m_notes = txtNotes.Text.Trim();
			DialogResult = DialogResult.OK;
		}		
		public string Notes
		{
			get { return m_notes; }
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null){ components.Dispose(); }
			base.Dispose( disposing );
		}
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TournamentNotesForm));
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtNotes
			// 
			resources.ApplyResources(this.txtNotes, "txtNotes");
			this.txtNotes.Name = "txtNotes";
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// TournamentNotesForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtNotes);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TournamentNotesForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.TournamentNotesForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
