using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Displays an empty window so the user has visual feedback that they are waiting for something while processing takes place.
	/// </summary>
    internal partial class WaitDialog : Form, ILocalizable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WaitDialog()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        /// <summary>
        /// Show this dialog with a specific message
        /// </summary>
        /// <param name="msg">Message to see</param>
        public void ShowWithMessage(string msg)
        {
            lblMsg.Text = msg;
            // Show does not block, so the caller keeps working on the UI thread. Update paints the
            // message now, before the busy caller returns.
            Show();
            Update();
        }

        /// <summary>
        /// Update this dialog's message
        /// </summary>
        /// <param name="msg">New message to show</param>
        public void UpdateMessage(string msg)
        {
            lblMsg.Text = msg;
            // Without Update, the new text would appear only once messages are processed again.
            Update();
        }
	}
}
