using System;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// A message box that requires 'typed' confirmation.
    /// </summary>
    internal partial class ResetDatabaseForm : Form, ILocalizable
    {

        /// <summary>
        /// Initializes a new instance of the ResetDatabaseForm class.
        /// </summary>
        public ResetDatabaseForm() 
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            // OK stays off until the phrase is typed. The form has no control box, so OK and
            // Cancel are the only ways to close it.
            this.butOk.Enabled = false;

            // The prompt and the check in txtVerify_TextChanged use the same resource string, so
            // translations keep them in step.
            label3.Text = string.Format(Properties.Strings.ResetDatabaseForm_TypeResetDatabase, Properties.Strings.ResetDatabaseForm_ResetDatabase);
        }

        /// <summary>
        /// Handles the TextChanged event on the txtVerification textbox.
        /// </summary>
        /// <param name="sender">A System.Object representing the sender of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void txtVerify_TextChanged(object sender, EventArgs e)
        {
            // Surrounding spaces and letter case (current culture) are ignored. Any other
            // difference disables OK again.
            if (string.Compare(txtVerify.Text.Trim(), Properties.Strings.ResetDatabaseForm_ResetDatabase, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                this.butOk.Enabled = true;
            }
            else
            {
                this.butOk.Enabled = false;
            }
        }
    }
}
