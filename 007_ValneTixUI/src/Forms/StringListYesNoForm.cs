using System.Linq;
using System.Windows.Forms;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Shows a list box of strings with a Yes/No/Cancel prompt at the bottom.
	/// </summary>
    internal partial class StringListYesNoForm : Form, ILocalizable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public StringListYesNoForm()
        {
            // This constructor does not call FontFixer.FixFonts, unlike the one below.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="caption">Form caption</param>
        /// <param name="title">Text label display</param>
        /// <param name="strs">Strings to display in list</param>
        /// <param name="footer">Text on the line above the buttons</param>
        /// <param name="bAllowCancel">True to allow user to cancel prompt</param>
        /// <param name="bTopmost">True to show based top topmost window</param>
        /// <param name="bWordwrap">True for word wrap</param>
		public StringListYesNoForm(string caption, string title, System.Collections.Generic.IEnumerable<string> strs, string footer, bool bAllowCancel, bool bTopmost, bool bWordwrap)
		{
			InitializeComponent();
            FontFixer.FixFonts(this);

            Text = caption;         // form text
            lblTitle.Text = title;  // label display text

            txtStrings.Lines = strs.ToArray();
		    txtFooter.Text = footer;
            txtStrings.WordWrap = bWordwrap;
            // With Cancel disabled, the user must choose butYes (Yes) or butOk, which returns
            // DialogResult.No.
            butCancel.Enabled = bAllowCancel;
            // This overrides the TopMost = true set by the designer.
            TopMost = bTopmost;

            // Puts the caret at the start with nothing selected, so the text does not appear
            // highlighted.
            txtStrings.Select(0, 0);
		}

        #region Event Handlers
        /// <summary>
        /// Handle print button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butPrint_Click(object sender, System.EventArgs e)
		{
            // The form caption becomes the printed title, and the other header parts are null. The
            // title label and footer are not printed.
            PrintUtil.PrintDocument(new StringListPrintDocument(new ReportHeader(Text, null, null), txtStrings.Lines, true), false); 
		}
        #endregion
    }
}
