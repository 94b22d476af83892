/*
 * Shows an exception's message and stack trace in a read-only box, along with those of its direct
 * inner exception, and asks the user to describe what they were doing. The OK button will not
 * close the dialog until a non-blank description is entered; after that the caller reads
 * UserNotes. The copy button puts the report and the notes on the clipboard together.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;

namespace ValneTix.UI.Forms
{
    /// <summary>  Exception dialog for an error handler. </summary>
    internal class FTExceptionDialog : Form, ILocalizable
    {
        public FTExceptionDialog(Exception ex)
        {
            this.InitializeComponent();
            FontFixer.FixFonts( this );

            StringBuilder sb = new StringBuilder();
            sb.Append( "Error message: " );
            sb.AppendLine( ex.Message );
            sb.AppendLine();
            sb.AppendLine( "--- Stack trace ---" );
            sb.AppendLine( ex.StackTrace );
            // Only one level of inner exception is reported; deeper nested exceptions are not
            // walked.
            if( ex.InnerException != null )
            {
                sb.AppendLine();
                sb.AppendLine( "--- Inner Exception ---" );
                sb.AppendLine( ex.InnerException.Message );
                sb.AppendLine();
                sb.AppendLine( "--- Inner stack trace ---" );
                sb.AppendLine( ex.InnerException.StackTrace );
            }//end if
            this.txtStack.Text = sb.ToString();
        }

        public String UserNotes
        {
            // Returned exactly as typed and untrimmed; the OK check trims only for its test.
            get { return this.txtDescription.Text; }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, so a description made only of spaces is
            // rejected with a warning and the dialog stays open.
            if( this.txtDescription.Text.Trim().Length == 0 )
            {
                UIUtil.ShowWarning( Properties.Strings.FTExceptionDialog_Please_enter_a_description_above_ );
                return;
            }//end if

            // Setting DialogResult on a dialog shown with ShowDialog closes it and returns OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void butCopy_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // The report comes first, then a separator line, then the user's notes, so a pasted
            // copy carries both parts.
            Clipboard.SetText( this.txtStack.Text + "\n--- User Notes ---\n" + this.txtDescription.Text, TextDataFormat.Text );
        }

        /// <summary> Clean up any resources being used. </summary>
        ///
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (this.components != null) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FTExceptionDialog ) );
            this.txtStack = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.butCopy = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtStack
            // 
            resources.ApplyResources( this.txtStack, "txtStack" );
            this.txtStack.Name = "txtStack";
            this.txtStack.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.Name = "label3";
            // 
            // butCopy
            // 
            resources.ApplyResources( this.butCopy, "butCopy" );
            this.butCopy.Name = "butCopy";
            this.butCopy.Text = Properties.Strings.FTExceptionDialog_CopyToClipboard;
            this.butCopy.UseVisualStyleBackColor = true;
            this.butCopy.Click += new System.EventHandler( this.butCopy_Click );
            // 
            // butOk
            // 
            resources.ApplyResources( this.butOk, "butOk" );
            this.butOk.Name = "butOk";
            this.butOk.Text = Properties.Strings.Button_OK;
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler( this.butOk_Click );
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // txtDescription
            // 
            resources.ApplyResources( this.txtDescription, "txtDescription" );
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ShortcutsEnabled = false;
            // 
            // label4
            // 
            resources.ApplyResources( this.label4, "label4" );
            this.label4.Name = "label4";
            // 
            // FTExceptionDialog
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.txtDescription );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.butOk );
            this.Controls.Add( this.butCopy );
            this.Controls.Add( this.txtStack );
            this.Controls.Add( this.label3 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FTExceptionDialog";
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtStack;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button butCopy;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label4;

        #endregion Windows Form Designer generated code
    }
}
