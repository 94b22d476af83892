#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using ValneTix;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

#endregion

namespace ValneTix.Presenters
{
  /// <summary>
  /// Presenter class used by the Team match setup interfaces
  /// </summary>
  public class MGTeamMatchSetupPresenter : TeamMatchPresenterBase
  {
    #region Data members

    private MixedGenderTeamMatch m_match = null;
    private string m_matchName = null;
    private bool m_bReadOnly = false;
    private MatchOrdering m_order = MatchOrdering.None;
    #endregion

    #region Ctor

    public MGTeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW, MixedGenderTeamMatch match, string matchName, bool bReadOnly, MatchOrdering order)
      : base(view, existingUOW, match)
    {
      m_match = match;
      m_matchName = matchName;
      m_bReadOnly = bReadOnly;
      m_order = order;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Match being viewed/edited
    /// </summary>
    public MixedGenderTeamMatch TypedMatch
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
    /// Does left team have an alternate male?
    /// </summary>
    public bool TeamLeftHasAlternateMale
    {
      // More than two men or two women means the team has an alternate of that sex.
      get { return (m_match.TeamLeft.NumMale > 2); }
    }

    /// <summary>
    /// Does left team have an alternate female?
    /// </summary>
    public bool TeamLeftHasAlternateFemale
    {
      get { return (m_match.TeamLeft.NumFemale > 2); }
    }

    /// <summary>
    /// Does right team have an alternate male?
    /// </summary>
    public bool TeamRightHasAlternateMale
    {
      get { return (m_match.TeamRight.NumMale > 2); }
    }

    /// <summary>
    /// Does right team have an alternate female?
    /// </summary>
    public bool TeamRightHasAlternateFemale
    {
      get { return (m_match.TeamRight.NumFemale > 2); }
    }

    /// <summary>
    /// Enumeration of left team's men
    /// </summary>
    public IEnumerable<EventFencer> TeamLeftMales
    {
      get { return m_match.TeamLeft.Males; }
    }

    /// <summary>
    /// Enumeration of left team's females
    /// </summary>
    public IEnumerable<EventFencer> TeamLeftFemales
    {
      get { return m_match.TeamLeft.Females; }
    }

    /// <summary>
    /// Enumeration of right team's men
    /// </summary>
    public IEnumerable<EventFencer> TeamRightMales
    {
      get { return m_match.TeamRight.Males; }
    }

    /// <summary>
    /// Enumeration of right team's females
    /// </summary>
    public IEnumerable<EventFencer> TeamRightFemales
    {
      get { return m_match.TeamRight.Females; }
    }

    public MatchOrdering RoundOrder
    {
      get { return m_order; }
    }

    public MatchOrdering OrderInUse 
    { get
      {
        // The first encounter's left number is compared with both members of the first men-first
        // pair; a match means men fence first, otherwise women-first is assumed.
        if ((m_match.Encounters.First().NumLeft == MixedGenderTeamMatch.MatchOrderMenFirst[0].Item1) || (m_match.Encounters.First().NumLeft == MixedGenderTeamMatch.MatchOrderMenFirst[0].Item2))
        {
          return MatchOrdering.OrderMF;
        }

        return MatchOrdering.OrderFM;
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
      // These casts throw InvalidCastException unless the match belongs to an elimination bout in
      // an elimination round.
      EliminationBout elim = (EliminationBout)m_match.ParentBout;
      EliminationRound elimRnd = (EliminationRound)m_match.ParentBout.ParentRound;

      // Verify round is editable -- e.g., that all bouts have started -- no WDX can be made before that
      if (!elimRnd.IsEditable)
        return;

      // Make sure we do not have AX/NS in this round before running
      WDXReason? resultLeft = elimRnd.IsWDXInBout(elim, elim.Competitor1);
      WDXReason? resultRight = elimRnd.IsWDXInBout(elim, elim.Competitor2);
      // A bout that already carries a withdrawal or exclusion for either competitor is left
      // unchanged.
      if (resultLeft.HasValue || resultRight.HasValue)
        return;

      // Flag the team match as having set the fencer positions(since the side did not get to draw!)
      m_match.DidSideDraw = true;

      // Setup the data in the team match to have fencers arranged properly
      Dictionary<MixedGenderTeamMatch.TeamPositions, EventFencer> fensAtPos = new Dictionary<MixedGenderTeamMatch.TeamPositions, EventFencer>();
      // Positions are filled only when both teams have more than two members; the lookups then
      // assume at least two men and two women per team, and ElementAt throws otherwise.
      if ((elim.MixedGenderTeamMatch.TeamLeft.EventFencers.Count() > 2) && (elim.MixedGenderTeamMatch.TeamRight.EventFencers.Count() > 2))
      {
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos1, elim.MixedGenderTeamMatch.TeamRight.Males.ElementAt(0));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos2, elim.MixedGenderTeamMatch.TeamRight.Males.ElementAt(1));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos3, elim.MixedGenderTeamMatch.TeamRight.Females.ElementAt(0));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos4, elim.MixedGenderTeamMatch.TeamRight.Females.ElementAt(1));

        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos5, elim.MixedGenderTeamMatch.TeamLeft.Males.ElementAt(0));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos6, elim.MixedGenderTeamMatch.TeamLeft.Males.ElementAt(1));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos7, elim.MixedGenderTeamMatch.TeamLeft.Females.ElementAt(0));
        fensAtPos.Add(MixedGenderTeamMatch.TeamPositions.Pos8, elim.MixedGenderTeamMatch.TeamLeft.Females.ElementAt(1));

        // Set fencer positions on match
        elim.MixedGenderTeamMatch.SetFencerPositions(fensAtPos, true, false);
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
    /// <param name="bRightIs1234">whether right is 1234 or not</param>
    /// <param name="stripNum">string for strip Num</param>
    /// <param name="startTime">start time</param>
    public void OnAcceptChanges(Dictionary<MixedGenderTeamMatch.TeamPositions, EventFencer> fensAtPos, bool bRightIs1234, string stripNum, DateTime? startTime)
    {
      // Save changes in match data (if non-read only)
      if (!m_bReadOnly)
      {
        // Positions are skipped in read-only mode, but strip, start time and referees are still
        // saved.
        m_match.SetFencerPositions(fensAtPos, bRightIs1234, OrderInUse == MatchOrdering.OrderMF);
      }

      m_match.ParentBout.StripNum = stripNum;
      m_match.ParentBout.StartTime = startTime;

      m_match.ParentBout.Referee1 = this.SelectedReferee1;
      m_match.ParentBout.Referee2 = this.SelectedReferee2;
      m_match.ParentBout.Referee3 = this.SelectedReferee3;
      m_match.ParentBout.Referee4 = this.SelectedReferee4;

      // Save lineup data
      IMGTeamMatchRepository repository = GetRepository<IMGTeamMatchRepository>();
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, m_match);
      UnitOfWork.EndTransaction();
    }

    #endregion

  }
}
