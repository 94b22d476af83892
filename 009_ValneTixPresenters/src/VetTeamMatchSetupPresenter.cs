#region Using directives

using System;
using System.Collections.Generic;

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
  public class VetTeamMatchSetupPresenter : TeamMatchPresenterBase
  {
    #region Data members

    private VetTeamMatch m_match = null;
    private string m_matchName = null;
    private bool m_bReadOnly = false;
    #endregion

    #region Ctor

    public VetTeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW, VetTeamMatch match, string matchName, bool bReadOnly)
      : base(view, existingUOW, match)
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
    public VetTeamMatch TypedMatch
    {
      get { return m_match; }
    }

    /// <summary>
    /// Name of the match (for the viewing page)
    /// </summary>
    public string MatchName
    {
      get { return m_matchName; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Handles the acceptance of changes on the view
    /// </summary>
    /// <param name="leftReserves">Reserves of the left team</param>
    /// <param name="rightReserves">Reserves of the right team</param>
    /// <param name="ageOrder">age order of the match</param>
    /// <param name="stripNum">string for strip Num</param>
    /// <param name="startTime">start time</param>
    public void OnAcceptChanges(List<EventFencer> leftReserves, List<EventFencer> rightReserves, string ageOrder, string stripNum, DateTime? startTime)
    {
      // Save changes in match data (if non-read only)
      if (!m_bReadOnly)
      {
        // In read-only mode the reserves and age order are ignored; strip, time and referees are
        // still stored.
        m_match.SetupMatch(ageOrder, leftReserves, rightReserves);
      }

      m_match.ParentBout.StripNum = stripNum;
      m_match.ParentBout.StartTime = startTime;

      m_match.ParentBout.Referee1 = this.SelectedReferee1;
      m_match.ParentBout.Referee2 = this.SelectedReferee2;
      m_match.ParentBout.Referee3 = this.SelectedReferee3;
      m_match.ParentBout.Referee4 = this.SelectedReferee4;

      // The bout is flagged as changed before persisting, as in the standard team setup.
      m_match.ParentBout.RecordChange(true);

      // Save lineup data
      IVetTeamMatchRepository repository = GetRepository<IVetTeamMatchRepository>();
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, m_match);
      UnitOfWork.EndTransaction();
    }

    #endregion

  }
}
