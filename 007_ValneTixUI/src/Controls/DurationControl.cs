/*
 * Lets the user enter a duration as whole hours and minutes in two up-down boxes, and spaces out
 * change notifications. Each edit in either box restarts a 3-second timer. ValueChanged is raised
 * when that timer ticks or when focus leaves either box, whichever comes first. AnnounceChange
 * stops the timer, so a burst of edits followed by leaving a box raises the event once rather than
 * twice.
 */
using ValneTix.UI.Controls;
using System;
using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
    public partial class DurationControl : UserControl
    {
        public DurationControl()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        public TimeSpan Duration
        {
            // Seconds are always zero here, so any seconds given to the setter are lost.
            get { return new TimeSpan((int)udHours.Value, (int)udMinutes.Value, 0); }
            set
            {
                // TotalHours rather than Hours folds whole days into the hour box: 1 day 2 h 30
                // min gives 26 hours and 30 minutes.
                udHours.Value = (int)value.TotalHours;
                udMinutes.Value = value.Minutes;
            }
        }

        public delegate void ValueChangedFunc(object sender, EventArgs e);

        public event ValueChangedFunc ValueChanged;

        private void udHours_ValueChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the countdown, so rapid clicks on the spinner produce only
            // one tick.
            changeTimer.Stop();
            changeTimer.Start();
        }

        private void udMinutes_ValueChanged(object sender, EventArgs e)
        {
            changeTimer.Stop();
            changeTimer.Start();
        }

        private void changeTimer_Tick(object sender, EventArgs e)
        {
            AnnounceChange();
        }

        private void udHours_Leave(object sender, EventArgs e)
        {
            AnnounceChange();
        }

        private void udMinutes_Leave(object sender, EventArgs e)
        {
            AnnounceChange();
        }

        private void AnnounceChange()
        {
            if (changeTimer.Enabled)
                changeTimer.Stop();

            // The event is raised with null EventArgs, so handlers must not read e.
            if (ValueChanged != null)
                ValueChanged(this, null);
        }
    }
}
