using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Base class for the presenter class used by the Team match interfaces for entering scores
  /// </summary>
  public class TeamMatchScorePresenter : TeamMatchScorePresenterBase
  {
    #region Data members
    private TeamMatch m_teamMatch = null;
    #endregion

    #region Ctor
    /// <summary>
    /// The match is passed both as ITeamMatch to the base and kept here as TeamMatch, so the typed
    /// and untyped views refer to the same object.
    /// </summary>
    public TeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, TeamMatch match, ITeamScoreSetter ss) :
      base(view, existingUOW, match, ss)
    {
      m_teamMatch = match;
    }
    #endregion

    #region Properties

    public TeamMatch TypedMatch
    {
      get { return m_teamMatch; }
    }

    #endregion

    #region Overrides
    /// <summary>
    /// Each save opens and closes its own transaction on the shared unit of work.
    /// </summary>
    protected override void PersistMatch()
    {
      // Persist lineup data
      ITeamMatchRepository repository = GetRepository<ITeamMatchRepository>();
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, m_teamMatch);
      UnitOfWork.EndTransaction();
    }
    #endregion
  }
}
