#region Using directives

using System;
using System.Linq;

using log4net;

using ValneTix;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

#endregion

namespace ValneTix.Presenters
{
  /// <summary>
  /// Base class for the presenter class used by the Team match interfaces for entering scores
  /// </summary>
  public abstract class TeamMatchScorePresenterBase : TeamMatchPresenterBase
  {
    #region Data Members
    protected ITeamScoreSetter m_scoreSetter = null;
    #endregion Data Members

    #region Ctor
    protected TeamMatchScorePresenterBase(ITeamMatchView view, IUnitOfWork existingUOW, ITeamMatch match, ITeamScoreSetter ss)
      : base(view, existingUOW, match)
    {
      // A null score setter is allowed; SaveChanges then skips the team total and saves only
      // encounters and referees.
      m_scoreSetter = ss;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Save the changes on the view (from a hit being scored)
    /// </summary>
    /// <param name="fencersLeft"></param>
    /// <param name="fencersRight"></param>
    /// <param name="scoresLeft"></param>
    /// <param name="scoresRight"></param>
    public bool SaveChanges(EventFencer[] fencersLeft, EventFencer[] fencersRight, Int32[] scoresLeft, Int32[] scoresRight)
    {
      // Save changes in the lineup data
      if (m_scoreSetter != null)
      {
        // The last array element holds the team total; -1 on either side means no total, which
        // clears the stored score instead of setting one.
        int ScoreLeft = scoresLeft.Last();
        int ScoreRight = scoresRight.Last();

        // Right and left are passed in that order to match the setter's parameters; swapping them
        // would credit the wrong team.
        if ((ScoreLeft != -1) && (ScoreRight != -1))
        {
          // Set the data members of the model based on current viewstate
          if (!m_scoreSetter.SetScore(Match.TeamRight, Match.TeamLeft, new BoutScore(ScoreRight, false), new BoutScore(ScoreLeft, false)))
          {
            // Can't save these scores, don't save anything else
            return false;
          }
        }
        else
        {
          // No score was enetered for the team match so it must be cleared.
          m_scoreSetter.ClearScore(Match.TeamRight, Match.TeamLeft);
        }
      }

      // Save encounter information
      for (int i = 0; i < Match.NumEncounters; i++)
      {
        // Each array must hold at least NumEncounters entries; scores are always written here, so
        // scoresLeft and scoresRight must not be null.
        ITeamEncounter encounter = Match.GetEncounter(i);

        // Null fencer arrays keep the current lineup and update only scores.
        if (fencersLeft != null && fencersRight != null)
        {
          encounter.FencerRight = fencersRight[i];
          encounter.FencerLeft = fencersLeft[i];
        }
        encounter.ScoreRight = scoresRight[i];
        encounter.ScoreLeft = scoresLeft[i];
      }

      // Save refs
      Match.ParentBout.Referee1 = this.SelectedReferee1;
      Match.ParentBout.Referee2 = this.SelectedReferee2;
      Match.ParentBout.Referee3 = this.SelectedReferee3;
      Match.ParentBout.Referee4 = this.SelectedReferee4;

      PersistMatch();

      return true;
    }

    public void SaveNonScoreChanges(EventFencer[] fencersLeft, EventFencer[] fencersRight, Int32[] scoresLeft, Int32[] scoresRight)
    {
      // Save encounter information
      for (int i = 0; i < Match.NumEncounters; i++)
      {
        ITeamEncounter encounter = Match.GetEncounter(i);

        if (fencersLeft != null && fencersRight != null)
        {
          encounter.FencerRight = fencersRight[i];
          encounter.FencerLeft = fencersLeft[i];
        }

        // The final encounter's score is never written here, so the total score stays as it was;
        // null score arrays leave every score untouched.
        if (i < (Match.NumEncounters-1) && scoresLeft != null && scoresRight != null)
        {
          encounter.ScoreLeft = scoresLeft[i];
          encounter.ScoreRight = scoresRight[i];
        }
      }

      // Save refs
      Match.ParentBout.Referee1 = this.SelectedReferee1;
      Match.ParentBout.Referee2 = this.SelectedReferee2;
      Match.ParentBout.Referee3 = this.SelectedReferee3;
      Match.ParentBout.Referee4 = this.SelectedReferee4;

      PersistMatch();
    }

    /// <summary>
    /// Writes the cached referees to the bout and persists, leaving lineup and scores alone.
    /// </summary>
    public void SaveRefereeChanges()
    {
      // Save refs
      Match.ParentBout.Referee1 = this.SelectedReferee1;
      Match.ParentBout.Referee2 = this.SelectedReferee2;
      Match.ParentBout.Referee3 = this.SelectedReferee3;
      Match.ParentBout.Referee4 = this.SelectedReferee4;

      PersistMatch();
    }

    abstract protected void PersistMatch();

    #endregion Methods

  }
}
