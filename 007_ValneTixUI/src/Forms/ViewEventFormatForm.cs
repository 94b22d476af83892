/*
 * Read-only dialog listing the round formats passed in, one row per round, with the event name as
 * the window title. Each row shows the round number, the fencer count with any byes, and a text
 * that Describe builds from the round's concrete format type.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shows, round by round, the format the event's template gives for its current entries.
    /// </summary>
    internal class ViewEventFormatForm : Form, ILocalizable
    {
        private ListView lvRounds;
        private ColumnHeader colRound;
        private ColumnHeader colFencers;
        private ColumnHeader colFormat;
        private Button butClose;

        public ViewEventFormatForm(FencingEvent ev, IEnumerable<RoundFormat> roundFormats)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            Text = EventNameBuilder.Build(ev);
            foreach (RoundFormat rf in roundFormats)
            {
                ListViewItem item = new ListViewItem(string.Format(Strings.ViewEventFormatForm_RoundNum, rf.RoundNum));
                // Byes are shown only when present: 32 fencers with 4 byes reads "32 (4 byes)",
                // and with none just "32".
                item.SubItems.Add(rf.NumByes > 0 ? string.Format("{0} ({1} byes)", rf.NumFencers, rf.NumByes)
                                                 : rf.NumFencers.ToString());
                item.SubItems.Add(Describe(rf));
                lvRounds.Items.Add(item);
            }
        }

        /// <summary>
        /// Tests the format against the pool, direct elimination, repechage and all-places-fenced
        /// types in that order and formats the first match; any other type shows its RoundType
        /// name.
        /// </summary>
        private static string Describe(RoundFormat rf)
        {
            PoolRoundFormat prf = rf as PoolRoundFormat;
            if (prf != null)
            {
                // A second pool size is listed only when its count is above zero: 3 pools of 7 and
                // 2 of 6 with 24 promoted gives "Pools: 3 of 7, 2 of 6, 24 promoted".
                string s = prf.NumPoolSize2 > 0
                    ? string.Format("Pools: {0} of {1}, {2} of {3}", prf.NumPoolSize1, prf.PoolSize1, prf.NumPoolSize2, prf.PoolSize2)
                    : string.Format("Pools: {0} of {1}", prf.NumPoolSize1, prf.PoolSize1);
                return s + string.Format(", {0} promoted", prf.NumToPromote);
            }
            ElimRoundFormat erf = rf as ElimRoundFormat;
            if (erf != null)
                return string.Format("Direct elimination, table of {0}, to {1}{2}", erf.TableSize, erf.DETo,
                    erf.FenceOff ? ", fence-off for third" : "");
            RepRoundFormat rrf = rf as RepRoundFormat;
            if (rrf != null)
                return string.Format("Repechage of {0}, table of {1}{2}", rrf.RepSize, rrf.TableSize,
                    rrf.FenceOff ? ", fence-off for third" : "");
            APFRoundFormat arf = rf as APFRoundFormat;
            if (arf != null)
                return string.Format("All places fenced, top {0}, table of {1}{2}", arf.APFSize, arf.TableSize,
                    arf.FenceOff ? ", fence-off for third" : "");
            return rf.RoundType.ToString();
        }

        private void InitializeComponent()
        {
            this.lvRounds = new ListView();
            this.colRound = new ColumnHeader();
            this.colFencers = new ColumnHeader();
            this.colFormat = new ColumnHeader();
            this.butClose = new Button();
            this.SuspendLayout();

            this.colRound.Text = "Round";
            this.colRound.Width = 80;
            this.colFencers.Text = "Fencers";
            this.colFencers.Width = 90;
            this.colFormat.Text = "Format";
            this.colFormat.Width = 330;
            this.lvRounds.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRounds.Columns.AddRange(new ColumnHeader[] { this.colRound, this.colFencers, this.colFormat });
            this.lvRounds.FullRowSelect = true;
            this.lvRounds.Location = new System.Drawing.Point(12, 12);
            this.lvRounds.Size = new System.Drawing.Size(520, 200);
            this.lvRounds.View = View.Details;

            this.butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(457, 222);
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.Text = "Close";

            this.AcceptButton = this.butClose;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(544, 257);
            this.Controls.Add(this.lvRounds);
            this.Controls.Add(this.butClose);
            this.MinimizeBox = false;
            this.Name = "ViewEventFormatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
