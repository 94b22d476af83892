/*
 * Read-only status window showing the given text, with fonts rescaled for DPI and no text
 * preselected.
 */
using System.Windows.Forms;
namespace NorroRel
{
    public partial class FeedStateForm : Form, ILocalizable
    {
        public FeedStateForm(string str)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            txtStatus.Text = str;
            txtStatus.Select(0, 0);
        }
    }
}
