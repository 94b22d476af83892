/*
 * Lets the user pick two unstarted individual events from the presenter and merge the first into
 * the second. On load both drop-downs are filled from the same list with the first two entries
 * preselected, and every selection change re-runs UpdateButtons, which enables OK only for two
 * distinct events of the same Type. OK asks for confirmation, refuses with a warning if any other
 * event seeds from the source, and otherwise records the source ID, calls the presenter's
 * CombineEvents and closes with OK.
 */
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ValneTix.UI.Forms {
    internal partial class CombineEventsForm : FTForm, ILocalizable {
        CombineEventsPresenter m_pres;

        /// <summary>
        /// Stays zero unless a combine goes through; holds the source event's ID, read by the
        /// caller via CancelledEventID.
        /// </summary>
        long m_cancelledEventID;

        public CombineEventsForm(long tournID) {
            m_pres = new CombineEventsPresenter(tournID);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        private void CombineEventsForm_Load(object sender, EventArgs args) {
            // Fewer than two events means no valid pair exists, so the form reports this and
            // closes before any items are added.
            if (m_pres.UnstartedIndividualEvents.Count() < 2) {
                UIUtil.ShowInfo(Strings.CombineEventsForm_AtLeastTwo, Strings.CombineEventsForm_CombineEvents);
                Close();
                return;
            }

            foreach (FencingEvent fev in m_pres.UnstartedIndividualEvents) {
                cbSourceEvent.Items.Add(fev);
                cbDestEvent.Items.Add(fev);
            }

            // Index 1 is guaranteed by the count check above; starting on two different entries
            // avoids an initial source == dest.
            cbSourceEvent.SelectedIndex = 0;
            cbDestEvent.SelectedIndex = 1;

            UpdateButtons();
        }

        public long CancelledEventID {
            get { return m_cancelledEventID; }
        }

        private void UpdateButtons() {
            bool bEnableOk = true;
            FencingEvent? source = cbSourceEvent.SelectedItem as FencingEvent;
            FencingEvent? dest = cbDestEvent.SelectedItem as FencingEvent;

            if (source == null || dest == null) {
                bEnableOk = false;
            } else if (source.Type != dest.Type) {
                bEnableOk = false;
            }
            // Both combo boxes hold the same event objects, so this reference comparison catches
            // the same event chosen twice, which the type check alone would allow.
            if (source == dest) {
                bEnableOk = false;
            }

            butOk.Enabled = bEnableOk;
        }

        private void FormatEvent(object sender, ListControlConvertEventArgs e) {
            FencingEvent? ev = e.ListItem as FencingEvent;
            if (ev != null) {
                e.Value = EventNameBuilder.Build(ev);
            }
        }

        private void cbEvent_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateButtons();
        }

        private void butOk_Click(object sender, EventArgs e) {
            FencingEvent source = (FencingEvent)cbSourceEvent.SelectedItem;
            FencingEvent dest = (FencingEvent)cbDestEvent.SelectedItem;

            String strSource = EventNameBuilder.Build(source);
            String strDest = EventNameBuilder.Build(dest);

            bool bMove = UIUtil.ShowYesNoPrompt(string.Format(Strings.CombineEventsForm_CombineConfirm, strSource, strDest),
                Strings.CombineEventsForm_CombineEvents, true);
            if (!bMove) {
                return;
            }

            // Every other event whose first or second seeding source is the chosen source is
            // collected; any hit aborts the combine.
            List<FencingEvent> usedBy = new List<FencingEvent>();
            foreach (FencingEvent ev in m_pres.AllEvents) {
                if (ev != source) {
                    if (ev.SeedStrategy.SeedFromEvent == source ||
                        ev.SeedStrategy.SeedFromEvent2 == source) {
                        usedBy.Add(ev);
                    }
                }
            }

            if (usedBy.Any()) {
                WarnEventInUse(source, usedBy);
                return;
            }

            // Set only after the confirmation and the seeding check both pass.
            m_cancelledEventID = source.ID;
            m_pres.CombineEvents(source, dest, chkIncludeScratched.Checked);

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Message layout: the can't-cancel line with the event name, a blank line, one line per
        /// dependent event, a blank line, then the seeding instruction.
        /// </summary>
        private void WarnEventInUse(FencingEvent ev, IEnumerable<FencingEvent> usedBy) {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(Strings.MainWindow_CantCancel, EventNameBuilder.Build(ev));
            sb.AppendLine().AppendLine();
            foreach (FencingEvent fe in usedBy) {
                sb.AppendLine(EventNameBuilder.Build(fe));
            }
            sb.AppendLine().AppendLine(Strings.MainWindow_MustChangeSeeding);
            UIUtil.ShowWarning(sb.ToString());
        }
    }
}
