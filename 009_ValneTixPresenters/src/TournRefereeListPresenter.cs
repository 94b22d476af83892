using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Presenter for the tournament-wide referee list: adding, removing and importing referees, PIN
  /// generation, memberships and ratings.
  /// </summary>
  public class TournRefereeListPresenter : HasPersonGridPresenter, IRefRatingEditor
  {
    private ITournRefListView m_refView;

    public TournRefereeListPresenter(IUnitOfWork uow, ITournRefListView view, long tournID)
      : base(tournID, view, uow)
    {
      m_refView = view;
    }

    /// <summary>
    /// The authority requirements of this tourney
    /// </summary>
    public IAuthorityData AuthData
    {
      get
      {
        // This is recomputed on every access, so it follows changes to the tournament's authority.
        return AuthDataFactory.GetAuthData(m_tournament.Authority);
      }
    }


    /// <summary>
    /// Adds referees by list of tournament member people to this tournament
    /// </summary>
    public void OnAddReferees(IEnumerable<Person> wantToAdd)
    {
      RefreshTournament();
      IEnumerable<Person> peopleInTourn = m_tournament.Referees.Select(r => r.Person).ToList();
      List<Person> doAdd = new List<Person>();
      // Save the people not already in the tournament
      foreach (Person per in wantToAdd)
      {
        if (peopleInTourn.Contains(per))
        {
          // Warn the user that this referee is already in the tournament
          // If skip, keep going without adding this person
          // If cancel, return here
          if (m_refView.WarnRefereeAlreadyInTournament(per))
          {
            continue;
          }
          // else, the user has elected to cancel the operation, return
          else
          {
            return;
          }
        }
        doAdd.Add(per);
      }

      // Do add all the people who have been cleared
      if (doAdd.Count > 0)
      {
        AddRefereesToTournament(doAdd);
      }
    }

    /// <summary>
    /// Adds the specified people as referees to the tournament
    /// </summary>
    /// <param name="toAdd">People we want to add</param>
    private void AddRefereesToTournament(IEnumerable<Person> toAdd)
    {
      List<Referee> inserted = new List<Referee>();
      foreach (Person per in toAdd)
      {
        // This will set the next tournament ID for us
        Referee newRef = m_tournament.AddReferee(per);
        inserted.Add(newRef);
      }

      // Save the changes
      OnSaveChanges();

      // Check for sending inserted so external programs can see this person is available for use
      foreach (Referee r in inserted)
      {
        ODFActionManager.UpdateParticipant(UnitOfWork, r, true, false);
      }

      m_refView.UpdateAfterRefereesAdded(inserted);
    }

    /// <summary>
    /// Removes the specified referee from the tournament
    /// </summary>
    /// <param name="r">The referee to remove</param>
    /// <returns>Was it successfully removed?  Yes, if it is allowed to be removed</returns>
    public bool OnRemoveReferee(Referee r)
    {
      // Ensure this referee is not in use in any event of this tournament
      if (m_tournament.Events.Any(ev => ev.IsRefInUse(r)))
      {
        // A referee used in any event of the tournament cannot be removed, and nothing is changed
        // in that case.
        return false;
      }
      // Remove the referee
      m_tournament.RemoveReferee(r);

      // Save changes
      OnSaveChanges();

      // Check for sending deleted, so the person can no longer be used
      ODFActionManager.UpdateParticipant(UnitOfWork, r, false, true);

      return true;
    }


    #region Importing from a FIE Xml

    private FIEXmlCompetitorImporter m_xmlImporter;

    /// <summary>
    /// Gets the list of unknown people from an Xml file.
    /// </summary>
    /// <param name="fname">The name of a FIE Xml file to load</param>
    /// <param name="exClubs">The list of external clubs</param>
    /// <param name="fileWeapon">Weapon for the file, or nothing</param>
    public List<ExternalPerson> OnLoadFIEXml(string fname, List<ExternalClub> exClubs, out Weapon? fileWeapon)
    {
      // Get all the authorities
      var authRepo = GetRepository<IAuthorityRepository>();
      var allAuths = authRepo.GetAllAlphabetical(UnitOfWork).ToList();

      // Get the authority from the file
      string fileAuth;
      try
      {
        fileAuth = FIEXmlCompetitorImporter.GetFileAuthority(fname);
      }
      catch
      {
        fileAuth = m_tournament.Authority.Abbreviation;
      }

      Authority file = allAuths.SingleOrDefault(a => (a.Abbreviation == fileAuth.ToUpper()));
      if (file == (Authority)null)
      {
        file = m_tournament.Authority;
      }

      // sets up the user dialog
      file = m_refView.SelectXmlImportAuthority(allAuths, file);
      if (file == (Authority)null)
      {
        fileWeapon = null;
        return null;
      }

      // Get the weapon
      try
      {
        fileWeapon = FIEXmlCompetitorImporter.GetFileWeapon(fname);
      }
      catch
      {
        fileWeapon = null;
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
    public IEnumerable<Person> OnImportFIEReferees(List<ExternalPerson> toImport, List<ExternalClub> exClubs)
    {
      List<ExternalClub> clubsToImport = new List<ExternalClub>();
      foreach (ExternalPerson exPer in toImport)
      {
        if (exPer.Club1ID != 0)
        {
          ExternalClub exClub = exClubs.FirstOrDefault(c => (c.ID == exPer.Club1ID));
          if (exClub != null)
          {
            if (!clubsToImport.Contains(exClub))
            {
              clubsToImport.Add(exClub);
            }
          }
        }
        if (exPer.Club2ID != 0)
        {
          ExternalClub exClub = exClubs.FirstOrDefault(c => c.ID == exPer.Club2ID);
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
        imClubs = m_xmlImporter.ImportClubs(UnitOfWork, clubsToImport, m_refView);

        // The import could have failed at this point, or been cancelled
        if (imClubs == null)
        {
          return null;
        }
      }

      // Import the people
      var imPeople = m_xmlImporter.ImportPeople(UnitOfWork, toImport, imClubs, m_refView);

      // These people on the tournament
      if (imPeople != null)
      {
        // OnAddReferees warns about people already in the tournament, so the user can still cancel
        // here. The imported people are returned anyway.
        OnAddReferees(imPeople);
      }

      // Return the imported people
      return imPeople;
    }

    #endregion

    /// <summary>
    /// Generates a random unique PIN not found anywhere in the list
    /// </summary>
    /// <param name="pins">List of new pins to avoid</param>
    public int GenerateUniquePin(List<int> pins)
    {
      int rndPin;
      do
      {
        // Generate a value less than the passed value 
        // So add the hundred thousand afterward
        rndPin = 100000 + NextSecureInt(899999);

        // Loop until the number is not already in the list
      } while (pins.Contains(rndPin));
      return rndPin;
    }

    /// <summary>
    /// Returns a cryptographically strong random value in [0, maxExclusive)
    /// </summary>
    private static int NextSecureInt(int maxExclusive)
    {
      using (var rng = RandomNumberGenerator.Create())
      {
        byte[] buf = new byte[4];
        // limit is the largest multiple of maxExclusive that fits in a uint. Values at or above it
        // are redrawn, so that the modulo below gives each result equally often. For 899999,
        // 4294967295 % 899999 = 227337, so values from 4294739958 up are rejected.
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxExclusive);
        uint val;
        do
        {
          rng.GetBytes(buf);
          val = BitConverter.ToUInt32(buf, 0);
        } while (val >= limit);
        return (int)(val % (uint)maxExclusive);
      }
    }

    /// <summary>
    /// Saves the changes back to the database.
    /// </summary>
    public void OnSaveChanges()
    {
      var repo = GetRepository<ITournamentRepository>();
      UnitOfWork.BeginTransaction();
      repo.Persist(UnitOfWork, m_tournament);
      UnitOfWork.EndTransaction();
    }

    /// <summary>
    /// Persists the given referee
    /// </summary>
    /// <param name="r">The referee</param>
    public void PersistReferee(Referee r)
    {
      var refRepo = GetRepository<IRefereeRepository>();

      UnitOfWork.BeginTransaction();
      refRepo.Persist(UnitOfWork, r);
      UnitOfWork.EndTransaction();
    }

    public void ValidateMemberNum(Person p, string memStr)
    {
      // An unknown or missing authority makes this return without validating.
      if (!ParseMemberNum(memStr, out Authority auth, out string memNum))
      {
        return;
      }

      // Validate the current member number
      EditPersonHelper hlp = new EditPersonHelper(UnitOfWork);
      hlp.ValidateMemberNum(auth, memNum, p.ID);
    }

    public Membership OnSetMembership(Person p, string memStr)
    {
      if (!ParseMemberNum(memStr, out Authority auth, out string memNum))
      {
        return null;
      }

      Membership mem = p.GetMembership(auth);
      if (mem == (Membership)null)
      {
        if (!string.IsNullOrEmpty(memNum))
        {
          // With no existing membership, one is created only when a number was given. The result
          // can therefore be null.
          mem = p.AddOrUpdateMembership(auth, memNum, null, true, false);
        }
      }
      else
      {
        // An existing membership gets the new number even when it is empty, which clears it.
        mem.MemberNum = memNum;
      }
      return mem;
    }

    public Membership OnSetMemberExp(Person p, DateTime? newExp)
    {
      Authority auth = Tournament.Authority;
      Membership mem = p.GetMembership(Tournament.Authority);
      if (mem == (Membership)null)
      {
        // Need to add a membership, but we can't create one without a membership number.  
        // Use EMPTY for now and hope it gets filled in later
        if (newExp.HasValue)
        {
          // The number is an empty string here because a membership needs one. No membership is
          // created when the date is null.
          mem = p.AddOrUpdateMembership(auth, "", newExp, true, false);
        }
      }
      else
      {
        mem.ExpirationDate = newExp;
      }
      return mem;
    }

    #region IRefRatingEditor interface

    /// <summary>
    /// Returns the referee rating for the indicated person
    /// </summary>
    public RefRating OnGetRefRating(Person per, Weapon w, string authAbbr)
    {
      var authRepo = GetRepository<IAuthorityRepository>();
      var auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
      return per.GetRefRating(w, auth);
    }

    /// <summary>
    /// Clears the referee rating for the indicated person
    /// </summary>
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
        newRating = null;
      }
      return newRating;
    }

    /// <summary>
    /// Refreshes the tournament from its repository
    /// </summary>
    private void RefreshTournament()
    {
      var repo = GetRepository<ITournamentRepository>();
      repo.Refresh(UnitOfWork, m_tournament);
    }

    /// <summary>
    /// memStr takes the form "ABBR#number" or just "ABBR". For " ABC #123", auth is looked up as
    /// "ABC" and memNum is "123". The number is not trimmed, and a trailing '#' gives an empty
    /// number. memStr must not be null.
    /// </summary>
    private bool ParseMemberNum(string memStr, out Authority auth, out string memNum)
    {
      // memStr must contain the authority abbreviation and may contain a member #
      string authStr;
      int splPos = memStr.IndexOf('#');
      if (splPos == -1)
      {
        authStr = memStr.Trim();
        memNum = string.Empty;
      }
      else
      {
        authStr = memStr.Substring(0, splPos).Trim();
        if ((splPos + 1) < memStr.Length)
        {
          memNum = memStr.Substring(splPos + 1);
        }
        else
        {
          memNum = string.Empty;
        }
      }
      var authRepo = GetRepository<IAuthorityRepository>();
      auth = authRepo.GetByAbbr(UnitOfWork, authStr);
      if (auth == (Authority)null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns a complete list of countries in the database
    /// </summary>
    public List<Country> OnGetCountryList(bool bSortByAbbr)
    {
      var repo = GetRepository<ICountryRepository>();
      return repo.GetAllAlphabetical(UnitOfWork, bSortByAbbr).ToList();
    }

    #endregion
  }
}
