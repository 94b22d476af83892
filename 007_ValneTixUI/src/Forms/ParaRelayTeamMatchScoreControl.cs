/*
 * Displays and edits a para relay team match as up to six encounter rows, each with a fencer name
 * per team, cumulative scores per team and a warning icon. Initialize must be called first: it
 * stores the match and fills names and scores, and the other members read that match. Scores are
 * running totals, so row i may hold at most (i+1)*5 and may not fall below the row before it; the
 * sixth row holds the final score. UpdateForm checks those rules, colours the final scores and
 * raises OnFinalScoreChanged, and GetFencerAndScores reads the edited fencers and scores back out.
 */
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
  public class ParaRelayTeamMatchScoreControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Raised by UpdateForm only when it is asked to update winners and both final score boxes have
    /// text.
    /// </summary>
    public delegate void FinalScoreChangedFunc();
    public event FinalScoreChangedFunc OnFinalScoreChanged;

    /// <summary>
    /// Combo item that pairs a fencer with the position label shown before the name; ToString
    /// supplies the text the combo displays, such as "A1: " followed by the long name.
    /// </summary>
    private class FencerInList
    {
      public FencerInList(EventFencer f, string pos)
      {
        m_fencer = f;
        m_pos = pos;
      }

      public EventFencer Fencer
      {
        get { return m_fencer; }
      }

      private EventFencer m_fencer;

      public override string ToString()
      {
        return string.Format("{0}: {1}", m_pos, NameBuilder.MakeLongName(m_fencer));
      }

      string m_pos;
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Warning icons, one per row, shown by UpdateForm through m_errors when that row's scores
    /// break the rules.
    /// </summary>
    private System.Windows.Forms.PictureBox err6;
    private System.Windows.Forms.PictureBox err5;
    private System.Windows.Forms.PictureBox err4;
    private System.Windows.Forms.PictureBox err3;
    private System.Windows.Forms.PictureBox err2;
    private System.Windows.Forms.PictureBox err1;
    private System.Windows.Forms.ComboBox cbNameRight6;
    private System.Windows.Forms.ComboBox cbNameRight5;
    private System.Windows.Forms.ComboBox cbNameRight4;
    private System.Windows.Forms.ComboBox cbNameRight3;
    private System.Windows.Forms.ComboBox cbNameRight2;
    private System.Windows.Forms.TextBox txtNameRight6;
    private System.Windows.Forms.TextBox txtNameRight5;
    private System.Windows.Forms.ComboBox cbNameRight1;
    private System.Windows.Forms.TextBox txtNameRight4;
    private System.Windows.Forms.TextBox txtNameRight3;
    private System.Windows.Forms.TextBox txtNameRight2;
    private System.Windows.Forms.TextBox txtNameRight1;
    private System.Windows.Forms.TextBox txtScoreRight6;
    private System.Windows.Forms.TextBox txtScoreRight5;
    private System.Windows.Forms.TextBox txtScoreRight4;
    private System.Windows.Forms.TextBox txtScoreRight3;
    private System.Windows.Forms.TextBox txtScoreRight2;
    private System.Windows.Forms.TextBox txtScoreRight1;
    private System.Windows.Forms.TextBox txtScoreLeft6;
    private System.Windows.Forms.TextBox txtScoreLeft5;
    private System.Windows.Forms.TextBox txtScoreLeft4;
    private System.Windows.Forms.TextBox txtScoreLeft3;
    private System.Windows.Forms.TextBox txtScoreLeft2;
    private System.Windows.Forms.TextBox txtScoreLeft1;
    private System.Windows.Forms.ComboBox cbNameLeft6;
    private System.Windows.Forms.ComboBox cbNameLeft5;
    private System.Windows.Forms.ComboBox cbNameLeft4;
    private System.Windows.Forms.ComboBox cbNameLeft3;
    private System.Windows.Forms.ComboBox cbNameLeft2;
    private System.Windows.Forms.TextBox txtNameLeft6;
    private System.Windows.Forms.TextBox txtNameLeft5;
    private System.Windows.Forms.ComboBox cbNameLeft1;
    private System.Windows.Forms.TextBox txtTeamRight;
    private System.Windows.Forms.TextBox txtTeamLeft;
    private System.Windows.Forms.TextBox txtNameLeft4;
    private System.Windows.Forms.TextBox txtNameLeft3;
    private System.Windows.Forms.TextBox txtNameLeft2;
    private System.Windows.Forms.TextBox txtNameLeft1;

    /// <summary>
    /// Gathers the designer controls into six-slot arrays, so the rest of the class can address a
    /// row by index 0 to 5.
    /// </summary>
    public ParaRelayTeamMatchScoreControl()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      InitializeComponent();

      FontFixer.FixFonts(this);

      m_cbNameLeft[0] = cbNameLeft1;
      m_cbNameLeft[1] = cbNameLeft2;
      m_cbNameLeft[2] = cbNameLeft3;
      m_cbNameLeft[3] = cbNameLeft4;
      m_cbNameLeft[4] = cbNameLeft5;
      m_cbNameLeft[5] = cbNameLeft6;
      m_cbNameRight[0] = cbNameRight1;
      m_cbNameRight[1] = cbNameRight2;
      m_cbNameRight[2] = cbNameRight3;
      m_cbNameRight[3] = cbNameRight4;
      m_cbNameRight[4] = cbNameRight5;
      m_cbNameRight[5] = cbNameRight6;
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
      m_errors[0] = err1;
      m_errors[1] = err2;
      m_errors[2] = err3;
      m_errors[3] = err4;
      m_errors[4] = err5;
      m_errors[5] = err6;
    }

    /// <summary>
    /// Fills the control from the match; the steps must run in this order, because sides are
    /// swapped only after every box has its text and UpdateForm runs last to check and colour the
    /// loaded scores.
    /// </summary>
    public void Initialize(ParaRelayTeamMatch match, bool bReadOnly)
    {
      m_match = match;
      m_bReadOnly = bReadOnly;

      if (bReadOnly)
      {
        // Can't change scores, but we can change A1/A2 assignments as needed
        for (int i = 0; i < match.NumEncounters; i++)
        {
          m_txtScoreLeft[i].Enabled = false;
          m_txtScoreRight[i].Enabled = false;
        }

        but30Left.Enabled = false;
        but30right.Enabled = false;
      }

      // Resets the final score colours so an earlier winner colour does not carry over.
      txtScoreLeft6.ForeColor = Color.Black;
      txtScoreRight6.ForeColor = Color.Black;

      txtTeamLeft.Text = match.TeamLeft.Name;
      txtTeamRight.Text = match.TeamRight.Name;

      EventFencer reserveRight = match.ReserveRight;
      EventFencer reserveLeft = match.ReserveLeft;
      // Expected position for each row, indexed by encounter; the lookup by position gives the
      // fencer who should fence that row, so NumEncounters must not exceed the six entries.
      string[] leftPositions = new string[] { "A1", "B", "A2", "B", "A1", "A2" };
      string[] rightPositions = new string[] { "A2", "B", "A1", "B", "A1", "A2" };

      for (int i = 0; i < match.NumEncounters; i++)
      {
        ITeamEncounter encounter = match.GetEncounter(i);
        SetupNameControls(match, bReadOnly, leftPositions[i], true, encounter.FencerLeft, reserveLeft, m_txtNameLeft[i], m_cbNameLeft[i]);
        SetupNameControls(match, bReadOnly, rightPositions[i], false, encounter.FencerRight, reserveRight, m_txtNameRight[i], m_cbNameRight[i]);
      }

      // When a reserve exists and editing is allowed, every row in the arrays is switched to combo
      // mode, not only the rows set up above.
      ShowAltCombos(reserveLeft, m_txtNameLeft, m_cbNameLeft);
      ShowAltCombos(reserveRight, m_txtNameRight, m_cbNameRight);

      for (int i = 0; i < match.NumEncounters; i++)
      {
        ITeamEncounter encounter = match.GetEncounter(i);
        // A score of -1 marks an unfenced encounter, so its box stays blank.
        if (encounter.ScoreLeft != -1)
        {
          m_txtScoreLeft[i].Text = encounter.ScoreLeft.ToString();
        }
        if (encounter.ScoreRight != -1)
        {
          m_txtScoreRight[i].Text = encounter.ScoreRight.ToString();
        }
      }

      // For a completed bout the sixth row shows the bout's final score per team, replacing
      // whatever the encounter held.
      if (match.ParentBout.Completed)
      {
        // Bout.GetScore returns the score for the competitor passed in.
        BoutScore rightscore = match.ParentBout.GetScore(match.TeamRight);
        BoutScore leftscore = match.ParentBout.GetScore(match.TeamLeft);

        m_txtScoreLeft[5].Text = leftscore.Score.ToString();
        m_txtScoreRight[5].Text = rightscore.Score.ToString();
      }

      // now that all the display item fixups are done, swap the sides if required
      if (match.ParentBout.LeftySwapped)
        SwapControlSides();

      UpdateForm(true);
    }

    /// <summary>
    /// Chooses between two ways of showing a row's fencer. With a reserve and editing allowed, the
    /// combo gets item 0 for the fencer expected at pos and item 1 for the reserve, and item 1 is
    /// selected whenever the actual fencer differs, including when it is null. Otherwise the text
    /// box shows "pos: name", the alternate label with the name for a substitute, or just "pos:"
    /// when nobody is assigned. Its Tag keeps the actual fencer for GetSelectedFencer.
    /// </summary>
    private void SetupNameControls(ParaRelayTeamMatch match, bool bReadOnly, string pos, bool bLeft, EventFencer actualFencer, EventFencer reserve, TextBox txtName, ComboBox cbName)
    {
      EventFencer desiredFencer = bLeft ? match.GetLeftFencerByPos(pos) : match.GetRightFencerByPos(pos);

      if ((reserve != null) && !bReadOnly)
      {
        txtName.Visible = false;
        txtName.Text = "";
        txtName.Tag = null;
        cbName.Visible = true;
        cbName.Items.Add(new FencerInList(desiredFencer, pos));
        cbName.Items.Add(new FencerInList(reserve, Strings.TeamMatchScoreControl_Alt));
        if (actualFencer == desiredFencer)
        {
          cbName.SelectedIndex = 0;
        }
        else
        {
          cbName.SelectedIndex = 1;
        }

        return;
      }

      cbName.Visible = false;
      txtName.Visible = true;

      if (actualFencer != null)
      {
        string actualName = NameBuilder.MakeLongName(actualFencer);

        if (actualFencer == desiredFencer)
        {
          txtName.Text = string.Format("{0}: {1}", pos, actualName);
        }
        else
        {
          txtName.Text = string.Format("{0}: {1}", Strings.TeamMatchScoreControl_Alt, actualName);
        }
      }
      else
      {
        txtName.Text = string.Format("{0}:", pos);
      }
      txtName.Tag = actualFencer;
    }

    /// <summary>
    /// Mirrors the layout by giving the left team's name and score controls the right team's x
    /// positions and the reverse. The name columns line up with the team boxes and the score
    /// columns with the fill buttons, so all four positions are read before any is changed. Tab
    /// orders are swapped too, so tabbing still follows what is on screen.
    /// </summary>
    private void SwapControlSides()
    {
      int leftLeft = txtTeamLeft.Left;
      int rightLeft = txtTeamRight.Left;
      int leftBut30 = but30Left.Left;
      int rightBut30 = but30right.Left;

      txtTeamLeft.Left = rightLeft;
      txtTeamRight.Left = leftLeft;
      but30Left.Left = rightBut30;
      but30right.Left = leftBut30;

      SwapTabOrders(but30Left, but30right);

      for (int i = 0; i < m_cbNameLeft.Length; i++)
      {
        m_txtNameLeft[i].Left = rightLeft;
        m_cbNameLeft[i].Left = rightLeft;
        m_txtScoreLeft[i].Left = rightBut30;

        m_txtNameRight[i].Left = leftLeft;
        m_cbNameRight[i].Left = leftLeft;
        m_txtScoreRight[i].Left = leftBut30;

        SwapTabOrders(m_cbNameLeft[i], m_cbNameRight[i]);
        SwapTabOrders(m_txtScoreLeft[i], m_txtScoreRight[i]);
      }
    }

    void SwapTabOrders(Control c1, Control c2)
    {
      int temp = c1.TabIndex;
      c1.TabIndex = c2.TabIndex;
      c2.TabIndex = temp;
    }

    /// <summary>
    /// The first-row score box that appears on the left side, which is the right team's box when
    /// the sides are swapped.
    /// </summary>
    public TextBox FirstScoreBox
    {
      get
      {
        if (m_match.ParentBout.LeftySwapped)
          return m_txtScoreRight[0];

        return m_txtScoreLeft[0];
      }
    }

    /// <summary>
    /// The getter reads only the first left box. The setter does nothing before Initialize, and
    /// disabling entry also blanks every encounter score.
    /// </summary>
    public bool AllowScoreEntry
    {
      get
      {
        return m_txtScoreLeft[0].Enabled;
      }
      set
      {
        if (m_match != null)
        {
          for (int i = 0; i < m_match.NumEncounters; i++)
          {
            m_txtScoreLeft[i].Enabled = value;
            m_txtScoreRight[i].Enabled = value;
          }

          if (value == false)
          {
            ClearMatchScores();
          }
        }
      }
    }

    /// <summary>
    /// Trimmed text of the final right box; empty when no final score is entered.
    /// </summary>
    public string FinalScoreRight
    {
      get { return txtScoreRight6.Text.Trim(); }
    }

    public string FinalScoreLeft
    {
      get { return txtScoreLeft6.Text.Trim(); }
    }

    /// <summary>
    /// Blanks the score rows and then checks them again, so warnings hide and the final colours go
    /// back to black.
    /// </summary>
    public void ClearMatchScores()
    {
      for (int i = 0; i < m_match.NumEncounters; i++)
      {
        m_txtScoreLeft[i].Text = "";
        m_txtScoreRight[i].Text = "";
      }

      UpdateForm(true);
    }

    /// <summary>
    /// Uses the same condition as SetupNameControls: there is no combo mode without a reserve or in
    /// read-only mode.
    /// </summary>
    void ShowAltCombos(EventFencer alt, TextBox[] txtName, ComboBox[] cbName)
    {
      if ((alt == null) || m_bReadOnly)
        return;

      foreach (TextBox box in txtName)
      {
        box.Visible = false;
        box.Text = "";
        box.Tag = null;
      }

      foreach (ComboBox box in cbName)
        box.Visible = true;
    }

    /// <summary>
    /// Lets only digits and backspace (\x8) into a score box; the characters / * - + . are
    /// swallowed and move focus to the next tab stop instead.
    /// </summary>
    void ScoreBox_KeyPressHandler(object sender, KeyPressEventArgs e)
    {
      TextBox box = (TextBox)sender;

      // Only allow numeric digits and backspaces into our textboxes
      if ("0123456789\x8".IndexOf(e.KeyChar) == -1)
      {
        if ("/*-+.".IndexOf(e.KeyChar) != -1)
          SelectNextControl(box, true, true, false, false);
        e.Handled = true;
      }
    }

    /// <summary>
    /// Enter moves to the next tab stop, which makes it work like Tab for quick entry.
    /// </summary>
    void ScoreBox_KeyUp(object sender, KeyEventArgs e)
    {
      TextBox box = (TextBox)sender;

      if (e.KeyCode == Keys.Return)
      {
        SelectNextControl(box, true, true, false, false);
        e.Handled = true;
      }
    }

    /// <summary>
    /// Checks the scores on every exit from a box, but recolours winners and raises the event only
    /// when leaving a final score box.
    /// </summary>
    void ScoreBox_Leave(object sender, EventArgs e)
    {
      bool bUpdateWinners = (sender == txtScoreLeft6) || (sender == txtScoreRight6);
      UpdateForm(bUpdateWinners);
    }

    /// <summary>
    /// Fills the left side with the highest allowed running totals, 5, 10, ..., 30 over all six
    /// rows.
    /// </summary>
    private void but30Left_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < m_txtScoreLeft.Length; i++)
      {
        m_txtScoreLeft[i].Text = ((i + 1) * 5).ToString();
      }
      UpdateForm(true);
    }

    private void but30right_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < m_txtScoreRight.Length; i++)
      {
        m_txtScoreRight[i].Text = ((i + 1) * 5).ToString();
      }
      UpdateForm(true);
    }

    /// <summary>
    /// Hides every warning and then walks the rows with the last non-empty score on each side. A
    /// row is flagged if either side is below its previous value or above (i+1)*5. For example,
    /// left scores 5 then 12 flag row 2, because its limit is 10. Empty boxes are skipped and do
    /// not reset the previous value, and text that cannot be parsed counts as 0.
    /// </summary>
    void UpdateForm(bool bUpdateWinners)
    {
      foreach (PictureBox pb in m_errors)
      {
        pb.Visible = false;
      }

      int prevLeft = 0;
      int prevRight = 0;

      for (int i = 0; i < m_match.NumEncounters; i++)
      {
        bool error = false;
        if (m_txtScoreLeft[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreLeft[i].Text, out var left);

          // don't allow scores to lower, and score must be within 5 points of maximum
          if ((left < prevLeft) || (left > (i + 1) * 5))
          {
            error = true;
          }

          prevLeft = left;
        }

        if (m_txtScoreRight[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreRight[i].Text, out var right);

          // don't allow scores to lower, and score must be within 5 points of maximum
          if ((right < prevRight) || (right > (i + 1) * 5))
          {
            error = true;
          }

          prevRight = right;
        }

        m_errors[i].Visible = error;
      }

      // The higher final score turns blue and the lower red, and a tie leaves both black; the
      // event still fires on a tie.
      if (bUpdateWinners)
      {
        txtScoreLeft6.ForeColor = Color.Black;
        txtScoreRight6.ForeColor = Color.Black;

        if ((txtScoreLeft6.Text.Length != 0) && (txtScoreRight6.Text.Length != 0))
        {
          int.TryParse(m_txtScoreLeft[5].Text, out var score1);
          int.TryParse(m_txtScoreRight[5].Text, out var score2);

          if (score1 > score2)
          {
            txtScoreLeft6.ForeColor = Color.Blue;
            txtScoreRight6.ForeColor = Color.Red;
          }
          else if (score2 > score1)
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
    /// Returns arrays sized to NumEncounters, with -1 for an empty score box, which matches the -1
    /// convention Initialize reads from encounters.
    /// </summary>
    public void GetFencerAndScores(out EventFencer[] fencersLeft, out EventFencer[] fencersRight, out int[] scoresLeft, out int[] scoresRight)
    {
      fencersLeft = new EventFencer[m_match.NumEncounters];
      fencersRight = new EventFencer[m_match.NumEncounters];
      scoresLeft = new int[m_match.NumEncounters];
      scoresRight = new int[m_match.NumEncounters];

      for (int i = 0; i < m_match.NumEncounters; i++)
      {
        fencersLeft[i] = GetSelectedFencer(m_txtNameLeft[i], m_cbNameLeft[i]);
        fencersRight[i] = GetSelectedFencer(m_txtNameRight[i], m_cbNameRight[i]);

        if (m_txtScoreLeft[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreLeft[i].Text, out var left);
          scoresLeft[i] = left;
        }
        else
          scoresLeft[i] = -1;

        if (m_txtScoreRight[i].Text.Length > 0)
        {
          int.TryParse(m_txtScoreRight[i].Text, out var right);
          scoresRight[i] = right;
        }
        else
          scoresRight[i] = -1;
      }
    }

    /// <summary>
    /// A visible text box means the row is in text mode and its Tag holds the fencer, which may be
    /// null; otherwise the combo's selected item supplies it. This relies on exactly one of the two
    /// being visible for each row.
    /// </summary>
    static EventFencer GetSelectedFencer(TextBox txtName, ComboBox cbName)
    {
      if (txtName.Visible)
      {
        return (EventFencer)txtName.Tag;
      }
      else
      {
        return ((FencerInList)cbName.SelectedItem).Fencer;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns the tooltip, before the base control disposes
      // its child controls.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParaRelayTeamMatchScoreControl));
      this.err6 = new System.Windows.Forms.PictureBox();
      this.err5 = new System.Windows.Forms.PictureBox();
      this.err4 = new System.Windows.Forms.PictureBox();
      this.err3 = new System.Windows.Forms.PictureBox();
      this.err2 = new System.Windows.Forms.PictureBox();
      this.err1 = new System.Windows.Forms.PictureBox();
      this.cbNameRight6 = new System.Windows.Forms.ComboBox();
      this.cbNameRight5 = new System.Windows.Forms.ComboBox();
      this.cbNameRight4 = new System.Windows.Forms.ComboBox();
      this.cbNameRight3 = new System.Windows.Forms.ComboBox();
      this.cbNameRight2 = new System.Windows.Forms.ComboBox();
      this.txtNameRight6 = new System.Windows.Forms.TextBox();
      this.txtNameRight5 = new System.Windows.Forms.TextBox();
      this.cbNameRight1 = new System.Windows.Forms.ComboBox();
      this.txtNameRight4 = new System.Windows.Forms.TextBox();
      this.txtNameRight3 = new System.Windows.Forms.TextBox();
      this.txtNameRight2 = new System.Windows.Forms.TextBox();
      this.txtNameRight1 = new System.Windows.Forms.TextBox();
      this.txtScoreRight6 = new System.Windows.Forms.TextBox();
      this.txtScoreRight5 = new System.Windows.Forms.TextBox();
      this.txtScoreRight4 = new System.Windows.Forms.TextBox();
      this.txtScoreRight3 = new System.Windows.Forms.TextBox();
      this.txtScoreRight2 = new System.Windows.Forms.TextBox();
      this.txtScoreRight1 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft6 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft5 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft4 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft3 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft2 = new System.Windows.Forms.TextBox();
      this.txtScoreLeft1 = new System.Windows.Forms.TextBox();
      this.cbNameLeft6 = new System.Windows.Forms.ComboBox();
      this.cbNameLeft5 = new System.Windows.Forms.ComboBox();
      this.cbNameLeft4 = new System.Windows.Forms.ComboBox();
      this.cbNameLeft3 = new System.Windows.Forms.ComboBox();
      this.cbNameLeft2 = new System.Windows.Forms.ComboBox();
      this.txtNameLeft6 = new System.Windows.Forms.TextBox();
      this.txtNameLeft5 = new System.Windows.Forms.TextBox();
      this.cbNameLeft1 = new System.Windows.Forms.ComboBox();
      this.txtTeamRight = new System.Windows.Forms.TextBox();
      this.txtTeamLeft = new System.Windows.Forms.TextBox();
      this.txtNameLeft4 = new System.Windows.Forms.TextBox();
      this.txtNameLeft3 = new System.Windows.Forms.TextBox();
      this.txtNameLeft2 = new System.Windows.Forms.TextBox();
      this.txtNameLeft1 = new System.Windows.Forms.TextBox();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.but30Left = new System.Windows.Forms.Button();
      this.but30right = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.err6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.err5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.err4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.err3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.err2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.err1)).BeginInit();
      this.SuspendLayout();
      // 
      // err6
      // 
      resources.ApplyResources(this.err6, "err6");
      this.err6.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err6.Name = "err6";
      this.err6.TabStop = false;
      this.toolTip1.SetToolTip(this.err6, resources.GetString("err6.ToolTip"));
      // 
      // err5
      // 
      resources.ApplyResources(this.err5, "err5");
      this.err5.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err5.Name = "err5";
      this.err5.TabStop = false;
      this.toolTip1.SetToolTip(this.err5, resources.GetString("err5.ToolTip"));
      // 
      // err4
      // 
      resources.ApplyResources(this.err4, "err4");
      this.err4.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err4.Name = "err4";
      this.err4.TabStop = false;
      this.toolTip1.SetToolTip(this.err4, resources.GetString("err4.ToolTip"));
      // 
      // err3
      // 
      resources.ApplyResources(this.err3, "err3");
      this.err3.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err3.Name = "err3";
      this.err3.TabStop = false;
      this.toolTip1.SetToolTip(this.err3, resources.GetString("err3.ToolTip"));
      // 
      // err2
      // 
      resources.ApplyResources(this.err2, "err2");
      this.err2.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err2.Name = "err2";
      this.err2.TabStop = false;
      this.toolTip1.SetToolTip(this.err2, resources.GetString("err2.ToolTip"));
      // 
      // err1
      // 
      resources.ApplyResources(this.err1, "err1");
      this.err1.Image = global::ValneTix.UI.Properties.Graphics.Warning;
      this.err1.Name = "err1";
      this.err1.TabStop = false;
      this.toolTip1.SetToolTip(this.err1, resources.GetString("err1.ToolTip"));
      // 
      // cbNameRight6
      // 
      resources.ApplyResources(this.cbNameRight6, "cbNameRight6");
      this.cbNameRight6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight6.FormattingEnabled = true;
      this.cbNameRight6.Name = "cbNameRight6";
      this.toolTip1.SetToolTip(this.cbNameRight6, resources.GetString("cbNameRight6.ToolTip"));
      // 
      // cbNameRight5
      // 
      resources.ApplyResources(this.cbNameRight5, "cbNameRight5");
      this.cbNameRight5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight5.FormattingEnabled = true;
      this.cbNameRight5.Name = "cbNameRight5";
      this.toolTip1.SetToolTip(this.cbNameRight5, resources.GetString("cbNameRight5.ToolTip"));
      // 
      // cbNameRight4
      // 
      resources.ApplyResources(this.cbNameRight4, "cbNameRight4");
      this.cbNameRight4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight4.FormattingEnabled = true;
      this.cbNameRight4.Name = "cbNameRight4";
      this.toolTip1.SetToolTip(this.cbNameRight4, resources.GetString("cbNameRight4.ToolTip"));
      // 
      // cbNameRight3
      // 
      resources.ApplyResources(this.cbNameRight3, "cbNameRight3");
      this.cbNameRight3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight3.FormattingEnabled = true;
      this.cbNameRight3.Name = "cbNameRight3";
      this.toolTip1.SetToolTip(this.cbNameRight3, resources.GetString("cbNameRight3.ToolTip"));
      // 
      // cbNameRight2
      // 
      resources.ApplyResources(this.cbNameRight2, "cbNameRight2");
      this.cbNameRight2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight2.FormattingEnabled = true;
      this.cbNameRight2.Name = "cbNameRight2";
      this.toolTip1.SetToolTip(this.cbNameRight2, resources.GetString("cbNameRight2.ToolTip"));
      // 
      // txtNameRight6
      // 
      resources.ApplyResources(this.txtNameRight6, "txtNameRight6");
      this.txtNameRight6.Name = "txtNameRight6";
      this.txtNameRight6.ReadOnly = true;
      this.txtNameRight6.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight6, resources.GetString("txtNameRight6.ToolTip"));
      // 
      // txtNameRight5
      // 
      resources.ApplyResources(this.txtNameRight5, "txtNameRight5");
      this.txtNameRight5.Name = "txtNameRight5";
      this.txtNameRight5.ReadOnly = true;
      this.txtNameRight5.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight5, resources.GetString("txtNameRight5.ToolTip"));
      // 
      // cbNameRight1
      // 
      resources.ApplyResources(this.cbNameRight1, "cbNameRight1");
      this.cbNameRight1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameRight1.FormattingEnabled = true;
      this.cbNameRight1.Name = "cbNameRight1";
      this.toolTip1.SetToolTip(this.cbNameRight1, resources.GetString("cbNameRight1.ToolTip"));
      // 
      // txtNameRight4
      // 
      resources.ApplyResources(this.txtNameRight4, "txtNameRight4");
      this.txtNameRight4.Name = "txtNameRight4";
      this.txtNameRight4.ReadOnly = true;
      this.txtNameRight4.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight4, resources.GetString("txtNameRight4.ToolTip"));
      // 
      // txtNameRight3
      // 
      resources.ApplyResources(this.txtNameRight3, "txtNameRight3");
      this.txtNameRight3.Name = "txtNameRight3";
      this.txtNameRight3.ReadOnly = true;
      this.txtNameRight3.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight3, resources.GetString("txtNameRight3.ToolTip"));
      // 
      // txtNameRight2
      // 
      resources.ApplyResources(this.txtNameRight2, "txtNameRight2");
      this.txtNameRight2.Name = "txtNameRight2";
      this.txtNameRight2.ReadOnly = true;
      this.txtNameRight2.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight2, resources.GetString("txtNameRight2.ToolTip"));
      // 
      // txtNameRight1
      // 
      resources.ApplyResources(this.txtNameRight1, "txtNameRight1");
      this.txtNameRight1.Name = "txtNameRight1";
      this.txtNameRight1.ReadOnly = true;
      this.txtNameRight1.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameRight1, resources.GetString("txtNameRight1.ToolTip"));
      // 
      // txtScoreRight6
      // 
      resources.ApplyResources(this.txtScoreRight6, "txtScoreRight6");
      this.txtScoreRight6.Name = "txtScoreRight6";
      this.toolTip1.SetToolTip(this.txtScoreRight6, resources.GetString("txtScoreRight6.ToolTip"));
      this.txtScoreRight6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight6.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreRight5
      // 
      resources.ApplyResources(this.txtScoreRight5, "txtScoreRight5");
      this.txtScoreRight5.Name = "txtScoreRight5";
      this.toolTip1.SetToolTip(this.txtScoreRight5, resources.GetString("txtScoreRight5.ToolTip"));
      this.txtScoreRight5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight5.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreRight4
      // 
      resources.ApplyResources(this.txtScoreRight4, "txtScoreRight4");
      this.txtScoreRight4.Name = "txtScoreRight4";
      this.toolTip1.SetToolTip(this.txtScoreRight4, resources.GetString("txtScoreRight4.ToolTip"));
      this.txtScoreRight4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight4.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreRight3
      // 
      resources.ApplyResources(this.txtScoreRight3, "txtScoreRight3");
      this.txtScoreRight3.Name = "txtScoreRight3";
      this.toolTip1.SetToolTip(this.txtScoreRight3, resources.GetString("txtScoreRight3.ToolTip"));
      this.txtScoreRight3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight3.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreRight2
      // 
      resources.ApplyResources(this.txtScoreRight2, "txtScoreRight2");
      this.txtScoreRight2.Name = "txtScoreRight2";
      this.toolTip1.SetToolTip(this.txtScoreRight2, resources.GetString("txtScoreRight2.ToolTip"));
      this.txtScoreRight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight2.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreRight1
      // 
      resources.ApplyResources(this.txtScoreRight1, "txtScoreRight1");
      this.txtScoreRight1.Name = "txtScoreRight1";
      this.toolTip1.SetToolTip(this.txtScoreRight1, resources.GetString("txtScoreRight1.ToolTip"));
      this.txtScoreRight1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreRight1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreRight1.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft6
      // 
      resources.ApplyResources(this.txtScoreLeft6, "txtScoreLeft6");
      this.txtScoreLeft6.Name = "txtScoreLeft6";
      this.toolTip1.SetToolTip(this.txtScoreLeft6, resources.GetString("txtScoreLeft6.ToolTip"));
      this.txtScoreLeft6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft6.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft5
      // 
      resources.ApplyResources(this.txtScoreLeft5, "txtScoreLeft5");
      this.txtScoreLeft5.Name = "txtScoreLeft5";
      this.toolTip1.SetToolTip(this.txtScoreLeft5, resources.GetString("txtScoreLeft5.ToolTip"));
      this.txtScoreLeft5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft5.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft4
      // 
      resources.ApplyResources(this.txtScoreLeft4, "txtScoreLeft4");
      this.txtScoreLeft4.Name = "txtScoreLeft4";
      this.toolTip1.SetToolTip(this.txtScoreLeft4, resources.GetString("txtScoreLeft4.ToolTip"));
      this.txtScoreLeft4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft4.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft3
      // 
      resources.ApplyResources(this.txtScoreLeft3, "txtScoreLeft3");
      this.txtScoreLeft3.Name = "txtScoreLeft3";
      this.toolTip1.SetToolTip(this.txtScoreLeft3, resources.GetString("txtScoreLeft3.ToolTip"));
      this.txtScoreLeft3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft3.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft2
      // 
      resources.ApplyResources(this.txtScoreLeft2, "txtScoreLeft2");
      this.txtScoreLeft2.Name = "txtScoreLeft2";
      this.toolTip1.SetToolTip(this.txtScoreLeft2, resources.GetString("txtScoreLeft2.ToolTip"));
      this.txtScoreLeft2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft2.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // txtScoreLeft1
      // 
      resources.ApplyResources(this.txtScoreLeft1, "txtScoreLeft1");
      this.txtScoreLeft1.Name = "txtScoreLeft1";
      this.toolTip1.SetToolTip(this.txtScoreLeft1, resources.GetString("txtScoreLeft1.ToolTip"));
      this.txtScoreLeft1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
      this.txtScoreLeft1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
      this.txtScoreLeft1.Leave += new System.EventHandler(this.ScoreBox_Leave);
      // 
      // cbNameLeft6
      // 
      resources.ApplyResources(this.cbNameLeft6, "cbNameLeft6");
      this.cbNameLeft6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft6.FormattingEnabled = true;
      this.cbNameLeft6.Name = "cbNameLeft6";
      this.toolTip1.SetToolTip(this.cbNameLeft6, resources.GetString("cbNameLeft6.ToolTip"));
      // 
      // cbNameLeft5
      // 
      resources.ApplyResources(this.cbNameLeft5, "cbNameLeft5");
      this.cbNameLeft5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft5.FormattingEnabled = true;
      this.cbNameLeft5.Name = "cbNameLeft5";
      this.toolTip1.SetToolTip(this.cbNameLeft5, resources.GetString("cbNameLeft5.ToolTip"));
      // 
      // cbNameLeft4
      // 
      resources.ApplyResources(this.cbNameLeft4, "cbNameLeft4");
      this.cbNameLeft4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft4.FormattingEnabled = true;
      this.cbNameLeft4.Name = "cbNameLeft4";
      this.toolTip1.SetToolTip(this.cbNameLeft4, resources.GetString("cbNameLeft4.ToolTip"));
      // 
      // cbNameLeft3
      // 
      resources.ApplyResources(this.cbNameLeft3, "cbNameLeft3");
      this.cbNameLeft3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft3.FormattingEnabled = true;
      this.cbNameLeft3.Name = "cbNameLeft3";
      this.toolTip1.SetToolTip(this.cbNameLeft3, resources.GetString("cbNameLeft3.ToolTip"));
      // 
      // cbNameLeft2
      // 
      resources.ApplyResources(this.cbNameLeft2, "cbNameLeft2");
      this.cbNameLeft2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft2.FormattingEnabled = true;
      this.cbNameLeft2.Name = "cbNameLeft2";
      this.toolTip1.SetToolTip(this.cbNameLeft2, resources.GetString("cbNameLeft2.ToolTip"));
      // 
      // txtNameLeft6
      // 
      resources.ApplyResources(this.txtNameLeft6, "txtNameLeft6");
      this.txtNameLeft6.Name = "txtNameLeft6";
      this.txtNameLeft6.ReadOnly = true;
      this.txtNameLeft6.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft6, resources.GetString("txtNameLeft6.ToolTip"));
      // 
      // txtNameLeft5
      // 
      resources.ApplyResources(this.txtNameLeft5, "txtNameLeft5");
      this.txtNameLeft5.Name = "txtNameLeft5";
      this.txtNameLeft5.ReadOnly = true;
      this.txtNameLeft5.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft5, resources.GetString("txtNameLeft5.ToolTip"));
      // 
      // cbNameLeft1
      // 
      resources.ApplyResources(this.cbNameLeft1, "cbNameLeft1");
      this.cbNameLeft1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNameLeft1.FormattingEnabled = true;
      this.cbNameLeft1.Name = "cbNameLeft1";
      this.toolTip1.SetToolTip(this.cbNameLeft1, resources.GetString("cbNameLeft1.ToolTip"));
      // 
      // txtTeamRight
      // 
      resources.ApplyResources(this.txtTeamRight, "txtTeamRight");
      this.txtTeamRight.Name = "txtTeamRight";
      this.txtTeamRight.ReadOnly = true;
      this.txtTeamRight.TabStop = false;
      this.toolTip1.SetToolTip(this.txtTeamRight, resources.GetString("txtTeamRight.ToolTip"));
      // 
      // txtTeamLeft
      // 
      resources.ApplyResources(this.txtTeamLeft, "txtTeamLeft");
      this.txtTeamLeft.Name = "txtTeamLeft";
      this.txtTeamLeft.ReadOnly = true;
      this.txtTeamLeft.TabStop = false;
      this.toolTip1.SetToolTip(this.txtTeamLeft, resources.GetString("txtTeamLeft.ToolTip"));
      // 
      // txtNameLeft4
      // 
      resources.ApplyResources(this.txtNameLeft4, "txtNameLeft4");
      this.txtNameLeft4.Name = "txtNameLeft4";
      this.txtNameLeft4.ReadOnly = true;
      this.txtNameLeft4.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft4, resources.GetString("txtNameLeft4.ToolTip"));
      // 
      // txtNameLeft3
      // 
      resources.ApplyResources(this.txtNameLeft3, "txtNameLeft3");
      this.txtNameLeft3.Name = "txtNameLeft3";
      this.txtNameLeft3.ReadOnly = true;
      this.txtNameLeft3.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft3, resources.GetString("txtNameLeft3.ToolTip"));
      // 
      // txtNameLeft2
      // 
      resources.ApplyResources(this.txtNameLeft2, "txtNameLeft2");
      this.txtNameLeft2.Name = "txtNameLeft2";
      this.txtNameLeft2.ReadOnly = true;
      this.txtNameLeft2.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft2, resources.GetString("txtNameLeft2.ToolTip"));
      // 
      // txtNameLeft1
      // 
      resources.ApplyResources(this.txtNameLeft1, "txtNameLeft1");
      this.txtNameLeft1.Name = "txtNameLeft1";
      this.txtNameLeft1.ReadOnly = true;
      this.txtNameLeft1.TabStop = false;
      this.toolTip1.SetToolTip(this.txtNameLeft1, resources.GetString("txtNameLeft1.ToolTip"));
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
      // 
      // but30Left
      // 
      resources.ApplyResources(this.but30Left, "but30Left");
      this.but30Left.Name = "but30Left";
      this.but30Left.TabStop = false;
      this.toolTip1.SetToolTip(this.but30Left, resources.GetString("but30Left.ToolTip"));
      this.but30Left.UseVisualStyleBackColor = true;
      this.but30Left.Click += new System.EventHandler(this.but30Left_Click);
      // 
      // but30right
      // 
      resources.ApplyResources(this.but30right, "but30right");
      this.but30right.Name = "but30right";
      this.but30right.TabStop = false;
      this.toolTip1.SetToolTip(this.but30right, resources.GetString("but30right.ToolTip"));
      this.but30right.UseVisualStyleBackColor = true;
      this.but30right.Click += new System.EventHandler(this.but30right_Click);
      // 
      // ParaRelayTeamMatchScoreControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.but30right);
      this.Controls.Add(this.but30Left);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.err6);
      this.Controls.Add(this.err5);
      this.Controls.Add(this.err4);
      this.Controls.Add(this.err3);
      this.Controls.Add(this.err2);
      this.Controls.Add(this.err1);
      this.Controls.Add(this.cbNameRight6);
      this.Controls.Add(this.cbNameRight5);
      this.Controls.Add(this.cbNameRight4);
      this.Controls.Add(this.cbNameRight3);
      this.Controls.Add(this.cbNameRight2);
      this.Controls.Add(this.txtNameRight6);
      this.Controls.Add(this.txtNameRight5);
      this.Controls.Add(this.cbNameRight1);
      this.Controls.Add(this.txtNameRight4);
      this.Controls.Add(this.txtNameRight3);
      this.Controls.Add(this.txtNameRight2);
      this.Controls.Add(this.txtNameRight1);
      this.Controls.Add(this.txtScoreRight6);
      this.Controls.Add(this.txtScoreRight5);
      this.Controls.Add(this.txtScoreRight4);
      this.Controls.Add(this.txtScoreRight3);
      this.Controls.Add(this.txtScoreRight2);
      this.Controls.Add(this.txtScoreRight1);
      this.Controls.Add(this.txtScoreLeft6);
      this.Controls.Add(this.txtScoreLeft5);
      this.Controls.Add(this.txtScoreLeft4);
      this.Controls.Add(this.txtScoreLeft3);
      this.Controls.Add(this.txtScoreLeft2);
      this.Controls.Add(this.txtScoreLeft1);
      this.Controls.Add(this.cbNameLeft6);
      this.Controls.Add(this.cbNameLeft5);
      this.Controls.Add(this.cbNameLeft4);
      this.Controls.Add(this.cbNameLeft3);
      this.Controls.Add(this.cbNameLeft2);
      this.Controls.Add(this.txtNameLeft6);
      this.Controls.Add(this.txtNameLeft5);
      this.Controls.Add(this.cbNameLeft1);
      this.Controls.Add(this.txtTeamRight);
      this.Controls.Add(this.txtTeamLeft);
      this.Controls.Add(this.txtNameLeft4);
      this.Controls.Add(this.txtNameLeft3);
      this.Controls.Add(this.txtNameLeft2);
      this.Controls.Add(this.txtNameLeft1);
      this.Name = "ParaRelayTeamMatchScoreControl";
      this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
      ((System.ComponentModel.ISupportInitialize)(this.err6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.err5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.err4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.err3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.err2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.err1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    /// <summary>
    /// Null until Initialize; UpdateForm, ClearMatchScores, FirstScoreBox and GetFencerAndScores
    /// dereference it.
    /// </summary>
    private ParaRelayTeamMatch m_match;
    private bool m_bReadOnly;
    /// <summary>
    /// Row-indexed views of the designer controls, filled by the constructor; every array has six
    /// slots to match the six rows on the form.
    /// </summary>
    private ComboBox[] m_cbNameLeft = new ComboBox[6];
    private ComboBox[] m_cbNameRight = new ComboBox[6];
    private TextBox[] m_txtNameLeft = new TextBox[6];
    private TextBox[] m_txtNameRight = new TextBox[6];
    private TextBox[] m_txtScoreLeft = new TextBox[6];
    private TextBox[] m_txtScoreRight = new TextBox[6];
    private PictureBox[] m_errors = new PictureBox[6];
    private ToolTip toolTip1;
    private Label label1;
    /// <summary>
    /// Fill buttons for each side; they are disabled in read-only mode and their x positions anchor
    /// the score columns when SwapControlSides runs.
    /// </summary>
    private Button but30Left;
    private Button but30right;
  }
}
