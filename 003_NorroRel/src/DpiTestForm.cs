using System;
using System.Windows.Forms;
using System.Drawing;

namespace NorroRel
{
    public partial class DpiTestForm : Form
    {
        public DpiTestForm()
        {
            InitializeComponent();

            // When MenuOnScreen1 is set, the form is centred on the primary screen instead of its
            // default position.
            if (Settings.MenuOnScreen1)
            {
                StartPosition = FormStartPosition.Manual;
                this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
            }
        }

        private void DpiTestForm_Load(object sender, EventArgs e)
        {
            // sometimes screen resolution is lowered for video or teleconferencing
            // which then has to be set back to high-res at other times for 
            // data entry speed - font scaling has to be redone:

            Graphics g = this.CreateGraphics();
            using (g)
            {
                // The larger axis is used, so fonts are rescaled if either axis exceeds 97 dpi.
                // The value is read again on every Load.
                FontFixer.ScreenDPI = Math.Max(g.DpiX, g.DpiY);
            }
        }
    }
}
