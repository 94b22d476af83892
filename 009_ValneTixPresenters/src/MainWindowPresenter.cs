/*
 * Presents the main window by tracking the open tournament as a database ID plus an optional file
 * path, and turns menu commands into view calls, repository reads and persisted changes. Nearly
 * every command opens its own unit of work, reloads the tournament through GetTournament, and
 * shows FTDatabaseException through the view instead of letting it escape. GetTournament is the
 * shared lookup: when the tournament is gone it tells the view why and clears the open-tournament
 * state, so any caller can end up with no tournament afterwards. Loading, creating and importing
 * all pass through the close step first, which may ask about unsaved changes and can refuse. A
 * LiveResultManager follows the open tournament and is rebuilt or dropped by
 * UpdateLiveResultManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.LiveResults;
using ValneTix.Model.Repository;
using log4net;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Holds no tournament object between calls, only its ID, so each command re-reads the
    /// tournament inside a fresh unit of work from CreateUnitOfWork and gets repositories from
    /// GetRepository, both supplied by SimplePresenter. Writes follow one pattern throughout:
    /// BeginTransaction, Persist, EndTransaction on the same unit of work that loaded the entity.
    /// </summary>
    public class MainWindowPresenter : SimplePresenter
    {
        #region Delegate definitions ///////////////////////////////////////////////

        /// <summary>
        /// Handler shape for OnTournamentFileLoaded; it receives the path that was loaded, which is
        /// also the new TournamentFile value.
        /// </summary>
        public delegate void TournamentFileLoadedFunc(string fname);

        /// <summary>
        /// Handler shape for OnTournamentFileSaveFailed; it receives whatever exception the save
        /// path threw, not only file errors.
        /// </summary>
        public delegate void TournamentFileSaveFailedFunc(Exception ex);

        public delegate void TournamentFileSavedFunc(string fname);

        public delegate void TournamentFileLoadFailedFunc(Exception ex);

        #endregion

        #region Events /////////////////////////////////////////////////////////////

        /// <summary>
        /// Raised only by DoLoadTournamentFile, after the trial and games checks pass and
        /// TournamentFile has been set, but before the location fix-up and view refresh. Server
        /// loads never raise it.
        /// </summary>
        public event TournamentFileLoadedFunc OnTournamentFileLoaded;
        /// <summary>
        /// Raised by both the file and the server load paths after the open-tournament state has
        /// already been reset, so handlers see no tournament loaded.
        /// </summary>
        public event TournamentFileLoadFailedFunc OnTournamentFileLoadFailed;

        /// <summary>
        /// Raised by DoSave after the file is written and TournamentFile points at the new path.
        /// </summary>
        public event TournamentFileSavedFunc OnTournamentFileSaved;
        /// <summary>
        /// Raised by DoSave on any exception, after the saving dialog has been hidden;
        /// TournamentFile keeps its previous value.
        /// </summary>
        public event TournamentFileSaveFailedFunc OnTournamentFileSaveFailed;

        #endregion

        #region Member variables ///////////////////////////////////////////////////

        /// <summary>
        /// View that every command drives; its dialogs also return answers that steer the flow,
        /// such as confirmations, file names and selections.
        /// </summary>
        private readonly IMainView m_view;

        /// <summary>
        /// Database ID of the open tournament; 0 means none. The open/closed checks throughout test
        /// this field, and GetTournament reads it, so it must be set before any call that validates
        /// or queries a new tournament.
        /// </summary>
        private long m_curTournID;

        /// <summary>
        /// Path of the file the open tournament was read from or last saved to; empty for
        /// database-selected, newly created or imported tournaments. DoSave prompts for a name
        /// whenever it is empty.
        /// </summary>
        private string m_curTournFile = string.Empty;

        /// <summary>
        /// Reads and writes tournament files; its LastSave time is compared with the tournament's
        /// LastChangeForSave when closing, to decide whether to warn about unsaved work.
        /// </summary>
        private ITournamentFileManager m_tournFileMgr;

        private static readonly ILog s_log = LogManager.GetLogger(typeof (MainWindowPresenter));

        /// <summary>
        /// Live-results manager bound to one tournament ID; null whenever no manager has been built
        /// or it has been dropped. UpdateLiveResultManager is the main place it is created or
        /// replaced.
        /// </summary>
        private LiveResultManager m_lrMgr;

        #endregion

        #region Constructor ////////////////////////////////////////////////////////

        /// <summary>
        /// appVer goes only to the file manager, the one object built here; everything else starts
        /// empty, with no tournament and no live results.
        /// </summary>
        public MainWindowPresenter(IMainView view, string appVer)
        {
            m_view = view;
            m_tournFileMgr = new XmlTournamentFileManager(appVer);
        }

        #endregion

        #region Public functions ///////////////////////////////////////////////////

        /// <summary>
        /// Loads the open tournament by m_curTournID in the caller's unit of work. A null result
        /// means the tournament is gone: this method has then already told the user and reset the
        /// presenter to the no-tournament state, so callers only need to stop. Most callers guard
        /// against an ID of 0 before calling.
        /// </summary>
        public Tournament GetTournament(IUnitOfWork uow)
        {
            var repo = GetRepository<ITournamentRepository>();

            var dbLost = false;

            Tournament tourn;
            try
            {
                tourn = repo.GetByID(uow, m_curTournID);
            }

            catch (FTDatabaseException ex)
            {
                // Only the generic NHibernate error code counts as a lost connection; other
                // database error codes fall through to the deleted-tournament message.
                if (ex.ErrorCode == FTErrorCode.NHibernate_GenericError)
                {
                    dbLost = true;
                }

                tourn = null;
            }

            catch
            {
                // Any other failure is treated the same as a tournament that no longer exists.
                tourn = null;
            }

            // Covers both a repository that returned null and one that threw.
            if (tourn == null)
            {
                if (dbLost)
                {
                    m_view.AnnounceLostConnection();
                }

                else
                {
                    m_view.AnnounceTournamentDeleted();
                }

                // Outside server mode CloseTournamentCommand would look the tournament up again,
                // so the state is cleared here directly instead.
                if (AppInitializer.UseServer)
                {
                    CloseTournamentCommand();
                }

                else
                {
                    // Clearing the ID first makes UpdateMainViewCommand take its no-tournament
                    // branch, so it does not call back into this method.
                    m_curTournID = 0;
                    m_curTournFile = string.Empty;

                    UpdateMainViewCommand();
                }
            }

            return tourn;
        }

        /// <summary>
        /// True while m_curTournID is nonzero; it does not check that the tournament still exists
        /// in the database.
        /// </summary>
        public bool IsTournamentLoaded
        {
            get { return m_curTournID != 0; }
        }

        public long TournamentID
        {
            get { return m_curTournID; }
        }

        public string TournamentFile
        {
            get { return m_curTournFile; }
        }

        /// <summary>
        /// Abbreviation of the open tournament's authority, or null when nothing is open, the
        /// tournament has vanished, or any exception occurs. Like the flags below it opens its own
        /// unit of work, so every read costs a database lookup and may trigger GetTournament's lost
        /// or deleted handling.
        /// </summary>
        public string TournAuthAbbr
        {
            get
            {
                if (!IsTournamentLoaded) return null;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return null;

                        return tourn.Authority.Abbreviation;
                    }
                }

                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// False unless a tournament is open and its authority has ShowFred set; every failure is
        /// reported as false.
        /// </summary>
        public bool ShowFred
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.Authority.ShowFred;
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Passes through the tournament's AnyQualifierEvents; false when no tournament is open or
        /// on any error.
        /// </summary>
        public bool AnyQualifierEvents
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.AnyQualifierEvents;
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads UseFIERules from the authority. The load and create commands query it after
        /// m_curTournID is set, which is how they know to switch the view to FIE mode.
        /// </summary>
        public bool TournUsesFIERules
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.Authority.UseFIERules;
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True when the authority abbreviation equals either of the two literals below, compared
        /// exactly and case-sensitively; any other value, or any error, gives false.
        /// </summary>
        public bool IsLPJSAuth
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.Authority.Abbreviation == "BFA" || tourn.Authority.Abbreviation == "LPJS";
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Both the games licence and the tournament's own GamesMode flag must be true. The licence
        /// is tested first, so without it no database access happens.
        /// </summary>
        public bool IsGamesMode
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                if (!ClientLicenseManager.Instance.GamesVersion) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.GamesMode;
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false only when no tournament is open, the games licence is absent, or the
        /// tournament has vanished. Once KeepAlive is attempted the result is true even if it
        /// threw, because the empty catch swallows the failure.
        /// </summary>
        public bool SendODFKeepAlive()
        {
            if (!IsTournamentLoaded) return false;

            if (!ClientLicenseManager.Instance.GamesVersion) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (tourn == null) return false;

                    ODFActionManager.KeepAlive(uow, tourn);
                }
            }

            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Depends only on the manager, not on m_curTournID, so it reflects whatever manager
        /// UpdateLiveResultManager or CloseTournamentCommand last left.
        /// </summary>
        public bool AreLiveResultsEnabled
        {
            get { return m_lrMgr != null && m_lrMgr.Enabled; }
        }

        /// <summary>
        /// True when any event of the open tournament has TeamType.ABC; false with no tournament or
        /// on any error.
        /// </summary>
        public bool HasABCTeamEvent
        {
            get
            {
                if (!IsTournamentLoaded) return false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn == null) return false;

                        return tourn.Events.Any(ev => ev.TeamType == TeamType.ABC);
                    }
                }

                catch
                {
                    return false;
                }
            }
        }

        #endregion

        #region Command handling ///////////////////////////////////////////////////

        /// <summary>
        /// Redraws the main view from current state. Returns false only when an ID is set but the
        /// tournament can no longer be read; GetTournament has then already reset state and redrawn
        /// the empty view. Exceptions thrown by the view are not caught here.
        /// </summary>
        public bool UpdateMainViewCommand()
        {
            //tournament not loaded
            if (m_curTournID == 0)
            {
                m_view.UpdateViewNoTournament();
                return true;
            }

            //tournament loaded
            using (var uow = CreateUnitOfWork())
            {
                var tourn = GetTournament(uow);
                if (tourn == null) return false;

                // The view receives the unit of work that loaded the tournament, and that unit of
                // work is disposed as soon as the call returns.
                m_view.UpdateViewWithTournament(uow, tourn);
            }

            return true;
        }

        /// <summary>
        /// Returns id when a club with that ID exists, else 0. A lookup that throws is logged and
        /// also yields 0, so callers can store the result directly as the new default. Example: a
        /// saved default of 42 whose club was deleted comes back as 0.
        /// </summary>
        public long ValidateDefaultClub(long id)
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var repo = GetRepository<IClubRepository>();

                    var club = repo.GetByID(uow, id);
                    if (club != null) return id;

                    return 0;
                }
            }

            catch
            {
                s_log.InfoFormat("Default club ID {0} not found, resetting.", id);

                return 0;
            }
        }

        public bool ExitAppCommand()
        {
            m_view.ExitApp();

            return true;
        }

        /// <summary>
        /// Closes any open tournament, then lets the view's details dialog create one. tournID
        /// starts at 0 and is filled in through ref; the abbreviation returned in des is not used
        /// here.
        /// </summary>
        public bool NewTournamentCommand()
        {
            try
            {
                long tournID;
                if (IsTournamentLoaded)
                {
                    if (!CloseTournamentCommand()) return false;
                }

                tournID = 0;

                string des;
                if (m_view.EditTournamentDetails(ref tournID, out des))
                {
                    // Set before the IsGamesMode and TournUsesFIERules reads below, since both
                    // look the tournament up through m_curTournID.
                    m_curTournID = tournID;
                    m_curTournFile = string.Empty;

                    // Outside games mode the new-event wizard opens straight away for the fresh
                    // tournament.
                    if (!IsGamesMode) m_view.ShowNewEventWizard();

                    if (TournUsesFIERules) m_view.SetUIForFIETournament();

                    UpdateMainViewCommand();
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when nothing was open or closing succeeded, false only when the user
        /// declines to close with unsaved changes. The unsaved-changes check, live-results shutdown
        /// and repository reset run only outside server mode; in server mode the tournament is left
        /// in the database and only local state is cleared and redrawn.
        /// </summary>
        public bool CloseTournamentCommand()
        {
            if (!IsTournamentLoaded) return true;

            if (!AppInitializer.UseServer)
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    // The tournament has already vanished. GetTournament has cleared the
                    // state, so returning here is enough.
                    if (tourn == null) return true;

                    // Any change recorded after the last file save counts as unsaved; when the two
                    // times are equal the tournament closes without asking.
                    if (tourn.LastChangeForSave > m_tournFileMgr.LastSave)
                    {
                        // Declining returns before anything changes, including the live-results
                        // manager.
                        if (!m_view.ConfirmCloseTournamentFile())
                        {
                            return false;
                        }
                    }

                    if (m_lrMgr != null)
                    {
                        m_lrMgr.Enabled = false;
                        m_lrMgr = null;
                    }

                    //discard the tournament data in the database
                    var repo = GetRepository<ITournamentRepository>();
                    repo.ResetAll();
                }
            }

            // Reached in both modes; the refresh below then takes the no-tournament branch.
            m_curTournID = 0;
            m_curTournFile = string.Empty;

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// In server mode the user first picks a database tournament, and the dialog can instead
        /// ask for a file through useFile. Outside server mode, or when useFile is set, the file
        /// chooser is used. Returns false on cancel or a database error, otherwise the load result;
        /// a server load always returns true because its failures are reported through
        /// OnTournamentFileLoadFailed.
        /// </summary>
        public bool LoadTournamentCommand()
        {
            if (AppInitializer.UseServer)
            {
                try
                {
                    //Choose a database tournament
                    bool useFile;
                    var tournID = m_view.SelectDatabaseTournament(out useFile);

                    // The view is refreshed right after the selection dialog, before any load,
                    // whatever the user chose.
                    UpdateMainViewCommand();

                    //If the user selected a tournament, load it
                    if (tournID != 0)
                    {
                        DoLoadServerTournament(tournID);

                        return true;
                    }

                    //The user cancelled out of selecting a database tournament
                    if (!useFile) return false;
                }

                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);

                    return false;
                }
            }

            //Choose a single-file tournament
            var tournFile = m_view.GetLoadTournamentFilename();
            // An empty name from the file chooser counts as cancel.
            if (string.IsNullOrEmpty(tournFile)) return false;

            return DoLoadTournamentFile(tournFile, false, false, false, false, false);
        }

        /// <summary>
        /// Switches to a server tournament: closes the current one (stopping if the user refuses),
        /// sets the ID, checks games-mode licensing, then fills in a missing location and
        /// refreshes. A validation failure undoes the switch and raises OnTournamentFileLoadFailed.
        /// Location errors are ignored, so a tournament whose location cannot be updated still
        /// opens.
        /// </summary>
        private void DoLoadServerTournament(long tournID)
        {
            if (IsTournamentLoaded && !CloseTournamentCommand()) return;

            // Must be set before validation because ValidateGamesModeTournament and
            // SetTournamentLocation reach the tournament only through GetTournament.
            m_curTournID = tournID;
            m_curTournFile = string.Empty;


            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    ValidateGamesModeTournament(uow);
                }
            }


            catch (Exception ex)
            {
                m_curTournID = 0;
                m_curTournFile = string.Empty;

                if (OnTournamentFileLoadFailed != null) OnTournamentFileLoadFailed(ex);

                UpdateMainViewCommand();

                return;
            }


            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    SetTournamentLocation(uow);
                }
            }

            catch
            {
            }

            if (TournUsesFIERules) m_view.SetUIForFIETournament();

            UpdateMainViewCommand();
        }

        /// <summary>
        /// Loads a tournament file through the view's progress dialog, which receives the five
        /// option flags unchanged, and makes it the open tournament. Returns false when a close is
        /// refused, the name is empty, the dialog returns ID 0, or anything throws.
        /// </summary>
        private bool DoLoadTournamentFile(string tournFile, bool bReseedEvents, bool bSortByDate,
                                          bool bFixNameCase, bool bIgnoreRefRatings, bool bAcceptExternal)
        {
            if (IsTournamentLoaded && !CloseTournamentCommand()) return false;

            //Validate that a file was specified
            if (string.IsNullOrEmpty(tournFile)) return false;

            try
            {
                //Load the file
                using (var uow = CreateUnitOfWork())
                {
                    var tournID = m_view.ShowLoadTournProgressDialog(uow, m_tournFileMgr,
                        tournFile, bReseedEvents, bSortByDate, bFixNameCase, bIgnoreRefRatings, bAcceptExternal);

                    // An ID of 0 from the dialog leaves the state untouched and raises no event.
                    if (tournID == 0) return false;

                    // The ID is set before validation so the checks can fetch the tournament;
                    // m_curTournFile is only set once both checks pass.
                    m_curTournID = tournID;

                    ValidateTrialVersionTournament(uow);
                    ValidateGamesModeTournament(uow);

                    m_curTournFile = tournFile;

                    if (OnTournamentFileLoaded != null) OnTournamentFileLoaded(tournFile);

                    // Unlike the server path, a failure in this location step is caught below and
                    // unloads the tournament.
                    SetTournamentLocation(uow);

                    if (TournUsesFIERules) m_view.SetUIForFIETournament();

                    UpdateMainViewCommand();
                }
            }


            catch (Exception ex)
            {
                m_curTournID = 0;
                m_curTournFile = string.Empty;

                // Outside server mode the repository is reset, as when closing, after a rejected
                // or partly loaded tournament.
                if (!AppInitializer.UseServer) GetRepository<ITournamentRepository>().ResetAll();

                if (OnTournamentFileLoadFailed != null) OnTournamentFileLoadFailed(ex);

                UpdateMainViewCommand();

                //The operation failed to load the tournament file.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills in the live-results default city, state and country when the tournament lacks a
        /// city or country. It also does this for a USA tournament with no state. An existing
        /// location is never overwritten once complete. A default country the database does not
        /// hold (none set) leaves the tournament's own country.
        /// </summary>
        private void SetTournamentLocation(IUnitOfWork uow)
        {
            var tourn = GetTournament(uow);
            if (tourn == null) return;

            // Example: City set, Country USA and State empty passes this test, so City, State and
            // Country are all replaced by the LiveResultManager defaults, City included.
            if (string.IsNullOrEmpty(tourn.City) || tourn.Country == null ||
                (tourn.Country.Abbreviation == "USA" && string.IsNullOrEmpty(tourn.State))
                )
            {
                tourn.City = LiveResultManager.DefaultCity;
                tourn.State = LiveResultManager.DefaultState;

                var countryRepo = GetRepository<ICountryRepository>();
                tourn.Country = countryRepo.GetByAbbr(uow, LiveResultManager.DefaultCountry) ?? tourn.Country;

                var repo = GetRepository<ITournamentRepository>();
                uow.BeginTransaction();
                repo.Persist(uow, tourn);
                uow.EndTransaction();
            }
        }

        /// <summary>
        /// Enforces trial limits by throwing FTException with a licence error code; the only
        /// caller, DoLoadTournamentFile, treats the throw as a failed load. It returns without
        /// checking when the licence is valid and unexpired, or in check-in mode on a server.
        /// </summary>
        private void ValidateTrialVersionTournament(IUnitOfWork uow)
        {
            //Validate the tournament for FTT limitations.
            if (ClientLicenseManager.Instance.IsValidAndUnexpired) return;

            if (AppInitializer.CheckInMode && AppInitializer.UseServer) return;

            var tourn = GetTournament(uow);
            if (tourn == null) return;

            //Ensure FTT doesn't have multiple events
            if (tourn.Events.Count() > 1) throw new FTException(FTErrorCode.License_TrialTooManyEvents);

            foreach (var ev in tourn.Events)
            {
                //Ensure FTT doesn't open a team event
                if (ev.Type == EventType.Team) throw new FTException(FTErrorCode.License_TrialNoTeam);

                //Ensure FTT doesn't have more than 16 active competitors
                if (ev.AbsentAndCheckedInCompetitors.Count() > 16)
                {
                    throw new FTException(FTErrorCode.License_TrialTooManyFencers);
                }

                //Ensure FTT doesn't open a qualifier
                if (ev.IsQualifier) throw new FTException(FTErrorCode.License_TrialNoQuals);
            }
        }

        /// <summary>
        /// Throws License_GamesModeNotAllowed for a GamesMode tournament when the games licence is
        /// missing or the app is in check-in mode; a tournament without GamesMode passes, as does
        /// one that has vanished.
        /// </summary>
        private void ValidateGamesModeTournament(IUnitOfWork uow)
        {

            //Validate the tournament for FTTG limitations.
            var tourn = GetTournament(uow);
            if (tourn == null) return;

            if (tourn.GamesMode)
            {
                if (!ClientLicenseManager.Instance.GamesVersion || AppInitializer.CheckInMode)
                {
                    throw new FTException(FTErrorCode.License_GamesModeNotAllowed);
                }
            }
        }

        /// <summary>
        /// Reopens what the view remembers: the ID in server mode, the file otherwise. Returns
        /// false when the remembered value for the current mode is 0 or empty.
        /// </summary>
        public bool LoadLastTournamentCommand()
        {
            long tournID;
            string tournFile;
            m_view.GetLastTournament(out tournID, out tournFile);

            if (AppInitializer.UseServer && tournID != 0)
            {
                try
                {
                    DoLoadServerTournament(tournID);
                }

                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);

                    return false;
                }

                return true;
            }

            if (!AppInitializer.UseServer && !string.IsNullOrEmpty(tournFile))
            {
                return DoLoadTournamentFile(tournFile, false, false, false, false, false);
            }

            return false;
        }

        /// <summary>
        /// The command-line path goes straight to the file loader with every option off; an empty
        /// or null name makes it return false.
        /// </summary>
        public bool LoadCommandLineTournamentCommand()
        {
            //Validate the tournament file
            var strTournFile = m_view.GetCommandLineFilename();
            return DoLoadTournamentFile(strTournFile, false, false, false, false, false);
        }

        public bool SaveTournamentCommand()
        {
            return DoSave(false);
        }

        public bool SaveTournamentAsCommand()
        {
            return DoSave(true);
        }

        /// <summary>
        /// Writes the open tournament to a file. Save As, a tournament with no file, or a file
        /// ending in "ftx" asks for a name; otherwise the current path is written again. Returns
        /// true only after a successful write.
        /// </summary>
        private bool DoSave(bool bSaveAs)
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    //Validate a tournament is open
                    var tourn = GetTournament(uow);
                    if (tourn == null) return false;

                    var fname = m_curTournFile;

                    //Prompt the user for a save file
                    if (bSaveAs || fname.Length == 0 || fname.EndsWith("ftx", StringComparison.Ordinal))
                    {
                        fname = m_view.GetSaveFilename(tourn);

                        //User cancelled
                        if (string.IsNullOrEmpty(fname)) return false;
                    }

                    // The saving dialog wraps only the write; the catch below hides it again when
                    // the write throws.
                    m_view.ShowSavingDialog(true);
                    m_tournFileMgr.SaveTournament(fname, tourn, uow);
                    m_view.ShowSavingDialog(false);

                    // Updated only after the write returns, so a failed Save As keeps the old
                    // path.
                    m_curTournFile = fname;

                    if (OnTournamentFileSaved != null) OnTournamentFileSaved(m_curTournFile);
                }

                return true;
            }

            catch (Exception ex)
            {
                m_view.ShowSavingDialog(false);

                if (OnTournamentFileSaveFailed != null) OnTournamentFileSaveFailed(ex);

                return false;
            }
        }

        /// <summary>
        /// Edits the open tournament's details. A copy of the ID is passed by ref so the dialog
        /// cannot change m_curTournID. Returns whether the dialog was accepted, or false on a
        /// database error.
        /// </summary>
        public bool EditTournamentDetailsCommand()
        {
            //Validate a tournament is open
            if (m_curTournID == 0) return false;

            bool bAccepted;

            try
            {
                var tournID = m_curTournID;

                string authAbbr;
                bAccepted = m_view.EditTournamentDetails(ref tournID, out authAbbr);

                if (bAccepted)
                {
                    UpdateMainViewCommand();
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
                return false;
            }

            return bAccepted;
        }

        /// <summary>
        /// Imports a Fred file: builds an authority map, converts the file into a temporary FTX4
        /// file, loads that file, then offers qualifier setup and a membership reminder. A
        /// cancelled file choice returns false, failures before the load show an error and return
        /// false, and otherwise the load result is returned.
        /// </summary>
        public bool NewFredTournamentCommand()
        {
            //Validate the file to open
            string inFile = m_view.GetLoadFredTournamentFilename();
            if (string.IsNullOrEmpty(inFile)) return false;

            //Prepare the abbreviation-to-quid mappings
            var abbrToQUID = new Dictionary<string, string>();

            string xmlFile;
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var authRepo = GetRepository<IAuthorityRepository>();
                    foreach (var auth in authRepo.GetAllAlphabetical(uow).ToList())
                    {
                        abbrToQUID.Add(auth.Abbreviation, auth.ToString());
                    }
                }
            }

            catch (FTException ex)
            {
                m_view.ShowError(ex.ErrorCode);

                return false;
            }

            try
            {
                //Convert the FRD to FTX
                xmlFile = FredFileConverter.ConvertFrdToFtx4(inFile, abbrToQUID,
                    m_view.DefaultAuthAbbr, m_view);
            }

            catch (FTException ex)
            {
                m_view.ShowError(ex.ErrorCode);

                return false;
            }

            catch (Exception ex)
            {
                s_log.Error("Unable to convert FRD to FTX4", ex);

                m_view.ShowError(FTErrorCode.Fred_ImportError);

                return false;
            }

            // Loaded with reseeding, date sorting and ignoring referee ratings on, and name-case
            // fixing and external acceptance off.
            var result = DoLoadTournamentFile(xmlFile, true, true, false, true, false);

            if (result)
            {
                //Mark the tournament as "no saved file"
                m_curTournFile = string.Empty;
                // With LastSave at DateTime.MinValue any later recorded change is newer, so
                // closing will ask before discarding the import.
                m_tournFileMgr.LastSave = DateTime.MinValue;

                var isUsfaTournament = false;
                var isLegalCategoryTournament = false;
                var isLegalTournWithY14 = false;
                var isLegalTournWithDiv2 = false;

                try
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);

                        //Special handling for USFA tournaments
                        if (tourn.Authority.Abbreviation == "USFA")
                        {
                            isUsfaTournament = true;
                            var name = tourn.Name.ToUpper();

                            // Detection runs on the upper-cased name and needs "QUAL" in it.
                            // Example: "SPRING Y14 QUALIFIER" sets only the Y14 flag, while "DIV 2
                            // AND JUNIOR OLYMPIC QUALIFIER" sets both the category and the
                            // Division 2 flags.
                            if (name.Contains("QUAL"))
                            {
                                isLegalCategoryTournament = name.Contains("JO") || name.Contains("JUNIOR OLYMPIC");
                                isLegalTournWithY14 = name.Contains("Y14") || name.Contains("YOUTH-14") ||
                                                      name.Contains("YOUTH 14");
                                isLegalTournWithDiv2 = name.Contains("DIVISION 2") || name.Contains("DIV 2") ||
                                                       name.Contains("DIVISION II") || name.Contains("DIV II");
                            }
                        }
                    }
                }

                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }

                // The non-short-circuit | is true when any flag is set; the user is asked once,
                // and each flagged setup then runs in its own unit of work.
                if ((isLegalCategoryTournament | isLegalTournWithY14 | isLegalTournWithDiv2) &&
                    m_view.ConfirmQualifierImport())
                {
                    if (isLegalCategoryTournament) SetupJOQualsCommand();
                    if (isLegalTournWithY14) SetupY14QualsCommand();
                    if (isLegalTournWithDiv2)
                    {
                        // For Division 2 the user chooses between one combined qualifier and
                        // separate Division II and III ones.
                        if (m_view.ComfirmCombinedD2D3Qual())
                        {
                            SetupCombinedD2D3QualsCommand();
                        }

                        else
                        {
                            SetupSeparateD2D3QualsCommand();
                        }
                    }
                }

                // The reminder is shown for any tournament of that authority, whether or not
                // qualifiers were found.
                if (isUsfaTournament) m_view.ShowCheckMembershipReminder();
            }

            //Delete the temporary file
            try
            {
                // Deletion runs whether or not the load succeeded; a failure to delete is ignored.
                File.Delete(xmlFile);
            }

            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Needs a tournament whose ExternalIDType matches the literal below and at least one
        /// finished event; otherwise the view explains and false is returned. A database error is
        /// shown but still returns true.
        /// </summary>
        public bool ExportToFREDCommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    if (tourn.ExternalIDType != "AskFRED")
                    {
                        m_view.ShowUnableToExportToAskFred();
                        return false;
                    }

                    if (tourn.GetNumFinsihedEvents() == 0)
                    {
                        m_view.ShowNoFinishedEvents();
                        return false;
                    }

                    m_view.DoExportToFred(uow, tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Builds an export file in two passes: FredExport prepares data that FTX4Writer writes to
        /// a temporary FTX file, then the stylesheet turns that file into outFileName. Exceptions
        /// are not caught here and reach the caller.
        /// </summary>
        public void CreateFrdFile(IUnitOfWork uow, Tournament t, string outFileName, string ftVer)
        {
            //Create a FTX to hold the export data.
            var ffex = new FredExport(t);
            ffex.PrepareExportData();
            // Path.GetTempFileName creates an empty file under a unique name, which the writer
            // then fills.
            var tempXMLFname = Path.GetTempFileName();

            var writer = new FTX4Writer();
            writer.SaveTournament(tempXMLFname, ftVer, t, uow.DatabaseID, ffex, false, false,
                false);

            //Transform the FTX to FRD
            XslTransformer.Transform(tempXMLFname, outFileName, "FredExport.xslt");

            File.Delete(tempXMLFname);
        }

        /// <summary>
        /// Imports a registration file into a new tournament. Unlike the Fred import, it closes the
        /// open tournament before asking for the file, so cancelling the file dialog still leaves
        /// no tournament open.
        /// </summary>
        public bool NewUsfaTournamentCommand()
        {
            if (IsTournamentLoaded)
            {
                if (!CloseTournamentCommand()) return false;
            }

            //Validate the file to open
            var xmlTournFile = m_view.GetLoadUsfaTournamentFilename();
            if (string.IsNullOrEmpty(xmlTournFile)) return false;

            string xmlFile;
            try
            {
                //Verify that this is the correct file type
                UsfaRegistrationImporter.VerifyCorrectFileType(xmlTournFile);

                //Convert RUSA tourn to FTX
                xmlFile = UsfaRegistrationImporter.ConvertUsfaRegFileToFtx4(xmlTournFile);

                // ValidationErrors is read from the importer type after conversion; any entry
                // aborts with the error list before loading.
                if (UsfaRegistrationImporter.ValidationErrors.Any())
                {
                    m_view.ShowUsfaImportExportErrors(UsfaRegistrationImporter.ValidationErrors, true);
                    return false;
                }
            }

            catch (FTException ex)
            {
                m_view.ShowError(ex.ErrorCode);

                return false;
            }

            catch (Exception ex)
            {
                m_view.ShowError(FTErrorCode.UnableToConvertRusaToFtx);
                s_log.Error("XSL transform failed", ex);
                return false;
            }

            // Loaded with reseeding, date sorting and external acceptance on, and the other two
            // options off.
            var result = DoLoadTournamentFile(xmlFile, true, true, false, false, true);

            if (result)
            {
                //Mark the tournament as "no saved file"
                m_curTournFile = string.Empty;
            }

            //Delete the temporary file
            try
            {
                File.Delete(xmlFile);
            }

            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Writes results for finished events the user selects. The exporter writes a temporary
        /// file first; only when it reports success is the user asked for a destination, any
        /// existing file there removed, and the temporary file copied over. Cancelling returns
        /// false; a database error is shown and still returns true.
        /// </summary>
        public bool ExportUsfaResultsCommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    //Prompt the user for the tournament being exported
                    var tourn = GetTournament(uow);
                    // Only finished events are offered; a null or empty selection cancels.
                    var events = m_view.SelectEventsForResults(tourn.Events.Where(e => e.IsFinished));
                    if (events == null || !events.Any()) return false;

                    m_view.ShowWaitCursor(true);

                    try
                    {
                        var strTmpFile = Path.GetTempFileName();

                        //Create the display data
                        var rusaResults = new UsfaResultsExporter();
                        var bSuccess = rusaResults.WriteResults(tourn, events, strTmpFile, m_view.FTVersion);

                        m_view.ShowWaitCursor(false);

                        if (!bSuccess)
                        {
                            // A blank line and a closing instruction are appended to the
                            // exporter's own error list before it is shown.
                            rusaResults.Errors.Add("");
                            rusaResults.Errors.Add("Please correct the errors listed above and try again.");

                            m_view.ShowUsfaImportExportErrors(rusaResults.Errors, false);
                        }

                        else
                        {
                            //prompt the user for a save file if it wasn't specified
                            var fname = m_view.GetUsfaXmlFilename(tourn);

                            //User cancelled
                            if (string.IsNullOrEmpty(fname)) return false;

                            //Overwrite the file if it exists.
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }

                            File.Copy(strTmpFile, fname);
                            m_view.ShowExportComplete();
                        }
                    }

                    catch (Exception ex)
                    {
                        s_log.Error("Create USFA results failed", ex);
                        m_view.ShowWaitCursor(false);
                        m_view.ShowError(FTErrorCode.UnableToExportUsfaResults);

                        return false;
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Same flow as NewTournamentCommand, except that FIE event import and the FIE interface
        /// always follow the details dialog, without checking games mode or the authority.
        /// </summary>
        public bool NewFIETournamentCommand()
        {
            try
            {
                if (IsTournamentLoaded)
                {
                    if (!CloseTournamentCommand()) return false;
                }

                long tournID = 0;

                string des;
                if (m_view.EditTournamentDetails(ref tournID, out des))
                {
                    m_curTournID = tournID;
                    m_curTournFile = string.Empty;

                    m_view.ShowImportFIEEvents();
                    m_view.SetUIForFIETournament();

                    UpdateMainViewCommand();
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exports FIE results for started events. Returns false with no tournament, when no event
        /// has started, or when the view returns no parameters; otherwise true, including after
        /// errors that were shown.
        /// </summary>
        public bool ExportToFIECommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    //Prompt the user for the tournament being exported
                    var tourn = GetTournament(uow);

                    if (!tourn.Events.Any(ev => ev.IsStarted)) return false;

                    var exportParams = m_view.GetFIEExportInfo(uow, tourn, tourn.Events.Where(ev => ev.IsStarted)
                        .ToList());
                    if (exportParams == null) return false;

                    try
                    {
                        m_view.ShowWaitCursor(true);

                        IEnumerable<string> masterFiles = FIEResultsExporter.ExportResults(tourn, exportParams, m_view);

                        m_view.ShowWaitCursor(false);

                        m_view.ShowExportedFIEFiles(masterFiles);
                    }

                    catch (FTDatabaseException)
                    {
                        // Rethrown so the outer handler shows it as a database error instead of
                        // the generic export error below.
                        throw;
                    }

                    catch (FTValidationExceptionWithMessage ex)
                    {
                        m_view.ShowWaitCursor(false);
                        m_view.ShowError(ex.Message);
                    }

                    catch (FTValidationException vex)
                    {
                        m_view.ShowWaitCursor(false);
                        m_view.ShowError(vex.ErrorCode);
                    }

                    catch (Exception ex)
                    {
                        m_view.ShowWaitCursor(false);
                        m_view.ShowError(FTErrorCode.FIE_ExportError);
                        s_log.Error("Export FIE XML data failed", ex);
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Only checks that a tournament is open; the view does the rest.
        /// </summary>
        public bool FinishTournamentCommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            m_view.FinishTournament();
            return true;
        }

        /// <summary>
        /// Refreshes the view after the referee dialog returns normally; a database error returns
        /// false.
        /// </summary>
        public bool TournamentRefereesCommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            try
            {
                m_view.EditTournamentReferees(m_curTournID);
                UpdateMainViewCommand();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
                return false;
            }

            return true;
        }

        public bool CheckInLogCommand()
        {
            //Verify if tournament is loaded
            if (m_curTournID == 0) return false;

            try
            {
                m_view.ShowCheckInLog(m_curTournID);
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
                return false;
            }

            return true;
        }

        public bool ImportNotesCommand()
        {
            return true;
        }

        /// <summary>
        /// Refreshes competitors of not-started events from a registration file. The importer
        /// validates the file against the tournament, then clubs, people, referees and events are
        /// imported in that order, since ImportPeople takes the club map and UpdateEvents takes
        /// both maps. The tournament is then persisted in one transaction.
        /// </summary>
        public bool ReImportCompsCommand()
        {
            //Validate the file to open
            string xmlTournFile = m_view.GetLoadUsfaTournamentFilename();
            if (string.IsNullOrEmpty(xmlTournFile)) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    //Prompt the user for the event(s) to re-import
                    var lst = tourn.Events.Where(e => !e.IsStarted).ToList();
                    if (!lst.Any()) return false;

                    var imptr = new UsfaXmlCompetitorImporter();
                    if (!imptr.LoadAndValidateXML(xmlTournFile, tourn))
                    {
                        // A failed load with errors lists them; a failed load without errors means
                        // the file does not match this tournament.
                        if (imptr.ValidationErrors.Any())
                        {
                            m_view.ShowUsfaImportExportErrors(imptr.ValidationErrors, true);
                            return false;
                        }

                        m_view.ShowReloadUsfaMismatch();
                        return false;
                    }

                    m_view.ShowWaitCursor(true);

                    var externalClubs = imptr.LoadClubs();

                    List<ExternalPerson> externalPeople = imptr.LoadPeople();

                    // Null or empty from any import stage aborts without persisting; the wait
                    // cursor is reset on each of these exits.
                    if (externalPeople == null || !externalPeople.Any())
                    {
                        m_view.ShowWaitCursor(false);
                        return false;
                    }

                    // Stays empty when the file lists no clubs, so ImportPeople still receives a
                    // dictionary.
                    var existentExternalClubIDToClubs = new Dictionary<long, FencingClub>();

                    if (externalClubs.Any())
                    {
                        //Populate any new clubs
                        existentExternalClubIDToClubs = imptr.ImportClubs(uow, externalClubs, m_view);
                        if (existentExternalClubIDToClubs == null)
                        {
                            m_view.ShowWaitCursor(false);
                            return false;
                        }
                    }

                    var externalIDToPersons = imptr.ImportPeople(uow, externalPeople, existentExternalClubIDToClubs,
                        m_view);
                    if (externalIDToPersons == null)
                    {
                        m_view.ShowWaitCursor(false);
                        return false;
                    }

                    imptr.LoadReferees(externalIDToPersons);
                    imptr.UpdateEvents(uow, externalIDToPersons, existentExternalClubIDToClubs, lst, m_view);

                    //Save the changes
                    var tournRepo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tournRepo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowWaitCursor(false);
                    m_view.ShowReloadUsfaSyncLog(imptr.ChangeLog, tourn);
                }
            }

            catch (FTValidationException ex)
            {
                m_view.ShowWaitCursor(false);
                m_view.ShowReimportImportUsfaXmlError(ex);

                return false;
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowWaitCursor(false);
                m_view.ShowDatabaseException(ex);

                return false;
            }

            catch (Exception)
            {
                var ex = new FTException(FTErrorCode.Usfa_ImportError);
                m_view.ShowWaitCursor(false);
                m_view.ShowReimportImportUsfaXmlError(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Shows the fencer database and then reseeds affected events. The first unit of work shows
        /// the dialog and collects the IDs of events to reseed; the second reloads the tournament,
        /// reseeds those IDs and persists it. Only the event IDs pass between the two.
        /// </summary>
        public bool ViewFencerDatabaseCommand()
        {
            try
            {
                IEnumerable<long> eventIDs;

                using (var uow = CreateUnitOfWork())
                {
                    Tournament t = null;
                    if (m_curTournID != 0) t = GetTournament(uow);

                    m_view.ShowFencerDatabase(t == null ? 0 : t.ID, uow);

                    // With no open tournament the method returns here, skipping the final view
                    // refresh.
                    if (t == null) return true;

                    eventIDs = ReseedManager.Instance.GetEventsToReseed(t);
                }

                using (var uow = CreateUnitOfWork())
                {
                    Tournament t = null;
                    if (m_curTournID != 0) t = GetTournament(uow);

                    if (t != null)
                    {
                        ReseedManager.Instance.ReseedEvents(t, eventIDs);
                        var tournRepo = GetRepository<ITournamentRepository>();
                        uow.BeginTransaction();
                        tournRepo.Persist(uow, t);
                        uow.EndTransaction();
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Works with or without an open tournament; the current ID, possibly 0, goes to the
        /// dialog, and the view is refreshed when the dialog returns normally.
        /// </summary>
        public bool ViewClubDatabaseCommand()
        {
            try
            {
                m_view.ShowClubDatabase(m_curTournID);

                UpdateMainViewCommand();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool ViewRefereeDatabaseCommand()
        {
            try
            {
                m_view.ShowRefereeDatabase(m_curTournID);

                UpdateMainViewCommand();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// An event ID of 0 from the view means nothing is selected.
        /// </summary>
        public bool ShowEventCommand()
        {
            //Get the event ID
            long selectEventId = m_view.GetSelectedEvent();
            if (selectEventId == 0) return false;

            m_view.ShowEvent(selectEventId);
            return true;
        }

        /// <summary>
        /// Without a valid licence, only a tournament with no events may add one, matching the
        /// one-event trial limit. Otherwise the wizard opens; the view is refreshed in every case
        /// except the trial refusal.
        /// </summary>
        public bool NewEventCommand()
        {
            try
            {
                if (!ClientLicenseManager.Instance.IsValidAndUnexpired)
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn.Events.Any())
                        {
                            m_view.ShowError(FTErrorCode.License_TrialTooManyEvents);
                            return false;
                        }
                    }
                }

                m_view.ShowNewEventWizard();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Cancels the selected event unless another event seeds from it. Example: if event B has
        /// SeedFromEvent or SeedFromEvent2 equal to A, cancelling A only warns, listing B.
        /// Otherwise the user confirms, the tournament cancels the event, and the tournament is
        /// persisted.
        /// </summary>
        public bool CancelEventCommand()
        {
            //Get the event ID
            long selectEventId = m_view.GetSelectedEvent();
            // Nothing selected still refreshes the view before returning false.
            if (selectEventId == 0)
            {
                UpdateMainViewCommand();
                return false;
            }

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (tourn == null) return false;

                    var cancelEvent = tourn.GetEvent(selectEventId);
                    // An ID not found in this tournament does nothing and falls through to the
                    // refresh and true.
                    if (cancelEvent != null)
                    {
                        //Find the events that are seeded from this event
                        var dependentEvents = new List<FencingEvent>();
                        foreach (var ev in tourn.Events)
                        {
                            if (ev != cancelEvent)
                            {
                                if (ev.SeedStrategy.SeedFromEvent == cancelEvent ||
                                    ev.SeedStrategy.SeedFromEvent2 == cancelEvent)
                                {
                                    dependentEvents.Add(ev);
                                }
                            }
                        }

                        if (dependentEvents.Any())
                        {
                            m_view.WarnEventInUse(cancelEvent, dependentEvents);
                            return false;
                        }

                        if (!m_view.ConfirmCancelEvent(cancelEvent)) return false;

                        m_view.ShowWaitCursor(true);
                        tourn.CancelEvent(cancelEvent, uow);
                        m_view.ShowWaitCursor(false);

                        var tournRepo = GetRepository<ITournamentRepository>();
                        uow.BeginTransaction();
                        tournRepo.Persist(uow, tourn);
                        uow.EndTransaction();
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Same trial guard as NewEventCommand, then the FIE event import dialog.
        /// </summary>
        public bool ImportEventsCommand()
        {
            try
            {
                if (!ClientLicenseManager.Instance.IsValidAndUnexpired)
                {
                    using (var uow = CreateUnitOfWork())
                    {
                        var tourn = GetTournament(uow);
                        if (tourn.Events.Any())
                        {
                            m_view.ShowError(FTErrorCode.License_TrialTooManyEvents);
                            return false;
                        }
                    }
                }

                m_view.ShowImportFIEEvents();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        public bool OrganizeEventsCommand()
        {
            try
            {
                m_view.ShowOrganizeEvents();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        public bool CombineEventsCommand()
        {
            try
            {
                m_view.ShowCombineEvents();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        public bool ViewPointRanksCommand()
        {
            try
            {
                m_view.ShowPointRanks(m_curTournID);
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Offers not-started, unfinished individual events with a Y14, Y12 or Y10 age limit;
        /// mixed-gender events are included here. The chosen events go to BulkSetSYC and the
        /// tournament is persisted. Returns false when none qualify or the user selects none.
        /// </summary>
        public bool BulkSYCCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsStarted && !ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "Y14" || ev.AgeLimit.Abbreviation == "Y12" ||
                                ev.AgeLimit.Abbreviation == "Y10")
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoRegionalEventsFound("SYC");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "an SYC");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetSYC(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Same candidates as BulkSYCCommand; the user also picks a region, and -1 from
        /// SelectRegion means cancel.
        /// </summary>
        public bool BulkRYCCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsStarted && !ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "Y14" || ev.AgeLimit.Abbreviation == "Y12" ||
                                ev.AgeLimit.Abbreviation == "Y10")
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoRegionalEventsFound("RYC");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "an RYC");
                    if (selEvents == null || !selEvents.Any()) return false;

                    //Ask the user for the USFA region
                    var region = m_view.SelectRegion();
                    if (region == -1)
                    {
                        return false;
                    }

                    var numEvents = tourn.BulkSetRYC(selEvents, region);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Candidates are not-started, unfinished, non-mixed individual events aged CDT, U16, JR or
        /// U19; a region is chosen as for RYC.
        /// </summary>
        public bool BulkRJCCCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsStarted && !ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.AgeLimit != null && ev.GenderMix != GenderMix.Mixed)
                        {
                            if (ev.AgeLimit.Abbreviation == "CDT" || ev.AgeLimit.Abbreviation == "U16" ||
                                ev.AgeLimit.Abbreviation == "JR" || ev.AgeLimit.Abbreviation == "U19")
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoRegionalEventsFound("RJCC");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "an RJCC");
                    if (selEvents == null || !selEvents.Any()) return false;

                    //Ask the user for the USFA region
                    var region = m_view.SelectRegion();
                    if (region == -1)
                    {
                        return false;
                    }

                    var numEvents = tourn.BulkSetRJCC(selEvents, region);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// ROC candidates are SR or VET individual events rated Unrated or Division III.
        /// </summary>
        public bool BulkROCCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        // Besides the rating level, candidates must be not-started, unfinished,
                        // non-mixed individual events with an age limit.
                        if (!ev.IsStarted && !ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed && ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "SR" || ev.AgeLimit.Abbreviation == "VET")
                            {
                                if (ev.RatingLevel == UsfaEventLevel.Unrated ||
                                    ev.RatingLevel == UsfaEventLevel.DivIII ||
                                    ev.RatingLevel == UsfaEventLevel.DivIII)
                                {
                                    lst.Add(ev);
                                }
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoRegionalEventsFound("ROC");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "a ROC");
                    if (selEvents == null || !selEvents.Any()) return false;

                    // BulkSetROC takes no region, unlike RYC and RJCC.
                    var numEvents = tourn.BulkSetROC(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Candidates cover both the SYC and the RJCC age lists but, unlike SYC, exclude
        /// mixed-gender events; no region is asked.
        /// </summary>
        public bool BulkIRCCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsStarted && !ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed && ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "Y14" || ev.AgeLimit.Abbreviation == "Y12" ||
                                ev.AgeLimit.Abbreviation == "Y10" ||
                                ev.AgeLimit.Abbreviation == "CDT" || ev.AgeLimit.Abbreviation == "U16" ||
                                ev.AgeLimit.Abbreviation == "JR" || ev.AgeLimit.Abbreviation == "U19"
                                )
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoRegionalEventsFound("IRC");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "an IRC");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetIRC(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Qualifier setups differ from the regional ones above: events that have started are still
        /// offered, and only finished ones are left out. Here non-mixed individual JR or CDT events
        /// qualify.
        /// </summary>
        public bool SetupJOQualsCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed && ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "JR" || ev.AgeLimit.Abbreviation == "CDT")
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoQualifierlEventsFound("JO");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "JO Qualifiers");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetJOQualifiers(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Offers unfinished, non-mixed individual Y14 events for BulkSetY14Qualifiers.
        /// </summary>
        public bool SetupY14QualsCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed && ev.AgeLimit != null)
                        {
                            if (ev.AgeLimit.Abbreviation == "Y14")
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoQualifierlEventsFound("Youth-14");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "Y14 Qualifiers");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetY14Qualifiers(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// The combined qualifier uses only Division III events. The separate setup below also
        /// takes Division II events.
        /// </summary>
        public bool SetupCombinedD2D3QualsCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        // No age limit is required here, only the DivIII rating level.
                        if (!ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed && ev.RatingLevel == UsfaEventLevel.DivIII)
                        {
                            lst.Add(ev);
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoQualifierlEventsFound("Division II/III");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "a combined Divison II/III qualifier");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetCombinedDiv23Qualifier(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Same as the combined setup but accepts DivII as well as DivIII, and calls
        /// BulkSetSeparatedDiv23Qualifier.
        /// </summary>
        public bool SetupSeparateD2D3QualsCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    var lst = new List<FencingEvent>();

                    foreach (var ev in tourn.Events)
                    {
                        if (!ev.IsFinished && ev.Type == EventType.Individual &&
                            ev.GenderMix != GenderMix.Mixed)
                        {
                            if (ev.RatingLevel == UsfaEventLevel.DivIII ||
                                ev.RatingLevel == UsfaEventLevel.DivII)
                            {
                                lst.Add(ev);
                            }
                        }
                    }

                    if (!lst.Any())
                    {
                        m_view.ShowNoQualifierlEventsFound("Division II or Division III");
                        return false;
                    }

                    //Ask the user for the eligible events
                    var selEvents = m_view.SelectRegionalEvents(lst, "a Divison II or Division III qualifier");
                    if (selEvents == null || !selEvents.Any()) return false;

                    var numEvents = tourn.BulkSetSeparatedDiv23Qualifier(selEvents);

                    var repo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowNumEventsUpdated(numEvents);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Checks each person in not-started events against the membership service once, stopping
        /// early if the checker says so, saves the competitors of each valid member, then reseeds
        /// and persists the tournament. Returns false when there is nothing to check, the service
        /// is offline or the user declines; otherwise true.
        /// </summary>
        public bool CheckAllMembershipsCommand()
        {
            try
            {
                Tournament tourn;
                List<FencingEvent> evts;
                MembershipChecker memChecker;

                IWebMembershipResponder memCheckResponder;

                using (var uow = CreateUnitOfWork())
                {
                    tourn = GetTournament(uow);

                    evts = tourn.Events.Where(e => !e.IsStarted).ToList();
                    if (!evts.Any())
                    {
                        m_view.ShowNoMemcheckEvents();
                        return false;
                    }

                    memChecker = new MembershipChecker(uow, tourn.Authority, false);
                    memCheckResponder = m_view.GetMemCheckResponder();

                    //Ensure we can reach the membership service
                    m_view.ShowWaitCursor(true);
                    var serviceAvailable = memChecker.IsServiceOnline(memCheckResponder);
                    m_view.ShowWaitCursor(false);

                    if (!serviceAvailable) return false;

                    //Count the number of members to check
                    var memmap = new Dictionary<Person, List<Competitor>>();
                    foreach (var ev in evts)
                    {
                        foreach (var compe in ev.AllCompetitors)
                        {
                            foreach (var mem in compe.EventFencers)
                            {
                                if (!memmap.ContainsKey(mem.Fencer))
                                {
                                    memmap.Add(mem.Fencer, new List<Competitor>());
                                }

                                memmap[mem.Fencer].Add(compe);
                            }
                        }
                    }

                    if (!memCheckResponder.ConfirmMemCheck(false, memmap.Count)) return false;

                    m_view.ShowMemCheckAllDialog(true);

                    var competitorRepo = GetRepository<ICompetitorRepository>();

                    // Checked in last-name, then first-name order.
                    foreach (
                        var mem in
                            memmap.Keys.OrderBy(p => p.LastName).ThenBy(p => p.FirstName))
                    {
                        //Check membership
                        s_log.DebugFormat("Checking {0} {1}...", mem.LastName, mem.FirstName);
                        m_view.UpdateMemCheckAllMessage(mem);

                        string mbrInfo;
                        var stopChecking = false;
                        bool checkResult;
                        // When the checker sets stopChecking the loop ends; reseeding and saving
                        // below still run for everyone already checked.
                        checkResult = memChecker.CheckMembership(mem, memCheckResponder, out stopChecking, out mbrInfo);

                        //Check if user cancelled
                        if (stopChecking) break;

                        //If member was valid, save the changes; Otherwise fall through to reseeding.
                        if (checkResult)
                        {
                            // Each competitor of a valid member gets Snapshot(false) and its own
                            // transaction.
                            foreach (var compe in memmap[mem])
                            {
                                (compe).Snapshot(false);

                                uow.BeginTransaction();
                                competitorRepo.Persist(uow, compe);
                                uow.EndTransaction();
                            }
                        }
                    }

                    m_view.UpdateMemCheckAllMessage(null);

                    //Reseed anything that changed
                    ReseedManager.Instance.ReseedEvents(tourn);

                    var tournRepo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tournRepo.Persist(uow, tourn);
                    uow.EndTransaction();

                    m_view.ShowMemCheckAllDialog(false);
                    memCheckResponder.ShowSyncLog(memChecker.Log, null, tourn, false);

                    // Success returns from inside the unit of work, so the final view refresh runs
                    // only after a database error.
                    return true;
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Report commands from here on share one shape: return false with no tournament, open a
        /// unit of work, hand the tournament to the view, show database errors, return true. This
        /// one also returns false when the tournament has no events.
        /// </summary>
        public bool ClassificationChangeReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (!tourn.Events.Any()) return false;

                    m_view.ShowClassificationChanges(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool TournamentResultsReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowTournResultsReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool TournamentCompetitorReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowTournCompetitorsReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool ScratchedFencerReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowScratchedFencerReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool WDXCompetitorReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowWDXCompetitorReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool FinancialReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowTournFinancialReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool EventScheduleReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowEventScheduleReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool CreateTournQualReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    m_view.ShowTournamentQualifierReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Offers finished events; the report is written only when the view returns a spreadsheet
        /// name, and a cancelled name still returns true.
        /// </summary>
        public bool CreateTrainersReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    //Prompt the user for the events
                    var lst = tourn.Events.Where(ev => ev.IsFinished).ToList();
                    var events = m_view.SelectTrainersReportEvents(lst);
                    if (events == null || !events.Any()) return false;

                    string fname = m_view.GetSpreadsheetFilename("TRAINER", tourn);
                    if (!string.IsNullOrEmpty(fname))
                    {
                        m_view.CreateTrainersReport(tourn, events, fname);
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Offers finished events with TeamType.None, then asks for an ID that also names the
        /// output. Example: ID "1234" writes 1234.csv on the current user's desktop. Cancelling
        /// either prompt returns false.
        /// </summary>
        public bool CreateLPJSReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    //Prompt the user for the events
                    var lst =
                        tourn.Events.Where(ev => ev.IsFinished && ev.TeamType == TeamType.None).ToList();
                    var events = m_view.SelectLPJSReportEvents(lst);
                    if (events == null || !events.Any()) return false;

                    string tournID = m_view.GetLPJSCompID();
                    if (string.IsNullOrEmpty(tournID)) return false;

                    string fname = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                        tournID + ".csv");

                    m_view.CreateLPJSReport(tourn, events, fname, tournID);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool FencerChangeReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    m_view.ShowPersonChangesReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Returns nothing; with no tournament it does nothing.
        /// </summary>
        public void ExportAllHtmlResultsCommand()
        {
            if (m_curTournID == 0) return;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.WriteAllHtmlResults(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
        }

        public void ExportAllFFFResultsCommand()
        {
            if (m_curTournID == 0) return;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.WriteAllFFFResults(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
        }

        public bool SaveAllRefereeReportsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.SaveAllRefereeReports(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Builds the spreadsheet with Create, then Save writes it to the chosen name; a failure is
        /// logged and reported after the wait cursor is hidden.
        /// </summary>
        public bool CreateRefereeHoursReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    string fname = m_view.GetSpreadsheetFilename("REFHOURS", tourn);
                    if (string.IsNullOrEmpty(fname)) return false;

                    m_view.ShowWaitCursor(true);

                    try
                    {
                        var rhs = new RefereeHoursSpreadsheet();
                        rhs.Create(tourn);
                        rhs.Save(fname);
                    }

                    catch (Exception ex)
                    {
                        s_log.Error("Create report failed", ex);
                        m_view.ShowWaitCursor(false);
                        m_view.ShowError(FTErrorCode.UnableToExportUsfaResults);

                        return false;
                    }

                    m_view.ShowWaitCursor(false);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool MedalistReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowMedalistReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool MedalsByCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowMedalsByReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool NationsGrandPrixReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowNationsGrandPrixReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool CountryRankCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowCountryRankReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool StatisticsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowStatisticsReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Returns false for authorities that do not use FIE rules.
        /// </summary>
        public bool DTChangeReportsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (!tourn.Authority.UseFIERules) return false;

                    m_view.ShowDTChangeReports(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool CrossoverReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    string fname = m_view.GetSpreadsheetFilename("CROSSOVER", tourn);
                    if (!string.IsNullOrEmpty(fname))
                    {
                        m_view.CreateCrossoverReport(tourn, fname);
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool EntryChecklistCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.PrintEntryChecklists(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool UnverifiedBirthdatesReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowUnverifiedBirthdatesReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool DailyResultsReportCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.ShowDailyResultsReport(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Persists the tournament only when the communications dialog returns true.
        /// </summary>
        public bool OfficialCommunicationsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    if (m_view.ShowCommunications(tourn))
                    {
                        var tournRepo = GetRepository<ITournamentRepository>();
                        uow.BeginTransaction();
                        tournRepo.Persist(uow, tourn);
                        uow.EndTransaction();
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Only for authorities that AuthDataFactory.IsWPForIWAS accepts.
        /// </summary>
        public bool ParaEntriesByNationCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    if (!AuthDataFactory.IsWPForIWAS(tourn.Authority.Abbreviation)) return false;

                    m_view.ShowParaEntriesByNation(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Needs no open tournament.
        /// </summary>
        public bool PrintBlankFormsCommand()
        {
            m_view.PrintBlankForms();
            return true;
        }

        public bool PrintEventSignsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    m_view.PrintEventSigns(tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Needs an existing live-results manager; otherwise returns false without opening
        /// anything.
        /// </summary>
        public bool ConfigLiveResultsCommand()
        {
            if (m_lrMgr == null) return false;

            try
            {
                m_view.ConfigureLiveResults(m_lrMgr);
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Games-mode only. Missing ODF settings are created on the tournament before editing, but
        /// are persisted only if the dialog is accepted, after RecordChange(false). The view is
        /// redrawn from this unit of work either way.
        /// </summary>
        public bool ConfigureODFSettingsCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (!tourn.GamesMode) return false;

                    if (tourn.ODFSettings == null)
                    {
                        tourn.ODFSettings = new ODFSettings(tourn);
                    }

                    if (m_view.EditODFSettings(tourn.ODFSettings))
                    {
                        tourn.RecordChange(false);
                        var tournRepo = GetRepository<ITournamentRepository>();
                        uow.BeginTransaction();
                        tournRepo.Persist(uow, tourn);
                        uow.EndTransaction();
                    }

                    m_view.UpdateViewWithTournament(uow, tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Requires games mode and existing ODF settings; it does not create them.
        /// </summary>
        public bool SendODFMessagesCommand()
        {
            if (m_curTournID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (!tourn.GamesMode) return false;

                    if (tourn.ODFSettings == null) return false;

                    m_view.SendODFMessages(uow, tourn);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool ManageFeedsCommand()
        {
            try
            {
                m_view.ShowManageFeeds();
            }

            catch (FTDatabaseException ex)
            {
                {
                    m_view.ShowDatabaseException(ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Local database only. The registered unit-of-work factory must be a MemoryDatabase for
        /// the cast to succeed, and the view is passed as IResetDatabaseResponder, or as null if it
        /// does not implement that interface.
        /// </summary>
        public bool ResetDatabaseCommand()
        {
            if (AppInitializer.UseServer) return false;

            if (!m_view.ShowResetDatabaseConfirm()) return false;

            var db = (MemoryDatabase) IoC.Resolve<IUnitOfWorkFactory>();
            db.ResetDatabase(m_view as IResetDatabaseResponder);

            return true;
        }

        /// <summary>
        /// Local database only; in server mode returns false without showing the wizard.
        /// </summary>
        public bool MoveDatabaseCommand()
        {
            if (AppInitializer.UseServer) return false;

            m_view.ShowMoveDatabaseWizard();

            return true;
        }

        /// <summary>
        /// The view is refreshed after the dialog whatever its outcome.
        /// </summary>
        public bool EditPreferencesCommand()
        {
            try
            {
                m_view.ShowEditPreferences();
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Resolves a quick ID in fixed order: a pool first, then an ABC team match, and otherwise
        /// the view treats it as an elimination bout. A quick ID of 0 from the view means cancel.
        /// </summary>
        public bool QuickIDCommand()
        {
            int quickID = m_view.GetQuickID();
            if (quickID == 0) return false;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);

                    if (tourn != null)
                    {
                        //Check for pool
                        var poolRepo = GetRepository<IPoolRepository>();
                        var pool = poolRepo.GetByQuickID(uow, tourn.ID, quickID);
                        if (pool != null)
                        {
                            m_view.ShowPool(uow, pool);
                        }

                        else
                        {
                            //Check for ABC team match
                            var atmRepo = GetRepository<IABCTeamMatchRepository>();
                            var atm = atmRepo.GetByQuickID(uow, tourn.ID, quickID);
                            if (atm != null)
                            {
                                // The match's parent bout is cast to PoolBout to reach its pool;
                                // after an accepted edit the pool's results are recomputed and the
                                // whole pool persisted.
                                var bout = (PoolBout) atm.ParentBout;

                                if (m_view.EditABCTeamMatch(atm, bout.Pool))
                                {
                                    bout.Pool.ComputeResults();

                                    uow.BeginTransaction();
                                    poolRepo.Persist(uow, bout.Pool);
                                    uow.EndTransaction();

                                    m_view.UpdateViewWithTournament(uow, tourn);
                                }
                            }

                            else
                            {
                                //Check for elimination table bout
                                m_view.EditElimBoutScore(uow, quickID, tourn);
                            }
                        }
                    }
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool UserGuideCommand()
        {
            m_view.ShowUserGuide();
            return true;
        }

        public bool FTWebsiteCommand()
        {
            m_view.ShowFTWebsite();
            return true;
        }

        public bool FTLWebsiteCommand()
        {
            m_view.ShowFTLWebsite();
            return true;
        }

        public bool FredWebsiteCommand()
        {
            m_view.ShowFredWebsite();
            return true;
        }

        public bool UsfaClassChartCommand()
        {
            m_view.ShowUsfaClassChart();
            return true;
        }

        /// <summary>
        /// Shows age limits for the open tournament's authority, or for the view's default
        /// authority when no tournament is open or it has vanished.
        /// </summary>
        public bool AgeChartCommand()
        {
            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    Authority auth = null;
                    if (m_curTournID != 0)
                    {
                        var tourn = GetTournament(uow);
                        if (tourn != null) auth = tourn.Authority;
                    }

                    var authRepo = GetRepository<IAuthorityRepository>();
                    if (auth == null)
                    {
                        auth = authRepo.GetByAbbr(uow, m_view.DefaultAuthAbbr);
                    }

                    var ageLimitRepo = GetRepository<IAgeLimitRepository>();
                    var ageLimits = ageLimitRepo.GetAll(uow, auth);
                    // All returns true on an empty list as well, so finding no limits at all also
                    // triggers the fallback to the other authority's list.
                    if (ageLimits.All(a => a.Authority == null))
                    {
                        //old DB, no relation to authority
                        var bfa = authRepo.GetByAbbr(uow, "BFA");
                        if (bfa != null)
                        {
                            ageLimits = ageLimitRepo.GetAll(uow, bfa);
                        }
                    }

                    m_view.ShowAgeLimits(AgeLimit.DeDupeAndSortList(ageLimits).ToList(), auth);
                }
            }

            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        public bool LicenseInfoCommand()
        {
            m_view.ShowLicenseInfo();
            return true;
        }

        public bool EnterRegKeyCommand()
        {
            m_view.ShowEnterRegKey();
            return true;
        }

        public bool AboutCommand()
        {
            m_view.ShowAboutBox();
            return true;
        }

        #region Live Results

        /// <summary>
        /// Empty string when there is no manager.
        /// </summary>
        public string LiveResultsLastError
        {
            get
            {
                if (m_lrMgr == null) return string.Empty;
                return m_lrMgr.LastError;
            }
        }

        /// <summary>
        /// Idle when there is no manager.
        /// </summary>
        public LiveResultsState LiveResultsState
        {
            get
            {
                if (m_lrMgr == null) return LiveResultsState.Idle;
                return m_lrMgr.CurState;
            }
        }

        /// <summary>
        /// Keeps m_lrMgr in step with the licence and the open tournament, and returns whether live
        /// results are enabled. Without a valid licence or a tournament the manager is disabled and
        /// dropped; a manager for another tournament is replaced. Example: manager for ID 5 while
        /// tournament 7 is open: the old one is disabled and a new one built for 7.
        /// </summary>
        public bool UpdateLiveResultManager()
        {
            if (!ClientLicenseManager.Instance.IsValidAndUnexpired)
            {
                if (m_lrMgr != null) m_lrMgr.Enabled = false;
                m_lrMgr = null;
                return false;
            }

            if (m_curTournID == 0)
            {
                if (m_lrMgr != null) m_lrMgr.Enabled = false;
                m_lrMgr = null;
                return false;
            }

            if (m_lrMgr != null && m_curTournID != m_lrMgr.TournamentID)
            {
                m_lrMgr.Enabled = false;
                m_lrMgr = null;
            }

            if (m_lrMgr == null)
            {
                m_lrMgr = new LiveResultManager(m_curTournID);
            }

            return m_lrMgr.Enabled;
        }

        /// <summary>
        /// Publishes live results for the open tournament. Hosted serializers go straight to the
        /// manager by ID; otherwise the tournament is loaded and published through the file path.
        /// Exceptions in the file path are logged, not thrown.
        /// </summary>
        public void PublishLiveResults(Version ftVer, ILiveResultDataSerializer ser)
        {
            if (m_curTournID == 0 || m_lrMgr == null) return;

            if (ser.Hosted)
            {
                m_lrMgr.PublishHostedResults(m_curTournID, ftVer, ser);
                return;
            }

            // The thread's current culture is captured here and set back once the try block
            // finishes normally or through the logged catch.
            var oldCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (tourn == null)
                    {
                        return;
                    }

                    m_lrMgr.PublishFtpFileResults(tourn, ftVer, ser, AppInitializer.UseServer);
                }
            }

            catch (Exception ex)
            {
                s_log.Error("Exception when publishing live results", ex);
            }

            Thread.CurrentThread.CurrentCulture = oldCulture;
        }

        /// <summary>
        /// For each event whose current round is an elimination round, copies IsHeld into WasHeld,
        /// then persists the tournament. Does nothing without a tournament or manager; errors are
        /// logged.
        /// </summary>
        public void UpdateWasHeldFlags()
        {
            if (m_curTournID == 0 || m_lrMgr == null) return;

            try
            {
                using (var uow = CreateUnitOfWork())
                {
                    var tourn = GetTournament(uow);
                    if (tourn == null)
                    {
                        return;
                    }

                    foreach (var ev in tourn.Events)
                    {
                        if (ev.CurrentRound.RoundType == RoundType.Elimination)
                        {
                            ev.CurrentRound.WasHeld = ev.CurrentRound.IsHeld;
                        }
                    }

                    var tournRepo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tournRepo.Persist(uow, tourn);
                    uow.EndTransaction();
                }
            }

            catch (Exception ex)
            {
                s_log.Error("Exception when publishing live results", ex);
            }
        }

        /// <summary>
        /// Clears the forced HTML publish flag; m_lrMgr must not be null when this is called.
        /// </summary>
        public void MarkHtmlLiveResultsPublishDone()
        {
            m_lrMgr.ForceNextPublishHtml = false;
        }

        /// <summary>
        /// Same as above for the forced HLR publish flag.
        /// </summary>
        public void MarkHLRLiveResultsPublishDone()
        {
            m_lrMgr.ForceNextPublishHLR = false;
        }
       

        #endregion Live Results

        #endregion
    }
}
