/*
 * Footer bar with a clock and a live-results panel that shows a URL as text and as a QR code. The
 * panel appears only when ShowLiveResults is on and a non-empty URL has been set. The two may be
 * set in either order.
 */
using System;
using System.Windows.Forms;

namespace NorroRel
{
    public partial class Footer : UserControl
    {
        public Footer()
        {
            InitializeComponent();
            // The timer first ticks after its 30-second interval, so the time is filled in here
            // right away.
            lblClock.Text = DateTime.Now.ToShortTimeString();
        }

        public void SetUrl(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                panelLiveResults.Visible = false;
                return;

            }
            panelLiveResults.Visible = m_bShowLiveResults;
            lblUrl.Text = url;
            bmpQRCode.Text = url;
        }

        public bool ShowLiveResults
        {
            get { return m_bShowLiveResults; }
            set
            {
                m_bShowLiveResults = value;
                // Turning the panel on before any URL only records the flag. SetUrl shows the
                // panel later.
                if (value && String.IsNullOrEmpty(lblUrl.Text))
                {
                    return;
                }

                panelLiveResults.Visible = value;
            }
        }

        public bool ShowClock
        {
            get { return this.lblClock.Visible; }
            set { this.lblClock.Visible = value; }
        }

        private void timerClock_Tick(object sender, EventArgs e)
        {
            lblClock.Text = DateTime.Now.ToShortTimeString();
            timerClock.Enabled = true;
        }
    }
}
