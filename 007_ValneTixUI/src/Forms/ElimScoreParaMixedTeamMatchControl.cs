/*
 * Score-entry control for an elimination bout played as a para mixed team match, linking an
 * embedded team-match score grid, four referee combo boxes and a ParaMixedTeamMatchScorePresenter.
 * The constructor builds the presenter from the base presenter's unit of work and current bout,
 * creates the child controls, and only then fills the referee boxes from the presenter's
 * selections. Each final-score change re-derives the victory flags without prompting, while the
 * public ValidateScores re-derives them with a tie-break prompt and refuses when no side has won.
 * GetScores and PersistNonScoreChanges first let referee changes be logged under FIE rules, and
 * stop if that is cancelled, before handing the per-bout scores to the presenter. The victory and
 * tie flags are shared state that SetScores and ClearScores reset and that GetScores reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Score form for bout committee score entry for a "mixed team match" bout.
	/// </summary>
	class ElimScoreParaMixedTeamMatchControl : ElimScoreControlBase, ITeamMatchView
	{
		/// <summary>
		/// Flag indicating whether the right fencer is the victor in an unresolved tie situation.
		/// </summary>
		private bool			m_bVictoryRight;

		/// <summary>
		/// Flag indicating whether the left fencer is the victor in an unresolved situation.
		/// </summary>
		private bool			m_bVictoryLeft;

		/// <summary>
		/// Flag indicating whether or not the form has an unhandled tie.
		/// </summary>
		private bool			m_bUnhandledTie;

		/// <summary>
		/// Flag indicating whether or not the combo boxes are being updated programmatically.
		/// </summary>
		private bool			m_bUpdatingRefs;

		/// <summary>
		/// Presenter for this view.
		/// </summary>
		private ParaMixedTeamMatchScorePresenter	m_tmPres;


		#region Construction

		/// <summary>
		/// Initializes a new instance of the ElimScoreParaMixedTeamMatchControl class.
		/// </summary>
		/// <param name="pres">Presenter for the form.</param>
		public ElimScoreParaMixedTeamMatchControl( EditElimBoutScorePresenter pres, System.Windows.Forms.Button butNext ) :
			base( pres, butNext )
		{
			// Build presenter
			m_tmPres = new ParaMixedTeamMatchScorePresenter( this, m_pres.UnitOfWork, m_pres.CurBout.ParaMixedTeamMatch, null );

			// Initialize components
			InitializeComponent();

			// Fix fonts
			FontFixer.FixFonts( this );

			// Default control to have its contents selected on Enter
			m_firstScoreBox = teamMatchScoreControl.FirstScoreBox;

			// Initialize bout right, left, and event labels.
			teamMatchScoreControl.Initialize( m_pres.CurBout.ParaMixedTeamMatch, false );

			// Register for events
			teamMatchScoreControl.OnFinalScoreChanged += new ParaMixedTeamMatchScoreControl.FinalScoreChangedFunc( OnFinalScoreChanged );

			// Populate all the referee boxes.
			UpdateReferees( m_tmPres.SelectedReferee1, m_tmPres.SelectedReferee2, m_tmPres.SelectedReferee3, m_tmPres.SelectedReferee4 );
		}

		#endregion

		#region IBoutScoreView Properties

		/// <summary>
		/// Gets or sets a bool differentiating a bout with real entered data from a bye/
		/// blank score.
		/// </summary>
		public override bool ScoreEntryEnabled
		{
			get
			{
				// The value lives only on the embedded score control; this class keeps no copy of
				// it.
				return teamMatchScoreControl.AllowScoreEntry;
			}

			set
			{
				teamMatchScoreControl.AllowScoreEntry = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether or not the form has an unhandled tie.
		/// </summary>
		public override bool HasUnhandledTies
		{
			get
			{
				return m_bUnhandledTie;
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the top fencer withdrawn field.
		/// </summary>
		public override bool TopWithdrawn
		{
			// The withdrawal and black-card properties read and write the inherited check boxes
			// directly, so the check box state is the view state.
			get { return chkTopWithdraw.Checked; }
			set { chkTopWithdraw.Checked = value; }
		}

		/// <summary>
		/// Gets or sets the bottom fencer withdrawn field.
		/// </summary>
		public override bool BotWithdrawn
		{
			get { return chkBotWithdraw.Checked; }
			set { chkBotWithdraw.Checked = value; }
		}

		/// <summary>
		/// Gets or sets the top fencer black card field.
		/// </summary>
		public override bool TopBlackCard
		{
			get { return chkTopExclude.Checked; }
			set { chkTopExclude.Checked = value; }
		}

		/// <summary>
		/// Gets or sets the bottom fencer black card field.
		/// </summary>
		public override bool BotBlackCard
		{
			get { return chkBotExclude.Checked; }
			set { chkBotExclude.Checked = value; }
		}

		/// <summary>
		/// Sets the scratch/no show fields.
		/// </summary>
		public override bool ShowScratchNoShow
		{
			set
			{
				base.ShowScratchNoShow = value;
				// pictureBox6 holds the Absent2 image and is shown or hidden together with the
				// scratch/no-show fields handled by the base class.
				pictureBox6.Visible = value;
			}
		}

		/// <summary>
		/// Sets the scores on the form.
		/// </summary>
		/// <param name="topScores">Score information for the right fencer.</param>
		/// <param name="botScores">Score information for the left fencer.</param>
		public override void SetScores( IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores )
		{
			// Top maps to the right side and bottom to the left. Only the first score of each
			// sequence is read, so First throws if either sequence is empty.
			m_bVictoryRight = topScores.First().Victory;
			m_bVictoryLeft = botScores.First().Victory;
			// Loaded scores already carry their victory flags, so no tie is left pending.
			m_bUnhandledTie = false;

			base.SetScores( topScores, botScores );
		}

		/// <summary>
		/// Clears scores on the form.
		/// </summary>
		public override void ClearScores()
		{
			m_bVictoryRight = false;
			m_bVictoryLeft = false;
			m_bUnhandledTie = false;

			base.ClearScores();
		}

		/// <summary>
		/// Gets the scores from the scoring form.
		/// </summary>
		public override IEnumerable<BoutScore> GetScores()
		{
			// This runs before anything is saved. If the user cancels the FIE change form, null is
			// returned and neither the bout scores nor the tableau scores are written.
			if (!this.ValidateRefChanges())
			{
				return null;
			}

			List<BoutScore> scores = new List<BoutScore>();

			// Get the final scores, which are the only thing used by the event reporter.
			scores.Add( new BoutScore( int.Parse(teamMatchScoreControl.FinalScoreRight), m_bVictoryRight ) );
			// Right comes before left, matching the top/bottom order used by SetScores. The
			// victory flags are the ones last set by ValidateScores, SetScores or ClearScores.
			scores.Add( new BoutScore( int.Parse(teamMatchScoreControl.FinalScoreLeft), m_bVictoryLeft ) );

			// Save the scores into the tableau.
			int[] scoreRight, scoreLeft;
			// The per-bout score arrays are passed to the presenter, while the list returned below
			// carries only the two final totals.
			teamMatchScoreControl.GetScores( out scoreRight, out scoreLeft );

			// No fencer arrays are passed, only the two score arrays.
			m_tmPres.SaveChanges( (EventFencer[])null, (EventFencer[])null, scoreRight, scoreLeft );

			return scores;
		}

		/// <summary>
		/// Persists changes to fields other than scores (e.g. checkbox values)
		/// without closing the form.
		/// </summary>
		/// <returns>True if successful, False if not.</returns>
		public override bool PersistNonScoreChanges()
		{
			// Same cancel rule as GetScores: a cancelled FIE change form returns false before
			// SaveNonScoreChanges is called.
			if (!this.ValidateRefChanges())
			{
				return false;
			}

			// Save the scores into the tableau.
			int[] scoreRight, scoreLeft;
			teamMatchScoreControl.GetScores( out scoreRight, out scoreLeft );

			this.m_tmPres.SaveNonScoreChanges( (EventFencer[])null, (EventFencer[])null, scoreRight, scoreLeft );

			return true;
		}

		/// <summary>
		/// Checks to see if the FIE Change form needs to be invoked in order to log an FIE rule 8.n violation.
		/// </summary>
		/// <returns>True if FIE change form is not required, or is required and the user completes filling it out; False if the user cancels the form.</returns>
		private bool ValidateRefChanges()
		{
			// Without FIE rules no referee change is logged, and saving always goes ahead.
			if (!this.m_pres.UseFIERules)
			{
				return true;
			}

			EliminationBout bout = this.m_pres.CurBout;
			FencingEvent evt = bout.ParentRound.ParentEvent;
			FIEChangeReport refChange = new FIEChangeReport( evt );
			// sTree names the table in each log entry. BoutIndex + 1 is passed, so the bout at
			// index 0 is logged as bout 1.
			String sTree = TreeTableNameBuilder.BuildLongName( bout.ParentTable, true );

			// Each of the four slots compares the bout's stored referee with the presenter's
			// pending selection by reference, and only changed slots are logged. The fourth slot
			// passes true where the others pass false.
			if (bout.Referee1 != this.m_tmPres.SelectedReferee1)
			{
				refChange.LogElimRefereeChange( bout.Referee1, this.m_tmPres.SelectedReferee1, false, sTree, bout.BoutIndex + 1 );
			}
			if (bout.Referee2 != this.m_tmPres.SelectedReferee2)
			{
				refChange.LogElimRefereeChange( bout.Referee2, this.m_tmPres.SelectedReferee2, false, sTree, bout.BoutIndex + 1 );
			}
			if (bout.Referee3 != this.m_tmPres.SelectedReferee3)
			{
				refChange.LogElimRefereeChange( bout.Referee3, this.m_tmPres.SelectedReferee3, false, sTree, bout.BoutIndex + 1 );
			}
			if (bout.Referee4 != this.m_tmPres.SelectedReferee4)
			{
				refChange.LogElimRefereeChange( bout.Referee4, this.m_tmPres.SelectedReferee4, true, sTree, bout.BoutIndex + 1 );
			}

			// If no slot changed, the form is not shown and the save goes ahead.
			if (refChange.Changes.Any())
			{
				if (!UIUtil.ShowFIEChangeReportForm( refChange ))
				{
					return false;
				}

				// The change is recorded on the event only after the user completes the form,
				// using the change type and reason read back from the report.
				evt.AddFIEChange( refChange.ChangeType, refChange.Changes, refChange.Reason );
			}

			return true;
		}

		#region Score Events

		private void OnFinalScoreChanged()
		{
			// Ties are ignored here so that editing scores never opens the tie-break dialog. The
			// tie flag is still set, so HasUnhandledTies reflects it.
			ValidateScores( true );
		}

		#endregion

		public void UpdateReferees( Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4 )
		{
			// Changing items and selections below raises SelectedIndexChanged. This flag makes
			// that handler return, so these programmatic changes are not sent back to the
			// presenter.
			m_bUpdatingRefs = true;

			// Mark updating now that we're cross-populating the refs in the combo boxes.
			Round round = m_tmPres.Round;
			NameBuilder nb = new NameBuilder();
			List<RefereeViewModel> refs = new List<RefereeViewModel>();

			// Sort roundEventRefs by last name
			foreach (Referee rr in from rr in round.RoundRefs orderby rr.Person.LastName select rr)
			{
				// Each referee of the round becomes one view model shared by all four boxes,
				// ordered by last name, so a given referee sits at the same index in every box.
				refs.Add( new RefereeViewModel( rr, round.ParentEvent.Weapon, nb, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed ) );
			}

			// Every box gets the same layout: index 0 is blank, then the referees, then the
			// new-referee entry as the last item. cbReferee_SelectedIndexChanged detects that
			// entry by its position.
			cbReferee1.Items.Clear();
			cbReferee2.Items.Clear();
			cbReferee3.Items.Clear();
			cbReferee4.Items.Clear();

			// First item is blank.
			cbReferee1.Items.Add( "" );
			cbReferee2.Items.Add( "" );
			cbReferee3.Items.Add( "" );
			cbReferee4.Items.Add( "" );

			// Add all the refs to all the boxes.
			foreach (RefereeViewModel r in refs)
			{
				cbReferee1.Items.Add( r );
				cbReferee2.Items.Add( r );
				cbReferee3.Items.Add( r );
				cbReferee4.Items.Add( r );
			}

			// Last item is new referee object.
			cbReferee1.Items.Add( Strings.General_NewReferee );
			cbReferee2.Items.Add( Strings.General_NewReferee );
			cbReferee3.Items.Add( Strings.General_NewReferee );
			cbReferee4.Items.Add( Strings.General_NewReferee );

			// A selection whose ID is not among the round's referees gives null, so the box is
			// left without a selection. More than one referee with that ID makes SingleOrDefault
			// throw. The same rules hold for the other three slots.
			RefereeViewModel rvm1 = ( selRef1 == null ) ? null : refs.SingleOrDefault( rr => rr.ID == selRef1.ID );
			if (selRef1 == null)
			{
				cbReferee1.SelectedIndex = 0;
			}
			else
			{
				cbReferee1.SelectedItem = rvm1;
			}

			RefereeViewModel rvm2 = ( selRef2 == null ) ? null : refs.SingleOrDefault( rr => rr.ID == selRef2.ID );
			if (selRef2 == null)
			{
				cbReferee2.SelectedIndex = 0;
			}
			else
			{
				cbReferee2.SelectedItem = rvm2;
			}

			RefereeViewModel rvm3 = ( selRef3 == null ) ? null : refs.SingleOrDefault( rr => rr.ID == selRef3.ID );
			if (selRef3 == null)
			{
				cbReferee3.SelectedIndex = 0;
			}
			else
			{
				cbReferee3.SelectedItem = rvm3;
			}

			RefereeViewModel rvm4 = ( selRef4 == null ) ? null : refs.SingleOrDefault( rr => rr.ID == selRef4.ID );
			if (selRef4 == null)
			{
				cbReferee4.SelectedIndex = 0;
			}
			else
			{
				cbReferee4.SelectedItem = rvm4;
			}

			// The handler is re-enabled only after all four selections are in place.
			m_bUpdatingRefs = false;
		}

		/// <summary>
		/// Opens a referee editor to allow the committee to add someone to the refs lists.
		/// </summary>
		/// <param name="uow">Unit of work to which to add the new referee.  Should be the presenter's unit of work.</param>
		/// <param name="t">Current tournament in which the referee should be able to officiate</param>
		/// <returns>Null if no changes, or all referees to add.</returns>
		public IEnumerable<Person> GetNewReferees( IUnitOfWork uow, Tournament t )
		{
			AddRefereeForm refAdd = new AddRefereeForm( uow, t );
			using (refAdd)
			{
				// Any result other than Cancel returns the dialog's RefereesToAdd. The using block
				// disposes the dialog on both paths.
				if (refAdd.ShowDialog() == DialogResult.Cancel)
				{
					return null;
				}

				// Copy the referee and add it to the list.
				return refAdd.RefereesToAdd;
			}
		}

		public void ShowNoTiesAllowed()
		{
		}

		/// <summary>
		/// Handle the format event to determine how the referee will be represented in the combo.
		/// </summary>
		private void cbReferee_Format( object sender, ListControlConvertEventArgs e )
		{
			// The blank and new-referee entries are strings, so the cast gives null and their text
			// is shown unchanged. Referees are formatted according to the event's FIE-rule
			// setting.
			RefereeViewModel rr = e.ListItem as RefereeViewModel;

			if (rr != null)
			{
				e.Value = RefereeFormatter.Format( rr, false, false, this.m_pres.UseFIERules, true, false );
			}
		}

		/// <summary>
		/// Handle the event for the combo box in which an official select a referee for the round
		/// </summary>
		private void cbReferee_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Ignore cross-population changes.
			if (m_bUpdatingRefs)
				return;

			ComboBox cbBox = sender as ComboBox;
			if (cbBox == null)
				return;

			long id;
			// bNew tells the presenter that the ID came from OnNewReferee and not from an existing
			// list entry.
			bool bNew = false;

			// Check for new referee
			if (cbBox.SelectedIndex == cbBox.Items.Count - 1)
			{
				// Invoke new referee code.
				id = m_tmPres.OnNewReferee();

				// Mark as new person (won't include phone lookup)
				bNew = true;
			}
			else
			{
				// The blank entry is a string, so rvm is null and 0 is passed as the ID.
				RefereeViewModel rvm = cbBox.SelectedItem as RefereeViewModel;

				// Blank value.
				id = ( rvm == null ) ? 0 : rvm.ID;
			}

			// Only the four referee boxes are wired to this handler, so the final else branch
			// handles cbReferee4.
			if (sender == cbReferee1)
			{
				m_tmPres.OnChangeReferee1( id, bNew );
			}
			else if (sender == cbReferee2)
			{
				m_tmPres.OnChangeReferee2( id, bNew );
			}
			else if (sender == cbReferee3)
			{
				m_tmPres.OnChangeReferee3( id, bNew );
			}
			else
			{
				m_tmPres.OnChangeReferee4( id, bNew );
			}
		}

		#region IBoutScoreView Methods

		/// <summary>
		/// Determines if the data in the form is valid and prompts the user if it's not.
		/// </summary>
		/// <returns>True if the data matches validation rules, false if not.</returns>
		public override bool ValidateScores()
		{
			// This runs the prompting variant first, so a tie opens the tie-break dialog here, and
			// the flags it leaves decide the result.
			this.ValidateScores( false );

			// Neither flag is set when a score is empty, when either score is above 20, or when
			// the user cancels the tie-break dialog. Example: a 15-15 tie that is cancelled leaves
			// both flags false, so the message shows and focus returns to the first score box.
			if (!m_bVictoryRight && !m_bVictoryLeft)
			{
				MessageBox.Show( Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle );
				teamMatchScoreControl.FirstScoreBox.Select();
				return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Validate the final scores and prompt for a tie breaker when they're tied.
		/// </summary>
		/// <param name="bIgnoreTies">True to leave a tie unhandled without prompting.</param>
		private void ValidateScores( bool bIgnoreTies )
		{
			// Both flags start false on each call, so any early exit leaves no victor.
			m_bVictoryRight = false;
			m_bVictoryLeft = false;

			string right = teamMatchScoreControl.FinalScoreRight;
			string left = teamMatchScoreControl.FinalScoreLeft;

			// If either final score is empty, nothing else runs and m_bUnhandledTie keeps its
			// previous value.
			if (right.Length > 0 && left.Length > 0)
			{
				int scoreRight = int.Parse( right );
				int scoreLeft = int.Parse( left );

				// Don't allow victor determination when either fencer has more than 20.
				if (scoreRight > 20 || scoreLeft > 20)
				{
					// Example: 21-10 returns here with no victor, and the tie flag is left
					// unchanged.
					return;
				}

				// Valid score.
				if (scoreRight > scoreLeft)
				{
					// Example: right 12 against left 9 gives the right side the victory and clears
					// any pending tie.
					m_bVictoryRight = true;
					m_bVictoryLeft = false;
					m_bUnhandledTie = false;
				}
				else if (scoreRight < scoreLeft)
				{
					m_bVictoryRight = false;
					m_bVictoryLeft = true;
					m_bUnhandledTie = false;
				}
				else
				{
					// The tie is marked as unhandled before any prompt, so it stays marked if the
					// prompt is skipped or cancelled.
					m_bUnhandledTie = true;

					if (!bIgnoreTies)
					{
						// The dialog is given both name labels and the tied score.
						BreakTieForm tieForm = new BreakTieForm( lblName1.Text, lblName2.Text, scoreRight );
						using (tieForm)
						{
							DialogResult result = tieForm.ShowDialog();
							if (result != DialogResult.Cancel)
							{
								// Yes gives the right side the victory and No gives it to the
								// left. Cancel skips this block, so the tie stays unhandled with
								// no victor.
								bool bAnswer = (result == DialogResult.Yes);
								m_bVictoryRight = bAnswer;
								m_bVictoryLeft = !bAnswer;
								m_bUnhandledTie = false;
							}
						}
					}
				}
			}
		}

		#region Windows Forms Code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// This child control provides the final scores and per-bout arrays read above, and raises
		/// OnFinalScoreChanged when a final score changes.
		/// </summary>
		private ParaMixedTeamMatchScoreControl teamMatchScoreControl;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox4;
		/// <summary>
		/// The four referee boxes share the same Format and SelectedIndexChanged handlers, which
		/// are wired in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ComboBox cbReferee2;
		private System.Windows.Forms.ComboBox cbReferee1;
		private System.Windows.Forms.ComboBox cbReferee3;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbReferee4;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the base class handles the rest of the
			// cleanup.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimScoreParaMixedTeamMatchControl));
			this.teamMatchScoreControl = new ValneTix.UI.Forms.ParaMixedTeamMatchScoreControl();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.cbReferee2 = new System.Windows.Forms.ComboBox();
			this.cbReferee1 = new System.Windows.Forms.ComboBox();
			this.cbReferee3 = new System.Windows.Forms.ComboBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cbReferee4 = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			this.SuspendLayout();
			// 
			// lblReferee
			// 
			resources.ApplyResources(this.lblReferee, "lblReferee");
			this.helpProvider1.SetHelpKeyword(this.lblReferee, resources.GetString("lblReferee.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.lblReferee, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblReferee.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lblReferee, resources.GetString("lblReferee.HelpString"));
			this.helpProvider1.SetShowHelp(this.lblReferee, ((bool)(resources.GetObject("lblReferee.ShowHelp"))));
			this.toolTip1.SetToolTip(this.lblReferee, resources.GetString("lblReferee.ToolTip"));
			// 
			// cbReferee
			// 
			resources.ApplyResources(this.cbReferee, "cbReferee");
			this.helpProvider1.SetHelpKeyword(this.cbReferee, resources.GetString("cbReferee.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbReferee, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbReferee, resources.GetString("cbReferee.HelpString"));
			this.helpProvider1.SetShowHelp(this.cbReferee, ((bool)(resources.GetObject("cbReferee.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbReferee, resources.GetString("cbReferee.ToolTip"));
			// 
			// lblVs
			// 
			resources.ApplyResources(this.lblVs, "lblVs");
			this.helpProvider1.SetHelpKeyword(this.lblVs, resources.GetString("lblVs.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.lblVs, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblVs.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lblVs, resources.GetString("lblVs.HelpString"));
			this.helpProvider1.SetShowHelp(this.lblVs, ((bool)(resources.GetObject("lblVs.ShowHelp"))));
			this.toolTip1.SetToolTip(this.lblVs, resources.GetString("lblVs.ToolTip"));
			// 
			// lblName2
			// 
			resources.ApplyResources(this.lblName2, "lblName2");
			this.helpProvider1.SetHelpKeyword(this.lblName2, resources.GetString("lblName2.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.lblName2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblName2.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lblName2, resources.GetString("lblName2.HelpString"));
			this.helpProvider1.SetShowHelp(this.lblName2, ((bool)(resources.GetObject("lblName2.ShowHelp"))));
			this.toolTip1.SetToolTip(this.lblName2, resources.GetString("lblName2.ToolTip"));
			// 
			// lblName1
			// 
			resources.ApplyResources(this.lblName1, "lblName1");
			this.helpProvider1.SetHelpKeyword(this.lblName1, resources.GetString("lblName1.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.lblName1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblName1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lblName1, resources.GetString("lblName1.HelpString"));
			this.helpProvider1.SetShowHelp(this.lblName1, ((bool)(resources.GetObject("lblName1.ShowHelp"))));
			this.toolTip1.SetToolTip(this.lblName1, resources.GetString("lblName1.ToolTip"));
			// 
			// chkTopWithdraw
			// 
			resources.ApplyResources(this.chkTopWithdraw, "chkTopWithdraw");
			this.helpProvider1.SetHelpKeyword(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkTopWithdraw, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopWithdraw.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkTopWithdraw, ((bool)(resources.GetObject("chkTopWithdraw.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.ToolTip"));
			// 
			// chkTopExclude
			// 
			resources.ApplyResources(this.chkTopExclude, "chkTopExclude");
			this.helpProvider1.SetHelpKeyword(this.chkTopExclude, resources.GetString("chkTopExclude.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkTopExclude, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopExclude.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkTopExclude, resources.GetString("chkTopExclude.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkTopExclude, ((bool)(resources.GetObject("chkTopExclude.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkTopExclude, resources.GetString("chkTopExclude.ToolTip"));
			// 
			// chkBotExclude
			// 
			resources.ApplyResources(this.chkBotExclude, "chkBotExclude");
			this.helpProvider1.SetHelpKeyword(this.chkBotExclude, resources.GetString("chkBotExclude.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkBotExclude, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotExclude.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkBotExclude, resources.GetString("chkBotExclude.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkBotExclude, ((bool)(resources.GetObject("chkBotExclude.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkBotExclude, resources.GetString("chkBotExclude.ToolTip"));
			// 
			// chkBotWithdraw
			// 
			resources.ApplyResources(this.chkBotWithdraw, "chkBotWithdraw");
			this.helpProvider1.SetHelpKeyword(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkBotWithdraw, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotWithdraw.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkBotWithdraw, ((bool)(resources.GetObject("chkBotWithdraw.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.ToolTip"));
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.helpProvider1.SetHelpKeyword(this.pictureBox2, resources.GetString("pictureBox2.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox2.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox2, resources.GetString("pictureBox2.HelpString"));
			this.helpProvider1.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
			this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.helpProvider1.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
			this.helpProvider1.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
			this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			// 
			// helpProvider1
			// 
			resources.ApplyResources(this.helpProvider1, "helpProvider1");
			// 
			// chkTopScratch
			// 
			resources.ApplyResources(this.chkTopScratch, "chkTopScratch");
			this.helpProvider1.SetHelpKeyword(this.chkTopScratch, resources.GetString("chkTopScratch.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkTopScratch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopScratch.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkTopScratch, resources.GetString("chkTopScratch.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkTopScratch, ((bool)(resources.GetObject("chkTopScratch.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkTopScratch, resources.GetString("chkTopScratch.ToolTip"));
			// 
			// chkBotScratch
			// 
			resources.ApplyResources(this.chkBotScratch, "chkBotScratch");
			this.helpProvider1.SetHelpKeyword(this.chkBotScratch, resources.GetString("chkBotScratch.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.chkBotScratch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotScratch.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkBotScratch, resources.GetString("chkBotScratch.HelpString"));
			this.helpProvider1.SetShowHelp(this.chkBotScratch, ((bool)(resources.GetObject("chkBotScratch.ShowHelp"))));
			this.toolTip1.SetToolTip(this.chkBotScratch, resources.GetString("chkBotScratch.ToolTip"));
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.helpProvider1.SetHelpKeyword(this.pictureBox3, resources.GetString("pictureBox3.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox3.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox3, resources.GetString("pictureBox3.HelpString"));
			this.helpProvider1.SetShowHelp(this.pictureBox3, ((bool)(resources.GetObject("pictureBox3.ShowHelp"))));
			this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
			// 
			// lblVideo
			// 
			resources.ApplyResources(this.lblVideo, "lblVideo");
			this.helpProvider1.SetHelpKeyword(this.lblVideo, resources.GetString("lblVideo.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.lblVideo, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblVideo.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lblVideo, resources.GetString("lblVideo.HelpString"));
			this.helpProvider1.SetShowHelp(this.lblVideo, ((bool)(resources.GetObject("lblVideo.ShowHelp"))));
			this.toolTip1.SetToolTip(this.lblVideo, resources.GetString("lblVideo.ToolTip"));
			// 
			// cbVideo
			// 
			resources.ApplyResources(this.cbVideo, "cbVideo");
			this.helpProvider1.SetHelpKeyword(this.cbVideo, resources.GetString("cbVideo.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbVideo, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbVideo.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbVideo, resources.GetString("cbVideo.HelpString"));
			this.helpProvider1.SetShowHelp(this.cbVideo, ((bool)(resources.GetObject("cbVideo.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbVideo, resources.GetString("cbVideo.ToolTip"));
			// 
			// teamMatchScoreControl
			// 
			resources.ApplyResources(this.teamMatchScoreControl, "teamMatchScoreControl");
			this.teamMatchScoreControl.AllowScoreEntry = true;
			this.helpProvider1.SetHelpKeyword(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.teamMatchScoreControl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("teamMatchScoreControl.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpString"));
			this.teamMatchScoreControl.Name = "teamMatchScoreControl";
			this.helpProvider1.SetShowHelp(this.teamMatchScoreControl, ((bool)(resources.GetObject("teamMatchScoreControl.ShowHelp"))));
			this.toolTip1.SetToolTip(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.ToolTip"));
			// 
			// pictureBox5
			// 
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.helpProvider1.SetHelpKeyword(this.pictureBox5, resources.GetString("pictureBox5.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox5.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox5, resources.GetString("pictureBox5.HelpString"));
			this.pictureBox5.Image = global::ValneTix.UI.Properties.Graphics.Medical;
			this.pictureBox5.Name = "pictureBox5";
			this.helpProvider1.SetShowHelp(this.pictureBox5, ((bool)(resources.GetObject("pictureBox5.ShowHelp"))));
			this.pictureBox5.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.helpProvider1.SetHelpKeyword(this.pictureBox4, resources.GetString("pictureBox4.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox4.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox4, resources.GetString("pictureBox4.HelpString"));
			this.pictureBox4.Image = global::ValneTix.UI.Properties.Graphics.BlackCard;
			this.pictureBox4.Name = "pictureBox4";
			this.helpProvider1.SetShowHelp(this.pictureBox4, ((bool)(resources.GetObject("pictureBox4.ShowHelp"))));
			this.pictureBox4.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
			// 
			// cbReferee2
			// 
			resources.ApplyResources(this.cbReferee2, "cbReferee2");
			this.cbReferee2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee2.FormattingEnabled = true;
			this.helpProvider1.SetHelpKeyword(this.cbReferee2, resources.GetString("cbReferee2.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbReferee2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee2.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbReferee2, resources.GetString("cbReferee2.HelpString"));
			this.cbReferee2.Name = "cbReferee2";
			this.helpProvider1.SetShowHelp(this.cbReferee2, ((bool)(resources.GetObject("cbReferee2.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbReferee2, resources.GetString("cbReferee2.ToolTip"));
			this.cbReferee2.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee2.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			// 
			// cbReferee1
			// 
			resources.ApplyResources(this.cbReferee1, "cbReferee1");
			this.cbReferee1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee1.FormattingEnabled = true;
			this.helpProvider1.SetHelpKeyword(this.cbReferee1, resources.GetString("cbReferee1.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbReferee1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbReferee1, resources.GetString("cbReferee1.HelpString"));
			this.cbReferee1.Name = "cbReferee1";
			this.helpProvider1.SetShowHelp(this.cbReferee1, ((bool)(resources.GetObject("cbReferee1.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbReferee1, resources.GetString("cbReferee1.ToolTip"));
			this.cbReferee1.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			// 
			// cbReferee3
			// 
			resources.ApplyResources(this.cbReferee3, "cbReferee3");
			this.cbReferee3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee3.FormattingEnabled = true;
			this.helpProvider1.SetHelpKeyword(this.cbReferee3, resources.GetString("cbReferee3.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbReferee3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee3.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbReferee3, resources.GetString("cbReferee3.HelpString"));
			this.cbReferee3.Name = "cbReferee3";
			this.helpProvider1.SetShowHelp(this.cbReferee3, ((bool)(resources.GetObject("cbReferee3.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbReferee3, resources.GetString("cbReferee3.ToolTip"));
			this.cbReferee3.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee3.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			// 
			// pictureBox6
			// 
			resources.ApplyResources(this.pictureBox6, "pictureBox6");
			this.helpProvider1.SetHelpKeyword(this.pictureBox6, resources.GetString("pictureBox6.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.pictureBox6, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox6.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.pictureBox6, resources.GetString("pictureBox6.HelpString"));
			this.pictureBox6.Image = global::ValneTix.UI.Properties.Graphics.Absent2;
			this.pictureBox6.Name = "pictureBox6";
			this.helpProvider1.SetShowHelp(this.pictureBox6, ((bool)(resources.GetObject("pictureBox6.ShowHelp"))));
			this.pictureBox6.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
			this.label1.Name = "label1";
			this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.helpProvider1.SetHelpKeyword(this.label2, resources.GetString("label2.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label2, resources.GetString("label2.HelpString"));
			this.label2.Name = "label2";
			this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.helpProvider1.SetHelpKeyword(this.label3, resources.GetString("label3.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label3, resources.GetString("label3.HelpString"));
			this.label3.Name = "label3";
			this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.helpProvider1.SetHelpKeyword(this.label4, resources.GetString("label4.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label4.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label4, resources.GetString("label4.HelpString"));
			this.label4.Name = "label4";
			this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
			this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			// 
			// cbReferee4
			// 
			resources.ApplyResources(this.cbReferee4, "cbReferee4");
			this.cbReferee4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee4.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee4.FormattingEnabled = true;
			this.helpProvider1.SetHelpKeyword(this.cbReferee4, resources.GetString("cbReferee4.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.cbReferee4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee4.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.cbReferee4, resources.GetString("cbReferee4.HelpString"));
			this.cbReferee4.Name = "cbReferee4";
			this.helpProvider1.SetShowHelp(this.cbReferee4, ((bool)(resources.GetObject("cbReferee4.ShowHelp"))));
			this.toolTip1.SetToolTip(this.cbReferee4, resources.GetString("cbReferee4.ToolTip"));
			this.cbReferee4.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee4.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			// 
			// ElimScoreParaMixedTeamMatchControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.teamMatchScoreControl);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cbReferee4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.cbReferee3);
			this.Controls.Add(this.cbReferee1);
			this.Controls.Add(this.cbReferee2);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pictureBox5);
			this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Name = "ElimScoreParaMixedTeamMatchControl";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Controls.SetChildIndex(this.cbReferee, 0);
			this.Controls.SetChildIndex(this.lblVideo, 0);
			this.Controls.SetChildIndex(this.cbVideo, 0);
			this.Controls.SetChildIndex(this.pictureBox5, 0);
			this.Controls.SetChildIndex(this.pictureBox4, 0);
			this.Controls.SetChildIndex(this.cbReferee2, 0);
			this.Controls.SetChildIndex(this.cbReferee1, 0);
			this.Controls.SetChildIndex(this.cbReferee3, 0);
			this.Controls.SetChildIndex(this.pictureBox6, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.cbReferee4, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.lblName1, 0);
			this.Controls.SetChildIndex(this.lblName2, 0);
			this.Controls.SetChildIndex(this.lblVs, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.chkTopWithdraw, 0);
			this.Controls.SetChildIndex(this.pictureBox2, 0);
			this.Controls.SetChildIndex(this.lblReferee, 0);
			this.Controls.SetChildIndex(this.chkTopExclude, 0);
			this.Controls.SetChildIndex(this.chkBotWithdraw, 0);
			this.Controls.SetChildIndex(this.chkBotExclude, 0);
			this.Controls.SetChildIndex(this.pictureBox3, 0);
			this.Controls.SetChildIndex(this.chkTopScratch, 0);
			this.Controls.SetChildIndex(this.chkBotScratch, 0);
			this.Controls.SetChildIndex(this.teamMatchScoreControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
