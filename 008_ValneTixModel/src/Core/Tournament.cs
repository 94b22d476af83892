using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using log4net;


namespace ValneTix.Model.Core
{
	public class Tournament : FTPublishableEntity
	{
		// For EF use only
		[UsedImplicitly]
		protected Tournament() { }

		public Tournament(Authority auth)
		{
			if (auth == null)
				throw new FTException(FTErrorCode.Validation_TournAuthRequired);

			m_auth = auth;

			// FIE and confederation tournaments start with strips and divisions hidden,
			// and authorities without divisions start with divisions hidden. The Guid
			// constructor leaves these settings as they are.
			if (auth.IsFIEOrConfederation)
			{
				LiveResultsSettings.DisableSetting( this,LiveResultsSettings.ShowStrips );
				LiveResultsSettings.DisableSetting( this,LiveResultsSettings.ShowDivisions );
			}

			if ( !AuthDataFactory.GetAuthData( auth ).HasDivisions )
			{
				LiveResultsSettings.DisableSetting( this,LiveResultsSettings.ShowDivisions );
			}
		}

		public Tournament( Authority auth, Guid guid )
			: base( guid )
		{
			if ( auth == null )
				throw new FTException( FTErrorCode.Validation_TournAuthRequired );
			m_auth = auth;
		}

		#region FTEntity overrides
		public virtual string Name
		{
			get { return m_name; }
			set
			{
				if (value != m_name)
				{
					// Only a changed value is checked for null, so assigning null when the name is
					// already null does not throw.
					if (value == null)
						throw new ArgumentNullException( "value" );
                    m_name = value.ClampLength( 250 );
					RecordChange( true );
				}
			}
		}

		public virtual Authority Authority
		{
			get { return m_auth; }
			set
			{
				if (value != m_auth)
				{
					if (value == null)
						throw new ArgumentNullException( "value" );

					m_auth = value;
					RecordChange( true );
				}
			}
		}
		#endregion

		public virtual string Venue
		{
			get { return m_venue; }
			set
			{
				if (value != m_venue)
				{
					m_venue = value.ClampLength( 250 );
					RecordChange( true );
				}
			}
		}

		public virtual string City
		{
			get { return m_city; }
			set
			{
				if (value != m_city)
				{
                    m_city = value.ClampLength( 250 );
					RecordChange( true );
				}
			}
		}

		public virtual string State
		{
			get { return m_state; }
			set
			{
				if (value != m_state)
				{
                    m_state = value.ClampLength( 250 );
					RecordChange( true );
				}
			}
		}

		public virtual Country Country
		{
			get { return m_country; }
			set
			{
				if (value != m_country)
				{
					m_country = value;
					RecordChange( true );
				}
			}
		}

		/// <summary>
		/// Joins the non-empty parts with ", ". For example, city "Reno" with no state and country
		/// abbreviation "USA" gives "Reno, USA", and when all parts are empty the result is an
		/// empty string.
		/// </summary>
		public virtual string FullLocation
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				if (!string.IsNullOrEmpty( m_city ))
					sb.Append( m_city );
				if (!string.IsNullOrEmpty( m_state ))
				{
					if (sb.Length > 0)
						sb.Append( ", " );
					sb.Append( m_state );
				}
				string sCountryAbbr = m_country == null ? "" : m_country.Abbreviation;
				if (!string.IsNullOrEmpty( sCountryAbbr ))
				{
					if (sb.Length > 0)
						sb.Append( ", " );
					sb.Append( sCountryAbbr );
				}

