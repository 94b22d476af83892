/*
 * A dialog for choosing the next round type and an optional bye count. It reads its defaults from
 * a NewRoundParams and writes the choice back on OK. The constructor sets the controls, marks the
 * form initialized, then calls UpdateOptions. Every change handler calls UpdateOptions too, and it
 * recomputes how many will fence and which repechage and all-places-fenced sizes and buttons are
 * allowed. If the selected option becomes unavailable, UpdateOptions switches the choice to direct
 * elimination.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
	// A dialog used to select which round to advance to next.  Used after pools & prelims.
	partial class SelectNextRoundForm : Form, ILocalizable
	{
		/// <summary>
		/// Stops UpdateOptions from acting on events raised while the constructor is still setting
		/// controls.
		/// </summary>
		bool m_bInitialized = false;
		bool m_bIsMarathon;
		int m_numActive;
		
		NewRoundParams m_newRoundParams;
        TeamType m_teamType;
        
		public SelectNextRoundForm(NewRoundParams nrp, int numActive, TeamType tt, bool bIsMarathon)
		{
			m_numActive = numActive;
			m_newRoundParams = nrp;
			m_teamType = tt;
			m_bIsMarathon = bIsMarathon;

			InitializeComponent();
			FontFixer.FixFonts(this);

			lblNumComps.Text = String.Format( Strings.SelectNextRoundForm_NumRemaining, numActive);

			// Any round type not matched here, including Pool, selects pools.
			if (nrp.RoundType == NewRoundType.SingleElim)
				butDE.Checked = true;
			else if (nrp.RoundType == NewRoundType.Repechage)
				butRep.Checked = true;
			else if (nrp.RoundType == NewRoundType.AllPlacesFenced)
			{
				butAPF.Checked = true;
				chkSPF.Checked = nrp.PartialAPF;
			}
			else if (nrp.RoundType == NewRoundType.None)
				butNone.Checked = true;
			else
				butPools.Checked = true;

			numByes.Minimum = 1;
			numByes.Maximum = numActive;

			// The default bye count is the largest power of two, up to 32, that is not above
			// numActive. Example: 20 active halves 32 to 16.
			int n = 32;
			while (n > numActive && n > 1)
			{
				n = n / 2;
			}
			
			numByes.Value = n;

			// A saved bye count is used only when it lies strictly between 0 and numActive, and
			// then byes are switched on.
			if (m_newRoundParams.NumByesToNextRound > 0 && m_newRoundParams.NumByesToNextRound < numActive)
			{
				numByes.Value = m_newRoundParams.NumByesToNextRound;
				chkByes.Checked = true;
			}

            // For ABC team events, only pools and none are left selectable.
            if (tt == TeamType.ABC)
            {
                butDE.Enabled = false;
                butAPF.Enabled = false;
                butRep.Enabled = false;
            }

			m_bInitialized = true;

			UpdateOptions();
		}

		void UpdateOptions()
        {
            if (!m_bInitialized)
                return;

            // Example: 20 active with 8 byes checked gives 12 to fence.
            int numToFence = m_numActive;
            if (chkByes.Checked)
                numToFence -= (int)numByes.Value;

            lblRemainingFence.Text = String.Format( Strings.SelectNextRoundForm_RemainingWillFence, numToFence);

            // Update repechage options
            int repEnabled = ClientLicenseManager.Instance.IsValidAndUnexpired ? SelectNextRoundHelper.GetRepechageNumAvailable(numToFence, m_bIsMarathon) : 0;

            // Without a valid, unexpired license, repechage is unavailable. The previous size is
            // restored if it is still offered; otherwise the first and largest size is picked.
            String curText = cbRepFrom.Text;
            cbRepFrom.Items.Clear();
            // Only sizes smaller than the number fencing are offered. Example: 20 to fence offers
            // 32 and 16.
            if (numToFence > 32)
                cbRepFrom.Items.Add("64");
            if (numToFence> 16)
                cbRepFrom.Items.Add("32");
            if (numToFence > 8)
                cbRepFrom.Items.Add("16");
            if (!String.IsNullOrEmpty(curText) && cbRepFrom.Items.Contains(curText))
                cbRepFrom.Text = curText;
            else if (cbRepFrom.Items.Count > 0)
                cbRepFrom.SelectedIndex = 0;

            // If repechage can't be used, a checked repechage button is moved to direct
            // elimination so a disabled choice can't be submitted.
            if (repEnabled != 0 && m_teamType != TeamType.ABC)
            {
                butRep.Enabled = true;
                cbRepFrom.Enabled = butRep.Checked;
            }
            else
            {
                butRep.Enabled = false;
                cbRepFrom.Enabled = false;
                if (butRep.Checked)
                    butDE.Checked = true;
            }

            // Update APF options
            int apfEnabled = ClientLicenseManager.Instance.IsValidAndUnexpired ? SelectNextRoundHelper.GetAPFNumAvailable(numToFence) : 0;

            // The APF size list is rebuilt and restored the same way as the repechage list, with
            // the same license check.
            String apfText = cbApfFrom.Text;
            cbApfFrom.Items.Clear();
            // Example: 6 to fence offers 8 and 4; 10 or more offers 16, 8 and 4.
            if (numToFence > 9)
                cbApfFrom.Items.Add("16");
            if (numToFence > 4)
                cbApfFrom.Items.Add("8");
            if (numToFence > 3)
                cbApfFrom.Items.Add("4");
            if (!String.IsNullOrEmpty(apfText) && cbApfFrom.Items.Contains(apfText))
                cbApfFrom.Text = apfText;
            else if (cbApfFrom.Items.Count > 0)
                cbApfFrom.SelectedIndex = 0;

            if (apfEnabled != 0 && m_teamType != TeamType.ABC)
            {
                butAPF.Enabled = true;
                cbApfFrom.Enabled = butAPF.Checked;
                // The partial option doesn't apply to size 4, and its label text depends on
                // whether size 8 is chosen.
                chkSPF.Enabled = butAPF.Checked && cbApfFrom.Text != "4";
                chkSPF.Text = cbApfFrom.Text == "8" ? Strings.SelectNextRoundForm_DontFence78 : Strings.SelectNextRoundForm_DontFence78_1116;
            }
            else
            {
                butAPF.Enabled = false;
                chkSPF.Enabled = false;
                cbApfFrom.Enabled = false;
                if (butAPF.Checked)
                    butDE.Checked = true;
            }
        }

		void chkByes_CheckedChanged(object sender, EventArgs e)
		{
			numByes.Enabled = chkByes.Checked;
			UpdateOptions();
		}

		void numByes_ValueChanged(object sender, EventArgs e)
		{
			UpdateOptions();
		}

		void OnRoundTypeChanged(object sender, EventArgs e)
		{
			UpdateOptions();
		}

		/// <summary>
		/// Repeats the checkbox rules of UpdateOptions for a size change only, without rebuilding
		/// the lists.
		/// </summary>
		void cbApfFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			chkSPF.Enabled = butAPF.Checked && cbApfFrom.Text != "4";
			chkSPF.Text = cbApfFrom.Text == "8" ? Strings.SelectNextRoundForm_DontFence78 : Strings.SelectNextRoundForm_DontFence78_1116;
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// The checked radio button sets the type. Size and partial APF are written only for
			// repechage or APF, so other choices leave the old values in the params.
			if (butPools.Checked)
				m_newRoundParams.RoundType = NewRoundType.Pool;
			else if (butDE.Checked)
				m_newRoundParams.RoundType = NewRoundType.SingleElim;
			else if (butRep.Checked)
			{
				m_newRoundParams.RoundType = NewRoundType.Repechage;
				m_newRoundParams.RepApfSize = Int32.Parse(cbRepFrom.Text);
            }
			else if (butAPF.Checked)
			{
				m_newRoundParams.RoundType = NewRoundType.AllPlacesFenced;
				m_newRoundParams.RepApfSize = Int32.Parse(cbApfFrom.Text);
				m_newRoundParams.PartialAPF = chkSPF.Checked;
            }
            else
				m_newRoundParams.RoundType = NewRoundType.None;

			// Unchecked byes are stored as 0, which the constructor reads back as no byes.
			if (chkByes.Checked)
				m_newRoundParams.NumByesToNextRound = (int)numByes.Value;
			else
				m_newRoundParams.NumByesToNextRound = 0;

			this.DialogResult = DialogResult.OK;
		}
    }
}
