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
  /// Base class for the presenter class used by the Team match interfaces
  /// </summary>
  public class TeamMatchPresenterBase : UowPresenter
  {
    #region Data members
    
    /// <summary>
    /// Cached reference to our view
    /// </summary>
    protected ITeamMatchView m_view = null;

    /// <summary>
    /// Cached reference to the viewed match
    /// </summary>
    private ITeamMatch m_match = null;

    /// <summary>
    /// Cached reference to Ref 1
    /// </summary>
    private Referee m_referee1 = null;
    /// <summary>
    /// Cached reference to Ref 2
    /// </summary>
    private Referee m_referee2 = null;
    /// <summary>
    /// Cached reference to Ref 3
    /// </summary>
    private Referee m_referee3 = null;
    /// <summary>
    /// Cached reference to Ref 4
    /// </summary>
    private Referee m_referee4 = null;
    #endregion

    #region Ctor

    /// <summary>
    /// The four referees are copied from the parent bout once, here; later selections change only
    /// these cached fields until a save method writes them back to the bout.
    /// </summary>
    protected TeamMatchPresenterBase(ITeamMatchView view, IUnitOfWork existingUOW, ITeamMatch match)
      : base(existingUOW)
    {
      m_view = view;
      m_match = match;
      m_referee1 = match.ParentBout.Referee1;
      m_referee2 = match.ParentBout.Referee2;
      m_referee3 = match.ParentBout.Referee3;
      m_referee4 = match.ParentBout.Referee4;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns the team match's parent round
    /// </summary>
    public Round Round
    {
      get { return m_match.ParentBout.ParentRound; }
    }

    /// <summary>
    /// Returns the team match
    /// </summary>
    public ITeamMatch Match
    {
      get { return m_match; }
    }

    /// <summary>
    /// Returns the referee #1 for this match, if any
    /// </summary>
    public Referee SelectedReferee1
    {
      get { return m_referee1; }
    }

    /// <summary>
    /// Returns the referee #2 for this match, if any
    /// </summary>
    public Referee SelectedReferee2
    {
      get { return m_referee2; }
    }

    /// <summary>
    /// Returns the referee #3 for this match, if any
    /// </summary>
    public Referee SelectedReferee3
    {
      get { return m_referee3; }
    }

    /// <summary>
    /// Returns the referee #4 for this match, if any
    /// </summary>
    public Referee SelectedReferee4
    {
      get { return m_referee4; }
    }

    /// <summary>
    /// Reads through bout, round, event and authority on every call; any missing link in that chain
    /// throws.
    /// </summary>
    public string AuthAbbr
    {
      get { return m_match.ParentBout.ParentRound.ParentEvent.Authority.Abbreviation; }
    }

    public bool UseFIERules
    {
      get { return m_match.ParentBout.ParentRound.ParentEvent.Authority.UseFIERules; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Handles selection of a ref 1
    /// </summary>
    /// <param name="refID"></param>
    /// <param name="bNewRef"></param>
    public void OnChangeReferee1(long refID, bool bNewRef)
    {
      // SingleOrDefault yields null when no round referee has this ID, which clears the slot; it
      // throws if two round referees share the ID.
      m_referee1 = Round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);

      // The view is refreshed only for a newly added referee, since only then has the round's
      // referee list changed.
      if (bNewRef)
      {
        // Update view (because the referee list has changed)
        m_view.UpdateReferees(m_referee1, m_referee2, m_referee3, m_referee4);
      }
    }

    /// <summary>
    /// Handles selection of a ref 2
    /// </summary>
    /// <param name="refID"></param>
    /// <param name="bNewRef"></param>
    public void OnChangeReferee2(long refID, bool bNewRef)
    {
      m_referee2 = Round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);

      if (bNewRef)
      {
        // Update view (because the referee list has changed)
        m_view.UpdateReferees(m_referee1, m_referee2, m_referee3, m_referee4);
      }
    }

    /// <summary>
    /// Handles selection of a ref 3
    /// </summary>
    /// <param name="refID"></param>
    /// <param name="bNewRef"></param>
    public void OnChangeReferee3(long refID, bool bNewRef)
    {
      m_referee3 = Round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);

      if (bNewRef)
      {
        // Update view (because the referee list has changed)
        m_view.UpdateReferees(m_referee1, m_referee2, m_referee3, m_referee4);
      }
    }

    /// <summary>
    /// Handles selection of a ref 4
    /// </summary>
    /// <param name="refID"></param>
    /// <param name="bNewRef"></param>
    public void OnChangeReferee4(long refID, bool bNewRef)
    {
      m_referee4 = Round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);

      if (bNewRef)
      {
        // Update view (because the referee list has changed)
        m_view.UpdateReferees(m_referee1, m_referee2, m_referee3, m_referee4);
      }
    }

    /// <summary>
    /// Add a new Referee to the round
    /// </summary>
    /// <returns></returns>
    public long OnNewReferee()
    {
      // Returns 0 when nothing was added or when several people were added; a non-zero ID only
      // when exactly one person was chosen.
      long newID = 0;
      Round round = this.Round;
      Tournament tourn = round.ParentEvent.ParentTournament;
      IEnumerable<Person> people = m_view.GetNewReferees(this.UnitOfWork, tourn);

      // A null or empty selection from the view returns before any transaction is opened.
      if ((people == null) || (!people.Any()))
      {
        return 0; // Nothing to add to the round
      }

      Referee referee = null;

      // Add to the tournament and the round
      foreach (Person person in people)
      {
        // See if the tournament has the referee -- if so, use it
        referee = tourn.Referees.SingleOrDefault(rr => rr.Person == person);

        // A tournament referee is reused by matching Person, so choosing someone already in the
        // tournament does not create a duplicate; SingleOrDefault throws if two tournament
        // referees share that person.
        if (referee == null)
        {
          // Add referee to our tourn
          referee = tourn.AddReferee(person);
        }

        // Now, add to our round
        round.AddReferee(referee);
      }

      // Save the changes to the tournament
      ITournamentRepository repository = GetRepository<ITournamentRepository>();
      // Only the tournament is persisted; the round's new referees are saved as part of that
      // tournament graph.
      UnitOfWork.BeginTransaction();
      repository.Persist(UnitOfWork, tourn);
      UnitOfWork.EndTransaction();


      // Return the ID of the new referee if a single ref was selected
      // (otherwise, the view will take care of default behavior)
      if ((people.Count() == 1) && (referee != null))
      {
        // The ID is read after the transaction ends, so a newly created referee has its stored ID
        // by this point.
        newID = referee.ID;
      }
      else
      {
        newID = 0; // Let parent display figure it out...
      }

      return newID;
    }
    #endregion
  }
}
