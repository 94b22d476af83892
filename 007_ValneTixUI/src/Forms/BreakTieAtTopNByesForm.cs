/*
 * A dialog for choosing which tied competitors get the top byes. The constructor lists every tied
 * competitor and pre-checks the current byes. OK accepts only exactly the promotion count of
 * checked items, then rewrites the caller's bye list in place. In barrage mode the list can be
 * edited at once and a scoresheet for the tied group can be printed; otherwise the manual checkbox
 * turns both on.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Printing;

namespace ValneTix.UI.Forms
{
	partial class BreakTieAtTopNByesForm : Form, ILocalizable
	{
		int m_numToPromote;
		List<Competitor> m_byes;
		Round m_round;

		public BreakTieAtTopNByesForm( List<Competitor> comps, List<Competitor> byes, int topN, int numToPromote, bool bBarrage, Round round)
		{
			m_numToPromote = numToPromote;
			// The caller's list reference is kept, so the changes made in butOk_Click are what the
			// caller reads after the dialog closes.
			m_byes = byes;
			m_round = round;

			InitializeComponent();
			FontFixer.FixFonts(this);

			this.Text = String.Format( Strings.BreakTieAtTopNByesForm_TopRoundByes, topN);
			lbComps.Items.AddRange(comps.ToArray());
			// Each bye must also be in comps: IndexOf gives -1 for a missing one, and
			// SetItemChecked rejects that index.
			foreach (Competitor c in byes)
				lbComps.SetItemChecked(comps.IndexOf(c), true);

			if (bBarrage)
			{
				label3.Text = String.Format( Strings.BreakTieAtTopNByesForm_Barrage, comps.Count, numToPromote);
				chkManual.Enabled = false;
				lbComps.Enabled = true;
			}
			else
			{
				butPrintScoresheet.Enabled = false;
			}
		}

		private void butOk_Click(
			object sender,
			EventArgs e)
		{
			// Example: with m_numToPromote 2 and three items checked, the warning is shown and the
			// dialog stays open.
			if( lbComps.CheckedItems.Count != m_numToPromote)
			{
				string msg = m_numToPromote > 1 ? string.Format(Strings.BreakTieAtTopNByesForm_SelectMultiple, m_numToPromote)
						: Strings.BreakTieAtTopNByesForm_SelectOne;
				UIUtil.ShowWarning( msg );
				return;
			}

			// The list is cleared and refilled rather than replaced, so the caller's own reference
			// sees the new byes.
			m_byes.Clear();
			foreach( Competitor c in lbComps.CheckedItems)
			{
				m_byes.Add( c);
			}

			this.DialogResult = DialogResult.OK;
		}

		private void chkManual_CheckedChanged(object sender, EventArgs e)
		{
			lbComps.Enabled = chkManual.Checked;
			butPrintScoresheet.Enabled = chkManual.Checked;
		}

		private void lbComps_Format(object sender, ListControlConvertEventArgs e)
		{
			// Items are Competitor objects, so each is shown as its name plus affiliation instead
			// of its default text.
			Competitor comp = e.ListItem as Competitor;
			if (comp != null)
				e.Value = NameBuilder.BuildName(comp, true) + " " + AffiliationBuilder.Build(comp, true);

		}

		private void butPrintScoresheet_Click(object sender, EventArgs e)
		{
			FencingEvent ev = m_round.ParentEvent;
			var pools = new List<PoolData>();
			// Builds one pool holding every listed competitor, checked or not, so the tie can be
			// fenced off on paper. m_round must be a PoolRound or the cast throws.
			var pdMan = new PoolData(1, (PoolRound)m_round, 0, Guid.NewGuid());
			pools.Add(pdMan);

			foreach (Competitor comp in lbComps.Items)
			{
				pdMan.AddCompetitor( comp);
			}

			pdMan.SelectBoutOrder(true, ev.Wheelchair != 0, pdMan.StripNum);

			PoolPrintDocument ppd = new PoolPrintDocument(pools, ev.ParentTournament.Name, EventNameBuilder.Build(ev), EventDateBuilder.BuildShortDate(ev, false), "");
			// The print options copy the static settings of PrintPoolsForm, except totals columns,
			// which are always printed.
			ppd.PrintLandscape = PrintPoolsForm.s_bPrintLandscape;
			ppd.PrintRatings = PrintPoolsForm.s_bPrintRatings;
			ppd.PrintTotalsCols = true;
			ppd.PrintBouts = PrintPoolsForm.s_bPrintBouts;
			ppd.PrintClubs = PrintPoolsForm.s_bPrintClubs;
			ppd.PrintDivisions = PrintPoolsForm.s_bPrintDivisions;
			ppd.PrintCountries = PrintPoolsForm.s_bPrintCountries;
			ppd.PrintHandedness = PrintPoolsForm.s_bPrintHandedness;

			PrintUtil.PrintDocument(ppd, false);
		}
	}
}
