/*
 * Shows a team match as rows of read-only fencer names with editable running score boxes, checks
 * the entered scores and colours the winner of the last row. Initialize binds a
 * ParaMixedTeamMatch, fills names and stored scores, and may mirror the layout left to right. The
 * arrays built in the constructor let loops reach row i's controls by index. UpdateForm is the
 * shared check, run after loading, clearing, the fill buttons and leaving a score box, and it
 * raises OnFinalScoreChanged once both final boxes hold text. GetScores reads the boxes back for
 * the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
  public partial class ParaMixedTeamMatchScoreControl : UserControl
  {
    public ParaMixedTeamMatchScoreControl()
    {
      // The designer controls only exist after InitializeComponent, so the index arrays below must
      // be filled after it; index 0 is the top row.
      InitializeComponent();
      FontFixer.FixFonts(this);
      m_txtNameLeft[0] = txtNameLeft1;
      m_txtNameLeft[1] = txtNameLeft2;
      m_txtNameLeft[2] = txtNameLeft3;
      m_txtNameLeft[3] = txtNameLeft4;

      m_txtNameRight[0] = txtNameRight1;
      m_txtNameRight[1] = txtNameRight2;
      m_txtNameRight[2] = txtNameRight3;
      m_txtNameRight[3] = txtNameRight4;

      m_txtScoreLeft[0] = txtScoreLeft1;
      m_txtScoreLeft[1] = txtScoreLeft2;
      m_txtScoreLeft[2] = txtScoreLeft3;
      m_txtScoreLeft[3] = txtScoreLeft4;

      m_txtScoreRight[0] = txtScoreRight1;
      m_txtScoreRight[1] = txtScoreRight2;
      m_txtScoreRight[2] = txtScoreRight3;
      m_txtScoreRight[3] = txtScoreRight4;

      m_errors[0] = err1;
      m_errors[1] = err2;
      m_errors[2] = err3;
      m_errors[3] = err4;
    }

    /// <summary>
    /// Fixed at four entries, so loops over NumEncounters rely on it being at most 4.
    /// </summary>
    TextBox[] m_txtNameLeft = new TextBox[4];
    TextBox[] m_txtNameRight = new TextBox[4];
    TextBox[] m_txtScoreLeft = new TextBox[4];
    TextBox[] m_txtScoreRight = new TextBox[4];

    PictureBox[] m_errors = new PictureBox[4];

    /// <summary>
    /// Set only by Initialize; ClearMatchScores, UpdateForm and GetScores use it without a null
    /// check, so they must run after Initialize.
    /// </summary>
    ParaMixedTeamMatch m_match;

    public void Initialize(ValneTix.Model.Core.ParaMixedTeamMatch match, bool bReadOnly)
    {
      m_match = match;

      if (bReadOnly)
      {
        for (int i = 0; i < match.NumEncounters; i++)
        {
          m_txtScoreLeft[i].Enabled = false;
          m_txtScoreRight[i].Enabled = false;
        }
        but20Left.Enabled = false;
        but20right.Enabled = false;
      }

      // Resets the final row's colours before UpdateForm recolours them from the loaded scores.
      txtScoreLeft4.ForeColor = Color.Black;
      txtScoreRight4.ForeColor = Color.Black;

      txtTeamLeft.Text = match.TeamLeft.Name;
      txtTeamRight.Text = match.TeamRight.Name;

      for (int i = 0; i < match.NumEncounters; ++i)
      {
        ITeamEncounter enc = match.GetEncounter(i);
        SetupNameControls(enc.FencerLeft, m_txtNameLeft[i]);
        SetupNameControls(enc.FencerRight, m_txtNameRight[i]);
      }

      for (int i = 0; i < match.NumEncounters; ++i)
      {
        ITeamEncounter enc = match.GetEncounter(i);
        // A stored score of -1 means no score yet, so that box keeps whatever text it had.
        if (enc.ScoreLeft != -1)
        {
          m_txtScoreLeft[i].Text = enc.ScoreLeft.ToString();
        }
        if (enc.ScoreRight != -1)
        {
          m_txtScoreRight[i].Text = enc.ScoreRight.ToString();
        }
      }

      // For a completed bout the fourth row is overwritten with the bout totals; score1 belongs to
      // the right team and score2 to the left.
      if (match.ParentBout.Completed)
      {
        BoutScore score1 = match.ParentBout.GetScore(match.TeamRight);
        BoutScore score2 = match.ParentBout.GetScore(match.TeamLeft);
        m_txtScoreLeft[3].Text = score2.Score.ToString();
        m_txtScoreRight[3].Text = score1.Score.ToString();
      }

      // Only positions and tab order move; the arrays keep their left and right meaning, so
      // reading scores back is unaffected.
      if (match.ParentBout.LeftySwapped) SwapControlSides();

      UpdateForm(true);
    }

    private void SetupNameControls(EventFencer selFencer, TextBox txtName)
    {
      txtName.Text = NameBuilder.MakeLongName(selFencer);
      txtName.Tag = selFencer;
    }

    /// <summary>
    /// Mirrors the layout: left names take the right team box's x position and left score boxes
    /// take the right button's, and the reverse, while the tab order of each score pair and of the
    /// buttons is exchanged so tabbing still follows the screen. The loop covers all four rows
    /// whatever NumEncounters is.
    /// </summary>
    private void SwapControlSides()
    {
      int nOrigLeftControlLeft = txtTeamLeft.Left;
      int nOrigRightControlLeft = txtTeamRight.Left;

      int nOrigLeftButtonLeft = but20Left.Left;
      int nOrigRightButtonLeft = but20right.Left;

      txtTeamLeft.Left = nOrigRightControlLeft;
      txtTeamRight.Left = nOrigLeftControlLeft;

      but20Left.Left = nOrigRightButtonLeft;
      but20right.Left = nOrigLeftButtonLeft;

      SwapTabOrders(but20Left, but20right);

      for(int i=0; i<m_txtNameLeft.Length;++i)
      {
        m_txtNameLeft[i].Left = nOrigRightControlLeft;
        m_txtScoreLeft[i].Left = nOrigRightButtonLeft;
        m_txtNameRight[i].Left = nOrigLeftControlLeft;
        m_txtScoreRight[i].Left = nOrigLeftButtonLeft;
        SwapTabOrders(m_txtScoreLeft[i], m_txtScoreRight[i]);
      }


    }

    private void SwapTabOrders(Control c1, Control c2)
    {
      int nOrig1 = c1.TabIndex;
      c1.TabIndex = c2.TabIndex;
      c2.TabIndex = nOrig1;
    }

    public TextBox FirstScoreBox
    {
      get { return m_txtScoreLeft[0]; }
    }

    /// <summary>
    /// The getter reflects only the first left box; setting false also clears every score and
    /// rechecks the form, setting true keeps existing text, and before Initialize nothing happens.
    /// </summary>
    public bool AllowScoreEntry
    {
      get { return m_txtScoreLeft[0].Enabled; }
      set
      {
        if (m_match != null)
        {
          for (int i = 0; i < m_match.NumEncounters; ++i)
          {
            m_txtScoreLeft[i].Enabled = value;
            m_txtScoreRight[i].Enabled = value;
          }

          if (!value)
          {
            ClearMatchScores();
          }
        }
      }
    }
    /// <summary>
    /// Both final-score properties read the fourth row directly, trimmed of spaces.
    /// </summary>
    public string FinalScoreRight
    {
      get { return txtScoreRight4.Text.Trim(); }
    }
    public string FinalScoreLeft
    {
      get { return txtScoreLeft4.Text.Trim(); }
    }
    public void ClearMatchScores()
    {
      for(int i=0; i<m_match.NumEncounters ; i++)
      {
        m_txtScoreLeft[i].Text = "";
        m_txtScoreRight[i].Text = "";
      }

      UpdateForm(true);
    }
    /// <summary>
    /// Only digits and backspace reach the box; the characters / * - + . move focus to the next tab
    /// stop instead, and any other character is swallowed.
    /// </summary>
    private void ScoreBox_KeyPressHandler(object sender, KeyPressEventArgs e)
    {
      TextBox textBox = (TextBox)sender;
      if ("0123456789\b".IndexOf(e.KeyChar) == -1)
      {
        if ("/*-+.".IndexOf(e.KeyChar) != -1)
        {
          this.SelectNextControl((System.Windows.Forms.Control)textBox, true, true, false, false);
        }
        e.Handled = true;
      }
    }

    private void ScoreBox_KeyUp(object sender, KeyEventArgs e)
    {
      // Handle going on to the next field after enter is hit
      TextBox textBox = (TextBox)sender;

      if (e.KeyCode == Keys.Return)
      {
        // Moves forward to the next tab stop without wrapping; the name and team boxes are skipped
        // because their TabStop is false.
        this.SelectNextControl((System.Windows.Forms.Control)textBox, true, true, false, false);
        e.Handled = true;
      }
    }

    private void ScoreBox_Leave(object sender, EventArgs e)
    {
      // Only leaving a final-row box recolours the winner and raises the event; other rows are
      // just checked.
      bool bFinalScore =
        (sender == txtScoreLeft4) ||
        (sender == txtScoreRight4);
      UpdateForm(bFinalScore);
    }
    /// <summary>
    /// Scores are running totals: each row must be at least the last non-empty score on that side
    /// and at most (i+1)*5. For example left scores 4, 9, 8 flag row 3 because 8 &lt; 9, and 11 in
    /// row 2 flags it because the limit there is 10. Empty boxes are skipped and keep the previous
    /// total, and a row's icon shows if either side fails.
    /// </summary>
    private void UpdateForm(bool bUpdateWinners)
    {
      // Reset error indicators
      foreach (PictureBox err in m_errors)
      {
        err.Visible = false;
      }

      int nLastAggregateLeftScore = 0;
      int nLastAggregateRightScore = 0;

      for (int i = 0; i < m_match.NumEncounters; i++)
      {

        bool bShowError = false;
        if (m_txtScoreLeft[i].Text.Length > 0)
        {
          int nScoreLeft;
          int.TryParse(m_txtScoreLeft[i].Text, out nScoreLeft);
          if (nScoreLeft < nLastAggregateLeftScore || nScoreLeft> ((i+1)*5))
          {
            bShowError = true;
          }
          nLastAggregateLeftScore = nScoreLeft;
        }
        if (m_txtScoreRight[i].Text.Length > 0)
        {
          int nScoreRight;
          int.TryParse(m_txtScoreRight[i].Text, out nScoreRight);
          if (nScoreRight < nLastAggregateRightScore || nScoreRight > ((i + 1) * 5))
          {
            bShowError = true;
          }
          nLastAggregateRightScore = nScoreRight;
        }
        m_errors[i].Visible = bShowError;
      }

      // The winner is judged on the fourth row only; a tie leaves both black, and the event fires
      // whenever both final boxes have text, even if nothing changed.
      if (bUpdateWinners)
      {
        // Update winners (text colors)
        txtScoreLeft4.ForeColor = Color.Black;
        txtScoreRight4.ForeColor = Color.Black;

        if (txtScoreLeft4.Text.Length != 0 && txtScoreRight4.Text.Length != 0)
        {
          int nScoreLeft;
          int nScoreRight;
          int.TryParse(m_txtScoreLeft[3].Text, out nScoreLeft);
          int.TryParse(m_txtScoreRight[3].Text, out nScoreRight);
          if (nScoreLeft > nScoreRight)
          {
            txtScoreLeft4.ForeColor = Color.Blue; ;
            txtScoreRight4.ForeColor = Color.Red;
          }
          else if (nScoreRight > nScoreLeft)
          {
            txtScoreLeft4.ForeColor = Color.Red;
            txtScoreRight4.ForeColor = Color.Blue;
          }

          if (OnFinalScoreChanged!=null)
          {
            OnFinalScoreChanged();
          }
        }
      }

    }

    /// <summary>
    /// Each array has NumEncounters entries, with -1 for an empty box, the same marker Initialize
    /// treats as unscored.
    /// </summary>
    public void GetScores(out int[] scoresLeft, out int[] scoresRight)
    {
      scoresLeft = new int[m_match.NumEncounters];
      scoresRight = new int[m_match.NumEncounters];

      for (int i = 0; i < m_match.NumEncounters; i++)
      {
        int nScore;
        if (m_txtScoreLeft[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreLeft[i].Text, out nScore);
        }
        else
        {
          nScore = -1;
        }
        scoresLeft[i] = nScore;

        if (m_txtScoreRight[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreRight[i].Text, out nScore);
        }
        else
        {
          nScore = -1;
        }
        scoresRight[i] = nScore;
      }

    }

    /// <summary>
    /// Raised from UpdateForm with no arguments; subscribers read FinalScoreLeft and
    /// FinalScoreRight themselves.
    /// </summary>
    public delegate void FinalScoreChangedFunc();

    public event FinalScoreChangedFunc OnFinalScoreChanged;

    /// <summary>
    /// Fills each left relay with its maximum (5, 10, 15, 20), then refreshes the form.
    /// </summary>
    private void but20Left_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < m_txtScoreLeft.Length; i++)
      {
        m_txtScoreLeft[i].Text = ((i+1)*5).ToString();
      }
      UpdateForm(true);
    }

    /// <summary>
    /// Like the left button, fills every row in the array, not just NumEncounters, with its maximum
    /// total before rechecking.
    /// </summary>
    private void but20right_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < m_txtScoreRight.Length; i++)
      {
        m_txtScoreRight[i].Text = ((i+1)*5).ToString();
      }
      UpdateForm(true);
    }

  }
}
