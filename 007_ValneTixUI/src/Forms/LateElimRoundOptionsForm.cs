/*
 * Edits an elimination round's score sheet, video threshold and call-room threshold in a modal
 * dialog. The constructor fills the three drop-downs from the round and its parent event and
 * disables any that must not change. butOk_Click writes back only the enabled controls, so a
 * disabled choice keeps the round's existing value; Cancel leaves the round untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	public partial class LateElimRoundOptionsForm : Form, ILocalizable
	{
		/// <summary>
		/// The round is changed in place: the constructor reads it and butOk_Click writes to it.
		/// </summary>
		private EliminationRound m_round;

		public LateElimRoundOptionsForm(EliminationRound er)
		{
			m_round = er;
			InitializeComponent();
			FontFixer.FixFonts(this);

			FencingEvent pe = er.ParentEvent;

			// Team events get a single choice (relay or best 5 of 9); individual events get the
			// touch counts, plus Best2Of3 only when the round already uses it, so SelectedValue
			// can match the current sheet.
			List<ItemInList<ScoreSheetType>> sheets = new List<ItemInList<ScoreSheetType>>();

			if (pe.Type == EventType.Team)
			{
				if (pe.TeamType == TeamType.Relay)
				{
					sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.TeamRelay, Strings.ScoreSheetType_TeamRelay));
				}
				else
				{
					sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.Best5of9Team, Strings.ElimRoundOptionsForm_Best5of9));
				}
			}
			else
			{
				sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.FifteenTouch, Strings.ScoreSheetType_15Touch));
				sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.TwelveTouch, Strings.ScoreSheetType_12Touch));
				sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.TenTouch, Strings.ScoreSheetType_10Touch));
				sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.EightTouch, Strings.ScoreSheetType_8Touch));
				sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.SixTouch, Strings.ScoreSheetType_6Touch));

				if (er.ScoreSheet == ScoreSheetType.Best2Of3)
				{
					sheets.Add(new ItemInList<ScoreSheetType>(ScoreSheetType.Best2Of3, Strings.ScoreSheetType_BestTwoOfThree));
				}
			}

			cbScoresheet.DisplayMember = "DisplayString";
			cbScoresheet.ValueMember = "Value";
			cbScoresheet.DataSource = sheets;
			// Set after DataSource and ValueMember so the enum value is matched against the bound
			// items' Value.
			cbScoresheet.SelectedValue = er.ScoreSheet;

			// A disabled combo keeps the current sheet, because butOk_Click skips disabled
			// controls.
			if (pe.ParentTournament.Authority.IsFIEOrConfederation)
			{
				cbScoresheet.Enabled = false;
			}

			cbVideoFrom.Items.Add(Strings.ElimRoundOptionsForm_No_Video);
			cbCallRoom.Items.Add(Strings.ElimRoundOptionsForm_No_call_room);

			// Each option is a tree size, halved down to 2: a TreeSize of 64 gives 64, 32, 16, 8,
			// 4, 2 after the "no video" or "no call room" entry at index 0.
			if (er.Trees.First().IsDeTo1)
			{
				for (int size = er.Trees.First().TreeSize; size > 1; size /= 2)
				{
					cbVideoFrom.Items.Add(size.ToString());
					cbCallRoom.Items.Add(size.ToString());
				}

				// Zero or less means "none" and selects index 0.
				if (er.VideoFrom > 0)
				{
					cbVideoFrom.Text = er.VideoFrom.ToString();
				}
				else
				{
					cbVideoFrom.SelectedIndex = 0;
				}

				if (er.CallRoomFrom > 0)
				{
					cbCallRoom.Text = er.CallRoomFrom.ToString();
				}
				else
				{
					cbCallRoom.SelectedIndex = 0;
				}
			}
			else
			{
				// Without this tree type both options are forced to "none" and disabled, so OK
				// leaves the round's stored values as they were.
				cbVideoFrom.SelectedIndex = 0;
				cbCallRoom.SelectedIndex = 0;
				cbVideoFrom.Enabled = false;
				cbCallRoom.Enabled = false;
			}

			if(pe.Type == EventType.Team)
			{
				cbScoresheet.Enabled = false;
			}
			else if(er.ScoreSheet == ScoreSheetType.Best2Of3)
			{
				cbScoresheet.Enabled = false;
			}
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			if (cbScoresheet.Enabled)
			{
				m_round.ScoreSheet = (ScoreSheetType) cbScoresheet.SelectedValue;
			}

			if (cbVideoFrom.Enabled)
			{
				// The index-0 "none" text does not parse as a number, so choosing it stores 0.
				if(Int32.TryParse(cbVideoFrom.Text, out int from))
				{
					m_round.VideoFrom = from;
				}
				else
				{
					m_round.VideoFrom = 0;
				}
			}

			if (cbCallRoom.Enabled)
			{
				if (Int32.TryParse(cbCallRoom.Text, out int from))
				{
					m_round.CallRoomFrom = from;
				}
				else
				{
					m_round.CallRoomFrom = 0;
				}
			}

			DialogResult = DialogResult.OK;
		}
	}
}
