/*
 * Provides a WinForms control for entering one elimination bout score pair, with a top and a
 * bottom numeric text box. A shared KeyPress handler admits only digits and backspace, and it
 * moves focus forward on separator keys. It also swallows any scanner sequence running from STX to
 * CR. Leaving either box runs a validation pass that lets ties through, derives the victory flags
 * from the two numbers, and colors the winner blue and the loser red. The public ValidateScores
 * reruns that pass with the tie dialog and then requires a winner. GetScores rebuilds the pair
 * from the text and those flags, so the flags must be current before it is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using JetBrains.Annotations;
using log4net;

namespace ValneTix.UI.Forms
{
	internal class ElimScoreSingleControl : ElimScoreControlBase
	{
		/// <summary>
		/// Top and bottom victory flags, with at most one true; only SetScores, ClearScores and
		/// validation change them.
		/// </summary>
		private bool					m_bTopVictory;
		private bool					m_bBotVictory;
		/// <summary>
		/// True when both scores are equal and no winner has been picked in the tie dialog.
		/// </summary>
		private bool					m_bUnhandledTie;
		/// <summary>
		/// Shared by both score boxes because they use the same KeyPress handler; set on STX and
		/// cleared on CR.
		/// </summary>
		private bool					m_bIgnoreUntilCR;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox	txtBotScore;
		private System.Windows.Forms.TextBox	txtTopScore;
		private System.Windows.Forms.Button butPBlack;

        /// <summary>
        /// InitializeComponent must run first so the text boxes exist before fonts are fixed and
        /// the first box is cached; the designer sets cbVideo's TabStop to false, and the
        /// constructor turns it back on.
        /// </summary>
        public ElimScoreSingleControl(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

			// Fix up the fonts
			FontFixer.FixFonts(this);

            // Cache a reference to the 1st score box
            m_firstScoreBox = txtTopScore;

            // And let the video combo box appear in the tab order
            cbVideo.TabStop = true;
        }

        public override bool ScoreEntryEnabled
        {
            // Reports enabled only when both boxes are enabled.
            get { return txtTopScore.Enabled && txtBotScore.Enabled; }
            set
            {
                if (value)
                {
                    txtTopScore.Enabled = true;
                    txtBotScore.Enabled = true;
                }
                else
                {
                    // Disabling wipes the entered text but leaves the victory flags as they were.
                    txtTopScore.Text = "";
                    txtBotScore.Text = "";
                    txtTopScore.Enabled = false;
                    txtBotScore.Enabled = false;
                }
            }
        }

        public override bool HasUnhandledTies
        {
            get { return m_bUnhandledTie; }
        }

        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            // Only the first element of each sequence is used, and an empty sequence makes First
            // throw.
            txtTopScore.Text = topScores.First().ToString();
            m_bTopVictory = topScores.First().Victory;
            txtBotScore.Text = botScores.First().ToString();
            m_bBotVictory = botScores.First().Victory;
            // Loaded scores carry explicit victory flags, so no tie is left pending.
            m_bUnhandledTie = false;
            UpdateScoreColors();
            base.SetScores(topScores, botScores);
        }

        public override void ClearScores()
        {
            txtTopScore.Text = "";
            txtBotScore.Text = "";
            m_bTopVictory = false;
            m_bBotVictory = false;
            m_bUnhandledTie = false;
            UpdateScoreColors();
            base.ClearScores();
        }

        public override IEnumerable<BoutScore> GetScores()
        {
            // Top comes first, then bottom; int.Parse throws on blank text, for example right
            // after ClearScores.
            return new List<BoutScore> { new BoutScore(int.Parse(txtTopScore.Text), m_bTopVictory), new BoutScore(int.Parse(txtBotScore.Text), m_bBotVictory) };
        }

        /// <summary>
        /// Leave handler shared by both score boxes.
        /// </summary>
        private void txtScore_Leave(object sender, System.EventArgs e)
        {
            CheckScoreOverMax(sender as TextBox);
            ValidateScores(true);       // In ties with no tie card - wait for the referee to answer before committing to a winner
        }

        [UsedImplicitly]
        protected override void txtScore_KeyUp(object sender, KeyEventArgs e)
        {
            base.txtScore_KeyUp(sender, e);
        }

        private void txtScore_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Control ctl = (Control)sender;

            // Scanner input starts with STX - ignore everything up to the CR
            if (e.KeyChar == (char)2) // Ctrl-B (STX)
            {
                m_bIgnoreUntilCR = true;
                e.Handled = true;
                return;
            }

            // Every character inside a scanner sequence is swallowed, including the closing CR, so
            // STX,1,2,CR types nothing.
            if (m_bIgnoreUntilCR)
            {
                // Stop ignoring after the CR
                if (e.KeyChar == (char)13)
                    m_bIgnoreUntilCR = false;
                e.Handled = true;
                return;
            }

            // Only allow numeric input into these fields
            if ("0123456789\b".IndexOf(e.KeyChar) == -1) // \b is backspace
            {
                // Move forward one field on a slash, asterisk, minus, plus or period
                if ("/*-+.".IndexOf(e.KeyChar) != -1)
                {
                    // Forward, tab stops only, no nesting and no wrap, so the last control keeps
                    // focus.
                    SelectNextControl(ctl, true, true, false, false);
                }

                // Separator keys and every other non-digit are swallowed, not typed.
                e.Handled = true;
                return;
            }

            // Typing a score resets the score to default color
            txtTopScore.ForeColor = Color.Black;
            txtBotScore.ForeColor = Color.Black;
        }

        private void butPBlack_Click(object sender, EventArgs e)
        {
            // Show some information about pblack
            UIUtil.ShowInfo(Strings.ElimScoreControl_PBlack1 + "\n\n" + Strings.ElimScoreControl_PBlack2 + "\n\n" + Strings.ElimScoreControl_PBlack3, Strings.ElimScoreControl_PBlackTitle);
        }

        /// <summary>
        /// Returns false when no winner results, for example when a box is blank or the tie dialog
        /// is cancelled, and focus goes back to the top box.
        /// </summary>
        public override bool ValidateScores()
        {
            ValidateScores(false);

            if (!m_bTopVictory && !m_bBotVictory)
            {
				MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle);
                txtTopScore.Select();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The flags are cleared first, so a blank box leaves no winner, while m_bUnhandledTie
        /// keeps its earlier value.
        /// </summary>
        private void ValidateScores(bool bIgnoreTies)
        {
            m_bTopVictory = false;
            m_bBotVictory = false;

            string szTop = txtTopScore.Text.Trim();
            string szBot = txtBotScore.Text.Trim();

            if (szTop.Length > 0 && szBot.Length > 0)
            {
                int nTop = int.Parse(szTop);
                int nBot = int.Parse(szBot);

                // For example, 5 against 3 makes the top the winner and clears any pending tie.
                if (nTop > nBot)
                {
                    m_bTopVictory = true;
                    m_bBotVictory = false;
                    m_bUnhandledTie = false;
                }
                else if (nTop < nBot)
                {
                    m_bTopVictory = false;
                    m_bBotVictory = true;
                    m_bUnhandledTie = false;
                }
                else
                {
                    // With equal scores such as 4 to 4 and bIgnoreTies true (the Leave path), the
                    // tie stays flagged with neither side winning.
                    m_bUnhandledTie = true;

                    // This is a tie - ask who won
                    if (!bIgnoreTies)
                    {
                        using (BreakTieForm f = new BreakTieForm(lblName1.Text, lblName2.Text, nTop))
                        {
                            DialogResult result = f.ShowDialog();
                            if (result != DialogResult.Cancel)
                            {
                                // Yes gives the top the win, and any other result that is not
                                // Cancel gives it to the bottom.
                                bool bTopWins = result == DialogResult.Yes;
                                m_bTopVictory = bTopWins;
                                m_bBotVictory = !bTopWins;
                                m_bUnhandledTie = false;
                            }
                        }
                    }
                }
            }

            UpdateScoreColors();
        }

        /// <summary>
        /// Black means no decided winner, which includes an unresolved tie.
        /// </summary>
        private void UpdateScoreColors()
        {
            if (m_bTopVictory)
            {
                txtTopScore.ForeColor = Color.Blue;
                txtBotScore.ForeColor = Color.Red;
            }
            else if (m_bBotVictory)
            {
                txtTopScore.ForeColor = Color.Red;
                txtBotScore.ForeColor = Color.Blue;
            }
            else
            {
                txtTopScore.ForeColor = Color.Black;
                txtBotScore.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing is true, and the base class
            // always gets the call.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimScoreSingleControl));
            this.txtBotScore = new System.Windows.Forms.TextBox();
            this.txtTopScore = new System.Windows.Forms.TextBox();
            this.butPBlack = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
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
            this.cbVideo.TabStop = false;
            this.toolTip1.SetToolTip(this.cbVideo, resources.GetString("cbVideo.ToolTip"));
            // 
            // txtBotScore
            // 
            resources.ApplyResources(this.txtBotScore, "txtBotScore");
            this.helpProvider1.SetHelpKeyword(this.txtBotScore, resources.GetString("txtBotScore.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.txtBotScore, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtBotScore.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtBotScore, resources.GetString("txtBotScore.HelpString"));
            this.txtBotScore.Name = "txtBotScore";
            this.helpProvider1.SetShowHelp(this.txtBotScore, ((bool)(resources.GetObject("txtBotScore.ShowHelp"))));
            this.toolTip1.SetToolTip(this.txtBotScore, resources.GetString("txtBotScore.ToolTip"));
            this.txtBotScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScore_KeyPress);
            this.txtBotScore.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtScore_KeyUp);
            this.txtBotScore.Leave += new System.EventHandler(this.txtScore_Leave);
            // 
            // txtTopScore
            // 
            resources.ApplyResources(this.txtTopScore, "txtTopScore");
            this.helpProvider1.SetHelpKeyword(this.txtTopScore, resources.GetString("txtTopScore.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.txtTopScore, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtTopScore.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtTopScore, resources.GetString("txtTopScore.HelpString"));
            this.txtTopScore.Name = "txtTopScore";
            this.helpProvider1.SetShowHelp(this.txtTopScore, ((bool)(resources.GetObject("txtTopScore.ShowHelp"))));
            this.toolTip1.SetToolTip(this.txtTopScore, resources.GetString("txtTopScore.ToolTip"));
            this.txtTopScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScore_KeyPress);
            this.txtTopScore.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtScore_KeyUp);
            this.txtTopScore.Leave += new System.EventHandler(this.txtScore_Leave);
            // 
            // butPBlack
            // 
            resources.ApplyResources(this.butPBlack, "butPBlack");
            this.helpProvider1.SetHelpKeyword(this.butPBlack, resources.GetString("butPBlack.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.butPBlack, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("butPBlack.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.butPBlack, resources.GetString("butPBlack.HelpString"));
            this.butPBlack.Image = global::ValneTix.UI.Properties.Graphics.BlackCard;
            this.butPBlack.Name = "butPBlack";
            this.helpProvider1.SetShowHelp(this.butPBlack, ((bool)(resources.GetObject("butPBlack.ShowHelp"))));
            this.butPBlack.TabStop = false;
            this.toolTip1.SetToolTip(this.butPBlack, resources.GetString("butPBlack.ToolTip"));
            this.butPBlack.UseVisualStyleBackColor = true;
            this.butPBlack.Click += new System.EventHandler(this.butPBlack_Click);
            // 
            // ElimScoreSingleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butPBlack);
            this.Controls.Add(this.txtBotScore);
            this.Controls.Add(this.txtTopScore);
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "ElimScoreSingleControl";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Controls.SetChildIndex(this.lblVideo, 0);
            this.Controls.SetChildIndex(this.cbVideo, 0);
            this.Controls.SetChildIndex(this.cbReferee, 0);
            this.Controls.SetChildIndex(this.lblReferee, 0);
            this.Controls.SetChildIndex(this.txtTopScore, 0);
            this.Controls.SetChildIndex(this.pictureBox3, 0);
            this.Controls.SetChildIndex(this.chkBotScratch, 0);
            this.Controls.SetChildIndex(this.chkTopScratch, 0);
            this.Controls.SetChildIndex(this.lblName1, 0);
            this.Controls.SetChildIndex(this.txtBotScore, 0);
            this.Controls.SetChildIndex(this.chkTopWithdraw, 0);
            this.Controls.SetChildIndex(this.chkTopExclude, 0);
            this.Controls.SetChildIndex(this.chkBotWithdraw, 0);
            this.Controls.SetChildIndex(this.chkBotExclude, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.lblName2, 0);
            this.Controls.SetChildIndex(this.lblVs, 0);
            this.Controls.SetChildIndex(this.butPBlack, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
