using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	public partial class SWTeamMatchScoreControl : System.Windows.Forms.UserControl
	{

		#region SixWeaponTeamMatch Score Data

		/// <summary>
		/// Null until Initialize runs; ClearMatchScores, UpdateForm and GetFencerAndScores
		/// dereference it, so they must not be called before then.
		/// </summary>
		private SixWeaponTeamMatch m_match;

		//Create a data structure that relates input boxes for the grid on the screen with the match data model
		//Both retrieval and input is done so that we don't have to hardcode "6" throughout the class.

		public delegate void FinalScoreChangedFunc ();
		/// <summary>
		/// Raised from UpdateForm only when winners are being updated and both final boxes hold
		/// text.
		/// </summary>
		public event FinalScoreChangedFunc OnFinalScoreChanged;

		private bool m_bReadOnly;

		#endregion Score Data

		#region Constructor
		public SWTeamMatchScoreControl ()
		{
			// Must run before the arrays below are filled, since they hold the controls it
			// creates.
			InitializeComponent ();

			//Set fonts

			FontFixer.FixFonts(this);

			//Initialize the input array, maps:
			//	recorded score
			//	control for fencer name input
			//of individual matches of a team combat

			m_txtNameLeft[0] = txtNameLeft1;
			m_txtNameLeft[1] = txtNameLeft2;
			m_txtNameLeft[2] = txtNameLeft3;
			m_txtNameLeft[3] = txtNameLeft4;
			m_txtNameLeft[4] = txtNameLeft5;
			m_txtNameLeft[5] = txtNameLeft6;

			m_txtNameRight[0] = txtNameRight1;
			m_txtNameRight[1] = txtNameRight2;
			m_txtNameRight[2] = txtNameRight3;
			m_txtNameRight[3] = txtNameRight4;
			m_txtNameRight[4] = txtNameRight5;
			m_txtNameRight[5] = txtNameRight6;

			m_txtScoreLeft[0] = txtScoreLeft1;
			m_txtScoreLeft[1] = txtScoreLeft2;
			m_txtScoreLeft[2] = txtScoreLeft3;
			m_txtScoreLeft[3] = txtScoreLeft4;
			m_txtScoreLeft[4] = txtScoreLeft5;
			m_txtScoreLeft[5] = txtScoreLeft6;

			m_txtScoreRight[0] = txtScoreRight1;
			m_txtScoreRight[1] = txtScoreRight2;
			m_txtScoreRight[2] = txtScoreRight3;
			m_txtScoreRight[3] = txtScoreRight4;
			m_txtScoreRight[4] = txtScoreRight5;
			m_txtScoreRight[5] = txtScoreRight6;

			// Index ii is leg ii+1 in every array, and UpdateForm shows m_errors[ii] for the row
			// it checks at index ii.
			m_errors[0] = err1;
			m_errors[1] = err2;
			m_errors[2] = err3;
			m_errors[3] = err4;
			m_errors[4] = err5;
			m_errors[5] = err6;
		}
		#endregion Constructor

		#region Initialization

		/// <summary>
		/// Put score data on the screen
		/// </summary>
		/// <param name="match">the match the data is about</param>
		/// <param name="bReadOnly">do you write on it, or just look at it?</param>
		public void Initialize(SixWeaponTeamMatch match, bool bReadOnly)
		{
			//save the data
			m_match = match;
			m_bReadOnly = bReadOnly;

			if (bReadOnly)
			{
				//disable all score input
				for (int ii = 0; ii < match.NumEncounters; ii++)
				{	//not the name boxes
					// Loops run to NumEncounters while the arrays hold six entries, so
					// NumEncounters must not exceed 6.
					m_txtScoreLeft[ii].Enabled = false;
					m_txtScoreRight[ii].Enabled = false;
				}
				but45Left.Enabled = false;
				but45right.Enabled = false;
			}

			//initialize to black
			txtScoreLeft6.ForeColor = Color.Black;
			txtScoreRight6.ForeColor = Color.Black;

			txtTeamLeft.Text = match.TeamLeft.Name;
			txtTeamRight.Text = match.TeamRight.Name;

			// A null setting counts as true, which decides which fencer is offered first in the
			// combos.
			bool womenFirst = match.ParentBout.ParentRound.ParentEvent.SixWeaponMenFirst??true;

			//set up the names

			for (int ii = 0; ii < match.NumEncounters - 1; ii++)
			{
				ITeamEncounter encounter = match.GetEncounter(ii);
				m_txtNameLeft[ii].Text = NameBuilder.MakeLongName(encounter.FencerLeft);
				m_txtNameLeft[ii].Tag = encounter.FencerLeft;
				m_txtNameRight[ii].Text = NameBuilder.MakeLongName(encounter.FencerRight);
				m_txtNameRight[ii].Tag = encounter.FencerRight;
			}

			//Last fencer may be replaced

			ITeamEncounter finalEncounter = match.GetEncounter(match.NumEncounters - 1);

			// The reserve combo is shown only when the panel is editable and a reserve exists;
			// otherwise the final fencer comes from the encounter.
			if ((match.ReserveLeft == null) || (bReadOnly==true))
			{
				//no qualifying reserve, just use what was in the event
				cbNameLeft6.Visible = false;
				txtNameLeft6.Visible = true;
				txtNameLeft6.Text = NameBuilder.MakeLongName(finalEncounter.FencerLeft);
				txtNameLeft6.Tag = finalEncounter.FencerLeft;
			}
			else
			{
				cbNameLeft6.Visible = true;
				txtNameLeft6.Visible = false;

				//First item shows who's original.

				if (womenFirst)
					cbNameLeft6.Items.Add(match.FemaleEpeeLeft);
				else
					cbNameLeft6.Items.Add(match.MaleEpeeLeft);

				//If there's a reserve, he always gets added.
				cbNameLeft6.Items.Add(match.ReserveLeft);

				// Selects whoever is already in the last encounter, which may be the original
				// fencer or the reserve.
				cbNameLeft6.SelectedItem = match.LastEncounterFencerLeft; //whoever was already in the encounter
			}

			if ((match.ReserveRight == null) || (bReadOnly==true))
			{
				//no qualifying reserve, just use what was in the event
				cbNameRight6.Visible = false;
				txtNameRight6.Visible = true;
				txtNameRight6.Text = NameBuilder.MakeLongName(finalEncounter.FencerRight);
				txtNameRight6.Tag = finalEncounter.FencerRight;
			}
			else
			{
				cbNameRight6.Visible = true;
				txtNameRight6.Visible = false;

				//First item shows who's original.

				if (womenFirst)
					cbNameRight6.Items.Add(match.FemaleEpeeRight);
				else
					cbNameRight6.Items.Add(match.MaleEpeeRight);

				//If there's a reserve, he always gets added.
				cbNameRight6.Items.Add(match.ReserveRight);

				cbNameRight6.SelectedItem = match.LastEncounterFencerRight; //whoever was already in the encounter

			}

			//put out the scores that were recorded before
			for (int ii = 0; ii < match.NumEncounters; ii++)
			{
				ITeamEncounter encounter = match.GetEncounter(ii);

				// -1 marks an unrecorded score, and its box is left blank.
				if (encounter.ScoreLeft != -1)
				{
					//put score in box ii
					m_txtScoreLeft[ii].Text = encounter.ScoreLeft.ToString();
				}
				if (encounter.ScoreRight != -1)
				{
					//Same for the right
					m_txtScoreRight[ii].Text = encounter.ScoreRight.ToString();
				}
			}

			//If we're revisiting a complete target match (perhaps for a score update)
			//Show final results.

			if (match.ParentBout.Completed)
			{
				// For a completed bout the final boxes show the bout totals from GetScore,
				// replacing the sixth leg's encounter scores loaded above.
				var scoreRight = match.ParentBout.GetScore(match.TeamRight);
				var scoreLeft = match.ParentBout.GetScore(match.TeamLeft);

				m_txtScoreLeft[m_txtScoreLeft.Length-1].Text = scoreLeft.Score.ToString();
				m_txtScoreRight[m_txtScoreRight.Length-1].Text = scoreRight.Score.ToString();
			}

			// Runs with winners on so a revisited match shows its colours and raises
			// OnFinalScoreChanged when both finals are filled.
			UpdateForm(true);		//set the final scores

		}
		#endregion Initialization

		#region Access

		/// <summary>
		/// The first score box of the grid
		/// </summary>
		/// <remarks>
		/// This is used to move the cursor to the target.
		/// </remarks>
		public TextBox FirstScoreBox
		{
			get { return m_txtScoreLeft[0]; }
		}

		/// <summary>
		/// Enables or disables score entry into the grid.
		/// </summary>
		/// <remarks>
		/// This must never be an "or" of the boxes being enabled, because this function can be used
		/// to empty the boxes.  Then the box would be forever unenterable.
		/// </remarks>
		public bool AllowScoreEntry
		{
			get { return m_txtScoreLeft[0].Enabled; }
			set
			{
				if (m_match != null)
				{
					for (int ii = 0; ii < m_match.NumEncounters; ii++)
					{
						m_txtScoreLeft[ii].Enabled = value;
						m_txtScoreRight[ii].Enabled = value;
					}
					// Clearing calls UpdateForm(true), which hides all error flags and resets the
					// final colours to black.
					if (value == false)
					{
						//erase data from the screen
						ClearMatchScores();
					}
				}
			}
		}

		public string FinalScoreRight
		{
			get
			{
				return txtScoreRight6.Text.Trim();
			}
		}

		public string FinalScoreLeft
		{
			get
			{
				return txtScoreLeft6.Text.Trim();
			}
		}

		/// <summary>
		/// Clears out only the match scores, doesn't touch names or reservce
		/// </summary>
		public void ClearMatchScores()
		{
			for (int ii = 0; ii < m_match.NumEncounters; ii++)
			{
				m_txtScoreLeft[ii].Text = "";
				m_txtScoreRight[ii].Text = "";
			}

			UpdateForm(true);
		}

		#endregion Access

		#region Event Handling

		private void ScoreBox_KeyPressHandler(object sender, KeyPressEventArgs e)
		{
			TextBox box = (TextBox)sender;  //which user-fill in box?

			//IndexOf returns -1 if it's not in the string
			//Doc says this event can't happen w/ delete key.
			if ("0123456789\b".IndexOf(e.KeyChar) == -1)	//if not "0123456789<backspace>"
			{
				// Keypad operators and the dot move focus forward like Tab; these and every other
				// non-digit are kept out of the box.
				if ("/*-+.".IndexOf(e.KeyChar) != -1)
				{	//VK_DECIMAL is the dot on the numberic keypad
					//Tell SelectNextControl to move forward.
					SelectNextControl((Control)box, true, true, false, false);
				}
				e.Handled = true;			//Put no text in the box
			}

		}

		private void ScoreBox_KeyUp(object sender, KeyEventArgs e)
		{
			TextBox box = (TextBox)sender;  //which user-fill in box?

			//All the keypresses aren't captured in KeyPress - for example,
			//the CR won't show up there (but it looks like tab will...)
			if (e.KeyCode == Keys.Return)   //If control is CR, then move onto the next box
			{
				// Return does not reach KeyPress, so it is caught here to advance in the same way.
				SelectNextControl((Control)box, true, true, false, false);
				e.Handled = true;
			}
		}

		private void ScoreBox_Leave(object sender, EventArgs e)
		{
			//Someone typed a new score, so update the form to catch errors
			bool bFinal = (sender == txtScoreLeft6) || (sender == txtScoreRight6);
			// Only leaving a final box recolours the winner and raises OnFinalScoreChanged;
			// leaving any other box refreshes the error flags only.
			UpdateForm(bFinal);
		}

		private void but45Left_Click(object sender, EventArgs e)
		{
			for (int ii = 0; ii < m_txtScoreLeft.Length; ii++)
			{
				// Fills each leg with its largest allowed running total: 5, 10, 15, 20, 25, 30.
				m_txtScoreLeft[ii].Text = ((ii + 1) * 5).ToString();
			}
			UpdateForm(true);
		}

		private void but45right_Click(object sender, EventArgs e)
		{
			for (int ii = 0; ii < m_txtScoreRight.Length; ii++)
			{
				m_txtScoreRight[ii].Text = ((ii + 1) * 5).ToString();
			}
			UpdateForm(true);
		}

		#endregion Event Handling

		#region Implementation

		private void cbName_Format(object sender, ListControlConvertEventArgs e)
		{
			EventFencer fencer = e.ListItem as EventFencer;

			if (fencer != null)
			{
				e.Value = NameBuilder.MakeLongName(fencer);
			}
		}

		/// <summary>
		/// Update the display with regards to errors and the final score indicator (green/winner)
		/// </summary>
		/// <param name="bUpdateWinners">bUpdateWinners</param>
		private void UpdateForm(bool bUpdateWinners)
		{
			int scoreOldLeft;
			int scoreOldRight;

			//assume no errors
			foreach (PictureBox box in m_errors)
				box.Visible = false;	//no error flag

			// Running totals start at 0, and an empty box is skipped, so each filled box is
			// checked against the last filled one on its side. For example, with 5, blank, 12, 11,
			// leg 4 is flagged because it drops below 12, and 16 in leg 3 would be flagged for
			// passing 15.
			scoreOldLeft = 0;	//no prior scores
			scoreOldRight = 0;

			for (int ii = 0; ii < m_match.NumEncounters; ii++)
			{
				bool bError = false;

				if (m_txtScoreLeft[ii].Text.Length > 0)
				{
					int score;
					// Text that fails to parse gives 0, which is flagged whenever an earlier total
					// on that side is above 0.
					int.TryParse(m_txtScoreLeft[ii].Text, out score);

					//Can the score go up by 5?
					if ((score < scoreOldLeft) || (score > ((ii + 1) * 5)))
					{
						bError = true;
					}
					scoreOldLeft = score;
				}

				if (m_txtScoreRight[ii].Text.Length > 0)
				{
					int score;
					int.TryParse(m_txtScoreRight[ii].Text, out score );

					if ((score < scoreOldRight) || (score > ((ii + 1) * 5)))
					{
						bError = true;
					}
					scoreOldRight = score;
				}

				// One flag per row covers both sides, so the flag does not say which team's score
				// is out of range.
				m_errors[ii].Visible = bError;
			}

			if (bUpdateWinners)
			{
				//Who won the match?
				txtScoreLeft6.ForeColor = Color.Black;
				txtScoreRight6.ForeColor = Color.Black;

				if ((txtScoreLeft6.Text.Length > 0) && (txtScoreRight6.Text.Length > 0))
				{
					int scoreLeft;
					int.TryParse(m_txtScoreLeft[m_txtScoreLeft.Length - 1].Text, out scoreLeft);
					int scoreRight;
					int.TryParse(m_txtScoreRight[m_txtScoreRight.Length - 1].Text, out scoreRight);
					// Equal totals leave both final boxes black, but the event still fires.
					if (scoreLeft > scoreRight)
					{
						txtScoreLeft6.ForeColor = Color.Blue;
						txtScoreRight6.ForeColor = Color.Red;
					}
					else if (scoreRight > scoreLeft)
					{
						txtScoreLeft6.ForeColor = Color.Red;
						txtScoreRight6.ForeColor = Color.Blue;
					}

					if (OnFinalScoreChanged != null)
					{
						OnFinalScoreChanged();
					}
				}
			}

		}

		/// <summary>
		/// Get the scores and the fencers.  -1 for a score means it wasn't recorded.
		/// </summary>
		/// <param name="fencersLeft">fencers on the left</param>
		/// <param name="fencersRight">fencers on the right</param>
		/// <param name="scoresLeft">scores on the left</param>
		/// <param name="scoresRight">scores on the right</param>
		public void GetFencerAndScores(out EventFencer [] fencersLeft, out EventFencer[] fencersRight, out int [] scoresLeft, out int [] scoresRight)
		{
			fencersLeft = new EventFencer[m_match.NumEncounters];
			fencersRight = new EventFencer[m_match.NumEncounters];

			scoresLeft = new int[m_match.NumEncounters];
			scoresRight = new int[m_match.NumEncounters];

			for (int ii = 0; ii < m_match.NumEncounters; ii++)
			{
				EventFencer fencerLeft;
				EventFencer fencerRight;
				int scoreLeft;
				int scoreRight;

				//Except for the last element, the fencers are stored in the encounter
				//Need to do this because the fencer in last encounter may be the sub.

				if (ii < m_match.NumEncounters-1)
				{
					ITeamEncounter encounter = m_match.GetEncounter(ii);

					fencerLeft = encounter.FencerLeft;
					fencerRight = encounter.FencerRight;
				}
				else
				{
					// The last leg reads the on-screen choice, because the reserve may have
					// replaced the fencer stored in the encounter.
					fencerLeft = GetSelectedFencer(m_txtNameLeft[ii],cbNameLeft6);
					fencerRight = GetSelectedFencer(m_txtNameRight[ii],cbNameRight6);
				}

				if (m_txtScoreLeft[ii].Text.Length > 0)
				{
					// A non-empty box that fails to parse returns 0, not -1.
					int.TryParse(m_txtScoreLeft[ii].Text, out scoreLeft );
				}
				else
				{
					scoreLeft = -1;
				}
				scoresLeft[ii] = scoreLeft;

				if (m_txtScoreRight[ii].Text.Length > 0)
				{
					int.TryParse(m_txtScoreRight[ii].Text, out scoreRight );
				}
				else
				{
					scoreRight = -1;
				}
				scoresRight[ii] = scoreRight;

				fencersLeft[ii] = fencerLeft;
				fencersRight[ii] = fencerRight;
			}
		}

		static EventFencer GetSelectedFencer(TextBox txtName, ComboBox cbName)
		{
			// Whichever control is visible decides: the text box when there is no reserve or the
			// panel is read-only, otherwise the combo selection.
			if (txtName.Visible)
			{
				return (EventFencer)txtName.Tag;
			}
			else
				return (EventFencer)cbName.SelectedItem;
		}


		#endregion Implementation

	}
}
