#region Using directives

using System;
using System.Collections.Generic;

using log4net;

using ValneTix;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System.Linq;

#endregion

namespace ValneTix.Presenters
{
  /// <summary>
  /// Presenter class used by the Team match setup interfaces
  /// </summary>
  public class TeamMatchSetupPresenter : TeamMatchPresenterBase, IBoutVisitor
  {
    #region Data members

    private TeamMatch m_match = null;
    private string m_matchName = null;
    private bool m_bReadOnly = false;
    #endregion

    #region Ctor

    public TeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW, TeamMatch match, string matchName, bool bReadOnly) :
      base(view, existingUOW, match)
    {
      m_match = match;
      m_matchName = matchName;
      m_bReadOnly = bReadOnly;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Match being viewed/edited
    /// </summary>
    public TeamMatch TypedMatch
    {
      get { return m_match; }
    }

    /// <summary>
    /// Name of the left team
    /// </summary>
    public string TeamNameLeft
    {
      get { return m_match.TeamLeft.Name; }
    }

    /// <summary>
    /// Name of the right
    /// </summary>
    public string TeamNameRight
    {
      get { return m_match.TeamRight.Name; }
    }

    /// <summary>
    /// Name of the match (for the viewing page)
    /// </summary>
    public string MatchName
    {
      get { return m_matchName; }
    }

    /// <summary>
    /// Does left team have an alternate?
    /// </summary>
    public bool TeamLeftHasAlternate
    {
      // More than three members means the team has an alternate.
      get { return (m_match.TeamLeft.NumMembers > 3); }
    }

    /// <summary>
    /// Does right team have an alternate?
    /// </summary>
    public bool TeamRightHasAlternate
    {
      get { return (m_match.TeamRight.NumMembers > 3); }
    }

    /// <summary>
    /// Enumeration of left team's fencers
    /// </summary>
    public IEnumerable<EventFencer> TeamLeftFencers
    {
      // Fencers are listed by last name, then first name, for display; SetBoutWDX instead uses the
      // team's own order.
      get { return m_match.TeamLeft.EventFencers.OrderBy(f => f.Fencer.LastName).ThenBy(f => f.Fencer.FirstName); }
    }

    /// <summary>
    /// Enumeration of right team's fencers
    /// </summary>
    public IEnumerable<EventFencer> TeamRightFencers
    {
      get { return m_match.TeamRight.EventFencers.OrderBy(f => f.Fencer.LastName).ThenBy(f => f.Fencer.FirstName); }
    }

    /// <summary>
    /// Does the teams for this match have 5 fencers?
    /// </summary>
    public bool IsFiveMemberTeam
    {
      get 
      {
        FencingEvent evnt = m_match.ParentBout.ParentRound.ParentEvent;
        // Teams count as five-member for the EVFC authority, or for FIE team events whose age
        // limit is VETRN or GRVET; a null age limit means three-member.
        if(evnt.Authority.Abbreviation == "EVFC")
        { return true; }

        if(evnt.AgeLimit != null)
        {
          if(evnt.FIEEventType != FIEEventType.None)
          {
            if((evnt.AgeLimit.Abbreviation == "VETRN") || (evnt.AgeLimit.Abbreviation == "GRVET"))
            { return true; }
          }
        }

        return false; 
      }
    }
    #endregion Properties

    #region Methods

    /// <summary>
    /// Retrieves the fencer's position from the match data
    /// </summary>
    /// <param name="f">Fencer</param>
    public int GetFencerPosition(EventFencer f)
    {
      return m_match.GetFencerPosition(f);
    }

    /// <summary>
    /// Sets the WDX status on a bout
    /// </summary>
    /// <param name="rightReason"></param>
    /// <param name="leftReason"></param>
    public void SetBoutWDX(WDXReason? rightReason, WDXReason? leftReason)
    {
      EliminationBout elim = (EliminationBout)m_match.ParentBout;
      EliminationRound elimRnd = (EliminationRound)m_match.ParentBout.ParentRound;

      // Verify round is editable -- e.g., that all bouts have started -- no WDX can be made before that
      if (!elimRnd.IsEditable)
        return;

      // Make sure we do not have AX/NS in this round before running
      WDXReason? resultLeft = elimRnd.IsWDXInBout(elim, elim.Competitor1);
      WDXReason? resultRight = elimRnd.IsWDXInBout(elim, elim.Competitor2);
      if (resultLeft.HasValue || resultRight.HasValue)
        return;

      // Flag the team match as having set the fencer positions(since the side did not get to draw!)
      m_match.DidSideDraw = true;

      // Setup the plus-one for these matches as 123 because there is not
      // going to be anything drawn!
      m_match.RightIs123 = true;

      // Setup the data in the team match to have fencers arranged properly
      Dictionary<TeamPositions, EventFencer> fensAtPos = new Dictionary<TeamPositions, EventFencer>();
      // The lookups below need at least three fencers per team; with fewer, no positions are set
      // but the withdrawal is still recorded.
      if ((m_match.TeamLeft.EventFencers.Count() > 2) && (m_match.TeamRight.EventFencers.Count() > 2))
      {
        fensAtPos.Add(TeamPositions.Pos4, m_match.TeamRight.EventFencers.ElementAt(0));
        fensAtPos.Add(TeamPositions.Pos5, m_match.TeamRight.EventFencers.ElementAt(1));
        fensAtPos.Add(TeamPositions.Pos6, m_match.TeamRight.EventFencers.ElementAt(2));

        fensAtPos.Add(TeamPositions.Pos1, m_match.TeamLeft.EventFencers.ElementAt(0));
        fensAtPos.Add(TeamPositions.Pos2, m_match.TeamLeft.EventFencers.ElementAt(1));
        fensAtPos.Add(TeamPositions.Pos3, m_match.TeamLeft.EventFencers.ElementAt(2));

        // Set fencer positions on match
        m_match.SetFencers(fensAtPos, false);
      }

      // Set the WDX
      elimRnd.SetBoutWDX(elim, rightReason, leftReason, null, null);

      // Save changes on bout (and match data)
      IElimBoutRepository repository = GetRepository<IElimBoutRepository>();
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, elim);
      UnitOfWork.EndTransaction();
    }