				return sb.ToString();
			}
		}

		public virtual DateTime StartDate
		{
			get { return m_startDate; }
			set
			{
				if (value != m_startDate)
				{
					m_startDate = value.ClampDate();
					RecordChange( true );
				}
			}
		}

		public virtual DateTime EndDate
		{
			get { return m_endDate; }
			set
			{
				if (value != m_endDate)
				{
					m_endDate = value.ClampDate();
					RecordChange( true );
				}
			}
		}

		public virtual float RegistrationFee
		{
			get { return m_regFee; }
			set
			{
				// Changes no larger than kMoneyEpsilon (0.001) are ignored, so 10.0004 does not
				// replace 10.0.
				if (Math.Abs(value - m_regFee) > kMoneyEpsilon)
				{
					m_regFee = value;
					RecordChange( false );
				}
			}
		}

		public virtual bool Hidden
		{
			get { return m_bHidden; }
			set
			{
				if (value != m_bHidden)
				{
					m_bHidden = value;
					RecordChange( false );
				}
			}
		}

		public virtual bool GamesMode
		{
			get { return m_bGamesMode; }
			set
			{
				if (value != m_bGamesMode)
				{
					m_bGamesMode = value;
					RecordChange( false );
				}
			}
		}


		// This is the "Online Tournament ID" for USFA and the "FIE Number" for FIE/continental confederations
		// This seems weird but is stored as a long so CANA can also be represented, which uses numbers larger
		// than 2 billion (4E8B010E for Atlantic Cup)
		public virtual long ExternalID
		{
			get { return m_externalID; }
			set
			{
				if (value != m_externalID)
				{
					m_externalID = value;
					RecordChange( false );
				}
			}
		}
		public const string kExternalIDAskFRED = "AskFRED";	// External ID type will contain this for tournaments from AskFRED

		public virtual string ExternalIDType
		{
			get { return m_extIDType; }
			set
			{
				if (value != m_extIDType)
				{
					m_extIDType = value.ClampLength(250); // Crazy we need this!
					RecordChange( false );
				}
			}
		}

		public virtual string Notes
		{
			get { return m_notes; }
			set
			{
				if (value != m_notes)
				{
					m_notes = value.ClampLength( 4000 );
					RecordChange( false );
				}
			}
		}

		public virtual string BoutCommitteeChair
		{
			get { return m_bcChair; }
			set
			{
				if (value != m_bcChair)
				{
					m_bcChair = value.ClampLength( 250 );;
					RecordChange( false );
				}
			}
		}

		public virtual string BoutCommitteeStaff
		{
			get { return m_bcStaff; }
			set
			{
				if (value != m_bcStaff)
				{
					m_bcStaff = value.ClampLength( 250 );
					RecordChange( false );
				}
			}
		}

		public virtual string RefereeAssigners
		{
			get { return m_refAssigners; }
			set
			{
				if (value != m_refAssigners)
				{
					m_refAssigners = value.ClampLength( 250 );
					RecordChange( false );
				}
			}
		}

		public virtual string FIEObserver
		{
			get { return m_fieObserver; }
			set
			{
				if (value != m_fieObserver)
				{
					m_fieObserver = value.ClampLength( 250 );
					RecordChange( false );
				}
			}
		}



		// Number of points in each category
		public virtual IEnumerable<PointList> PointLists
		{
			get { return m_pointLists; }
		}

		public virtual int LRSettings
		{
			get { return m_lrSettings; }
			set
			{
				if (value != m_lrSettings)
				{
					m_lrSettings = value;
					RecordChange( true );
				}
			}
		}
		public const int DefaultLRSettings = 63;


		public virtual string FTLiveURL
		{
			get { return m_ftlURL; }
			set
			{
				if (value != m_ftlURL)
				{
					m_ftlURL = value.ClampLength( 250 );
					RecordChange( false );
				}
			}
		}

		public const int kMinQuickID = 100;
		public const int kMaxQuickID = 99999;

		public virtual ODFSettings ODFSettings
		{
			get { return m_odfSettings.FirstOrDefault(); }
			set
			{
				ODFSettings curSettings = m_odfSettings.FirstOrDefault();
				// The set holds at most one ODFSettings. Assigning replaces it, and assigning null
				// leaves a null entry in the set.
				if (value != curSettings)
				{
					m_odfSettings.Clear();
					m_odfSettings.Add( value );
					RecordChange( false );
				}
			}
		}

		public virtual bool UseCountryRegion
		{
			get { return m_bUseCountryRegion; }
			set
			{
				if (value != m_bUseCountryRegion)
				{
					m_bUseCountryRegion = value;
					RecordChange( true );
				}
			}
		}

		public virtual IEnumerable<ODFMessageVersion> ODFMessageVersions
		{
			get { return m_odfMsgVersions; }
		}

		public virtual void AddMessageVersion( ODFMessageVersion ver )
		{
			m_odfMsgVersions.Add( ver );
		}

		/// <summary>
		/// Only USFA tournaments with a state get a region. State codes must match the two-letter
		/// upper-case codes below exactly; anything else, including other authorities, returns 0.
		/// </summary>
		public virtual int GetRegionFromState()
		{
			if ((m_auth.Abbreviation == "USFA") && !string.IsNullOrEmpty(m_state))
			{
				switch (m_state)
				{
					case "WA":
					case "OR":
					case "ID":
					case "MT":
					case "WY":
						return 1;

					case "ND":
					case "SD":
					case "NE":
					case "KS":
					case "MN":
					case "IA":
					case "MO":
					case "WI":
					case "IL":
					case "MI":
					case "IN":
					case "OH":
					case "KY":
						return 2;

					case "ME":
					case "NH":
					case "VT":
					case "MA":
					case "NY":
					case "RI":
					case "CT":
					case "NJ":
					case "PA":
						return 3;

					case "CA":
					case "NV":
					case "AZ":
					case "NM":
					case "UT":
					case "CO":
						return 4;

					case "TX":
					case "LA":
					case "OK":
					case "AR":
						return 5;

					case "WV":
					case "DE":
					case "MD":
					case "VA":
					case "DC":
					case "TN":
					case "NC":
					case "SC":
					case "GA":
					case "AL":
					case "MS":
					case "FL":
						return 6;
				}
			}

			return 0;
		}

		/// <summary>
		/// FIE and WPF/IWAS are decided by authority before any event is checked. Any
		/// inter-regional FIE event type makes the result 1 regardless of authority. Unknown
		/// authorities fall through to 0.
		/// </summary>
		public virtual int GetTournamentType()
		{
			if (m_auth.Abbreviation == "FIE")
				return 1;	
			if (AuthDataFactory.IsWPForIWAS( m_auth.Abbreviation ))
				return 5;

			// If any events are inter-regional, then the entire tournament is
			if (m_events.Any(e => (e.FIEEventType == FIEEventType.WorldCup)
				|| (e.FIEEventType == FIEEventType.GrandPrix)
				|| (e.FIEEventType == FIEEventType.WorldChampionships)
				|| (e.FIEEventType == FIEEventType.Satellite)
                || (e.FIEEventType == FIEEventType.ZonalChampionships)
				|| (e.FIEEventType == FIEEventType.OlympicGames)))
			{
				// FIE tournaments can't be normal
				return 1;
			}

			if (m_auth.Abbreviation == "USFA")
			{
				if (m_events.Any( e => e.IsRegionalEvent ))
				{
					return 3; // regional tournament
				}
				return 4; // normal tournament
			}

			if ((m_auth.Abbreviation == "NCAA") ||
				(m_auth.Abbreviation == "GHSFL") ||
				(m_auth.Abbreviation == "NJSIAA"))
			{
				return 4; // normal tournament
			}

            // return the default, an unknown tournament
            return 0; 
		}

		public virtual IEnumerable<Referee> Referees
		{
			get { return m_referees; }
		}

		// Use this for reg-day signups
		public virtual Referee AddReferee(Person per, Guid guid)
		{
			// SingleOrDefault throws if the same person is already listed twice. Otherwise an
			// existing referee is returned as is, so the guid is used only when a new referee is
			// created.
			Referee r = m_referees.SingleOrDefault( rc => rc.Person == per );
			if (r == null)
			{
				r = new Referee( this, per, guid );
				m_referees.Add( r );
				RecordChange( false );
			}
			return r;
		}

		// Use this for adding existing refs to a new tournament
		public virtual Referee AddReferee( Person per )
		{
			// Same lookup as the reg-day overload; an existing entry for this person is returned
			// instead of creating a duplicate.
			Referee r = m_referees.SingleOrDefault( rc => rc.Person == per );
			if (r == null)
			{
				r = new Referee( this,per );
				m_referees.Add( r );
				RecordChange( false );
			}
			return r;
		}

		/// <summary>
		/// Removing a referee from the tournament also removes them from every event. The referee
		/// version then rises and all remaining referees are marked changed, so none keep stale IDs
		/// if this person is added again. Passing a referee that is not in the list does nothing.
		/// </summary>
		public virtual void RemoveReferee(Referee r)
		{
			if (m_referees.Contains( r ))
			{
				m_referees.Remove( r );

				// Now we can't forget to remove them from any events
				foreach (FencingEvent ev in m_events)
				{
					ev.RemoveReferee( r );
				}

				m_refVersion++;

				// Record change on all IDs, we don't want them hanging onto old IDs when this guy comes back
				foreach (Referee curRefInList in m_referees)
					curRefInList.RecordChange( true );

				RecordChange( true );
			}
		}

		// For FSR
		public virtual List<RefStripUseInfo> GetRefAssignments()
		{
			List<RefStripUseInfo> retList = new List<RefStripUseInfo>();
			foreach (FencingEvent ev in m_events)
			{
				if (!ev.IsFinished)
				{
					IEnumerable<RefStripUseInfo> riList = ev.GetRefAssignments();
					if ((riList != null) && riList.Any())
					{
						retList.AddRange(riList);
					}
				}
			}

			return retList;
		}


		// For S1 reporting
		public virtual List<StripUse> GetStripUsage()
		{
			List<StripUse> retList = new List<StripUse>();

			foreach (FencingEvent ev in m_events)
			{
				// Do not update strips for events that are finished or haven't been released yet
				if (ev.IsStarted && !ev.IsFinished)
				{
					IEnumerable<StripUse> sls = ev.CurrentRound.GetStripUsage();
					if ((sls != null) && sls.Any())
					{
						foreach (StripUse newUse in sls)
						{
							// SingleOrDefault is safe here because retList only ever holds one
							// entry per strip number.
							StripUse existingUse = retList.SingleOrDefault( u => string.Compare( u.StripNum, newUse.StripNum, StringComparison.OrdinalIgnoreCase ) == 0 );
							if (existingUse == null)
							{
								// This strip number has not been seen before
								retList.Add( newUse );
							}
							else
							{
								// A duplicate strip with no time never replaces an existing entry.
								// A timed one replaces it when the existing entry has no time or a
								// later time, so the earliest known time wins. For example, with
								// an existing 10:30 entry, a new 10:00 entry replaces it and a new
								// 11:00 entry is skipped.
								if (newUse.AtTime != null)
								{
									if ((existingUse.AtTime != null) && !(existingUse.AtTime > newUse.AtTime))
									{
										// The existing one is not later than the new one.  Keep it
										continue;
									}

									// Either the existing one has no time, or it has a later time.
									// Update the existing one
									existingUse.UpdateFrom( newUse );
								}
							}
						}
					}
				}
			}

			return retList;
		}


		// USFA ABC stuff

		public virtual IEnumerable<ABCTeamResultsSet> ABCResultSets { get => m_abcResultSets; }

		// Add a new team results set to the tournament
		public virtual void AddResultSet(ABCTeamResultsSet rs)
		{
			m_abcResultSets.Add(rs);
			RecordChange(true);
		}

		// Remove a team results set from the tournament
		public virtual void RemoveResultSet(ABCTeamResultsSet rs)
		{
			if (m_abcResultSets.Contains(rs))
			{
				// Remove it
				m_abcResultSets.Remove(rs);

				m_resultSetVersion++;

				// Record change on all IDs, we don't want them hanging onto old IDs when this guy comes back
				foreach (ABCTeamResultsSet curRsInSet in m_abcResultSets)
					curRsInSet.RecordChange(true);

				RecordChange(true);
			}
		}


		// Registration fees paid
		public virtual IEnumerable<KeyValuePair<Person, float>> RegFeesPaid
		{
			get { return m_regFeesPaid; }
		}
		public virtual void SetRegFeePaid(Person per, float paid)
		{
			// Amounts within kMoneyEpsilon of zero remove the entry instead of storing zero, so
			// GetRegFeePaid returns 0 for both a missing entry and a cleared one. A change is
			// recorded even when nothing changed.
			if (Math.Abs(paid - 0F) < kMoneyEpsilon)
			{
				if (m_regFeesPaid.ContainsKey(per))
					m_regFeesPaid.Remove(per);
			}
			else
			{
				m_regFeesPaid[per] = paid;
			}

			RecordChange(false);
		}
		public virtual float GetRegFeePaid( Person per )
		{
			if (m_regFeesPaid.ContainsKey(per))
			{
				return m_regFeesPaid[per];
			}

			return 0F;	
		}
		public const float kMoneyEpsilon = 0.001f;



		public virtual IEnumerable<KeyValuePair<Person, string>> RegNotes
		{
			get { return m_regNotes; }
		}
		public virtual void SetRegNotes(Person per, string notes)
		{
			// Clamping comes before the empty check. Null or empty notes remove the entry, and
			// GetRegNotes then returns an empty string.
			notes = notes.ClampLength(250); // Crazy we need this!
			if (string.IsNullOrEmpty( notes ))
			{
				if (m_regNotes.ContainsKey( per ))
					m_regNotes.Remove( per );
			}
			else
			{
				m_regNotes[per] = notes;
			}

			RecordChange( false );
		}
		public virtual string GetRegNotes( Person per )
		{
			if (m_regNotes.ContainsKey( per ))
			{
				return m_regNotes[per];
			}

			return string.Empty;
		}



		// Events

		public virtual IEnumerable<FencingEvent> Events
		{
			get { return m_events; }
		}

		/// <summary>
		/// The cleanup steps run before the event leaves m_events and the repository. The ABC and
		/// check-in steps persist through ev.ParentTournament, which is expected to be this
		/// tournament.
		/// </summary>
		public virtual void CancelEvent( FencingEvent ev, IUnitOfWork uow )
		{
			// First remove the event from all feeds, so those other tournaments stop waiting for it
			foreach (Feed f in m_feeds)
			{
				f.RemoveEvent( ev );
			}

			// Also, if the tournament contains any ABC team events, we need to remove those also
			if (m_abcResultSets.Any())
			{
				List<ABCTeamResultsSet> setsToRemove = new List<ABCTeamResultsSet>();
				foreach (ABCTeamResultsSet rs in m_abcResultSets)
				{
					if ((rs.EpeeEvent == ev) || (rs.FoilEvent == ev) || (rs.SaberEvent == ev))
						setsToRemove.Add( rs );
				}

				if (setsToRemove.Any())
				{
					// The sets are gathered first and removed afterwards, because RemoveResultSet
					// alters m_abcResultSets and it cannot be changed while it is being
					// enumerated.
					foreach (ABCTeamResultsSet rs in setsToRemove)
						RemoveResultSet( rs );

					// Now update the entity
					var repo = IoC.Resolve<ITournamentRepository>();
					// Each cleanup that removes something runs its own transaction on the caller's
					// unit of work, so one cancel may persist up to twice before the event itself
					// is removed.
					uow.BeginTransaction();
					repo.Persist( uow, ev.ParentTournament );
					uow.EndTransaction();
				}
			}

			// Now also remove any check-in logs that are associated with this event
			var entriesToRemove = new List<CheckInLogEntry>();
			foreach (CheckInLogEntry log in m_checkInLog)
			{
				if (log.Event == ev)
					entriesToRemove.Add( log );
			}
			if (entriesToRemove.Any())
			{
				// Entries are collected first for the same reason: m_checkInLog cannot be modified
				// while it is being enumerated.
				foreach (CheckInLogEntry log in entriesToRemove)
				{
					m_checkInLog.Remove( log );
				}

				// Now update the entity
				var repo = IoC.Resolve<ITournamentRepository>();
				uow.BeginTransaction();
				repo.Persist( uow, ev.ParentTournament );
				uow.EndTransaction();
			}

			// Now remove the event from the tournament
			m_events.Remove( ev );

			// Now remove the event from the database, too.  Very important.
			var eventRepository = IoC.Resolve<IEventRepository>();
			eventRepository.Remove( ev );
			// The version goes up and every remaining event is marked changed, so no event keeps
			// an ID that pointed at the cancelled one.
			m_eventVersion++;

			// Record change on all event IDs, we don't want them hanging onto old IDs when this guy comes back
			foreach (FencingEvent curEvent in m_events)
				curEvent.RecordChange( true );

			RecordChange( true );
		}


		/// <summary>
		/// Settings are applied in this order and the seed strategy is set last, after the age
		/// limit, format and level it may depend on. The event is added only at the end, which is
		/// when it gets its display index.
		/// </summary>
		public virtual FencingEvent AddNewEvent( NewEventParams nep )
		{
			FencingEvent ev;
			if (nep.IsTeamEvent)
			{
				ev = CreateTeamEvent( true, nep.TeamType, Guid.NewGuid() );
			}
			else
			{
				ev = CreateIndividualEvent( true, Guid.NewGuid() );
			}

			ev.Weapon = nep.Weapon;
			ev.GenderMix = nep.GenderMix;
			ev.DateAndTime = nep.DateAndTime;
			ev.AgeLimit = nep.AgeLimit;
			ev.EntryFee = nep.EntryFee;
			ev.Wheelchair = nep.Wheelchair;
			ev.ScratchExcluded = nep.ScratchExcluded;
			ev.UseAFLRules = nep.UseAflRules;
			ev.RatingLevel = nep.EventLevel;
            ev.QualRuleID = nep.QualRuleID;
			ev.FormatID = nep.FormatID;
            ev.AutoFormat = nep.AutoFormat;
			ev.FIEEventType = nep.FIEType;

			// Special code for world cups and such. The date regarding the season-year for veteran worlds is special.
			if ( (nep.AgeLimit != null) && nep.AgeLimit.IsVeteran && (nep.FIEType == FIEEventType.WorldChampionships))
			{
				// If the event svcheduled date is after August, then we go to the next year for season year purposes
				if (nep.DateAndTime.Month > 8)
				{
					ev.SeasonYearOffset = -1;
				}
			}

			ev.SetSeedStrategy( nep.SeedStrategy );

			AddNewEvent( ev );

			return ev;
		}



		public virtual IndividualEvent CreateIndividualEvent
			(
			bool bAddRegRound, Guid guid
			)
		{
			// When bAddRegRound is true the registration round is added before anything else, so
			// it is always the first round of a new event.
			IndividualEvent ev = new IndividualEvent( this,m_auth,guid );
			if (bAddRegRound)
			{
				Round regRound = new RegRound( ev,null );
				ev.AddRound(regRound);
			}

			return ev;
		}

		public virtual TeamEvent CreateTeamEvent
			(
			bool bAddRegRound, TeamType tt, Guid guid
			)
		{
			TeamEvent ev = new TeamEvent(this, m_auth, tt, guid);
			if (bAddRegRound)
			{
				Round regRound = new RegRound( ev,null );
				ev.AddRound(regRound);
			}

			return ev;
		}

		/// <summary>
		/// Display indexes run from 0 upward. A new event gets one more than the current maximum,
		/// so the first event gets 0 and gaps left by cancelled events are not refilled.
		/// </summary>
		public virtual void AddNewEvent(FencingEvent ev)
		{
			int maxDisplayIdx = -1;
			if (m_events.Any())
				maxDisplayIdx = m_events.Max( e => e.DisplayIndex );

			ev.DisplayIndex = maxDisplayIdx + 1;
			m_events.Add(ev);
			RecordChange(true);
		}

		public virtual FencingEvent GetEvent( long id )
		{
			return m_events.SingleOrDefault( ev => ev.ID == id );
		}

		// Go into "reordering mode" to make the events display in the exact order that is given
		public virtual void ReorderEvents( List<long> eventIDs )
		{
			// Any IDs in the list that don't match an event are silently skipped
			for ( int i=0; i<eventIDs.Count; i++ )
			{
				FencingEvent ev = GetEvent( eventIDs[i] );
				if (ev != null)
				{
					ev.DisplayIndex = i;
				}
			}

			// Invalidate the whole tournament since each event's display index and last time change need to be saved
			RecordChange( false );
		}

		public virtual int GetNumFinsihedEvents()
		{
			return m_events.Count( ev => ev.IsFinished );
		}

		public virtual bool AnyUnfinsihedEvents
		{
			get { return m_events.Any( ev => (!ev.IsFinished) ); }
		}

        public virtual bool AnyQualifierEvents
        {
            get { return m_events.Any(ev => ev.IsQualifier); }
        }

		/// <summary>
		/// The counter starts one below kMinQuickID, so the first NextQuickID read returns
		/// kMinQuickID (99 + 1 = 100).
		/// </summary>
		const int m_nextQuickIDMin = kMinQuickID - 1;
		int m_nextQuickID = m_nextQuickIDMin;


        /// <summary>
        /// Reading this property consumes an ID: it pre-increments the counter and marks the
        /// tournament changed, so two reads return two different IDs. Use PeekNextQuickID to
        /// inspect the value without using one up.
        /// </summary>
        public virtual int NextQuickID
        {
            get
            {
                RecordChange(false);
                return ++m_nextQuickID;
            }
        }

		/// <summary>
		/// Returns the last ID handed out, not the one NextQuickID will return next; with no IDs
		/// issued yet it returns kMinQuickID - 1.
		/// </summary>
		public virtual int PeekNextQuickID
		{
			get { return m_nextQuickID; }
		}


		// Batch setting QualRuleID's for Qualifier Guesses (so we don't have to do it one-at-a-time in the events)
		// Return value is number of actually-changed events
		public virtual int BulkSetRYC(IEnumerable<FencingEvent> events, int regionNum)
		{
			// The events sent in will be all events, and we will skip those where we don't want to guess because
			// they are already finished or started.  We will send back the number set.
			int setEvents = 0;

			foreach (FencingEvent curEv in events)
			{
				// Skip events that are already finished or already started
				if (curEv.IsStarted || curEv.IsFinished)
					continue;

				if (curEv.AgeLimit == null)
					continue;

				// Only do this for Individual events
				if (curEv.Type != EventType.Individual)
					continue;

				string seedingRuleText = null;
				int qualID = 0;

				// Is this a Y14 youth event?
				if (curEv.AgeLimit.Abbreviation == "Y14")
				{
					seedingRuleText = "Y14REG";
					qualID = 500;
				}

				// Is this a Y12 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y12")
				{
					seedingRuleText = "Y12REG";
					qualID = 501;
				}

				// Is this a Y10 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y10")
				{
					seedingRuleText = "Y10REG";
					qualID = 502;
				}

				// Is this a Y8 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y8")
				{
					seedingRuleText = "Y8ALL";
					// We don't really want to do anything with Y8's
				}

				if ((seedingRuleText != null) && (qualID != 0))
				{

					// Set things into motion

					curEv.FormatID = "POOL_DE";
					curEv.QualRuleID = qualID;

					// If the seeding rule cannot be found, the format and qualifier ID are still
					// set and the event is counted, but seeding is left as it was. The point list
					// may be null when the tournament has no list with the rule's abbreviation.
					SeedingRule sr = SeedingRules.FindByID( seedingRuleText );
					if (sr != null)
					{
						// Get point list
						PointList pl = GetPointList( sr.AuthListAbbr1 );

						curEv.SetSeedStrategy( new SeedStrategy( sr.StrategyType, pl, sr.NumProt, null, null, null ) );
						curEv.DoInitialSeeding( true, true );
					}

					// The region is applied after seeding, and only to events that were counted.
					curEv.Region = regionNum;
					++setEvents;
				}
			}

			return setEvents;
		}


		public virtual int BulkSetSYC(IEnumerable<FencingEvent> events)
		{
			// The events sent in will be all events, and we will skip those where we don't want to guess because
			// they are already finished or started.  We will send back the number set.
			int setEvents = 0;

			foreach (FencingEvent curEv in events)
			{
				// Skip events that are already finished or already started
				if (curEv.IsStarted || curEv.IsFinished)
					continue;

				if (curEv.AgeLimit == null)
					continue;

				// No Gender = skip
				if (curEv.GenderMix == GenderMix.Mixed)
					continue;

				// Only do this for Individual events
				if (curEv.Type != EventType.Individual)
					continue;

				string seedingRuleText = null;
				int qualID = 0;

				// Is this a Y14 youth event?
				if (curEv.AgeLimit.Abbreviation == "Y14")
				{
					seedingRuleText = "Y14REG";
					qualID = 503;
				}

				// Is this a Y12 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y12")
				{
					seedingRuleText = "Y12REG";
					qualID = 504;
				}

				// Is this a Y10 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y10")
				{
					seedingRuleText = "Y10REG";
					qualID = 505;
				}

				// Is this a Y8 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y8")
				{
					seedingRuleText = "Y8ALL";
					// We don't really want to do anything with Y8's
				}


				if ((seedingRuleText != null) && (qualID != 0))
				{
					// Set things into motion
					curEv.FormatID = "POOL_DE";
					curEv.QualRuleID = qualID;

					SeedingRule sr = SeedingRules.FindByID( seedingRuleText );
					if (sr != null)
					{
						// Get point list
						PointList pl = GetPointList( sr.AuthListAbbr1 );

						curEv.SetSeedStrategy( new SeedStrategy( sr.StrategyType, pl, sr.NumProt, null, null, null ) );
						curEv.DoInitialSeeding( true, true );
					}

					// Unlike RYC and RJCC, this setter never assigns a region.
					++setEvents;
				}
			}

			return setEvents;
		}

		public virtual int BulkSetRJCC(IEnumerable<FencingEvent> events, int regionNum)
		{
			// The events sent in will be all events, and we will skip those where we don't want to guess because
			// they are already finished or started.  We will send back the number set.
			int setEvents = 0;

			foreach (FencingEvent curEv in events)
			{
				// Skip events that are already finished or already started
				if (curEv.IsStarted || curEv.IsFinished)
					continue;

				if (curEv.AgeLimit == null)
					continue;

				// No Gender = skip
				if (curEv.GenderMix == GenderMix.Mixed)
					continue;

				// Only do this for Individual events
				if (curEv.Type != EventType.Individual)
					continue;

				string seedingRuleText = null;
				int qualID = 0;

				// Is this a Junior?
				if ((curEv.AgeLimit.Abbreviation == "JR") ||
					(curEv.AgeLimit.Abbreviation == "U19"))
				{
					seedingRuleText = "JRREG";
					qualID = 506;
				}

				// Is this a Cadet?
				else if ((curEv.AgeLimit.Abbreviation == "CDT") ||
						 (curEv.AgeLimit.Abbreviation == "U16"))
				{
					seedingRuleText = "CDTREG";
					qualID = 507;
				}

				if ((seedingRuleText != null) && (qualID != 0))
				{

					// Set things into motion

					curEv.FormatID = "POOL_DE";
					curEv.QualRuleID = qualID;

					SeedingRule sr = SeedingRules.FindByID( seedingRuleText );
					if (sr != null)
					{
						// Get point list
						PointList pl = GetPointList( sr.AuthListAbbr1 );

						curEv.SetSeedStrategy( new SeedStrategy( sr.StrategyType, pl, sr.NumProt, null, null, null ) );
						curEv.DoInitialSeeding( true, true );
					}

					curEv.Region = regionNum;
					++setEvents;
				}
			}

			return setEvents;
		}


		public virtual int BulkSetIRC(IEnumerable<FencingEvent> events)
		{
			// The events sent in will be all events, and we will skip those where we don't want to guess because
			// they are already finished or started.  We will send back the number set.
			int setEvents = 0;

			foreach (FencingEvent curEv in events)
			{
				// Skip events that are already finished or already started
				if (curEv.IsStarted || curEv.IsFinished)
					continue;

				if (curEv.AgeLimit == null)
					continue;

				// Only do this for Individual events
				if (curEv.Type != EventType.Individual)
					continue;

				int qualID = 0;

				// Is this a Junior?
				if ((curEv.AgeLimit.Abbreviation == "JR") ||
					(curEv.AgeLimit.Abbreviation == "U19"))
				{
					qualID = 600;
				}

				// Is this a Cadet?
				else if ((curEv.AgeLimit.Abbreviation == "CDT") ||
						 (curEv.AgeLimit.Abbreviation == "U16"))
				{
					qualID = 601;
				}

				// Is this a Y14 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y14")
				{
					qualID = 602;
				}

				// Is this a Y12 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y12")
				{
					qualID = 603;
				}

				// Is this a Y10 youth event?
				else if (curEv.AgeLimit.Abbreviation == "Y10")
				{
					qualID = 604;
				}

				if (qualID != 0)
				{
					curEv.QualRuleID = qualID;

					// Set seeding to International Ranking
					SeedingRule sr = SeedingRules.FindByID( "IRC" );
					if (sr != null)
					{
						// Get point list
						PointList pl = GetPointList( sr.AuthListAbbr1 );
						curEv.SetSeedStrategy( new SeedStrategy( sr.StrategyType, pl, sr.NumProt, null, null, null ) );
						curEv.DoInitialSeeding( true, true );
					}

					// International events are not tied to a region, so the region is reset to 0.
					curEv.Region = 0;

					++setEvents;
				}
			}

			return setEvents;
		}


		public virtual int BulkSetROC(IEnumerable<FencingEvent> events)
		{
			// The events sent in will be all events, and we will skip those where we don't want to guess because
			// they are already finished or started.  We will send back the number set.
			int setEvents = 0;

			foreach (FencingEvent curEv in events)
			{
				// Skip events that are already finished or already started
				if (curEv.IsStarted || curEv.IsFinished)
					continue;

				if (curEv.AgeLimit == null)
					continue;

				// No Gender = skip
				if (curEv.GenderMix == GenderMix.Mixed)
					continue;

				// Only do this for Individual events
				if (curEv.Type != EventType.Individual)
					continue;

				string seedingRuleText = null;
				int qualID = 0;

				// Veterans go first
				if (curEv.AgeLimit.Abbreviation == "VET")
				{
					seedingRuleText = "VETCMB";
					qualID = 400;
				}

				// Hacky - D1A comes at the same rating as Open
				else if ((curEv.RatingLevel == UsfaEventLevel.DivIA) || (curEv.RatingLevel == UsfaEventLevel.Open))
				{
					seedingRuleText = "D1AREG";
					qualID = kMinQuickID;
				}

				else if (curEv.RatingLevel == UsfaEventLevel.DivII)
				{
					seedingRuleText = "D2REG";
					qualID = 201;
				}

				if ((seedingRuleText != null) && (qualID != 0))
				{
					curEv.FormatID = "POOL_DE";
					curEv.QualRuleID = qualID;

					SeedingRule sr = SeedingRules.FindByID( seedingRuleText );
					if (sr != null)
					{
						// Get point list
						PointList pl = GetPointList( sr.AuthListAbbr1 );

						curEv.SetSeedStrategy( new SeedStrategy( sr.StrategyType, pl, sr.NumProt, null, null, null ) );
						curEv.DoInitialSeeding( true, true );
					}

					++setEvents;
				}
			}

			return setEvents;
		}


        // Only allows to set appropriate choices (i.e if event is Veteran, can't set Junior Olympic)...
        public virtual int BulkSetJOQualifiers(IEnumerable<FencingEvent> events)
        {
            int setEvents = 0;

            foreach (FencingEvent curEv in events)
            {
                // Skip events that are already finished 
                if (curEv.IsFinished)
                    continue;

                if (curEv.AgeLimit == null)
                    continue;

                // No Gender = skip
                if (curEv.GenderMix == GenderMix.Mixed)
                    continue;

                // Only do this for Individual events
                if (curEv.Type != EventType.Individual)
                    continue;

                // Any other age limit is left unchanged and not counted.
                if (curEv.AgeLimit.Abbreviation == "JR")
                {
                    // Only the date part is compared, so an event late on the cutoff day gets the
                    // later rule.
                    if ( curEv.DateAndTime.Date < new DateTime( 2026, 8, 1 ) )
                    {
                        curEv.QualRuleID = 190;
                    }
                    else
                    {
                        curEv.QualRuleID = 191;
                    }
                    ++setEvents;
                }
                else if (curEv.AgeLimit.Abbreviation == "CDT")
                {
                    if ( curEv.DateAndTime.Date < new DateTime( 2026, 8, 1 ))
                    {
                        curEv.QualRuleID = 160;
                    }
                    else
                    {
                        curEv.QualRuleID = 161;
                    }
                    ++setEvents;
                }
            }

            return setEvents;
        }

        public virtual int BulkSetY14Qualifiers(IEnumerable<FencingEvent> events)
        {
            int set = 0;

            foreach (FencingEvent ev in events)
            {
                // Skip finished events
                if (ev.IsFinished)
                    continue;

                // Skip bad data
                if (ev.AgeLimit == null)
                    continue;

                // Must be Y14
                if (ev.AgeLimit.Abbreviation != "Y14")
                    continue;

                // No Gender = skip
                if (ev.GenderMix == GenderMix.Mixed)
                    continue;

                // Only do this for Individual events
                if (ev.Type != EventType.Individual)
                    continue;

                // Set it
                ev.QualRuleID = 140;
                ++set;
            }

            return set;
        }


		public virtual int BulkSetCombinedDiv23Qualifier(IEnumerable<FencingEvent> events)
		{
			int set = 0;

			foreach (FencingEvent ev in events)
			{
				// Skip finished events
				if (ev.IsFinished)
					continue;

				// No Gender = skip
				if (ev.GenderMix == GenderMix.Mixed)
					continue;

				// Only do this for Individual events
				if (ev.Type != EventType.Individual)
					continue;

				// Must be Div II
				if (ev.RatingLevel != UsfaEventLevel.DivII)
					continue;

				// Set it
				ev.QualRuleID = 230;
				++set;
			}

			return set;
		}


		public virtual int BulkSetSeparatedDiv23Qualifier(IEnumerable<FencingEvent> events)
		{
			int set = 0;

			foreach (FencingEvent ev in events)
			{
				// Skip finished events
				if (ev.IsFinished)
					continue;

				// No Gender = skip
				if (ev.GenderMix == GenderMix.Mixed)
					continue;

				// Only do this for Individual events
				if (ev.Type != EventType.Individual)
					continue;

				// Must be Div II or Div III
				if ((ev.RatingLevel != UsfaEventLevel.DivII) && (ev.RatingLevel != UsfaEventLevel.DivIII))
					continue;

				// Set it
				if (ev.RatingLevel == UsfaEventLevel.DivII)
				{
					ev.QualRuleID = 200;
				}
				else
				{
					ev.QualRuleID = 300;
				}
				++set;
			}

			return set;
		}


		// Feeds
		public virtual IEnumerable<Feed> Feeds
		{
			get { return m_feeds; }
		}

		public virtual void AddNewFeed( Feed f )
		{
			m_feeds.Add( f );
			RecordChange( false );
		}

		/// <summary>
		/// Removes the feed from this tournament and from the repository at once.
		/// </summary>
		public virtual void DeleteFeed( Feed f )
		{
			m_feeds.Remove( f );
			var repo = IoC.Resolve<IFeedRepository>();
			repo.Remove( f );
			RecordChange( false );
		}


		// PointLists
		public virtual void AddPointList( PointList pl )
		{
			// A null list is ignored, and adding a list that is already present records no change.
			if (pl == null)
				return;

			if (!m_pointLists.Contains( pl ))
			{
				m_pointLists.Add( pl );
				RecordChange( false );
			}
		}

		public virtual PointList AddPointList( string name, string abbr )
		{
			PointList pl = new PointList( this, name, abbr );
			AddPointList( pl );
			return pl;
		}

		public virtual PointList AddPointList( string name, string abbr, long eventID )
		{
			PointList pl = new PointList( this, name, abbr, eventID );
			AddPointList( pl );
			return pl;
		}

		/// <summary>
		/// Abbreviations are matched without regard to case. SingleOrDefault throws if two lists
		/// share an abbreviation that differs only in case.
		/// </summary>
		public virtual PointList GetPointList( string abbr )
		{
			return m_pointLists.SingleOrDefault( pl => string.Compare(pl.Abbreviation,abbr,StringComparison.OrdinalIgnoreCase) == 0 );
		}


		// Fencer Ranks
		public virtual IEnumerable<RankValue> AllRanks
		{
			get { return m_ranks; }
		}

		public virtual RankValue GetWeaponRanking( Person per, Weapon w, PointList list )
		{
			if (list == null)
				return null;
			return FindRankValue( per, w, list );
		}


		// Add or update a rank value
		public virtual bool SetWeaponRanking( Person per, Weapon w, PointList pl, float val )
		{
			if (pl == null)
				return false;

			if (per == null)
				return false;

			// Make sure the point list is recorded as one of our categories.
			if (!m_pointLists.Contains( pl ))
				m_pointLists.Add( pl );


			RankValue rankVal = FindRankValue( per, w, pl );

			bool bDidSet = false;

			// Any value below 0.0001 counts as clearing the ranking, including zero and negative
			// values. Values that differ by no more than 0.0001 are treated as unchanged. Returns
			// true only when something was added, removed or altered.
			if (val < 0.0001f)
			{
				// We're clearing this out
				if (rankVal != null)
				{
					m_ranks.Remove( rankVal );
					bDidSet = true;
				}
			}
			else
			{
				if (rankVal == null)
				{
					rankVal = new RankValue( per, w, pl, val );
					m_ranks.Add( rankVal );
					bDidSet = true;
				}
				else
				{
					if (Math.Abs( rankVal.Value - val ) > 0.0001f)
					{
						rankVal.Value = val;
						bDidSet = true;
					}
				}
			}

			if (bDidSet)
			{
				RecordChange( false );
			}

			return bDidSet;
		}

		private RankValue FindRankValue( Person per, Weapon w, PointList pl )
		{
			// SingleOrDefault throws if two rankings share the same person, weapon and list.
			// SetWeaponRanking only adds one when none is found, which keeps that from happening.
			return m_ranks.SingleOrDefault( r => ((r.Fencer == per) && (r.Weapon == w) && (r.PointList == pl)) );
		}

		// Completely clear out an entire category
		public virtual IEnumerable<Person> ClearWeaponRankings( Weapon w, GenderMix gender, PointList pl )
		{
			if (pl == null)
				return null;

			if (!m_pointLists.Contains( pl ))
				m_pointLists.Add( pl );

			List<RankValue> toClear;
			if (gender == GenderMix.Mens)
			{
				toClear = m_ranks.Where( r => ((r.PointList == pl) && (r.Weapon == w) && (r.Fencer.IsMale))).ToList();
			}
			else if (gender == GenderMix.Womens)
			{
				toClear = m_ranks.Where( r => ((r.PointList == pl) && (r.Weapon == w) && (!r.Fencer.IsMale))).ToList();
			}
			else
			{
				toClear = m_ranks.Where( r => ((r.PointList == pl) && (r.Weapon == w))).ToList();
			}

			foreach (RankValue r in toClear)
			{
				m_ranks.Remove( r );
			}

			if (toClear.Any())
				RecordChange( false );

			// Return list of fencers affected
			return toClear.Select( r => r.Fencer ).ToList();
		}



		// Person Changes

		public virtual IEnumerable<PersonChange> PersonChanges
		{
			get { return m_perChanges; }
		}

		public virtual void RecordPersonChange( Person per, PersonChangeField field, string oldVal, string newVal )
		{
			// We don't want to record a name change as simply changing the capitalization... that mean the changes
			// will never be performed later.
			if (string.Compare( oldVal, newVal, StringComparison.CurrentCultureIgnoreCase ) != 0)
			{
				PersonChange p = new PersonChange( this, per, field, oldVal, newVal );
				m_perChanges.Add( p );
				RecordChange( false );
			}
		}



		// Apply any affiliation changes to all EventFencers in all competitors in all events
		// Needs to be called when an affiliation change is recorded so that fencer's info is uptodate
		public virtual void ApplyPersonAffiliationChanges( Person per )
		{
			// Go through all events in this tournament
			foreach (FencingEvent ev in m_events)
			{
				// Get all competitors
				foreach (Competitor comp in ev.AllCompetitors)
				{
					// Go through every EventFencer
					foreach (EventFencer eFencer in comp.EventFencers)
					{
						// Does this EventFencer reference the passed-in person that has changed?
						if (eFencer.Fencer == per)
							// Snapshot that changes
							eFencer.Snapshot( ev,true );
					}
				}
			}
		}



		// Check-In stuff

		public virtual bool RecordCheckIn(FencingEvent ev, string name, string memberNum, string computerName, bool bUsedKiosk, CheckInState action, CheckInResult result)
		{
			// Returns false and records nothing while check-in logging is off or when the event is
			// null.
			if (!m_bLogCheckIns)
				return false;

			if (ev == null)
				return false;

			CheckInLogEntry logEntry = new CheckInLogEntry(ev, name, memberNum, computerName, bUsedKiosk, action, result);
			m_checkInLog.Add(logEntry);
			RecordChange(false);
			return true;
		}

		public virtual IEnumerable<CheckInLogEntry> CheckInLog
		{
			get { return m_checkInLog; }
		}

		public virtual bool LogCheckIns
		{
			get { return m_bLogCheckIns; }
			set
			{
				if (value != m_bLogCheckIns)
				{
					m_bLogCheckIns = value;
					RecordChange(false);
				}
			}
		}


        public virtual string LiveStreamStrips
        {
            get { return m_liveStreamStrips; }
            set
            {
                // The value is clamped before comparing, so setting a value longer than 2000
                // characters a second time counts as no change.
                var clamped = value.ClampLength(2000);
                if (clamped != m_liveStreamStrips)
                {
                    m_liveStreamStrips = clamped;
                    RecordChange(true);
                }
            }
        }


		public virtual IEnumerable<OfficialCommunication> Communications
		{
			get { return m_communications; }
		}

		public virtual void AddCommunication(OfficialCommunication comm)
		{
			m_communications.Add(comm);
			RecordChange(false);
		}


		// Latest change of the tournament and everything it holds
		public override DateTime LastChangeForSave
		{
			get
			{
				DateTime maxDT = base.LastChangeForSave;
				foreach (var ev in m_events)
				{
					var evDT = ev.LastChangeForSave;
					if (evDT > maxDT)
						maxDT = evDT;
				}
				foreach (var f in m_feeds)
				{
					var fDT = f.LastChange;
					if (fDT > maxDT)
						maxDT = fDT;
				}
				foreach (var r in m_referees)
				{
					var rDT = r.LastChangeForSave;
					if (rDT > maxDT)
						maxDT = rDT;
				}
				foreach (var rs in m_abcResultSets)
				{
					var rsDT = rs.LastChangeForSave;
					if (rsDT > maxDT)
						maxDT = rsDT;
				}
				return maxDT;
			}
		}

		public virtual int EventVersion
		{
			get { return m_eventVersion; }
		}
		public virtual int RefereeVersion
		{
			get { return m_refVersion; }
		}
		public virtual int ResultSetVersion
		{
			get { return m_resultSetVersion; }
		}


		// Sets the event version number and passes in requests to every event to update their version number
		// So that they are persisted.
		public virtual void UpdatePublishedEvents()
		{
			// Order matters here...
			m_eventVersion++;
			RecordChange( true );	// Tournament

			// Now every event that is published
			foreach (var ev in m_events)
			{
				// Send in the request to all events.
				if (ev.PublishOnLiveResults)
				{
					ev.RecordChange( true );
				}
			}
		}

		#region Member Data
		private string m_name = string.Empty;
		private string m_venue = string.Empty;
		private string m_city;
		private string m_state;
		private Country m_country;
		private DateTime m_startDate = DateTime.Now;
		private DateTime m_endDate = DateTime.Now;
		private float m_regFee;
		private bool m_bHidden;
		private bool m_bGamesMode;
		private long m_externalID;
		private string m_extIDType = string.Empty;
		private string m_notes = string.Empty;
		private bool m_bUseCountryRegion;
		private string m_bcChair = string.Empty;
		private string m_refAssigners = string.Empty;
		private string m_bcStaff = string.Empty;
		private string m_fieObserver = string.Empty;
		private string m_maskURL = string.Empty;
		private string m_ftlURL = string.Empty;
		private string m_liveStreamStrips = string.Empty;

		private bool m_bLogCheckIns = true;

		private ISet<FencingEvent> m_events = new HashSet<FencingEvent>();
		private int m_lrSettings = DefaultLRSettings;

		private Authority m_auth;
		private int m_eventVersion;
		private int m_refVersion;
		private int m_resultSetVersion;

		// The dude who paid some reg fee
		private IDictionary<Person, float> m_regFeesPaid = new Dictionary<Person, float>();

		// What was entered about the reg fee, too
		private IDictionary<Person, string> m_regNotes = new Dictionary<Person, string>();


		private ISet<Feed> m_feeds = new HashSet<Feed>();

		private ISet<PointList> m_pointLists = new HashSet<PointList>();

		private ISet<RankValue> m_ranks = new HashSet<RankValue>();	// For fencer ratings

		private ISet<Referee> m_referees = new HashSet<Referee>();	// People who are volunteering as refs

		private ISet<PersonChange> m_perChanges = new HashSet<PersonChange>();	// Memberships and affiliations changed

		private ISet<CheckInLogEntry> m_checkInLog = new HashSet<CheckInLogEntry>();

		private ISet<ODFSettings> m_odfSettings = new HashSet<ODFSettings>();

		// ODF 3.0 will have different Message Schema per: competition type,tournament, weapon, and event
		private ISet<ODFMessageVersion> m_odfMsgVersions = new HashSet<ODFMessageVersion>();

		private ISet<OfficialCommunication> m_communications = new HashSet<OfficialCommunication>();


		// USFA ABC event processing
		private ISet<ABCTeamResultsSet> m_abcResultSets = new HashSet<ABCTeamResultsSet>();
		#endregion

		#region Methods
		public override string ToString()
		{
			return m_name;
		}
		#endregion
	}
}
