/*
 * Presents a tournament's competitor list and works on one current event, which OnSelectEvent
 * sets; almost every other member reads m_curEvent, so an event must be selected first. Check-in
 * counts and state changes use PostStartCheckInState when the event has post-start check-in and
 * has started, and CheckInState otherwise. Work that differs between individuals and teams goes
 * through visitors: the presenter passes itself, a mode enum as args[0] and extra arguments to
 * AcceptVisitor, and the Visit methods branch on that mode. Changes are saved by persisting the
 * whole tournament in a transaction, and ReseedManager is told whenever the field of an event
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.CsvImport;

using ValneTix.Common;
using ValneTix.Data;

namespace ValneTix.Presenters
{
	/// <summary>
	/// Acts as both the competitor visitor and the event visitor for its own AcceptVisitor calls,
	/// so the Visit methods below are reached only through those calls.
	/// </summary>
	public class CompetitorListPresenter : HasPersonGridPresenter, ICompetitorVisitor, IEventVisitor
	{
		public CompetitorListPresenter( IUnitOfWork uow, ICompetitorListView view, long tournID )
			: base( tournID, view, uow )
		{
		}

		public ValneTix.Model.Core.FencingEvent CurEvent => m_curEvent;

		/// <summary>
		/// Counts absent competitors using the same rule as the other counts: the post-start state
		/// when the event both allows post-start check-in and has started, otherwise the normal
		/// check-in state.
		/// </summary>
		public int NumAbsent
		{
			get
			{
				if( m_curEvent.PostStartCheckIn && m_curEvent.IsStarted )
					return m_curEvent.AllCompetitors.Count( c => c.PostStartCheckInState == CheckInState.Absent );
				else
					return m_curEvent.AllCompetitors.Count( c => c.CheckInState == CheckInState.Absent );
			}
		}

		public int NumCheckedIn
		{
			get
			{
				if( m_curEvent.PostStartCheckIn && m_curEvent.IsStarted )
					return m_curEvent.AllCompetitors.Count( c => c.PostStartCheckInState == CheckInState.CheckedIn );
				else
					return m_curEvent.AllCompetitors.Count( c => c.CheckInState == CheckInState.CheckedIn );
			}
		}

		public int NumScratched
		{
			get
			{
				if( m_curEvent.PostStartCheckIn && m_curEvent.IsStarted )
					return m_curEvent.AllCompetitors.Count( c => c.PostStartCheckInState == CheckInState.Scratched );
				else
					return m_curEvent.AllCompetitors.Count( c => c.CheckInState == CheckInState.Scratched );
			}
		}

		/// <summary>
		/// Finds the event by ID in the tournament's event list, makes it current and refreshes it
		/// from the repository. When no event matches, it returns null and leaves the previous
		/// current event in place.
		/// </summary>
		public ValneTix.Model.Core.FencingEvent OnSelectEvent( long eventID )
		{
			RefreshTournament(); // to keep it current for parallel operation

			foreach( ValneTix.Model.Core.FencingEvent ev in m_tournament.Events )
				if( ev.ID == eventID )
				{
					m_curEvent = ev;
					RefreshEvent();
					return ev;
				}

			return null;
		}

		/// <summary>
		/// Builds the event list for the selector. The current event is never included. bOnlyToday
		/// wins when both flags are set, and both filtered modes skip events that have already
		/// started.
		/// </summary>
		public IEnumerable<ValneTix.Model.Core.FencingEvent> OnGetEvents( bool bOnlyToday, bool bOnlySoon )
		{
			// Make sure the list of events is up to date
			RefreshTournament();

			// With both flags false every event except the current one is returned, started or
			// not.
			bool bFullList = !bOnlyToday && !bOnlySoon;

			List<ValneTix.Model.Core.FencingEvent> retEvents = new List<ValneTix.Model.Core.FencingEvent>();

			// if full list we don't need to test
			List<ValneTix.Model.Core.FencingEvent> toBeTested = m_tournament.Events.ToList();

			// if we are only loading today's or nearly started events, we don't need not started events
			if( !bFullList )
				toBeTested = toBeTested.Where( e => !e.IsStarted ).ToList();

			foreach( ValneTix.Model.Core.FencingEvent ev in toBeTested )
			{
				if( ev == m_curEvent )
					continue;

				if( bOnlyToday )
				{
					if( ev.DateAndTime.Date == DateTime.Now.Date )
						retEvents.Add( ev );
				}
				else if( bOnlySoon )
				{
					// An unstarted event dated today at 14:00, checked at 12:30, has 90 minutes
					// left; 90 is under 120, so it is included.
					TimeSpan tillStart = ev.GetTimeUntilStart();
					if(	ev.DateAndTime.Date == DateTime.Now.Date
						&& tillStart.TotalMinutes < c_minutesForEventsCloseToStart )
					{
						retEvents.Add( ev );
					}
				}
				else
				{
					// Get them all
					retEvents.Add( ev );
				}
			}

			// order might have been changed--put them back into the right order
			if( retEvents.Any() )
			{
				// A null AgeLimit sorts as an empty string, which places it ahead of every event
				// that has an age-limit short name within the same type and wheelchair group.
				retEvents = retEvents
								.OrderBy( e => e.Type )
									.ThenBy( e => e.Wheelchair )
										.ThenBy( e => e.AgeLimit == null ? String.Empty : e.AgeLimit.ShortName )
											.ThenBy( e => e.RatingLevel )
												.ThenBy( e => e.GenderMix )
													.ThenBy( e => e.Weapon )
									.ToList();
			}

			return retEvents;
		}

		/// <summary>
		/// Returns false and changes nothing when the state already matches, or when a post-start
		/// change is asked for on a competitor scratched before the start. Otherwise it sets the
		/// active state, logs the check-in and, in pre-start mode only, reseeds on scratch changes.
		/// </summary>
		public bool OnChangeCheckInState( ValneTix.Model.Core.Competitor c, ValneTix.Model.Core.CheckInState newState )
		{
			// eventState holds the state before the change and is used again below to detect moves
			// out of Scratched.
			ValneTix.Model.Core.CheckInState eventState = (m_curEvent.PostStartCheckIn && m_curEvent.IsStarted ? c.PostStartCheckInState : c.CheckInState );
			if( eventState == newState )
				return false;

			if( m_curEvent.PostStartCheckIn && m_curEvent.IsStarted )
			{
				// Can't change state past Scratched post-start check in
				if( c.CheckInState == ValneTix.Model.Core.CheckInState.Scratched )
					return false;

				c.PostStartCheckInState = newState;
			}
			else
				c.CheckInState = newState;

			c.AcceptVisitor( this, CompetitorVisitMode.RecordCheckIn ); // Log this with tournament usage

			// Post-start changes never reach this block, so they never queue a reseed or send a
			// participant update.
			if( !m_curEvent.PostStartCheckIn || !m_curEvent.IsStarted )
			{
				// Only moves into or out of Scratched change the seeded field; for example Absent
				// to CheckedIn skips this, while Scratched to Absent queues a reseed.
				if( eventState == ValneTix.Model.Core.CheckInState.Scratched || newState == ValneTix.Model.Core.CheckInState.Scratched )
				{
					ReseedManager.Instance.AddEvent( m_curEvent );
					// Individuals are sent as their first event fencer, while teams are sent as
					// the whole competitor.
					if( !c.IsTeam )
						ODFActionManager.UpdateParticipant( UnitOfWork, c.EventFencers.First(), false );
					else
						ODFActionManager.UpdateTeamParticipant( UnitOfWork, c, false );
				}
			}

			return true;
		}

		/// <summary>
		/// Checks in an individual found by membership number; team events and empty input return
		/// at once.
		/// </summary>
		public void OnCheckInByMemberNum( string memNum )
		{
			if( m_curEvent.Type == EventType.Team )
				return; // Not applicable to team events

			if( String.IsNullOrEmpty( memNum ) )
				return;

			// find the one with this member num and check them in.
			// If more than one open, the one-time global registration may have been used for more than one event.  We'll take the first.

			Competitor foundComp = null;
			foreach( Competitor c in m_curEvent.AllCompetitors )
			{
				// Each competitor is matched on its first event fencer, against every membership
				// that person holds, ignoring case.
				if( c.EventFencers.First().Fencer.Memberships.Any( m => String.Compare( m.MemberNum, memNum, StringComparison.OrdinalIgnoreCase ) == 0 ) )
				{
					// Found one
					foundComp = c;
					break;
				}
			}

			if( foundComp == null )
			{
				(m_view as ICompetitorListView).WarnFencerNotFound( memNum );
				return;
			}

			// Passing true asks the view to scroll to the competitor once it is checked in.
			OnQuickCheckIn( foundComp, true );
		}

		/// <summary>
		/// Does nothing for null or for a competitor already checked in under the active state.
		/// Otherwise it gathers the notes and the warning flags through the visitor, lets the view
		/// confirm, and only on confirmation sets CheckedIn, saves the tournament and updates the
		/// view.
		/// </summary>
		public void OnQuickCheckIn( ValneTix.Model.Core.Competitor c, bool bScrollToCompetitor )
		{
			if( c == null )
				return;

			if( (m_curEvent.PostStartCheckIn && m_curEvent.IsStarted ? c.PostStartCheckInState : c.CheckInState) == CheckInState.CheckedIn )
				return;

			string tempNote = OnGetRegNotes( c );
			// The three flags come from VisitIndividual or VisitTeam; for teams the lapsed and
			// birthdate flags are always false.
			bool bRegFee = (bool) c.AcceptVisitor( this, CompetitorVisitMode.GetUnpaid );
			bool bNoMem = (bool) c.AcceptVisitor( this, CompetitorVisitMode.IsLapsed );
			bool bNeedDOB = (bool) c.AcceptVisitor( this, CompetitorVisitMode.NeedsBirthdate );
			ICompetitorListView view = m_view as ICompetitorListView;
			if( view.ConfirmQuickCheckIn( c, tempNote, bNoMem, bRegFee, bNeedDOB ) )
			{
				// may have been changed, prompted from user
				OnChangeCheckInState( c, CheckInState.CheckedIn );
				OnSaveChanges();
				view.UpdateAfterQuickCheckIn( c, bScrollToCompetitor );
			}
		}

		/// <summary>
		/// Adds people to the current individual event after a duplicate check. Scratched
		/// competitors are not in the check list, so a scratched person raises no warning. Returns
		/// the list of people gathered for adding.
		/// </summary>
		public List<ValneTix.Model.Core.Person> OnAddFencers( IEnumerable<ValneTix.Model.Core.Person> wantToAdd )
		{
			RefreshEvent();

			IEnumerable<ValneTix.Model.Core.Person> currentPeople = (from ValneTix.Model.Core.Individual ind in m_curEvent.AbsentAndCheckedInCompetitors select ind.Fencer).ToList();

			List<ValneTix.Model.Core.Person> toAdd = new List<ValneTix.Model.Core.Person>();

			foreach( ValneTix.Model.Core.Person p in wantToAdd )
			{
				if( currentPeople.Contains( p ) )
				{
					// A true answer skips only this person; a false answer returns at once, before
					// AddFencersToEvent runs, so no one from this call is added.
					if( (m_view as ICompetitorListView).WarnFencerAlreadyInEvent( p ) )
						continue;
					else
						// don't add anything
						return toAdd;
				}

				toAdd.Add( p );
			}

			if( toAdd.Count > 0 )
				AddFencersToEvent( toAdd );

			return toAdd;
		}

		/// <summary>
		/// Adds the team to the event it names as its parent, not necessarily the current one, as
		/// CheckedIn or Absent as the view chooses, then queues a reseed, saves and shows the new
		/// row.
		/// </summary>
		public void OnAddTeam( Team t )
		{
			ICompetitorListView view = m_view as ICompetitorListView;
			RefreshEvent();

			bool bAsCheckedIn = view.ConfirmAddAsCheckedIn();
			TeamEvent ev = t.ParentEvent as TeamEvent;
			ev.AddTeam( t, bAsCheckedIn ? CheckInState.CheckedIn : CheckInState.Absent, true );

			ReseedManager.Instance.AddEvent( ev );
			OnSaveChanges();

			List<Competitor> newCompetitors = new List<Competitor>();
			newCompetitors.Add( t );

			view.UpdateAfterCompetitorsAdded( newCompetitors );
		}

		/// <summary>
		/// Routes through the event visitor; a team event ignores AddFencer, and an individual
		/// event handles it in VisitIndividualEvent.
		/// </summary>
		private void AddFencersToEvent( IEnumerable<ValneTix.Model.Core.Person> toAdd )
		{
			m_curEvent.AcceptVisitor( this, EventVisitorMode.AddFencer, toAdd );
		}

		/// <summary>
		/// Only competitors scratched in the pre-start state are removed. Their seeds are taken out
		/// of every round before the competitor leaves the event, and then the tournament is saved;
		/// for any other state nothing happens.
		/// </summary>
		public void OnRemoveCompetitor( Competitor c )
		{
			if( c.CheckInState == CheckInState.Scratched )
			{
				foreach( Round r in m_curEvent.Rounds )
					r.RemoveSeed( c );

				m_curEvent.AcceptVisitor( this, EventVisitorMode.RemoveCompetitor, c );
				OnSaveChanges();
			}
		}

		/// <summary>
		/// Expects args[0] to be the mode. RemoveCompetitor takes a Team in args[1], and EditTeam
		/// takes the new name in args[1] and the team in args[2]. Every path returns null.
		/// </summary>
		public object VisitTeamEvent( TeamEvent ev, params object[] args )
		{
			EventVisitorMode mode = (EventVisitorMode) args[0];

			if( mode == EventVisitorMode.AddFencer )
				// can't add fencers to a team event
				return null;

			if( mode == EventVisitorMode.RemoveCompetitor )
			{
				ev.RemoveCompetitor( args[1] as Team );
				return null;
			}

			// Can only be team edit
			string newName = (string) args[1];
			Team t = (Team) args[2];

			EditTeamHelper helper = new EditTeamHelper( ev, t );
			helper.ValidateTeamName( newName );

			return null;
		}

		/// <summary>
		/// Skips EditTeam, removes an Individual given in args[1], and otherwise treats the call as
		/// AddFencer with the people to add in args[1].
		/// </summary>
		public object VisitIndividualEvent( IndividualEvent ev, params object[] args )
		{
			EventVisitorMode mode = (EventVisitorMode) args[0];

			if( mode == EventVisitorMode.EditTeam )
				// doesn't apply to indiv event
				return null;

			if( mode == EventVisitorMode.RemoveCompetitor )
			{
				ev.RemoveCompetitor( args[1] as Individual );
				return null;
			}

			ICompetitorListView view = m_view as ICompetitorListView;

			IEnumerable<ValneTix.Model.Core.Person> peopleToAdd = args[1] as IEnumerable<ValneTix.Model.Core.Person>;

			// Without a valid unexpired license and outside check-in mode, the event is capped: 10
			// existing plus 6 new gives 16 and shows the error with no one added, while 10 plus 5
			// gives 15 and is allowed.
			if( !ClientLicenseManager.Instance.IsValidAndUnexpired && !AppInitializer.CheckInMode )
			{
				// Check for exceeding limit on unregistered
				if( m_curEvent.AbsentAndCheckedInCompetitors.Count() + peopleToAdd.Count() >= 16 )
				{
					view.ShowError( FTErrorCode.License_TrialTooManyFencers );
					return null;
				}
			}

			// we'll only do the checked in option for this callback
			bool bAsCheckedIn = view.ConfirmAddAsCheckedIn();

			List<Competitor> newCompetitors = new List<Competitor>();
			foreach( ValneTix.Model.Core.Person per in peopleToAdd )
			{
				Individual ind = ev.AddFencer( per, bAsCheckedIn ? CheckInState.CheckedIn : CheckInState.Absent );
				newCompetitors.Add( ind );

				// Each new fencer triggers its own participant update, with true here where the
				// check-in path passes false.
				ODFActionManager.UpdateParticipant( UnitOfWork, ind.EventFencers.First(), true );

				// If this fencer doesn't have a current membership, add the default (FIE) one
				Membership membership = ind.Membership;
				if( membership == null || !membership.IsCurrent( ev.DateAndTime, ev ) )
				{
					// The authority for the person's country is tried first, then the one
					// abbreviated FIE. A default is recorded only when the person already holds a
					// membership under that authority, so a person without one keeps no default.
					IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
					Authority auth = authRepo.GetByCountry( UnitOfWork, per.Country );
					if( auth == null )
						// Get FIE
						auth = authRepo.GetByAbbr( UnitOfWork, "FIE" );

					if( auth != null )
					{
						membership = per.GetMembership( auth );
						if( membership != null )
							// This is our default membership -- set it that way so we won't have to make this check again
							ind.MembershipAuthority = auth;
					}
				}
			}

			// The reseed and the save happen once for the whole batch, after the loop.
			ReseedManager.Instance.AddEvent( m_curEvent );
			OnSaveChanges();

			view.UpdateAfterCompetitorsAdded( newCompetitors );
			return null;
		}

		/// <summary>
		/// Registration fee and notes are read and written through the visitor: an individual's
		/// values are stored on the tournament for that person, and a team's on the team itself.
		/// </summary>
		public float OnGetRegFeePaid( Competitor c )
		{
			return (float) c.AcceptVisitor( this, CompetitorVisitMode.GetRegFeePaid );
		}

		public void OnSetRegFeePaid( Competitor c, float paid )
		{
			c.AcceptVisitor( this, CompetitorVisitMode.SetRegFeePaid, paid );
		}

		public string OnGetRegNotes( Competitor c )
		{
			return (string) c.AcceptVisitor( this, CompetitorVisitMode.GetRegNotes );
		}

		public void OnSetRegNotes( Competitor c, string notes )
		{
			c.AcceptVisitor( this, CompetitorVisitMode.SetRegNotes, notes );
		}

		/// <summary>
		/// Looks only at other events that have started, and returns true when the person is among
		/// the checked-in competitors of any of them, either alone or as a team member.
		/// </summary>
		public bool CheckIfAlreadyFenced( ValneTix.Model.Core.Person per )
		{
			List<ValneTix.Model.Core.FencingEvent> changedEvents = m_tournament.Events.Where( ev => ev != m_curEvent && ev.IsStarted ).ToList();

			foreach( ValneTix.Model.Core.FencingEvent ev in changedEvents )
			{
				if(
					ev.CheckedInCompetitors.Any( c =>
						c.EventFencers.Any( ef => ef.Fencer == per )
						// Scratched fencers don't advance, so they couldn't cheat by scratching in this event and being alive in the other
					)
				)
					return true;
			}

			return false;
		}

		/// <summary>
		/// When the authority abbreviation is unknown it returns without validating anything;
		/// otherwise the helper checks the number for that authority and this fencer's ID.
		/// </summary>
		public void ValidateMemberNum( ValneTix.Model.Core.Individual ind, string memStr )
		{
			// Break out MMM###
			Authority auth;
			string memNum;
			if( !ParseMemberNum( memStr, out auth, out memNum ) )
				return;

			EditPersonHelper helper = new EditPersonHelper( UnitOfWork );
			helper.ValidateMemberNum( auth, memNum, ind.Fencer.ID );
		}

		/// <summary>
		/// Sets the member number for the authority named in memStr, for example XYZ#0042. An
		/// existing membership gets the new number even when it is empty; with no membership, one
		/// is created only for a non-empty number. The authority becomes the individual's default
		/// only when a membership exists at the end.
		/// </summary>
		public void OnSetMembership( ValneTix.Model.Core.Individual ind, string memStr )
		{
			// Break out MMM###
			Authority auth;
			string memNum;
			if( !ParseMemberNum( memStr, out auth, out memNum ) )
				return;

			Membership mem = ind.Fencer.GetMembership( auth );
			if( mem == null )
			{
				// Add new one?
				if( !String.IsNullOrEmpty( memNum ) )
					mem = ind.Fencer.AddOrUpdateMembership( auth, memNum, null, true, false );
			}
			else
				mem.MemberNum = memNum;

			// Make this one stick
			if( mem != null )
				ind.MembershipAuthority = mem.Authority;
		}

		/// <summary>
		/// Splits at the first '#': the part before it is trimmed and used as the authority
		/// abbreviation, and the rest is kept untrimmed as the number, so " XYZ # 42" gives "XYZ"
		/// and " 42". Text without '#' is all abbreviation with an empty number. Returns false,
		/// with auth null, when no authority has that abbreviation.
		/// </summary>
		private bool ParseMemberNum( string memStr, out Authority auth, out string memNum )
		{
			string authAbbr;

			int mid = memStr.IndexOf( '#' );

			if( mid == -1 )
			{
				authAbbr = memStr.Trim();
				memNum = String.Empty;
			}
			else
			{
				authAbbr = memStr.Substring( 0, mid ).Trim();
				// "XYZ#" ends at the '#', so the number is empty instead of calling Substring past
				// the end.
				if( mid + 1 < memStr.Length )
					memNum = memStr.Substring( mid + 1 );
				else
					memNum = String.Empty;
			}

			IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
			auth = authRepo.GetByAbbr( UnitOfWork, authAbbr );
			if( auth == null )
				return false;

			return true;
		}

		public void OnRefreshIndividual( ValneTix.Model.Core.Individual ind )
		{
			// Needed on competitors when person repo goes to the db, not local cache
			GetRepository<ICompetitorRepository>().Refresh( UnitOfWork, ind );
			// The person is refreshed after the competitor that refers to it.
			GetRepository<IPersonRepository>().Refresh( UnitOfWork, ind.Fencer );
		}

		public void OnRefreshTeam( Team t )
		{
			GetRepository<ICompetitorRepository>().Refresh( UnitOfWork, t );
		}

		/// <summary>
		/// Once the event has started and the caller asks for a warning, the snapshot is taken only
		/// if the view confirms; in every other case it is always taken.
		/// </summary>
		public void OnEditCompetitorComplete( Competitor c, bool bWarnIfStarted )
		{
			// Person may have been changed or team event bouts
			bool bSave = true;
			if( bWarnIfStarted && m_curEvent.IsStarted )
				bSave = (m_view as ICompetitorListView).ConfirmPersistChangesInEvent();

			if( bSave )
				c.Snapshot(false); // Entity was changed -- snapshot for DBSync
		}

		/// <summary>
		/// Persists the whole tournament, not just the changed competitor, inside one unit-of-work
		/// transaction.
		/// </summary>
		public void OnSaveChanges()
		{
			ITournamentRepository repo = GetRepository<ITournamentRepository>();

			UnitOfWork.BeginTransaction();
			repo.Persist( UnitOfWork, m_tournament );
			UnitOfWork.EndTransaction();
		}

		public void OnEditTeam( Team t, object arg )
		{
			ICompetitorListView view = m_view as ICompetitorListView;

			// The view row is updated and the team snapshotted only when the edit dialog reports a
			// change.
			if( view.EditTeamDetails( t ) )
			{
				view.UpdateTeamAfterEdit( arg );
				OnEditCompetitorComplete( t, false );
			}
		}

		public void OnAfterMemCheckTeam( Team t, object row )
		{
			(m_view as ICompetitorListView).UpdateTeamAfterEdit( row );
			OnEditCompetitorComplete( t, false );
		}

		/// <summary>
		/// Creates the importer and keeps it in m_xmlImporter, where OnImportFIEFencers later reads
		/// it, so this must run first. The last argument is true when the event has any wheelchair
		/// category.
		/// </summary>
		public List<ExternalPerson> OnLoadFIEXml( string fname, List<ExternalClub> exClubs )
		{
			m_xmlImporter = new ValneTix.Model.Core.FIEXmlCompetitorImporter( false, m_curEvent.Authority );
			// wheelchair logic -- don't import non-wheelchair, no images
			return m_xmlImporter.LoadPeople( UnitOfWork, fname, null, exClubs, m_curEvent.Wheelchair != WheelchairCategory.None );
		}

		/// <summary>
		/// Collects every club the chosen people refer to, imports those clubs, then the people,
		/// adds them to the current event, and applies the rankings and notes the importer read.
		/// </summary>
		public void OnImportFIEFencers( List<ExternalPerson> toImport, List<ExternalClub> exClubs )
		{
			// First convert any clubs
			List<ExternalClub> neededClubs = new List<ExternalClub>();

			foreach( ExternalPerson exPer in toImport )
			{
				// A club ID of 0 means no club; the same club is collected only once however many
				// people share it.
				if( exPer.Club1ID != 0 )
				{
					ExternalClub exClub = exClubs.FirstOrDefault( c => c.ID == exPer.Club1ID );

					if( exClub != null && !neededClubs.Contains( exClub ) )
						neededClubs.Add( exClub );
				}

				if( exPer.Club2ID != 0 )
				{
					ExternalClub exClub = exClubs.FirstOrDefault( c => c.ID == exPer.Club2ID );

					if( exClub == null )
						continue;

					if( !neededClubs.Contains( exClub ) )
						neededClubs.Add( exClub );
				}
			}

			Dictionary<long, FencingClub> dictClubs = new Dictionary<long, FencingClub>();

			if( neededClubs.Any() )
			{
				dictClubs = m_xmlImporter.ImportClubs( UnitOfWork, neededClubs, m_view as IFIEXmlImportResponder );

				// cancelled?
				if( dictClubs == null )
					return;
			}

			List<ValneTix.Model.Core.Person> imported = m_xmlImporter.ImportPeople( UnitOfWork, toImport, dictClubs, m_view as IFIEXmlImportResponder );
			if( imported != null )
			{
				// add the new 'uns to this event
				List<ValneTix.Model.Core.Person> added = OnAddFencers( imported );

				// Import rankings from FIE XML
				if( m_curEvent.SeedStrategy.PrimaryPointList != null )
				{
					// Use the pointlist for the rest
					ValneTix.Model.Core.PointList pList = m_curEvent.ParentTournament.GetPointList( m_curEvent.SeedStrategy.PrimaryPointList.Abbreviation );

					// Rankings are set only for people OnAddFencers returned, and only for those
					// the importer holds a rank for, using the event's primary point list and
					// weapon.
					foreach( ValneTix.Model.Core.Person p in added )
					{
						if( m_xmlImporter.FencerRanks.ContainsKey( p ) )
							m_curEvent.ParentTournament.SetWeaponRanking( p, m_curEvent.Weapon, pList, m_xmlImporter.FencerRanks[p] );
					}

					OnSaveChanges();
				}

				// notes
				if( m_xmlImporter.FencerNotes.Any() )
				{
					// Notes are written for every person the importer holds notes for, not only
					// for the people added.
					foreach( KeyValuePair<ValneTix.Model.Core.Person, string> pair in m_xmlImporter.FencerNotes )
					{
						m_curEvent.ParentTournament.SetRegNotes( pair.Key, pair.Value );
					}

					OnSaveChanges();
				}
			}
		}

		/// <summary>
		/// Imports school teams marked for import into the given team event. Each club and each
		/// person is looked up and reused or created, has its fields overwritten from the import,
		/// and is persisted in its own transaction before the team is built. Teams are added as
		/// Absent, then one reseed, one save and one view update follow.
		/// </summary>
		public void OnImportTeamRosters( List<ImportedSchoolTeam> impTeams, TeamEvent ev )
		{
			IClubRepository clubRepo = GetRepository<IClubRepository>();
			IPersonRepository perRepo = GetRepository<IPersonRepository>();
			IDivisionRepository divRepo = GetRepository<IDivisionRepository>();

			List<Competitor> newCompetitors = new List<Competitor>();

			foreach( ImportedSchoolTeam iTeam in impTeams )
			{
				if( iTeam.Import == false )
					continue;

				Division div = null;
				// Divisions are looked up by the tournament authority's abbreviation joined to the
				// district with '|'; an empty district leaves the division null.
				if( !String.IsNullOrEmpty( iTeam.DivDistrict ) )
					div = divRepo.GetByAuthDivStr( UnitOfWork, m_tournament.Authority.Abbreviation + "|" + iTeam.DivDistrict );

				// get the club. party's new!
				FencingClub club = clubRepo.GetByName( UnitOfWork, iTeam.SchoolName );
				if( club == null )
					// New school!
					club = new FencingClub();

				club.Name = iTeam.SchoolName;
				club.Abbreviation = iTeam.SchoolAbbr;
				club.Division = div;
				club.Country = ev.Authority.Country; // to match

				UnitOfWork.BeginTransaction();
				clubRepo.Persist( UnitOfWork, club );
				UnitOfWork.EndTransaction();

				Team t = new Team( ev );
				t.Name = club.Name;
				t.Captain = iTeam.CoachName;
				t.TeamPoints = iTeam.SeedingPoints;
				t.SetClub( club );
				t.SetDivision( div );
				t.SetCountry( ev.Authority.Country );

				foreach( ImportedSchoolFencer iFencer in iTeam.Fencers )
				{
					// Parse first name could get middle
					string first, middle, last, suffix, nick;

					// The names are joined as "Last, First" so the converter can also split a
					// middle name, suffix or nickname out of the first-name field.
					NameConverter.Convert( iFencer.LastName + ", " + iFencer.FirstName, out first, out middle, out last, out suffix, out nick );

					// See if they match exactly somebody already
					Person per = perRepo.GetSimilarByFirstLast( UnitOfWork, first, last, FTEntity.kNoID ).FirstOrDefault();
					if( per == null )
						// New person!
						per = new Person();

					per.FirstName = first;
					per.LastName = last;
					per.MiddleName = middle;
					per.Suffix = suffix;
					per.NickName = nick;
					per.Club1 = club;
					per.Division = div;
					per.Country = ev.Authority.Country;
					// IsMale is true only for a men's event, so in any other gender mix every
					// imported fencer is stored as not male.
					per.IsMale = ev.GenderMix == GenderMix.Mens;
					per.IsLeftHanded = iFencer.IsLeftHanded;

					UnitOfWork.BeginTransaction();
					perRepo.Persist( UnitOfWork, per );
					UnitOfWork.EndTransaction();

					t.AddFencer( per );
				}

				ev.AddTeam( t, CheckInState.Absent, true );
				newCompetitors.Add( t );
			}

			ReseedManager.Instance.AddEvent( ev );
			OnSaveChanges();

			( m_view as ICompetitorListView ).UpdateAfterCompetitorsAdded( newCompetitors );
		}

		/// <summary>
		/// Goes to VisitTeamEvent as EditTeam; an individual event ignores the call.
		/// </summary>
		public void OnValidateTeamName( string newName, Team t )
		{
			m_curEvent.AcceptVisitor( this, EventVisitorMode.EditTeam, newName, t );
		}

		/// <summary>
		/// Runs only when the RefreshTourn debug preference is set. A lost connection is announced
		/// through the view, and any other failure is logged and swallowed, so callers go on with
		/// the data they already hold.
		/// </summary>
		private void RefreshTournament()
		{
			if( s_bRefreshTourn )
			{
				ITournamentRepository repo = GetRepository<ITournamentRepository>();
				try
				{
					repo.Refresh( UnitOfWork, m_tournament );
				}
				catch( FTDatabaseException ftdbexc )
				{
					if( ftdbexc.ErrorCode == FTErrorCode.NHibernate_LostConnection )
						(m_view as ICompetitorListView).AnnounceLostConnection();
					else
						s_log.Error( "Exception in RefreshTournament", ftdbexc );
				}
				catch( Exception exc )
				{
					s_log.Error( "Exception in RefreshTournament", exc );
				}
			}
		}

		/// <summary>
		/// Unlike RefreshTournament this always runs, and it handles failures the same way.
		/// </summary>
		public void RefreshEvent()
		{
			IEventRepository eventRepo = GetRepository<IEventRepository>();
			try
			{
				eventRepo.Refresh( UnitOfWork, m_curEvent );
			}
			catch( FTDatabaseException ftdbexc )
			{
				if( ftdbexc.ErrorCode == FTErrorCode.NHibernate_LostConnection )
					(m_view as ICompetitorListView).AnnounceLostConnection();
				else
					s_log.Error( "Exception in RefreshEvent", ftdbexc );
			}
			catch( Exception exc )
			{
				s_log.Error( "Exception in RefreshEvent", exc );
			}
		}

		#region ICompetitorVisitor methods
		/// <summary>
		/// Answers competitor modes for an individual; setters and RecordCheckIn return null, and
		/// modes not listed return null.
		/// </summary>
		public object VisitIndividual( ValneTix.Model.Core.Individual ind, params object[] args )
		{
			CompetitorVisitMode mode = (CompetitorVisitMode) args[0];

			switch( mode )
			{
				case CompetitorVisitMode.GetRegFeePaid:
					return m_tournament.GetRegFeePaid( ind.Fencer );

				case CompetitorVisitMode.SetRegFeePaid:
					{
						float val = (float) args[1];
						m_tournament.SetRegFeePaid( ind.Fencer, val );
						break;
					}

				case CompetitorVisitMode.GetRegNotes:
					return m_tournament.GetRegNotes( ind.Fencer );

				case CompetitorVisitMode.SetRegNotes:
					{
						string val = (string) args[1];
						m_tournament.SetRegNotes( ind.Fencer, val );
						break;
					}

				// Unpaid when a positive tournament fee has under 0.001 paid, or a positive entry
				// fee has under 0.001 paid; a fee of 20 with 0 paid gives true, and any fee of 0
				// skips its own check.
				case CompetitorVisitMode.GetUnpaid:
					return ( m_tournament.RegistrationFee > 0.0f && m_tournament.GetRegFeePaid( ind.Fencer ) < 0.001f ) ||
						(m_curEvent.EntryFee > 0.0f && ind.EventFeePaid < 0.001f); // not null and not 0

				case CompetitorVisitMode.IsLapsed:
					// Lapsed when there is no membership or it is not current at the event's date.
					return !(ind.Membership != null && ind.Membership.IsCurrent( m_curEvent.DateAndTime, m_curEvent ));

				case CompetitorVisitMode.RecordCheckIn:
					// Log this with tournament usage
					string memberNum = "";

					if( ind.Membership != null )
						memberNum = ind.Membership.MemberNum;

					string name = ind.Fencer.LastName + ", " + ind.Fencer.FirstName;
					// The logged state is CheckInState, the pre-start value, even when the change
					// was made to PostStartCheckInState.
					m_tournament.RecordCheckIn( m_curEvent, name, memberNum, Environment.MachineName, false, ind.CheckInState, CheckInResult.CheckedIn );
					break;

				case CompetitorVisitMode.NeedsBirthdate:				
					// A birthdate is needed when it is missing or has not been verified.
					return ind.Fencer.BirthDate == null || !ind.Fencer.BirthdateVerified;
			}

			return null;
		}

		/// <summary>
		/// Fees and notes live on the team itself; lapsed and birthdate checks always report false,
		/// and RecordCheckIn logs nothing for teams.
		/// </summary>
		public object VisitTeam( ValneTix.Model.Core.Team t, params object[] args )
		{
			CompetitorVisitMode mode = (CompetitorVisitMode) args[0];

			switch( mode )
			{
				// For now, just a flat fee for the team regardless of how many
				case CompetitorVisitMode.GetRegFeePaid:
					return t.RegFeePaid;

				case CompetitorVisitMode.SetRegFeePaid:
					{
						float val = (float) args[1];
						t.RegFeePaid = val;
						break;
					}

				case CompetitorVisitMode.GetRegNotes:
					return t.RegNotes;

				case CompetitorVisitMode.SetRegNotes:
					{
						string val = (string) args[1];
						t.RegNotes = val;
					}
					break;

				case CompetitorVisitMode.GetUnpaid:
					return (m_tournament.RegistrationFee > 0.0f && t.RegFeePaid < 0.001f) ||
						(m_curEvent.EntryFee > 0.0f && t.EventFeePaid < 0.001f); // not null and not 0

				case CompetitorVisitMode.IsLapsed:
					// Teams not affected
					return false;

				case CompetitorVisitMode.RecordCheckIn:
					return null;

				case CompetitorVisitMode.NeedsBirthdate:	
					// Teams not affected
					return false;
			}

			return null;
		}
		#endregion

		#region Private definitions
		/// <summary>
		/// Null until OnSelectEvent finds a match; most members dereference it without checking.
		/// </summary>
		private ValneTix.Model.Core.FencingEvent m_curEvent;
		/// <summary>
		/// Set only by OnLoadFIEXml and read by OnImportFIEFencers.
		/// </summary>
		private ValneTix.Model.Core.FIEXmlCompetitorImporter m_xmlImporter;

		private static readonly ILog s_log = LogManager.GetLogger( typeof( CompetitorListPresenter ) );
		/// <summary>
		/// Bound to the Debug/RefreshTourn preference; false unless that preference sets it, which
		/// leaves RefreshTournament doing nothing.
		/// </summary>
		[FTPreference( "Debug", "RefreshTourn" )]
		private static bool s_bRefreshTourn = false;

		// How many minutes until start time to get an event included as "near"
		private const int c_minutesForEventsCloseToStart = 120;

		/// <summary>
		/// Passed as args[0] to an event's AcceptVisitor and read back by VisitTeamEvent and
		/// VisitIndividualEvent.
		/// </summary>
		private enum EventVisitorMode
		{
			AddFencer,
			EditTeam,
			RemoveCompetitor,
		}
		#endregion
	}
}
