using System.Drawing;
using System.Windows.Forms;
using ValneTix.Api.v1;
using NorroRel.Properties;

namespace NorroRel
{
    /// <summary>
    /// The title strip above a panel: a logo and the name of what the panel shows. A click anywhere
    /// on it raises the header's own Click, which opens the panel's menu.
    /// </summary>
    public partial class EventHeader : UserControl
    {
        public EventHeader()
        {
            InitializeComponent();
            SetLogo(null);
            SetTitle(null, false);
            bmpLogo.Click += (s, e) => OnClick(e);
            lblTitle.Click += (s, e) => OnClick(e);
        }

        /// <summary>
        /// Shows the event's name. With no event, or while the server has publishing turned off,
        /// the program's own title is shown.
        /// </summary>
        public void SetTitle(Event ev, bool eventPublishingOff)
        {
            if (ev == null || eventPublishingOff)
                lblTitle.Text = Resources.MainForm_ValneTix_Tournament_Monitor;
            else
                lblTitle.Text = EventNameBuilder.BuildEventName(ev);
        }

        public void SetTitle(Tournament t)
        {
            lblTitle.Text = t.Name;
        }

        /// <summary>
        /// The user's logo; null brings back the default one.
        /// </summary>
        public void SetLogo(Image img)
        {
            bmpLogo.Image = img ?? Resources.ftlogo;
        }
    }
}
