/*
 * Lets the user set the strip and start time of one or two elimination bouts before printing them.
 * The constructor copies each bout's values into its controls; bout2 may be null, and then its
 * panel is hidden. butPrint_Click writes the edited values back to the bouts and closes with OK.
 */
using System;
using System.Windows.Forms;

using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	public partial class PrintReadyBoutsForm : Form, ILocalizable
	{
		private EliminationBout
				m_bout1    = null,
				m_bout2    = null;

		public PrintReadyBoutsForm(
					EliminationBout
						bout1,
					EliminationBout
						bout2)
		{
			m_bout1 = bout1;
			m_bout2 = bout2;

			InitializeComponent();
			FontFixer.FixFonts(this);

			var format = Application.CurrentCulture;
			dtTime1.CustomFormat = format.DateTimeFormat.ShortTimePattern;
			dtTime2.CustomFormat = format.DateTimeFormat.ShortTimePattern;

			lblBout1.Text = string.Format("{0} vs {1}",
									NameBuilder.BuildName(
										bout1.Competitor1,
										true),
									NameBuilder.BuildName(
										bout1.Competitor2,
										true));

			txtStrip1.Text = bout1.StripNum;
			// A missing start time, or one outside the picker's MinDate–MaxDate range, is shown
			// unchecked with the current time, because DateTimePicker throws when Value is set
			// outside that range.
			if (bout1.StartTime.HasValue == false ||
				bout1.StartTime < dtTime1.MinDate ||
				bout1.StartTime > dtTime1.MaxDate)
			{
				dtTime1.Checked = false;
				dtTime1.Value   = DateTime.Now;
			}
			else
			{
				dtTime1.Checked = true;
				dtTime1.Value   = bout1.StartTime.Value;
			}

			if (bout2 == null)
			{
				panelBout2.Visible = false;
			}
			else
			{
				lblBout2.Text = string.Format("{0} vs {1}",
									NameBuilder.BuildName(
										bout2.Competitor1,
										true),
									NameBuilder.BuildName(
										bout2.Competitor2,
										true));

				txtStrip2.Text = bout2.StripNum;
				if (bout2.StartTime.HasValue == false ||
					bout2.StartTime < dtTime2.MinDate ||
					bout2.StartTime > dtTime2.MaxDate)
				{
					dtTime2.Checked = false;
					dtTime2.Value   = DateTime.Now;
				}
				else
				{
					dtTime2.Checked = true;
					dtTime2.Value   = bout2.StartTime.Value;
				}
			}
		}

		private void butPrint_Click(object sender, EventArgs e)
		{
			m_bout1.StripNum = txtStrip1.Text.Trim();
			// An unchecked picker becomes a null start time, so the placeholder "now" from the
			// constructor is never saved.
			m_bout1.StartTime =
				dtTime1.Checked == false
					? (DateTime?) null
					: dtTime1.Value;
			
			// Matches the constructor, where a null second bout only hides its panel.
			if (m_bout2 != null)
			{
				m_bout2.StripNum = txtStrip2.Text.Trim();
				m_bout2.StartTime =
					dtTime2.Checked == false
						? (DateTime?)null
						: dtTime2.Value;
			}

			DialogResult = DialogResult.OK;
		}
	}
}
