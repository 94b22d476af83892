using System;
using System.Linq;
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Presenter for choosing which tournament referees serve on one round, and for adding or
  /// importing referees from here. It also edits referee ratings through IRefRatingEditor.
  /// </summary>
  public class RoundRefereesPresenter : UowPresenter, IRefRatingEditor
  {
    #region View members

    private IRoundRefsView m_view;

    #endregion

    #region Round members

    private Round m_round;
    private Tournament m_tourn;
    private IAuthorityData m_authData;
    private Weapon m_weapon;

    #endregion

    #region Constructors

    public RoundRefereesPresenter(IUnitOfWork uow, IRoundRefsView view, Round r)
        : base(uow)
    {
      m_view = view;
      m_round = r;
      m_tourn = r.ParentEvent.ParentTournament;
      m_weapon = r.ParentEvent.Weapon;
      // The authority data is looked up once, when the presenter is built, so ShowDivisions and
      // AuthData keep reflecting the authority the tournament had at that moment.
      m_authData = AuthDataFactory.GetAuthData(r.ParentEvent.ParentTournament.Authority);
    }

    #endregion

    /// <summary>
    /// Yes if this page should show Division labels
    /// </summary>
    public bool ShowDivisions
    {
      get
      {
        return m_authData.HasDivisions;
      }
    }

    public IAuthorityData AuthData
    {
      get
      {
        return m_authData;
      }
    }

    #region Round properties

    /// <summary>
    /// The Tournament object for our presenter
    /// </summary>
    public Tournament Tournament
    {
      get
      {
        return m_tourn;
      }
    }

    /// <summary>
    /// Our parent event
    /// </summary>
    public FencingEvent ParentEvent
    {
      get
      {
        return m_round.ParentEvent;
      }
    }

    /// <summary>
    /// Weapon of the event
    /// </summary>
    public Weapon Weapon
    {
      get
      {
        return m_weapon;
      }
    }

    /// <summary>
    /// Tournament refs not serving on current round
    /// </summary>
    public IEnumerable<Referee> TournRefs
    {
      get
      {
        // Except compares by equality, so this relies on the round holding the same Referee
        // objects, or equal ones, as the tournament list. It is evaluated lazily, each time it is
        // enumerated.
        return m_round.ParentEvent.ParentTournament.Referees.Except(m_round.RoundRefs);
      }
    }

    /// <summary>
    /// Referees serving on this round
    /// </summary>
    public IEnumerable<Referee> RoundRefs
    {
      get
      {
        return m_round.RoundRefs;
      }
    }

    /// <summary>
    /// Round referees who are not active for binding
    /// </summary>
    public IEnumerable<Referee> InactiveRoundRefs
    {
      get
      {
        return m_round.InactiveRoundRefs;
      }
    }

    /// <summary>
    /// Yes if the round to be edited has already begun
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        // A round with scores counts as begun here. Any other round stays editable.
        return m_round.HasScores;
      }
    }
    #endregion

    /// <summary>
    /// Adds people to the tournament and the round
    /// </summary>
    /// <param name="wantToAdd">People we would like to add</param>
    /// <param name="bWarnIfAlreadyIn">Yes if we need to warn the user already in tournament referee list</param>
    /// <param name="bAddToEvent">Yes if we should add these referees to the event, too</param>
    public void OnAddRefereesToTournament(IEnumerable<Person> wantToAdd, bool bWarnIfAlreadyIn, bool bAddToEvent)
    {
      var tournRepo = GetRepository<ITournamentRepository>();
      // The tournament is refreshed first so that the duplicate check below sees referees added
      // elsewhere since this presenter was created.
      tournRepo.Refresh(UnitOfWork, m_tourn);

      // This is a snapshot taken before the loop. Duplicates inside wantToAdd itself are not
      // caught, so the same person listed twice is added twice.
      IEnumerable<Person> peopleInTourn = m_tourn.Referees.Select(r => r.Person).ToList();
      List<Person> doAdd = new List<Person>();

      // Save the people not already in the tournament
      foreach (Person per in wantToAdd)
      {
        if (bWarnIfAlreadyIn)
        {
          if (peopleInTourn.Contains(per))
          {
            // Warn the user that this referee is already in the tournament
            // If skip, keep going without adding this person
            // If cancel, return here
            if (m_view.WarnRefereeAlreadyInTournament(per))
            {
              continue;
            }
            // else, the user has elected to cancel the operation, return
            else
            {
              // Cancelling exits before anything is added, even for people already cleared earlier
              // in the loop.
              return;
            }
          }
        }
        doAdd.Add(per);
      }

      // Do add all the people who have been cleared
      if (doAdd.Count > 0)
      {
        List<Referee> newRefs = new List<Referee>();
        foreach (Person p in doAdd)
        {
          // This will set the next tournament ID for us
          Referee newRef = m_tourn.AddReferee(p);
          newRefs.Add(newRef);
        }

        // New referees exist only on the in-memory tournament at this point. Nothing is persisted
        // here, and bAddToEvent is just passed on to the view.
        m_view.UpdateAfterRefereesAdded(newRefs, bAddToEvent);
      }
    }

    #region Importing from a FIE Xml

    private FIEXmlCompetitorImporter m_xmlImporter;

    /// <summary>
    /// Gets the list of unknown people from an Xml file.
    /// </summary>
    public List<ExternalPerson> OnLoadFIEXml(string fname, List<ExternalClub> exClubs, out Weapon? weapon)
    {
      // Get all the authorities
      var authRepo = GetRepository<IAuthorityRepository>();
      List<Authority> allAuths = authRepo.GetAllAlphabetical(UnitOfWork).ToList();

      // Get the authority from the file
      string fileAuth;
      try
      {
        fileAuth = FIEXmlCompetitorImporter.GetFileAuthority(fname);
      }
      catch
      {
        // An unreadable authority in the file is not an error. It falls back to the tournament's
        // own authority.
        fileAuth = m_tourn.Authority.Abbreviation;
      }

      // The file value is upper-cased but the stored abbreviations are not, so a match needs them
      // stored in upper case. SingleOrDefault throws if two authorities share an abbreviation.
      Authority file = allAuths.SingleOrDefault(a => (a.Abbreviation == fileAuth.ToUpper()));
      if (file == (Authority)null)
      {
        file = m_tourn.Authority;
      }

      // sets up the user dialog
      file = m_view.SelectXmlImportAuthority(allAuths, file);
      if (file == (Authority)null)
      {
        weapon = null;
        // A null return together with a null weapon means the user cancelled the authority choice.
        return null;
      }

      // Get the weapon
      try
      {
        weapon = FIEXmlCompetitorImporter.GetFileWeapon(fname);
      }
      catch
      {
        weapon = null;
      }

      // Set up the Xml importer
      m_xmlImporter = new FIEXmlCompetitorImporter(true, file);

      // Build the list of unknown people
      return m_xmlImporter.LoadPeople(UnitOfWork, fname, null, exClubs, false);
    }

    /// <summary>
    /// Imports a list of external people we created by examining a file
    /// </summary>
    /// <param name="toImport">List of people we need to import</param>
    /// <param name="exClubs">List of clubs referenced by the people</param>
    public void OnImportFIEReferees(List<ExternalPerson> toImport, List<ExternalClub> exClubs)
    {
      List<ExternalClub> clubsToImport = new List<ExternalClub>();
      foreach (ExternalPerson exPer in toImport)
      {
        // A club ID of 0 means no club. IDs that are missing from exClubs are skipped without
        // notice.
        if (exPer.Club1ID != 0)
        {
          ExternalClub exClub = exClubs.FirstOrDefault(c => (c.ID == exPer.Club1ID));
          if (exClub != null)
          {
            // Each club is imported only once, even when several people share it or one person
            // lists it twice.
            if (!clubsToImport.Contains(exClub))
            {
              clubsToImport.Add(exClub);
            }
          }
        }
        if (exPer.Club2ID != 0)
        {
          ExternalClub exClub = exClubs.FirstOrDefault(c => (c.ID == exPer.Club2ID));
          if (exClub != null)
          {
            if (!clubsToImport.Contains(exClub))
            {
              clubsToImport.Add(exClub);
            }
          }
        }
      }

      // Import the clubs
      Dictionary<long, FencingClub> imClubs = new Dictionary<long, FencingClub>();
      if (clubsToImport.Any())
      {
        imClubs = m_xmlImporter.ImportClubs(UnitOfWork, clubsToImport, m_view);
        if (imClubs == null)
        {
          // A null result means the club import failed or was cancelled, so no people are imported
          // without their clubs.
          return;
        }
      }

      // Import the people
      var imPeople = m_xmlImporter.ImportPeople(UnitOfWork, toImport, imClubs, m_view);

      // These people on the tournament
      if (imPeople != null)
      {
        // Imported people skip the already-in-tournament warning and are asked to be added to the
        // event too.
        OnAddRefereesToTournament(imPeople, false, true);
      }
    }

    #endregion

    /// <summary>
    /// Updates the database with the referees who have been chosen for this round
    /// </summary>
    /// <param name="newRoundRefs">Updated list member objects</param>
    public void OnSaveChanges(Dictionary<Referee, bool> newRoundRefs)
    {
      var eventRepo = GetRepository<IEventRepository>();
      // The event is refreshed before editing, so changes made elsewhere are merged in rather than
      // overwritten.
      eventRepo.Refresh(UnitOfWork, m_round.ParentEvent);

      // Delete any referees no longer on this round
      var refsToDelete = m_round.RoundRefs.Except(newRoundRefs.Keys).ToList();
      foreach (Referee r in refsToDelete)
      {
        m_round.RemoveReferee(r);
      }

      // Create the referees we will set
      foreach (Referee r in newRoundRefs.Keys)
      {
        // AddReferee is called for every key, including referees already on the round. The
        // activation state is then set explicitly from the bool value.
        m_round.AddReferee(r);
        if (!newRoundRefs[r])
        {
          m_round.DeactivateReferee(r);
        }
        else
        {
          m_round.ActivateReferee(r);
        }
      }

      // Only the persist call is inside the transaction. The in-memory changes above already exist
      // even if it fails.
      UnitOfWork.BeginTransaction();
      eventRepo.Persist(UnitOfWork, m_round.ParentEvent);
      UnitOfWork.EndTransaction();
    }

    /// <summary>
    /// Returns whether a referee can be removed, i.e. is not in use on the round
    /// </summary>
    /// <param name="r">The referee</param>
    public bool CanRemoveRef(Referee r)
    {
      return !m_round.IsRefInUse(r);
    }

    #region IRefRatingEditor interface

    public Authority OnGetAuthority(string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      return authRepo.GetByAbbr(UnitOfWork, authAbbr);
    }

    public RefRating OnGetRefRating(Person per, Weapon w, string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      var auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
      return per.GetRefRating(w, auth);
    }

    public void OnClearRefRating(Person per, Weapon w, string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
      per.ClearRefRating(w, auth);
    }

    /// <summary>
    /// Sets the ranking back on the person
    /// </summary>
    public void OnSetRefRating(Person per, IRefRatingFactory fact, Weapon w, string rstr, string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      var auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
      try
      {
        // Try to create the ranking; this can fail
        RefRating newRating = fact.Create(w, rstr, auth);
        per.SetRefRating(newRating);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Creates a new ranking or returns null on failure
    /// </summary>
    public RefRating OnCreateRefRating(IRefRatingFactory fact, Weapon w, string rstr, string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      var auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
      RefRating newRating = null;
      try
      {
        // Try to create the ranking; this can fail
        newRating = fact.Create(w, rstr, auth);
      }
      catch
      {
        // Any exception from the factory, such as an unparsable rating string, yields null.
        newRating = null;
      }
      return newRating;
    }

    #endregion

  } // class

} // namespace
