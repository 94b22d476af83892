/*
 * Lets the user pick one pool size set for a new pool round and set its promotion options. The
 * constructor lists the size sets in the order given and tries to preselect a recommended one,
 * based on team or individual event, format and round number. The OK button is enabled only while
 * a set is selected. On OK, the chosen set, promotion count and barrage flag are written into the
 * shared PoolOptions object, which the caller reads once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Used to enter any easily changeable options relating to the pools
    /// </summary>

    internal partial class PoolRoundSetupForm : Form, ILocalizable
    {
        #region Private data

        /// <summary>
        /// Passed to the options dialog.
        /// </summary>
        private FencingEvent m_eventObj;
        /// <summary>
        /// The caller's options object; butOk_Click writes the result into it.
        /// </summary>
        private PoolOptions m_poolOpts;
        private bool m_bTeamEvent;
        /// <summary>
        /// Its indexes match lbPools indexes, because the list box is filled from it in order.
        /// </summary>
        private IList<PoolSizeSet> m_sizeSets;

        #endregion

        public PoolRoundSetupForm(PoolOptions po, IList<PoolSizeSet> sizeSets, int numComps, FencingEvent ev, int newRoundNum)
        {
            m_eventObj = ev;
            m_poolOpts = po;
            m_bTeamEvent = ev.Type == EventType.Team;
            m_sizeSets = sizeSets;

            InitializeComponent();

            FontFixer.FixFonts(this);

            // Fill in all the pool sizes
            foreach (PoolSizeSet ss in sizeSets)
                lbPools.Items.Add(GetSizeSetString(ss));

            // OK starts disabled. Setting SelectedIndex below raises SelectedIndexChanged, which
            // re-enables it whenever a recommendation is found.
            butOk.Enabled = false;
            lblNumComps.Text = string.Format(Strings.PoolSizeForm_NumCompetitors, numComps);

            if (sizeSets.Count == 1)
            {
                // When there is only one size set, it is selected without any recommendation.
                lbPools.SelectedIndex = 0;     // Always one in this case

            }
            else
            {
                // We have to recommend the optimal seeding for the number of competitors
                int index = -1;

                // For team events with fewer than 6 teams, the choice is one uniform set whose
                // pools hold all the teams. Otherwise the search tries pools of 4, then a mix of
                // 4s and 3s, then pools of 3.
                if (m_bTeamEvent)
                {
                    if (numComps < 6)
                        index = GetIndexOfSizeSet(numComps, 0);
                    else
                    {
                        index = GetIndexOfSizeSet(4, 0);
                        if (index == -1)
                            index = GetIndexOfSizeSet(4, 3);
                        if (index == -1)
                            index = GetIndexOfSizeSet(3, 0);
                    }
                }
                else if (ev.FormatID == @"USFA_Y8")
                {
                    // Always want to choose 6's in this format
                    index = GetIndexOfSizeSet(6, 0);
                    // Each fallback is tried only when the earlier choices found no matching set;
                    // the first match wins.
                    if (index == -1)
                        index = GetIndexOfSizeSet(5, 6);
                    if (index == -1)
                        index = GetIndexOfSizeSet(5, 0);
                    if (index == -1)
                        index = GetIndexOfSizeSet(5, 4);
                    if (index == -1)
                        index = GetIndexOfSizeSet(4, 0);
                }
                else if ((ev.FormatID == @"MARATHON_U17MW_U14M" || ev.FormatID == @"MARATHON_U17MW_U14M_NOTAB") && newRoundNum > 1)
                {
                    // Always want to choose 5's in round two
                    index = GetIndexOfSizeSet(5, 0);
                }
                else if (ev.FormatID == @"MARATHON_U14W")
                {
                    if (newRoundNum > 1)
                    {
                        // Always want to choose 5's in this format (round two)
                        index = GetIndexOfSizeSet(5, 0);
                    }
                    else
                    {
                        // In the first round of this format the order of preference is 6s, then a
                        // mix of 5s and 6s, then 5s.
                        index = GetIndexOfSizeSet(6, 0);
                        if (index == -1)
                            index = GetIndexOfSizeSet(5, 6);
                        if (index == -1)
                            index = GetIndexOfSizeSet(5, 0);
                    }
                }
                else if (ev.IsMiniMarathon && newRoundNum > 1)
                {
                    // Always want to choose 5's in this format (round two)
                    index = GetIndexOfSizeSet(5, 0);
                }
                else
                {
                    // The default preference runs from larger pools to smaller: 7s, 7s with 6s,
                    // 6s, 6s with 5s, then 5s.
                    index = GetIndexOfSizeSet(7, 0);
                    if (index == -1)
                        index = GetIndexOfSizeSet(6, 7);
                    if (index == -1)
                        index = GetIndexOfSizeSet(6, 0);
                    if (index == -1)
                        index = GetIndexOfSizeSet(5, 6);
                    if (index == -1)
                        index = GetIndexOfSizeSet(5, 0);
                }

                // When nothing matches, no item is selected and OK stays disabled until the user
                // picks one; TopIndex scrolls the recommended item into view.
                if (index != -1)
                {
                    lbPools.SelectedIndex = index;
                    lbPools.TopIndex = index;
                }
            }

            // Same tie rule as the results form: ties are offered only when the authority is
            // neither USFA nor FIE or a confederation.
            bool useTies = ((ev.Authority.Abbreviation != @"USFA") && (!ev.Authority.IsFIEOrConfederation));
            promoCtl.Initialize(numComps, po.NumToPromote, po.DoBarrage, useTies);
        }

        #region Private methods

        /// <summary>
        /// Passing 0 for size2 matches only uniform sets, which have no second pool group. A
        /// nonzero size2 matches only mixed sets, with the two sizes in either order, so (6, 7)
        /// finds a set of 7s and 6s stored either way. Returns the first matching index, or -1.
        /// </summary>
        private int GetIndexOfSizeSet(int size1, int size2)
        {
            // Find the size set with these pool sizes (in either order)
            for (int n = 0; n < m_sizeSets.Count; ++n)
            {
                PoolSizeSet ss = m_sizeSets[n];
                if (ss.Pool1Size == size1 && size2 == 0 && ss.Pool2Count == 0)
                    return n;
                else if (ss.Pool2Count > 0 && ((ss.Pool1Size == size1 && ss.Pool2Size == size2) || (ss.Pool1Size == size2 && ss.Pool2Size == size1)))
                    return n;
            }

            return -1;
        }

        private static string GetSizeSetString(PoolSizeSet ss)
        {
            StringBuilder sb = new StringBuilder();

            // Builds text such as "<count> pools:   <n> of <size>  and  <m> of <size>", with
            // singular wording whenever a count is 1.
            if (ss.NumPools > 1)
                sb.AppendFormat(Strings.PoolSizeForm_NumPools, ss.NumPools);
            else
                sb.Append(Strings.PoolSizeForm_OnePool);

            sb.Append(@":   ");

            if (ss.Pool1Count > 1)
                sb.AppendFormat(Strings.PoolSizeForm__NumPoolsOfSize, ss.Pool1Count, ss.Pool1Size);
            else
                sb.AppendFormat(Strings.PoolSizeForm_OnePoolOfSize, ss.Pool1Size);

            if (ss.Pool2Count > 0)
            {
                sb.Append(@"  ");
                sb.Append(Strings.PoolSizeForm_And);
                sb.Append(@"  ");
                if (ss.Pool2Count > 1)
                    sb.AppendFormat(Strings.PoolSizeForm__NumPoolsOfSize, ss.Pool2Count, ss.Pool2Size);
                else
                    sb.AppendFormat(Strings.PoolSizeForm_OnePoolOfSize, ss.Pool2Size);
            }

            return sb.ToString();
        }

        #endregion

        #region Event handlers

        private void lbPools_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler is the only thing that turns OK on after the constructor has disabled
            // it.
            if (lbPools.SelectedItem != null)
                butOk.Enabled = true;
            else
                butOk.Enabled = false;
        }


        private void butOpts_Click(object sender, EventArgs e)
        {
            LayoutPoolOptionsForm dlg = new LayoutPoolOptionsForm(m_poolOpts, m_bTeamEvent, m_eventObj);
            using (dlg)
            {
                // The dialog result is not checked; this button only opens the dialog for
                // m_poolOpts.
                dlg.ShowDialog();
            }
        }


        private void butOk_Click(object sender, EventArgs e)
        {
            // The index is valid here because OK is enabled only while an item is selected.
            PoolSizeSet ss = m_sizeSets[lbPools.SelectedIndex];

            // The check rejects a choice with fewer pools than the shark pools configured, and the
            // dialog stays open so the user can choose again.
            if (m_poolOpts.NumSharkPools > ss.NumPools)
            {
                UIUtil.ShowWarning(string.Format(Strings.PoolSizeForm_NumSharkPoolsInvalid, m_poolOpts.NumSharkPools, ss.NumPools));
                return;
            }

            m_poolOpts.SizeSet = ss;
            m_poolOpts.NumToPromote = promoCtl.NumToPromote;
            m_poolOpts.DoBarrage = promoCtl.Barrage;

            // butOk has no DialogResult in the designer, so the dialog closes only through this
            // assignment, after validation has passed.
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