    /// <summary>
    /// Handles the acceptance of changes on the view
    /// </summary>
    /// <param name="fensAtPos">List of fencers</param>
    /// <param name="bRightIs123">whether right is 123 or not</param>
    /// <param name="stripNum">string for strip Num</param>
    /// <param name="startTime">start time</param>
    public void OnAcceptChanges(Dictionary<TeamPositions, EventFencer> fensAtPos, bool bRightIs123, string stripNum, DateTime? startTime)
    {
      // Save changes in match data (if non-read only)
      if (!m_bReadOnly)
      {
        // RightIs123 is set before SetFencers, which may depend on it to place fencers.
        m_match.RightIs123 = bRightIs123;
        m_match.SetFencers(fensAtPos, false);
      }

      m_match.ParentBout.StripNum = stripNum;
      m_match.ParentBout.StartTime = startTime;

      m_match.ParentBout.Referee1 = this.SelectedReferee1;
      m_match.ParentBout.Referee2 = this.SelectedReferee2;
      m_match.ParentBout.Referee3 = this.SelectedReferee3;
      m_match.ParentBout.Referee4 = this.SelectedReferee4;

      m_match.ParentBout.RecordChange(true);

      // Save lineup data
      ITeamMatchRepository repository = GetRepository<ITeamMatchRepository>();
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, m_match);
      UnitOfWork.EndTransaction();

      // Runs after the transaction commits; only elimination bouts queue a change for the external
      // feed, and pool bouts do nothing.
      m_match.ParentBout.AcceptVisitor(this);
    }

    #endregion

    #region Visitor

    public object VisitPoolBout(PoolBout bout, params object[] args)
    {
      return null;
    }

    public object VisitEliminationBout(EliminationBout bout, params object[] args)
    {
      // Add to a new action
      ODFActionManager.AddChangedElimBout(bout, true, true, false, false);

      // Persist the change
      ODFActionManager.ProcessElimBoutChanges(UnitOfWork, null);
      return null;
    }

    #endregion

  }
}
