/*
 * Rebuilds a tournament from an XML file and saves it through the unit of work m_uow. The public
 * LoadTournament checks the root element and the file version, then looks for a tournament with
 * the same guid or external ID and, when a responder is given, asks whether to load a duplicate.
 * The file's clubs and fencers are first synchronized into an ExternalDatabase. The private
 * LoadTournament then builds the Tournament graph from it. The file refers to people, clubs,
 * referees, competitors, events and bouts by numeric IDs, so the loader fills lookup maps that
 * later steps resolve against, and that fixes the order of the calls. Much model state is written
 * by field name through SetPrivateField and GetPrivateField, and the new tournament's ID is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Threading;
using log4net;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;


namespace ValneTix.Data
{
	/// <summary>
	/// Implements IEventVisitor so that a Competitor element can be handed to its event through
	/// AcceptVisitor. The two Visit methods below create an Individual or a Team from that element
	/// and register it with the event. LoadCompetitors then fills in the fields that both kinds
	/// share.
	/// </summary>
	internal class FTX4Loader : TournamentFileLoaderBase, IEventVisitor
	{
		static log4net.ILog s_log = log4net.LogManager.GetLogger( typeof( FTX4Loader ) );

		/// <summary>
		/// Tournament under construction. It is created at the start of the private LoadTournament
		/// and used by almost every loader method after that, so none of those methods may run
		/// before it exists. Its ID is what the public LoadTournament returns.
		/// </summary>
		Tournament m_tourn;
		/// <summary>
		/// Root ValneTixData element, set at the start of the public LoadTournament.
		/// LoadAndSyncExternalDatabase and the private LoadTournament both read from it, so they
		/// only work after the public entry point has set it.
		/// </summary>
		XElement m_root;
		/// <summary>
		/// Maps each event's id as written in the file to the FencingEvent built for it. LoadEvents
		/// fills it. Seed-from-event links, feeds and ABC result sets read it, which is why those
		/// steps run after all events are loaded. Add throws if two events in one file share an id.
		/// </summary>
		Dictionary< long , FencingEvent > m_eventMap = new Dictionary< long , FencingEvent >();

		public FTX4Loader()
		{
		}

		/// <summary>
		/// Returns the new tournament's ID, or 0 when the responder declines to load a duplicate or
		/// the external database sync fails. With a null responder a duplicate is loaded without
		/// asking and no progress is reported. A file whose version is above the writer's current
		/// version, or below 4.5, is rejected with an FTException before any repository is queried.
		/// </summary>
		public override long LoadTournament( string fname , bool bReseedEvents , bool bSortByDate ,
			bool bFixNameCase , bool bIgnoreRefRatings , ILoadTournamentResponder resp )
		{
			// XDocument.Load throws on a missing file or malformed XML, and nothing here catches
			// those exceptions, so they reach the caller.
			XDocument doc = XDocument.Load( fname );
			m_root = XmlUtil.GetElement( doc , "ValneTixData" );
			if ( m_root == null ) {
				throw new FTException( FTErrorCode.FTX4Loader_MissingData );
			}

			// new Version expects dotted numbers such as "4.5" and throws on other text. For
			// example, a file marked "4.4" fails the lower check, and any version above
			// FTX4Writer.FTX4FileVersion fails the upper check.
			Version ver = new Version( XmlUtil.GetString( m_root , "version" , true ) );
			if ( ver > FTX4Writer.FTX4FileVersion ) {
				throw new FTException( FTErrorCode.FTX4Loader_FileNewerVersion );
			}
			if ( ver < new Version( 4, 5 ) ) {
				throw new FTException( FTErrorCode.FTX4Loader_UnsupportedOldVersion );
			}

			XElement tournEl = XmlUtil.GetElement( m_root , "Tournament" ,false );
			// These three values serve only the duplicate check below. The private LoadTournament
			// reads guid, ExternalID and ExternalIDType again, with its own defaults, when it
			// builds the tournament.
			Guid tournGuid = XmlUtil.GetOptionalGuid( tournEl , "guid" , Guid.Empty , true );
			long tournExtID = XmlUtil.GetOptionalLong( tournEl , "ExternalID" , 0 , false );
			string tournExtIDType = XmlUtil.GetOptionalString( tournEl , "ExternalIDType" , "" , false );
			//  See if this is already in the DB
			ITournamentRepository tr = IoC.Resolve< ITournamentRepository >();
			List< Tournament > matchingTourns = tr.GetByGuid( m_uow , tournGuid ).ToList();
			// The external ID is a fallback search, used only when nothing matched by guid and the
			// file gives a nonzero ExternalID together with its ExternalIDType.
			if ( !matchingTourns.Any() && ( tournExtID != 0 ) ) {
				matchingTourns = tr.GetByExternalID( m_uow , tournExtIDType , tournExtID ).ToList();
			}
			// The duplicate prompt comes before the sync, so declining returns 0 without writing
			// anything through m_uow.
			if ( resp != null && matchingTourns.Any() ) {
				bool bLoad = resp.ConfirmLoadDuplicateTournament();
				if ( !bLoad ) {
					return 0;
				}
			}

			// The sync has to come first, because every fencer, club, referee, ranking and fee
			// reference later in the file is resolved through extDB's GetPerson and GetClub
			// lookups by file ID.
			ExternalDatabase extDB = LoadAndSyncExternalDatabase( resp , bFixNameCase , bIgnoreRefRatings );
			if ( extDB == null ) {
				return 0;
			}
			if ( resp != null ) {
				resp.OnUpdateTournamentProgress( 90 );
			}
			LoadTournament( extDB , bReseedEvents , bSortByDate );
			if ( resp != null ) {
				resp.OnUpdateTournamentProgress( 100 );
				// Only when a responder is present, the calling thread is blocked for half a
				// second after progress reaches 100, before the ID is returned.
				Thread.Sleep( 500 );
			}

			return m_tourn.ID;
		}

		/// <summary>
		/// Turns every Club and every Fencer child of the ExternalDatabase element into external
		/// records. Both lists go in one call to ExternalDatabase.Synchronize, together with the
		/// unit of work and the responder. bFixNameCase is passed on to each
		/// ExternalPerson.CreateFromFTX call, and bIgnoreRefRatings is passed to the sync. A false
		/// result from Synchronize gives null, which the caller turns into a 0 return.
		/// </summary>
		ExternalDatabase LoadAndSyncExternalDatabase( IDBSyncResponder resp , bool bFixNameCase ,
			bool bIgnoreRefRatings )
		{
			XElement extDBEl = XmlUtil.GetElement( m_root , "ExternalDatabase" , false );
			Guid dbID = XmlUtil.GetGuid( extDBEl , "databaseID" , true );

			List< ExternalClub > clubs = new List< ExternalClub >();
			foreach ( XElement clubEl in XmlUtil.GetList( extDBEl , "Club" ) ) {
				ExternalClub club = ExternalClub.CreateFromFTX( clubEl );
				clubs.Add( club );
			}

			List< ExternalPerson > people = new List< ExternalPerson >();
			foreach ( XElement fencerEl in XmlUtil.GetList( extDBEl , "Fencer" ) ) {
				ExternalPerson person = ExternalPerson.CreateFromFTX( fencerEl , bFixNameCase );
				people.Add( person );
			}

			// The database is keyed by the file's required databaseID guid. It is built only after
			// both lists are complete, so Synchronize sees every club and fencer in a single pass.
			ExternalDatabase extDB = new ExternalDatabase( dbID );
			bool result = extDB.Synchronize( clubs , people , bIgnoreRefRatings , m_uow , resp );
			if ( !result ) {
				return null;
			}

			return extDB;
		}


		/// <summary>
		/// Builds the Tournament from the Tournament element, then loads its parts in a fixed
		/// order: referees, point lists, rankings, events, registration fees and notes, feeds, ODF
		/// data, communications and ABC result sets. Rankings and seed strategies look point lists
		/// up by name. Rounds and bouts resolve referees through refMap. Feeds and ABC result sets
		/// resolve events through m_eventMap. Because of these lookups the calls cannot be
		/// reordered freely. Nothing is persisted until the whole graph is attached.
		/// </summary>
		void LoadTournament( ExternalDatabase extDB , bool bReseedEvents , bool bSortByDate )
		{
			XElement tournEl = XmlUtil.GetElement( m_root , "Tournament" , false );
			string authStr = XmlUtil.GetString( tournEl , "Authority" , false );
			Authority auth = IoC.Resolve< IAuthorityRepository >().GetByAbbr( m_uow , authStr );
			// A missing guid gives a freshly generated one here, so a file without a guid still
			// yields a tournament with its own identity.
			Guid guid = XmlUtil.GetOptionalGuid( tournEl , "guid" , Guid.NewGuid() , true );
			m_tourn = new Tournament( auth , guid );
			m_tourn.Name = XmlUtil.GetString( tournEl , "Name" , false );
			m_tourn.Venue = XmlUtil.GetOptionalString( tournEl , "Venue" , "" , false );
			// City and State default to null when absent, while Venue and the other text fields
			// below default to an empty string.
			m_tourn.City = XmlUtil.GetOptionalString( tournEl , "City" , null , false );
			m_tourn.State = XmlUtil.GetOptionalString( tournEl , "State" , null , false );
			string countryStr = XmlUtil.GetOptionalString( tournEl , "Country" , null , false );
			// Country is looked up only when an abbreviation is present. Otherwise the tournament
			// keeps whatever Country its constructor set.
			if ( !string.IsNullOrEmpty( countryStr ) ) {
				ICountryRepository cr = IoC.Resolve< ICountryRepository >();
				m_tourn.Country = cr.GetByAbbr( m_uow , countryStr );
			}
			m_tourn.RegistrationFee = XmlUtil.GetOptionalFloat( tournEl , "RegFee" , 0.0f , false );
			m_tourn.StartDate = XmlUtil.GetDateTime( tournEl , "StartDate" , false );
			m_tourn.EndDate = XmlUtil.GetDateTime( tournEl , "EndDate" , false );
			m_tourn.ExternalID = XmlUtil.GetOptionalLong( tournEl , "ExternalID" , 0 , false );
			m_tourn.ExternalIDType = XmlUtil.GetOptionalString( tournEl , "ExternalIDType" , "" , false );
			m_tourn.GamesMode = XmlUtil.GetOptionalBool( tournEl , "GamesMode" , false , false );
			m_tourn.UseCountryRegion = XmlUtil.GetOptionalBool( tournEl , "UseCR" , false , false );
			m_tourn.BoutCommitteeChair = XmlUtil.GetOptionalString( tournEl , "BCChair" , "" , false );
			m_tourn.BoutCommitteeStaff = XmlUtil.GetOptionalString( tournEl , "BCStaff" , "" , false );
			m_tourn.RefereeAssigners = XmlUtil.GetOptionalString( tournEl , "RefAssigners" , "" , false );
			m_tourn.FIEObserver = XmlUtil.GetOptionalString( tournEl , "FIEObserver" , "" , false );
			m_tourn.Notes = XmlUtil.GetOptionalString( tournEl , "Notes" , "" , false );
			m_tourn.FTLiveURL = XmlUtil.GetOptionalString( tournEl , "FTLiveUrl" , "" , false );
			m_tourn.LiveStreamStrips = XmlUtil.GetOptionalString( tournEl , "LiveStreamStrips" , "" , false );
			m_tourn.LRSettings = XmlUtil.GetOptionalInt( tournEl , "LRSettings" , 0x3f , false );
			// The event and referee version counters and the next quick ID are written by field
			// name. These string names must therefore match the Tournament's private fields. A
			// missing NextQuickID falls back to 99.
			m_tourn.SetPrivateField<int>( "m_eventVersion" , XmlUtil.GetOptionalInt( tournEl , "EventVer" , 0 , false ) );
			m_tourn.SetPrivateField<int>( "m_refVersion" , XmlUtil.GetOptionalInt( tournEl , "RefereeVer" , 0 , false ) );

			int nextQuickID = XmlUtil.GetOptionalInt( tournEl , "NextQuickID" , 99 , false );
			m_tourn.SetPrivateField<int>( "m_nextQuickID" , nextQuickID );

			// Keyed by the referee id used inside the file, not by the person's fencer ID. Rounds,
			// pools, bouts, penalty cards and elimination draw actions all resolve their referees
			// through this map.
			Dictionary< long , Referee > refMap = new Dictionary< long , Referee >();
			LoadReferees( tournEl , extDB , refMap );

			LoadPointLists( tournEl );

			LoadRankings( tournEl , extDB );

			LoadEvents( tournEl , bReseedEvents , auth , extDB , refMap );

			LoadRegFees( tournEl , extDB );
			LoadRegNotes( tournEl , extDB );

			LoadFeeds( tournEl );

			LoadODFData( tournEl );
			LoadODFMessageVersions( tournEl );

			LoadCommunications( tournEl );

			LoadABCTeamResultSets( tournEl );

			// A single transaction persists the whole graph assembled above, including every
			// event, round and bout.
			ITournamentRepository repo = IoC.Resolve< ITournamentRepository >();
			m_uow.BeginTransaction();
			repo.Persist( m_uow , m_tourn );
			m_uow.EndTransaction();

			// The sort runs after the first persist and uses each event's ID. It orders by
			// DateAndTime, and OrderBy is stable, so events with equal times keep their loaded
			// order. For example, events at Saturday 9:00 and Friday 14:00 end up Friday first. A
			// second persist then saves the new order.
			if ( bSortByDate ) {
				List< long > eventIDOrder = m_tourn.Events.OrderBy( e => e.DateAndTime ).Select( e => e.ID ).ToList();
				m_tourn.ReorderEvents( eventIDOrder );
				m_uow.BeginTransaction();
				repo.Persist( m_uow , m_tourn );
				m_uow.EndTransaction();
			}
		}



		/// <summary>
		/// Creates one tournament Referee per Referee element. The person is resolved through extDB
		/// by FencerID, and the file's referee id is mapped to the new Referee in refMap. A
		/// repeated id makes refMap.Add throw. RefPin stays null when absent.
		/// </summary>
		void LoadReferees( XElement tournElement , ExternalDatabase extDB ,
			Dictionary< long , Referee > refMap )
		{
			ICountryRepository cr = IoC.Resolve< ICountryRepository >();
			List< XElement > refEls = XmlUtil.GetOptionalList( tournElement , "Referee" ).ToList();
			if ( refEls.Any() ) {
				foreach ( XElement refEl in refEls ) {
					long id = XmlUtil.GetLong( refEl , "id" , true );
					Guid guid = XmlUtil.GetOptionalGuid( refEl , "guid" , Guid.NewGuid() , true );
					long fencerID = XmlUtil.GetLong( refEl , "FencerID" , false );
					Person person = extDB.GetPerson( fencerID );
					Referee r = m_tourn.AddReferee( person , guid );
					r.RefereeError = XmlUtil.GetOptionalString( refEl , "RefError" , "" , false );
					r.RefereePin = XmlUtil.GetOptionalIntNullable( refEl , "RefPin" , false );
					// All three extra countries are looked up even when absent, in which case an
					// empty abbreviation is passed to GetByAbbr. The results are then written
					// straight into the referee's private fields by name.
					Country country2 = cr.GetByAbbr( m_uow , XmlUtil.GetOptionalString( refEl , "Country2" , "" , false ) );
					Country country3 = cr.GetByAbbr( m_uow , XmlUtil.GetOptionalString( refEl , "Country3" , "" , false ) );
					Country country4 = cr.GetByAbbr( m_uow , XmlUtil.GetOptionalString( refEl , "Country4" , "" , false ) );
					r.SetPrivateField( "m_country2" , country2 );
					r.SetPrivateField( "m_country3" , country3 );
					r.SetPrivateField( "m_country4" , country4 );
					refMap.Add( id , r );
				}
			}
		}

		/// <summary>
		/// When the file lists point lists, exactly those are recreated, each with its optional
		/// rank event id (0 when absent). When it lists none, the tournament gets the standard
		/// lists of the fixed authority looked up below. If the tournament's own authority is a
		/// different one, its standard lists are added too. Later steps depend on this, because
		/// rankings and seed strategies find point lists by name.
		/// </summary>
		void LoadPointLists( XElement tournElement )
		{
			List< XElement > pointListEls = XmlUtil.GetOptionalList( tournElement , "PointList" ).ToList();
			if ( pointListEls.Any() ) {
				foreach ( XElement plEl in pointListEls ) {
					string name = XmlUtil.GetString( plEl , "Name" , false );
					string abbr = XmlUtil.GetString( plEl , "Abbreviation" , false );
					long eventForRankID = XmlUtil.GetOptionalLong( plEl , "EventIDForRank" , 0 ,
						false );
					m_tourn.AddPointList( name , abbr , eventForRankID );
				}
			}
			else {
				Authority fie = IoC.Resolve< IAuthorityRepository >().GetByAbbr( m_uow ,
					"FIE" );
				IPointListRepository plr = IoC.Resolve< IPointListRepository >();

				// These standard lists are added through the name-and-abbreviation overload of
				// AddPointList. The second loop below builds PointList objects itself and passes
				// them to the other overload.
				foreach ( StandardPointList sl in plr.GetByAuthority( m_uow , fie ) ) {
					m_tourn.AddPointList( sl.AuthAndName , sl.AuthAndAbbr );
				}

				// When the tournament already belongs to this authority, its standard lists were
				// added by the loop above and are not added a second time.
				if ( m_tourn.Authority != fie ) {
					foreach ( StandardPointList sl in plr.GetByAuthority( m_uow , m_tourn.Authority ) ) {
						m_tourn.AddPointList( new PointList( m_tourn , sl.AuthAndName , sl.AuthAndAbbr ) );
					}
				}
			}
		}

		/// <summary>
		/// Each Ranking element holds its value as element text, which is normalized and then
		/// parsed with Single.Parse. The parse throws on text it cannot read. For example, text
		/// "3.5" gives a rank of 3.5. The point list named by pointList must already exist from
		/// LoadPointLists, and the fencer is resolved through extDB.
		/// </summary>
		void LoadRankings( XElement tournElement , ExternalDatabase extDB )
		{
			IEnumerable< XElement > rankingEls = XmlUtil.GetList( tournElement , "Ranking" );

			foreach ( XElement rankEl in rankingEls ) {
				long fencerID = XmlUtil.GetLong( rankEl , "fencerID" , true );
				Weapon weapon = XmlUtil.GetEnum< Weapon >( rankEl , "weapon" , true );
				string listStr = XmlUtil.GetString( rankEl , "pointList" , true );
				float rank = Single.Parse( XmlUtil.NormalizeFloatString( rankEl.Value ) );

				PointList plist = m_tourn.GetPointList( listStr );
				m_tourn.SetWeaponRanking( extDB.GetPerson( fencerID ) , weapon , plist , rank );
			}
		}

		/// <summary>
		/// Creates each event and fills its settings, seed strategy, notes, competitors and rounds,
		/// then adds it to the tournament and records it in m_eventMap. A seed-from-event link may
		/// name an event that appears later in the file. Its ids are therefore collected in two
		/// maps during this pass and turned into event references only after every event exists.
		/// With bReseedEvents every event is seeded once after it is added. Events with a seed link
		/// are seeded a second time after the link is set.
		/// </summary>
		void LoadEvents( XElement tournElement , bool bReseedEvents , Authority auth ,
			ExternalDatabase extDB , Dictionary< long , Referee > refMap )
		{
			IDivisionRepository dr = IoC.Resolve< IDivisionRepository >();
			IAuthorityData authData = AuthDataFactory.GetAuthData( auth );

			Dictionary< FencingEvent , long > seedByEventIDMap = new Dictionary< FencingEvent , long >();
			Dictionary< FencingEvent , long > seedByEventID2Map = new Dictionary< FencingEvent , long >();

			IEnumerable< XElement > eventEls = XmlUtil.GetList( tournElement , "Event" );
			foreach ( XElement evEl in eventEls ) {
				long id = XmlUtil.GetLong( evEl , "id" , true );
				Guid guid = XmlUtil.GetOptionalGuid( evEl , "guid" , Guid.NewGuid() , true );
				FencingEvent ev;
				// Any type other than "ind" creates a team event, and a missing teamType defaults
				// to Relay.
				if ( XmlUtil.GetString( evEl , "type" , true ) == "ind" ) {
					ev = m_tourn.CreateIndividualEvent( false , guid );
				}
				else {
					TeamType teamType = XmlUtil.GetOptionalEnum< TeamType >( evEl , "teamType" , TeamType.Relay , true );
					ev = m_tourn.CreateTeamEvent( false , teamType , guid );
				}

				// -1 marks an absent display index. It is applied only after AddNewEvent, further
				// down.
				int dispIndex = XmlUtil.GetOptionalInt( evEl , "DispIndex" , -1 , false );

				// DateTime is required, while Day2DateTime and FinishTime are nullable and stay
				// null when absent.
				ev.DateAndTime = XmlUtil.GetDateTime( evEl , "DateTime" , false );
				ev.Day2DateAndTime = XmlUtil.GetOptionalDateTime( evEl , "Day2DateTime" , false );
				ev.FinishTime = XmlUtil.GetOptionalDateTime( evEl , "FinishTime" , false );

				ev.EntryFee = XmlUtil.GetOptionalFloat( evEl , "EntryFee" , 0.0f , false );
				ev.Weapon = XmlUtil.GetEnum< Weapon >( evEl , "Weapon" , false );
				ev.GenderMix = XmlUtil.GetEnum< GenderMix >( evEl , "GenderMix" , false );
				ev.Wheelchair = XmlUtil.GetEnum< WheelchairCategory >( evEl , "Wheelchair" , false );
				ev.Tier = XmlUtil.GetOptionalEnum< UsfaEventTier >( evEl , "Tier" , UsfaEventTier.None , false );
				ev.ScratchExcluded = XmlUtil.GetOptionalBool( evEl , "ScratchExcluded" , false , false );
				ev.Championship = XmlUtil.GetOptionalBool( evEl , "Championship" , false , false );
				ev.SixWeaponMenFirst = XmlUtil.GetOptionalNullableBool( evEl , "SixWeapMenFirst" , false );
				ev.QualRuleID = XmlUtil.GetOptionalInt( evEl , "QualRuleID" , 0 , false );
				ev.Region = XmlUtil.GetOptionalInt( evEl , "Region" , 0 , false );
				ev.PBlackUsePoolResults = XmlUtil.GetOptionalBool( evEl , "PBlackRule" , false ,
					false );
				ev.PostStartCheckIn = XmlUtil.GetOptionalBool( evEl , "PostStartCheckIn" , false , false );
				ev.PriorDayCheckIn = XmlUtil.GetOptionalBool( evEl , "PriorDayCheckIn" , false , false );
				ev.Sanctioned = XmlUtil.GetOptionalBool( evEl , "Sanctioned" , true , false );
				ev.AutoFormat = XmlUtil.GetOptionalBool( evEl , "AutoFormat" , true , false );
				ev.PublishOnLiveResults = XmlUtil.GetOptionalBool( evEl , "PublishOnLR" , true , false );
				ev.PausePublish = XmlUtil.GetOptionalBool( evEl , "PausePublish" , false , false );
		
				ev.CompetitorVersion = XmlUtil.GetOptionalInt( evEl , "CompVer" , 0 , false );
				ev.SetPrivateField<int>( "m_roundVersion" , XmlUtil.GetOptionalInt( evEl , "RoundVer" , 0 , false ) );
		
				string divStr = XmlUtil.GetOptionalString( evEl , "Division" , "" , false );
				// An empty or absent Division leaves the event's Division unset instead of
				// querying the repository.
				if ( divStr != "" ) {
					ev.Division = dr.GetByAuthDivStr( m_uow , divStr );
				}
		
				// Any exception while reading FormatID, not only a missing element, makes the
				// event fall back to the "POOL_DE" format ID.
				try {
					ev.FormatID = XmlUtil.GetString( evEl , "FormatID" , false );
				}
				catch {
					ev.FormatID = "POOL_DE";
				}
		
				ev.UseAFLRules = XmlUtil.GetOptionalBool( evEl , "AflRules" , false , false );
				ev.Notes = XmlUtil.GetOptionalString( evEl , "Notes" , "" , false );
				ev.AltName = XmlUtil.GetOptionalString( evEl , "AltName" , "" , false );
				ev.OperatorName = XmlUtil.GetOptionalString( evEl , "OperatorName" , "" , false );
				ev.AssignerName = XmlUtil.GetOptionalString( evEl , "AssignerName" , "" , false );
				ev.PrelimScheduleStr = XmlUtil.GetOptionalString( evEl , "PrelimSchedule" , "" , false );
				ev.ExternalID = XmlUtil.GetOptionalString( evEl , "ExternalID" , "" , false );

				ev.AutoTimeMark = XmlUtil.GetOptionalBool( evEl , "AutoTimeMark" , true , false );
				ev.RatingLevel = XmlUtil.GetEnum< UsfaEventLevel >( evEl , "Level" , false );
				ev.DidManualSeedChange = XmlUtil.GetOptionalBool( evEl , "DidManualSeeding" , false , false );
				ev.SeasonYearOffset = XmlUtil.GetOptionalInt( evEl , "SeasonYearOffset" , 0 , false );
				ev.BirthYearOnly = XmlUtil.GetOptionalBool( evEl , "BirthYearOnly" , false , false );
		
				// AgeLimit is required as a string, but an empty value is allowed and gives no age
				// limit. See LoadAgeLimit for the format.
				string ageLimStr = XmlUtil.GetString( evEl , "AgeLimit" , false );
				ev.AgeLimit = LoadAgeLimit( ageLimStr );

				string ftypeStr = XmlUtil.GetOptionalString( evEl , "FIEType" , "" , false );
				if ( !string.IsNullOrEmpty( ftypeStr ) ) {
					// Enum.Parse is case-sensitive here and throws on a name that FIEEventType
					// does not define. An empty or absent value leaves the type unset.
					ev.FIEEventType = (FIEEventType) Enum.Parse( typeof( FIEEventType ) , ftypeStr );
				}

				SeedStrategy ss = LoadSeedStrategy( evEl , out long seedByEventID , out long seedByEventID2 );
				ev.SetSeedStrategy( ss );
				// A second seed event is recorded only when a first one exists. A file giving
				// SeedFromEventID2 without SeedFromEventID therefore keeps no seed events at all.
				if ( seedByEventID != 0 ) {
					seedByEventIDMap.Add( ev , seedByEventID );
					if ( seedByEventID2 != 0 ) {
						seedByEventID2Map.Add( ev , seedByEventID2 );
					}
				}

				LoadTimeMarks( evEl , ev );
				LoadAthleteNotes( evEl , ev , extDB );
				LoadFIEChanges( evEl , ev );

				// Competitor ids are scoped to one event. This map is rebuilt for each event and
				// passed to LoadRounds so that seeds, pools and bouts can resolve their cid
				// values.
				Dictionary< long , Competitor > compMap = new Dictionary< long , Competitor >();
				LoadCompetitors( evEl , ev , authData , extDB , compMap );

				LoadRounds( evEl , ev , authData , compMap , refMap , extDB );

				m_tourn.AddNewEvent( ev );

				// Re-establish saved display ordering, since adding the event to the tournament
				// resets it
				if ( dispIndex != -1 ) {
					ev.DisplayIndex = dispIndex;
				}

				// Keyed by the file's event id. A repeated id throws here, after the event has
				// already been added to the tournament.
				m_eventMap.Add( id , ev );

				if ( bReseedEvents ) {
					ev.DoInitialSeeding( true , true );
				}
			}

			// Now that all events have been added to the tourn, assign seed events
			foreach ( FencingEvent ev in seedByEventIDMap.Keys ) {
				// The indexer throws KeyNotFoundException when a seed event id names no event in
				// the file. For example, if event 7 seeds from event 3 and event 3 is listed after
				// it, the link still resolves, because this loop runs only after all events are
				// loaded.
				FencingEvent seedEv = m_eventMap[ seedByEventIDMap[ ev ] ];
				FencingEvent seedEv2 = seedByEventID2Map.ContainsKey( ev ) ? m_eventMap[ seedByEventID2Map[ ev ] ] : null;
				ev.SeedStrategy.SeedFromEvent = seedEv;
				ev.SeedStrategy.SeedFromEvent2 = seedEv2;

				if ( bReseedEvents ) {
					ev.DoInitialSeeding( true , true );
				}
			}
		}

		/// <summary>
		/// Each fee is the element text, normalized and parsed like a ranking. Fees whose fencer ID
		/// gives no person from extDB are skipped without error.
		/// </summary>
		void LoadRegFees( XElement tournElement , ExternalDatabase extDB )
		{
			IEnumerable< XElement > regFeeEls = XmlUtil.GetOptionalList( tournElement , "RegFee" );
			foreach ( XElement feeEl in regFeeEls ) {
				long fencerID = XmlUtil.GetLong( feeEl , "fencerID" , true );
				float feePaid = Single.Parse( XmlUtil.NormalizeFloatString( feeEl.Value ) );

				Person person = extDB.GetPerson( fencerID );
				if ( person != null ) {
					m_tourn.SetRegFeePaid( person , feePaid );
				}
			}
		}

		void LoadRegNotes( XElement tournElement , ExternalDatabase extDB )
		{
			IEnumerable< XElement > regNoteEls = XmlUtil.GetOptionalList( tournElement , "RegNote" );
			foreach ( XElement noteEl in regNoteEls ) {
				long fencerID = XmlUtil.GetLong( noteEl , "fencerID" , true );
				// The explicit string cast reads the element's text content, so an empty element
				// gives an empty note.
				string note = (string) noteEl;

				Person person = extDB.GetPerson( fencerID );
				if ( person != null ) {
					m_tourn.SetRegNotes( person , note );
				}
			}
		}

		/// <summary>
		/// Each feed is added to the tournament before its events are attached. Its Event ids are
		/// resolved through m_eventMap, so an id that names no loaded event throws. OmittedItems
		/// and DisplayOptions are stored as integers and cast to their enum types, with the shown
		/// defaults when absent. A missing AnnouncementOffTime becomes the local time at load.
		/// </summary>
		void LoadFeeds( XElement tournElement )
		{
			IEnumerable< XElement > feedEls = XmlUtil.GetOptionalList( tournElement , "Feed" );
			foreach ( XElement feedEl in feedEls ) {
				string name = XmlUtil.GetString( feedEl , "Name" , false );
				Feed feed = new Feed( m_tourn , name );
				feed.OmittedItems = (FeedItemType) XmlUtil.GetOptionalInt( feedEl , "OmittedItems" , 0 , false );
				feed.DisplayOptions = (FeedDisplayOption) XmlUtil.GetOptionalInt( feedEl , "DisplayOptions" , 0x73 , false );
				feed.AnnouncementMessage = XmlUtil.GetOptionalString( feedEl , "AnnouncementMessage" , "" , false );
				feed.AnnouncementPriority = XmlUtil.GetOptionalEnum< Priority >( feedEl , "AnnouncementPriority" , Priority.Medium , false );
				feed.AnnouncementOffTime = XmlUtil.GetOptionalDateTime( feedEl , "AnnouncementOffTime" , false ) ?? DateTime.Now;
				m_tourn.AddNewFeed( feed );

				IEnumerable< XElement > eventEls = XmlUtil.GetList( feedEl , "Event" );
				foreach ( XElement evEl in eventEls ) {
					long eventID = XmlUtil.GetLong( evEl , "id" , true );
					FencingEvent ev = m_eventMap[ eventID ];
					feed.AddEvent( ev );
				}
			}
		}

		void LoadODFData( XElement tournElement )
		{
			// Without an ODFSettings element the tournament's ODF settings are left as they are.
			// When the element is present, most fields are required. Only TZOffsetMins, Branding
			// and OmitODF have defaults (0, a fixed name and an empty string).
			XElement odfEl = XmlUtil.GetElement( tournElement , "ODFSettings" , true );
			if ( odfEl == null ) { return; }

			ODFSettings odf = new ODFSettings( m_tourn );
			odf.EnablePost = XmlUtil.GetBool( odfEl , "EnablePost" , false );
			odf.CRSUrl = XmlUtil.GetString( odfEl , "CRSUrl" , false );
			odf.Token = XmlUtil.GetString( odfEl , "Token" , false );
			odf.CompCode = XmlUtil.GetString( odfEl , "CompCode" , false );
			odf.VenueCode = XmlUtil.GetString( odfEl , "VenueCode" , false );
			odf.VenueName = XmlUtil.GetString( odfEl , "VenueName" , false );
			odf.SourceCode = XmlUtil.GetString( odfEl , "SourceCode" , false );
			odf.IsTestMode = XmlUtil.GetBool( odfEl , "TestMode" , false );
			odf.TZOffsetMins = XmlUtil.GetOptionalInt( odfEl , "TZOffsetMins" , 0 , false );
			odf.Branding = XmlUtil.GetOptionalString( odfEl , "Branding" , "Atos" , false );
			odf.OmitODF = XmlUtil.GetOptionalString( odfEl , "OmitODF" , "" , false );

			m_tourn.ODFSettings = odf;
		}

		/// <summary>
		/// Each ODFMessageVersion element becomes one version record that keeps its saved message
		/// number. Only DocSubtype is optional and defaults to an empty string.
		/// </summary>
		void LoadODFMessageVersions( XElement tournElement )
		{
			IEnumerable< XElement > odfEls = XmlUtil.GetOptionalList( tournElement , "ODFMessageVersion" );
			foreach ( XElement odfEl in odfEls ) {
				string comp = XmlUtil.GetString( odfEl , "CompCode" , false );
				string rsc = XmlUtil.GetString( odfEl , "RSC" , false );
				ODFDocumentType docType = XmlUtil.GetEnum< ODFDocumentType >( odfEl , "DocType" , false );
				string subType = XmlUtil.GetOptionalString( odfEl , "DocSubtype" , "" , false );
				string source = XmlUtil.GetString( odfEl , "Source" , false );
				int verNum = XmlUtil.GetInt( odfEl , "MessageVer" , false );

				ODFMessageVersion ver = new ODFMessageVersion( m_tourn , comp , rsc , docType , subType , source , verNum );
				m_tourn.AddMessageVersion( ver );
			}
		}

		/// <summary>
		/// Each Communication element becomes an OfficialCommunication numbered and timed as saved.
		/// Its optional text fields stay null when absent.
		/// </summary>
		void LoadCommunications( XElement tournElement )
		{
			IEnumerable< XElement > commEls = XmlUtil.GetOptionalList( tournElement , "Communication" );
			foreach ( XElement commEl in commEls ) {
				DateTime time = XmlUtil.GetDateTime( commEl , "time" , true );
				int num = XmlUtil.GetInt( commEl , "num" , true );
				string source = XmlUtil.GetOptionalString( commEl , "source" , null , true );
				string affects = XmlUtil.GetOptionalString( commEl , "affects" , null , true );
				string title = XmlUtil.GetOptionalString( commEl , "title" , null , true );
				string evName = XmlUtil.GetOptionalString( commEl , "event" , null , true );
				string phase = XmlUtil.GetOptionalString( commEl , "phase" , null , true );

				XElement summaryEl = XmlUtil.GetElement( commEl , "Summary" , false );
				// Summary and Details are base64 text decoded with Encoding.Default, whose code
				// page depends on the platform. Text written with another encoding may come back
				// altered. Convert.FromBase64String throws FormatException on text that is not
				// valid base64.
				string summary = Encoding.Default.GetString( System.Convert.FromBase64String( (string) summaryEl ) );
				XElement descEl = XmlUtil.GetElement( commEl , "Details" , false );
				string details = Encoding.Default.GetString( System.Convert.FromBase64String( (string) descEl ) );

				OfficialCommunication comm = new OfficialCommunication( m_tourn , time , num );
				comm.Source = source;
				comm.Affects = affects;
				comm.Title = title;
				comm.EventName = evName;
				comm.Phase = phase;
				comm.Summary = summary;
				comm.Details = details;

				m_tourn.AddCommunication( comm );
			}
		}

		/// <summary>
		/// A result set is created only when all three of its weapon event IDs resolve in
		/// m_eventMap. Otherwise it is skipped without error, unlike feeds, which throw on an
		/// unknown event.
		/// </summary>
		void LoadABCTeamResultSets( XElement tournElement )
		{
			List< XElement > abcRSEls = XmlUtil.GetOptionalList( tournElement , "ABCTeamResultsSet" ).ToList();
			if ( abcRSEls.Any() ) {
				foreach ( XElement rsEl in abcRSEls ) {
					Guid guid = XmlUtil.GetOptionalGuid( rsEl , "guid" , Guid.NewGuid() , true );
					string name = XmlUtil.GetString( rsEl , "Name" , false );
					bool isOrdinal = XmlUtil.GetBool( rsEl , "IsOrdinal" , false );
					long epeeID = XmlUtil.GetLong( rsEl , "EpeeEventID" , false );
					long foilID = XmlUtil.GetLong( rsEl , "FoilEventID" , false );
					long saberID = XmlUtil.GetLong( rsEl , "SaberEventID" , false );

					if ( m_eventMap.ContainsKey( epeeID ) && m_eventMap.ContainsKey( foilID ) && m_eventMap.ContainsKey( saberID ) ) {
						ABCTeamResultsSet rs = new ABCTeamResultsSet( guid , m_tourn , name , isOrdinal ,
							m_eventMap[ epeeID ] , m_eventMap[ foilID ] , m_eventMap[ saberID ] );
						m_tourn.AddResultSet( rs );
					}
				}
			}
		}


		/// <summary>
		/// Builds the seed strategy from the event's SeedStrategy element. Both point lists and
		/// NumProt are read for every type, so they must be present even for types that ignore
		/// them. The seed event IDs are returned through the out parameters (0 when unset) and
		/// must be resolved later.
		/// </summary>
		SeedStrategy LoadSeedStrategy( XElement eventElement , out long seedByEventID , out long seedByEventID2 )
		{
			XElement ssEl = XmlUtil.GetElement( eventElement , "SeedStrategy" , false );
			string typeStr = XmlUtil.GetString( ssEl , "type" , true );
			// NumProt and both point list names are required elements. Each name is resolved
			// against the point lists already loaded on the tournament.
			int numProt = XmlUtil.GetInt( ssEl , "NumProt" , false );
			string plist1Str = XmlUtil.GetString( ssEl , "PointList1" , false );
			PointList plist1 = m_tourn.GetPointList( plist1Str );
			string plist2Str = XmlUtil.GetString( ssEl , "PointList2" , false );
			PointList plist2 = m_tourn.GetPointList( plist2Str );

			seedByEventID = 0;
			seedByEventID2 = 0;

			// An undefined name makes Enum.Parse throw. The writer writes every part of the
			// strategy whatever its type, so every part is read back; the seed events are written
			// as "" when unset, which reads as 0.
			SeedStrategyType type = (SeedStrategyType) Enum.Parse( typeof( SeedStrategyType ) , typeStr );
			// The ids are read as int and widened to long, and an absent element gives 0.
			// LoadEvents treats 0 as "no seed event".
			seedByEventID = XmlUtil.GetOptionalInt( ssEl , "SeedFromEventID" , 0 , false );
			seedByEventID2 = XmlUtil.GetOptionalInt( ssEl , "SeedFromEventID2" , 0 , false );
			// The two seed-event arguments are passed as null here. LoadEvents fills them in once
			// every event exists.
			return new SeedStrategy( type , plist1 , numProt , plist2 , null , null );
		}

		/// <summary>
		/// Time marks are added straight into the event's private set, fetched by field name,
		/// rather than through an event method. Each caption is the element's text, and the time is
		/// required.
		/// </summary>
		void LoadTimeMarks( XElement eventElement , FencingEvent ev )
		{
			HashSet< TimeMark > timeMarkSet = ev.GetPrivateField<HashSet< TimeMark >>( "m_timeMarks" );
			IEnumerable< XElement > timeMarkEls = XmlUtil.GetOptionalList( eventElement , "TimeMark" );
			foreach ( XElement timeEl in timeMarkEls ) {
				DateTime time = XmlUtil.GetDateTime( timeEl , "time" , true );
				string caption = (string) timeEl;

				TimeMark tm = new TimeMark( ev , time , caption );
				timeMarkSet.Add( tm );
			}
		}

		/// <summary>
		/// Notes are added straight into the event's private set. The fencer is resolved through
		/// extDB, a missing type defaults to NoteType.Other, and the note text is the element
		/// content.
		/// </summary>
		void LoadAthleteNotes( XElement eventElement , FencingEvent ev , ExternalDatabase extDB )
		{
			HashSet< AthleteNote > noteSet = ev.GetPrivateField<HashSet< AthleteNote>>( "m_athleteNotes" );
			IEnumerable< XElement > noteEls = XmlUtil.GetOptionalList( eventElement , "AthleteNote" );
			foreach ( XElement noteEl in noteEls ) {
				long fencerID = XmlUtil.GetLong( noteEl , "fencerID" , true );
				Person person = extDB.GetPerson( fencerID );
				NoteType type = XmlUtil.GetOptionalEnum< NoteType >( noteEl , "type" , NoteType.Other , true );				
				string note = (string) noteEl;

				AthleteNote an = new AthleteNote( ev , person , type );
				an.Note = note;
				noteSet.Add( an );
			}
		}

		void LoadFIEChanges( XElement eventElement , FencingEvent ev )
		{
			// Changes and Reason are base64 text decoded with Encoding.Default and split on
			// Environment.NewLine into line arrays. StringSplitOptions.None keeps empty lines. For
			// example, "a", a blank line and then "b", with Windows line endings, gives three
			// entries: "a", "" and "b".
			HashSet< FIEChange > set = ev.GetPrivateField<HashSet< FIEChange >>( "m_fieChanges" );
			IEnumerable< XElement > changeEls = XmlUtil.GetOptionalList( eventElement , "FIEChange" );
			foreach ( XElement changeEl in changeEls ) {
				DateTime time = XmlUtil.GetDateTime( changeEl , "time" , true );
				DTChangeType type = XmlUtil.GetEnum< DTChangeType >( changeEl , "type" , true );

				XElement dataEl = XmlUtil.GetElement( changeEl , "Changes" , false );
				string changes = Encoding.Default.GetString( System.Convert.FromBase64String( (string) dataEl ) );
				dataEl = XmlUtil.GetElement( changeEl , "Reason" , false );
				string reason = Encoding.Default.GetString( System.Convert.FromBase64String( (string) dataEl ) );
				FIEChange fc = new FIEChange( ev , time , type , changes.Split( new string[]{ Environment.NewLine } , StringSplitOptions.None ) , reason.Split( new string[]{ Environment.NewLine } , StringSplitOptions.None ) );
				set.Add( fc );
			}
		}

		/// <summary>
		/// For each Competitor element, the event's visitor dispatch creates and registers an
		/// Individual or a Team, and then the fields both share are set. Its EventFencer list is
		/// rebuilt from the EventFencer children. Each competitor is recorded in compMap under its
		/// file id so that rounds can refer to it. A repeated id makes compMap.Add throw.
		/// </summary>
		void LoadCompetitors( XElement eventElement , FencingEvent ev , IAuthorityData authData ,
			ExternalDatabase extDB , Dictionary< long , Competitor > compMap )
		{
			IAuthorityRepository ar = IoC.Resolve< IAuthorityRepository >();
			IDivisionRepository dr = IoC.Resolve< IDivisionRepository >();
			ICountryRepository cr = IoC.Resolve< ICountryRepository >();

			IEnumerable< XElement > compEls = XmlUtil.GetList( eventElement , "Competitor" );
			foreach ( XElement compEl in compEls ) {
				CheckInState state = XmlUtil.GetEnum< CheckInState >( compEl , "CheckInState" , false );
				// The three arguments are the element, the check-in state and extDB, in the order
				// the Visit methods read them.
				Competitor comp = (Competitor) ev.AcceptVisitor( this , compEl , state , extDB );
				long cid = XmlUtil.GetLong( compEl , "id" , true );
				comp.EventFeePaid = XmlUtil.GetOptionalFloat( compEl , "EventFeePaid" , 0.0f , false );
				comp.PreQualified = XmlUtil.GetOptionalBool( compEl , "PreQualified" , false , false );

				comp.FencerVersion = XmlUtil.GetOptionalInt( compEl , "FencerVer" , 0 , false );
				comp.PostStartCheckInState = XmlUtil.GetOptionalEnum< CheckInState >( compEl ,
					"PSCheckInState" , CheckInState.Absent , false );
				comp.PresentInPool = XmlUtil.GetOptionalBool( compEl , "PresentInPool" , false , false );

				List<EventFencer> evFencers = comp.GetPrivateField<List<EventFencer>>( "m_evFencers" );
				IEnumerable< XElement > fencerEls = XmlUtil.GetList( compEl , "EventFencer" );
				foreach ( XElement feEl in fencerEls ) {
					Guid guid = XmlUtil.GetOptionalGuid( feEl , "guid" , Guid.NewGuid() , true );
					long fid = XmlUtil.GetLong( feEl , "id" , true );
					Person person = extDB.GetPerson( fid );
					// The new fencer's position is the list count before adding, so the first
					// EventFencer element gets 0 and the second gets 1.
					EventFencer evFencer = new EventFencer( comp , person , evFencers.Count , guid );
					string ratingStr = XmlUtil.GetString( feEl , "WeaponRating" , false );
					// An empty rating string means no rating in the event. When the authority has
					// no weapon rating factory, RatingInEvent is not assigned at all.
					if ( ratingStr.Length == 0 ) {
						evFencer.RatingInEvent = null;
					}
					else {
						IWeaponRatingFactory wrf = authData.WeaponRatingFactory;
						if ( wrf != null ) {
							evFencer.RatingInEvent = wrf.Create( ev.Weapon , ratingStr , m_uow , ar );
						}
					}
					evFencer.PrimaryRankInEvent = XmlUtil.GetOptionalInt( feEl , "Rank1" , 0 , false );
					evFencer.SecondaryRankInEvent = XmlUtil.GetOptionalInt( feEl , "Rank2" , 0 , false );
					// Club1ID, Club2ID, Division and Country are required elements, passed
					// straight to extDB and the repositories.
					evFencer.Club1InEvent = extDB.GetClub( XmlUtil.GetLong( feEl , "Club1ID" , false ) );
					evFencer.Club2InEvent = extDB.GetClub( XmlUtil.GetLong( feEl , "Club2ID" , false ) );
					evFencer.DivisionInEvent = dr.GetByAuthDivStr( m_uow , XmlUtil.GetString( feEl , "Division" , false ) );
					evFencer.CountryInEvent = cr.GetByAbbr( m_uow , XmlUtil.GetString( feEl , "Country" , false ) );
					
					if ( ev.Type == EventType.Team ) {
						// Team members beyond MaxTeamMembers are built but not added. With a limit
						// of 4, for example, a fifth EventFencer element is read and dropped.
						// Six-weapon teams still record the Weapon string on every member that is
						// read.
						if ( evFencers.Count < ev.MaxTeamMembers ) {
							evFencers.Add( evFencer );
						}
						if ( ev.TeamType == TeamType.SixWeapon ) {
							evFencer.WeaponOrReserve = XmlUtil.GetString( feEl , "Weapon" , false );
						}
					}
					else {
						evFencers.Add( evFencer );
					}
				}

				compMap.Add( cid , comp );
			}
		}
		
		
		#region IEventVisitor impl
		
		/// <summary>
		/// Called back through AcceptVisitor from LoadCompetitors with the competitor element, the
		/// check-in state and extDB, of which only the first two are used here. The Individual is
		/// added to the event before its fields are set. An empty MemAuth gives a null
		/// MembershipAuthority through LoadAuthority.
		/// </summary>
		public object VisitIndividualEvent( IndividualEvent ev , params object[] args )
		{
			// Debug.Assert is compiled only into debug builds, so release builds do not check the
			// argument count.
			Debug.Assert( args.Length == 3 );
			XElement compEl = (XElement) args[ 0 ];
			CheckInState state = (CheckInState) args[ 1 ];

			Guid guid = XmlUtil.GetOptionalGuid( compEl , "guid" , Guid.NewGuid() , true );
			Individual comp = new Individual( ev , guid );
			ev.AddIndividual( comp , state );

			comp.MembershipAuthority = LoadAuthority( XmlUtil.GetString( compEl , "MemAuth" , false ) );
			comp.MaskNum = XmlUtil.GetOptionalString( compEl , "MaskNum" , "" , false );

			return comp;
		}
		
		/// <summary>
		/// Builds a Team from the competitor element and sets all its team-level fields before
		/// adding it to the event. This is the reverse of the individual path, which adds first.
		/// Division and Country are required and are applied through the Team's setter methods, and
		/// the starter ids go into private fields by name.
		/// </summary>
		public object VisitTeamEvent( TeamEvent ev , params object[] args )
		{
			Debug.Assert( args.Length == 3 );
			XElement compEl = (XElement) args[ 0 ];
			CheckInState state = (CheckInState) args[ 1 ];
			ExternalDatabase extDB = (ExternalDatabase) args[ 2 ];

			IDivisionRepository dr = IoC.Resolve< IDivisionRepository >();
			ICountryRepository cr = IoC.Resolve< ICountryRepository >();
			
			Guid guid = XmlUtil.GetOptionalGuid( compEl , "guid" , Guid.NewGuid() , true );
			string mobileCode = XmlUtil.GetOptionalString( compEl , "MobileCode" , null , false );
			
			Team team = new Team( ev , guid , mobileCode );
			team.Name = XmlUtil.GetString( compEl , "TeamName" , false );
			team.Captain = XmlUtil.GetOptionalString( compEl , "TeamCaptain" , "" , false );
			// TeamExternalID falls back to TeamFredID, then to 0. For example, a file with only
			// TeamFredID 42 gives an ExternalID of 42.
			team.ExternalID = XmlUtil.GetOptionalInt( compEl , "TeamExternalID" ,
				XmlUtil.GetOptionalInt( compEl , "TeamFredID" , 0 , false ) , false );
			team.RegNotes = XmlUtil.GetOptionalString( compEl , "TeamRegNotes" , "" , false );
			team.RegFeePaid = XmlUtil.GetOptionalFloat( compEl , "TeamRegFeePaid" , 0.0f , false );
			team.TeamPoints = XmlUtil.GetOptionalFloat( compEl , "TeamPoints" , 0.0f , false );
			team.TeamRank = XmlUtil.GetOptionalFloat( compEl , "TeamRank" , 0.0f , false );
			team.UseMobileSetup = XmlUtil.GetOptionalBool( compEl , "UseMobileSetup" , false , false );
			team.UseSetupSMS = XmlUtil.GetOptionalBool( compEl , "UseSetupSMS" , false , false );
			team.SMSPhoneNum = XmlUtil.GetOptionalString( compEl , "SMSPhoneNum" , "" , false );
			team.TrueCountry = XmlUtil.GetOptionalString( compEl , "TrueCountry" , null , false );
			team.SetPrivateField( "m_starterAID" , XmlUtil.GetOptionalLong( compEl , "StarterAID" , 0 , false ) );
			team.SetPrivateField( "m_starterBID" , XmlUtil.GetOptionalLong( compEl , "StarterBID" , 0 , false ) );
			team.SetPrivateField( "m_starterCID" , XmlUtil.GetOptionalLong( compEl , "StarterCID" , 0 , false ) );
			team.SetDivision( dr.GetByAuthDivStr( m_uow , XmlUtil.GetString( compEl , "Division" , false ) ) );
			team.SetCountry( cr.GetByAbbr( m_uow , XmlUtil.GetString( compEl , "Country" , false ) ) );
			// An absent TeamClubID passes 0 to extDB.GetClub, and its result is what SetClub
			// stores.
			team.SetClub( extDB.GetClub( XmlUtil.GetOptionalLong( compEl , "TeamClubID" , 0 , false ) ) );
			
			ev.AddTeam( team , state , false );
			
			return team;
		}
		
		#endregion IEventVisitor impl

		/// <summary>
		/// For each Round element, the RoundSeed entries are collected into a competitor-to-seed
		/// map, the round subclass matching its type is created and added to the event, and the
		/// shared state is restored. That state covers the finish flag, byes, random-pair seeds,
		/// times, holds, withdrawn and eliminated competitors, and referees. The type-specific
		/// loader runs last. Competitor and referee ids go through compMap and refMap, whose
		/// indexers throw on unknown ids.
		/// </summary>
		void LoadRounds( XElement eventElement , FencingEvent ev , IAuthorityData authData ,
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			IEnumerable< XElement > roundEls = XmlUtil.GetList( eventElement , "Round" );
			foreach ( XElement rndEl in roundEls ) {
				Dictionary< Competitor , Seed > seeds = new Dictionary< Competitor , Seed >();
				IEnumerable< XElement > seedEls = XmlUtil.GetList( rndEl , "RoundSeed" );
				foreach ( XElement seedEl in seedEls ) {
					long cid = XmlUtil.GetLong( seedEl , "cid" , true );
					// Each seed is built from the element text, and its cid attribute must name a
					// competitor of this event.
					Seed seed = new Seed( (string) seedEl );
					seeds.Add( compMap[ cid ] , seed );
				}

				int num = XmlUtil.GetInt( rndEl , "num" , true );
				RoundType rndType = XmlUtil.GetEnum<RoundType>( rndEl , "type" , true );
				Guid guid = XmlUtil.GetOptionalGuid( rndEl , "guid" , Guid.NewGuid() , true );

				Round rnd;
				switch ( rndType ) {
				case RoundType.Registration:
					// Registration rounds are built without the num value, unlike the other round
					// types.
					rnd = new RegRound( ev , seeds , guid );
					break;
				case RoundType.Pool:
					rnd = new PoolRound( ev , num , seeds , guid );
					break;
				case RoundType.Results:
					rnd = new ResultsRound( ev , num , seeds , guid );
					break;
				case RoundType.Elimination:
					// Elimination rounds are created as SingleElim. The saved elimination type is
					// applied later in LoadElimRound.
					rnd = new EliminationRound( EliminationType.SingleElim , ev , num , seeds , guid );
					break;
				default:
					// Any other round type ends the load with the MissingData error code.
					throw new FTException( FTErrorCode.FTX4Loader_MissingData );
				}

				ev.AddRound( rnd );

				// Some round data needs to be loaded before we can load the
				// rest of the round

				rnd.SetPrivateField<bool>( "m_bFinished" , XmlUtil.GetBool( rndEl , "Finished" , false ) );
				// NumByes and Finished are required, while the random-pair seeds default to 0.
				rnd.SetPrivateField<int>( "m_numByes" , XmlUtil.GetInt( rndEl , "NumByes" , false ) );
				rnd.SetPrivateField<int>( "m_randStartSeed" , XmlUtil.GetOptionalInt( rndEl , "RandPairsStartSeed" , 0 , false ) );
				rnd.SetPrivateField<int>( "m_randEndSeed" , XmlUtil.GetOptionalInt( rndEl , "RandPairsEndSeed" , 0 , false ) );

				// Absent start, end and hold times become DateTimeUtil.MinDate rather than null.
				// HoldPauseTime stays nullable.
				rnd.StartTime = XmlUtil.GetOptionalDateTime( rndEl , "StartTime" , false ) ?? DateTimeUtil.MinDate;
				rnd.EndTime = XmlUtil.GetOptionalDateTime( rndEl , "EndTime" , false ) ?? DateTimeUtil.MinDate;
				rnd.NextRoundStrips = XmlUtil.GetOptionalString( rndEl , "NextRoundStrips" , null , false );
				rnd.HoldUntil = XmlUtil.GetOptionalDateTime( rndEl , "HoldUntil" , false ) ?? DateTimeUtil.MinDate;
				rnd.HoldPauseTime = XmlUtil.GetOptionalDateTime( rndEl , "HoldPauseTime" , false );
				rnd.WasHeld = XmlUtil.GetOptionalBool( rndEl , "WasHeld" , false , false );

				// Withdrawn and eliminated competitors are added straight into the round's private
				// collections. A competitor listed twice as withdrawn makes Dictionary.Add throw.
				Dictionary< Competitor , WDXReason > wdxComps = rnd.GetPrivateField<Dictionary< Competitor , WDXReason >>( "m_wdxComps" );
				IEnumerable< XElement > wdxEls = XmlUtil.GetList( rndEl , "WDXCompetitor" );
				foreach ( XElement wdxEl in wdxEls ) {
					long cid = XmlUtil.GetLong( wdxEl , "cid" , true );
					WDXReason reason = XmlUtil.GetEnum<WDXReason>( wdxEl , "reason" , true );
					wdxComps.Add( compMap[ cid ] , reason );
				}
				HashSet< Competitor > elimComps = rnd.GetPrivateField<HashSet< Competitor >>( "m_eliminatedComps" );
				IEnumerable< XElement > elimEls = XmlUtil.GetList( rndEl , "Elimination" );
				foreach ( XElement elimEl in elimEls ) {
					long cid = XmlUtil.GetLong( elimEl , "cid" , true );
					elimComps.Add( compMap[ cid ] );
				}

				List< XElement > refEls = XmlUtil.GetOptionalList( rndEl , "Referee" ).ToList();
				if ( refEls.Any() ) {
					foreach ( XElement refEl in refEls ) {
						long refID = XmlUtil.GetLong( refEl , "refID" , true );
						rnd.AddReferee( refMap[ refID ] );
					}
				}

				// Deactivation runs after all of the round's referees are added, so a referee
				// listed under both Referee and InactiveReferee is added first and then
				// deactivated.
				List< XElement > inactReferees = XmlUtil.GetOptionalList( rndEl , "InactiveReferee" ).ToList();
				if ( inactReferees.Any() ) {
					foreach ( XElement refEl in inactReferees ) {
						long refID = XmlUtil.GetLong( refEl , "refID" , true );
						rnd.DeactivateReferee( refMap[ refID ] );
					}
				}

				switch ( rndType ) {
				case RoundType.Registration:
					// No more data to load
					break;
				case RoundType.Pool:
					LoadPoolRound( rndEl , (PoolRound) rnd , compMap , refMap , extDB );
					break;
				case RoundType.Results:
					LoadResultsRound( rndEl , (ResultsRound) rnd , authData , compMap );
					break;
				case RoundType.Elimination:
					LoadElimRound( rndEl , (EliminationRound) rnd , compMap , refMap , extDB );
					break;
				}
			}
		}

		/// <summary>
		/// Restores the results round's event class, earned ratings, qualification values and
		/// manual exclusions directly into its private collections. Each earned rating is rebuilt
		/// from element text through the authority's weapon rating factory for the event's weapon,
		/// and its competitor is cast to Individual, so the cast throws for a Team.
		/// </summary>
		void LoadResultsRound( XElement parent , ResultsRound rr , IAuthorityData authData ,
			Dictionary< long , Competitor > compMap )
		{
			XElement rrEl = XmlUtil.GetElement( parent , "ResultsRound" , false );
			rr.SetPrivateField<string>( "m_eventClass" , XmlUtil.GetString( rrEl , "EventClass" , false ) );

			IWeaponRatingFactory wrf = authData.WeaponRatingFactory;
			IAuthorityRepository ar = IoC.Resolve< IAuthorityRepository >();

			Dictionary< Individual , WeaponRating > ratings = rr.GetPrivateField<Dictionary< Individual , WeaponRating >>( "m_awardedRatings" );
			IEnumerable< XElement > ratingEls = XmlUtil.GetList( rrEl , "EarnedRating" );
			foreach ( XElement ratingEl in ratingEls ) {
				long cid = XmlUtil.GetLong( ratingEl , "cid" , true );
				string ratingStr = (string) ratingEl;
				WeaponRating rating = wrf.Create( rr.ParentEvent.Weapon , ratingStr , m_uow , ar );
				ratings.Add( (Individual) compMap[ cid ] , rating );
			}

			Dictionary< Competitor , int > qualifieds = rr.GetPrivateField<Dictionary< Competitor , int >>( "m_qualifications" );
			IEnumerable< XElement > qualifiedEls = XmlUtil.GetList( rrEl , "Qualification" );
			foreach ( XElement qualifiedEl in qualifiedEls ) {
				long cid = XmlUtil.GetLong( qualifiedEl , "cid" , true );
				// The int cast parses the element text and throws FormatException when the text is
				// not an integer.
				int qualified = (int) qualifiedEl;
				qualifieds.Add( compMap[ cid ] , qualified );
			}

			HashSet< Competitor > exclusions = rr.GetPrivateField<HashSet< Competitor >>( "m_manualExclusions" );
			IEnumerable< XElement > exclEls = XmlUtil.GetOptionalList( rrEl , "ManualExclusion" );
			foreach ( XElement exclEl in exclEls ) {
				long cid = XmlUtil.GetLong( exclEl , "cid" , true );
				exclusions.Add( compMap[ cid ] );
			}
		}

		/// <summary>
		/// Restores the pool-round settings, then the layout data and temporary pools, then each
		/// real pool with its positions, referees, bouts and results. Pools, bouts and results are
		/// added straight into private sets by field name. Referee ids of 0 mean none, and any
		/// other id must exist in refMap.
		/// </summary>
		void LoadPoolRound( XElement parent , PoolRound pr , Dictionary< long , Competitor > compMap ,
			Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			XElement prEl = XmlUtil.GetElement( parent , "PoolRound" , false );
			pr.SetPrivateField<int>( "m_maxScore" , XmlUtil.GetInt( prEl , "MaxScore" , false ) );
			pr.SetPrivateField<int>( "m_numSharkPools" , XmlUtil.GetInt( prEl , "NumSharkPools" , false ) );
			pr.SetPrivateField<bool>( "m_bGroupedPools" , XmlUtil.GetBool( prEl , "GroupedPools" , false ) );
			pr.SetPrivateField<int>( "m_numToCombine" , XmlUtil.GetInt( prEl , "NumToCombine" , false ) );
			pr.SetPrivateField<int>( "m_numToPromote" , XmlUtil.GetInt( prEl , "NumToPromote" , false ) );
			pr.SetPrivateField<bool>( "m_bIsLastRound" , XmlUtil.GetBool( prEl , "IsLastRound" , false ) );
			pr.SetPrivateField<bool>( "m_bSetupMode" , XmlUtil.GetBool( prEl , "IsSetupMode" , false ) );
			pr.SetPrivateField<bool>( "m_bBarrageTies" , XmlUtil.GetOptionalBool( prEl , "BarrageTies" , false , false ) );
			pr.SetPrivateField<AffiliationType>( "m_teammateType" , XmlUtil.GetEnum<AffiliationType>( prEl , "TeammateType" , false ) );

			LoadLayoutPoolData( prEl , pr , compMap , refMap );

			HashSet< PoolData > pools = pr.GetPrivateField<HashSet<PoolData >>( "m_pools" );
			IEnumerable< XElement > poolEls = XmlUtil.GetList( prEl , "Pool" );
			foreach ( XElement poolEl in poolEls ) {
				int num = XmlUtil.GetInt( poolEl , "num" , true );
				int qid = XmlUtil.GetInt( poolEl , "qid" , true );
				Guid guid = XmlUtil.GetOptionalGuid( poolEl , "guid" , Guid.NewGuid() , true );
				PoolData poolData = new PoolData( num , pr , qid , guid );
				pools.Add( poolData );

				int size = XmlUtil.GetInt( poolEl , "Size" , false );
				poolData.StripNum = XmlUtil.GetString( poolEl , "Strip" , false );
				poolData.ScheduledTime = XmlUtil.GetOptionalDateTime( poolEl , "Time" , false );
				// Size is read first because the bout order is looked up by both its ID and the
				// pool size.
				poolData.BoutOrder = PoolBoutOrders.GetByID( XmlUtil.GetInt( poolEl , "BoutOrderID" , false ) , size );
				poolData.ScoresVerified = XmlUtil.GetOptionalBool( poolEl , "ScoresVerified" , false , false );
				poolData.IsPrinted = XmlUtil.GetOptionalBool( poolEl , "Printed" , false , false );

				poolData.SetPrivateField<int>( "m_poolSize" , size );
				poolData.SetPrivateField<bool>( "m_bHasAllResults" , XmlUtil.GetBool( poolEl , "Finished" , false ) );
				poolData.SetPrivateField<int>( "m_poolCompVersion" , XmlUtil.GetOptionalInt( poolEl , "PoolCompVer" , 0 , false ) );
				poolData.SetPrivateField<int>( "m_boutVersion" , XmlUtil.GetOptionalInt( poolEl , "BoutVer" , 0 , false ) );

				// Positions are zero-based indexes into an array sized by Size. A pool of 5 uses
				// positions 0 to 4, and a position of 5 throws IndexOutOfRangeException. Slots
				// with no Position stay null and are still appended to the pool's competitor list.
				Competitor[] competitors = new Competitor[ size ];
				IEnumerable< XElement > compEls = XmlUtil.GetList( poolEl , "Position" );
				foreach ( XElement compEl in compEls ) {
					long cid = XmlUtil.GetLong( compEl , "cid" , true );
					int pos = (int) compEl;
					competitors[ pos ] = compMap[ cid ];
				}
				poolData.GetPrivateField<List<Competitor >>( "m_competitors" ).AddRange( competitors );

				long ref1ID = XmlUtil.GetOptionalLong( poolEl , "Referee1ID" , 0 , false );
				if ( ref1ID != 0 ) {
					poolData.Referee1 = refMap[ ref1ID ];
				}
				long ref2ID = XmlUtil.GetOptionalLong( poolEl , "Referee2ID" , 0 , false );
				if ( ref2ID != 0 ) {
					poolData.Referee2 = refMap[ ref2ID ];
				}

				HashSet< PoolBout > bouts = poolData.GetPrivateField<HashSet< PoolBout >>( "m_bouts" );
				IEnumerable< XElement > boutEls = XmlUtil.GetList( poolEl , "PoolBout" );
				foreach ( XElement boutEl in boutEls ) {
					Guid boutGuid = XmlUtil.GetOptionalGuid( boutEl , "guid" , Guid.NewGuid() , true );
					long comp1ID = XmlUtil.GetLong( boutEl , "Comp1ID" , false );
					long comp2ID = XmlUtil.GetLong( boutEl , "Comp2ID" , false );
					// Both bout competitors must be in compMap. Scores are written into private
					// fields as BoutScore values built from the saved strings.
					PoolBout pb = new PoolBout( compMap[ comp1ID ] , compMap[ comp2ID ] , poolData , false , boutGuid );
					bouts.Add( pb );

					BoutScore score1 = new BoutScore( XmlUtil.GetString( boutEl , "Score1" , false ) );
					BoutScore score2 = new BoutScore( XmlUtil.GetString( boutEl , "Score2" , false ) );
					pb.SetPrivateField<BoutScore>( "m_score1" , score1 );
					pb.SetPrivateField<BoutScore>( "m_score2" , score2 );
					pb.StartTime = XmlUtil.GetOptionalDateTime( boutEl , "StartTime" , false );
					pb.FinishTime = XmlUtil.GetOptionalDateTime( boutEl , "FinishTime" , false );
					pb.OnStrip = XmlUtil.GetOptionalBool( boutEl , "OnStrip" , false , false );
					pb.StripNum = XmlUtil.GetOptionalString( boutEl , "StripNum" , "" , false );
					pb.ScoresVerified = XmlUtil.GetOptionalBool( boutEl , "ScoresVerified" , false , false );

					List< VideoAppeal > appeals = pb.GetPrivateField<List<VideoAppeal>>( "m_videoAppeals" );
					// Appeals are cleared and rebuilt, and each one is numbered by the list's
					// count at the moment it is added.
					appeals.Clear();
					foreach ( var appealEl in XmlUtil.GetOptionalList( boutEl , "VideoAppeal" ) ) {
						string scoreStr = XmlUtil.GetString( appealEl , "score" , true );
						string timeStr = XmlUtil.GetString( appealEl , "time" , true );
						AppealRequestor reqBy = XmlUtil.GetEnum< AppealRequestor >( appealEl , "reqBy" , true );
						VideoOpinion refOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "ref" , true );
						VideoOpinion videoOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "video" , true );
						VideoOpinion finalOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "final" , true );
						appeals.Add( new VideoAppeal( pb , appeals.Count , scoreStr , timeStr , reqBy , refOpinion , videoOpinion , finalOpinion ) );
					}

					// Passing a null encounter sends these cards to the bout's own card list.
					LoadPenaltyCards( boutEl , pb , null , compMap , refMap );
					LoadBoutActions( boutEl , pb , compMap );

					long boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref1ID" , 0 , false );
					if ( boutRefID != 0 ) {
						pb.Referee1 = refMap[ boutRefID ];
					}
					boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref2ID" , 0 , false );
					if ( boutRefID != 0 ) {
						pb.Referee2 = refMap[ boutRefID ];
					}
					boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref3ID" , 0 , false );
					if ( boutRefID != 0 ) {
						pb.Referee3 = refMap[ boutRefID ];
					}
					boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref4ID" , 0 , false );
					if ( boutRefID != 0 ) {
						pb.Referee4 = refMap[ boutRefID ];
					}
					pb.NoSignature1 = XmlUtil.GetOptionalBool( boutEl , "NoSig1" , false , false );
					pb.NoSignature2 = XmlUtil.GetOptionalBool( boutEl , "NoSig2" , false , false );
					pb.NoSignature3 = XmlUtil.GetOptionalBool( boutEl , "NoSig3" , false , false );
					pb.NoSignature4 = XmlUtil.GetOptionalBool( boutEl , "NoSig4" , false , false );

					// Every kind of team match element is checked independently. Each one present
					// is loaded and attached through its own private setter on the bout.
					XElement tmEl = XmlUtil.GetElement( boutEl , "TeamMatch" , true );
					if ( tmEl != null ) {
						LoadTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "MGTeamMatch" , true );
					if ( tmEl != null ) {
						LoadMGTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "DBTeamMatch" , true );
					if ( tmEl != null ) {
						LoadDBTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "SixWeaponTeamMatch" , true );
					if ( tmEl != null ) {
						LoadSixWeaponTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "VetTeamMatch" , true );
					if ( tmEl != null ) {
						LoadVetTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "ParaMixedTeamMatch" , true );
					if ( tmEl != null ) {
						LoadParaMixedTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "ParaRelayTeamMatch" , true );
					if ( tmEl != null ) {
						LoadParaRelayTeamMatch( pb , tmEl , compMap , refMap , extDB );
					}

					tmEl = XmlUtil.GetElement( boutEl , "ABCTeamMatch" , true );
					if ( tmEl != null ) {
						LoadABCTeamMatch( pb , tmEl , compMap , extDB );
					}
				}

				// Each PoolResult holds the saved victories, bouts fenced, touches scored and
				// received, and place, all required.
				HashSet< PoolResult > results = poolData.GetPrivateField<HashSet<PoolResult>>( "m_results" );
				IEnumerable< XElement > resultEls = XmlUtil.GetList( poolEl , "PoolResult" );
				foreach ( XElement resEl in resultEls ) {
					long cid = XmlUtil.GetLong( resEl , "cid" , true );
					PoolResult result = new PoolResult( poolData , compMap[ cid ] );
					results.Add( result );

					result.Victories = XmlUtil.GetInt( resEl , "V" , false );
					result.BoutsFenced = XmlUtil.GetInt( resEl , "M" , false );
					result.TouchesScored = XmlUtil.GetInt( resEl , "TS" , false );
					result.TouchesReceived = XmlUtil.GetInt( resEl , "TR" , false );
					result.Place = XmlUtil.GetInt( resEl , "Place" , false );
				}
			}
		}

		/// <summary>
		/// Reads the LayoutData element into the round's existing LayoutPoolData object. Each
		/// TempPool's positions fill a 64-slot array, and null slots are then dropped. The list
		/// keeps position order but closes the gaps: positions 0, 2 and 5 give a three-member list
		/// in that order. A position of 64 or more throws IndexOutOfRangeException.
		/// </summary>
		void LoadLayoutPoolData( XElement parent , PoolRound pr ,
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap )
		{
			XElement layoutEl = XmlUtil.GetElement( parent , "LayoutData" , false );
			LayoutPoolData layout = pr.GetPrivateField<LayoutPoolData>( "m_layoutData" );
			layout.SetPrivateField<int>( "m_minPoolSize" , XmlUtil.GetInt( layoutEl , "MinPoolSize" , false ) );
			layout.SetPrivateField<int>( "m_maxPoolSize" , XmlUtil.GetInt( layoutEl , "MaxPoolSize" , false ) );
			layout.SetPrivateField<bool>( "m_bUseClub2" , XmlUtil.GetBool( layoutEl , "UseClub2" , false ) );
			XElement logEl = XmlUtil.GetElement( layoutEl , "LayoutLog" , false );
			// The layout log is base64 text decoded with Encoding.Default, the same way as
			// communications.
			layout.LayoutLog = Encoding.Default.GetString( System.Convert.FromBase64String( (string) logEl ) );
			ISet< TemporaryPool > oldPools = layout.GetPrivateField<ISet< TemporaryPool >>( "m_tempPools" );
			IEnumerable< XElement > poolEls = XmlUtil.GetList( layoutEl , "TempPool" );
			foreach ( XElement poolEl in poolEls ) {
				Competitor[] comps = new Competitor[ 64 ];
				IEnumerable< XElement > compEls = XmlUtil.GetList( poolEl , "Position" );
				foreach ( XElement compEl in compEls ) {
					long cid = XmlUtil.GetLong( compEl , "cid" , true );
					int pos = (int) compEl;
					comps[ pos ] = compMap[ cid ];
				}
				int poolNum = XmlUtil.GetInt( poolEl , "num" , true );
				TemporaryPool newPool = new TemporaryPool( pr , comps.Where( c => c != null ).ToList< Competitor >() , poolNum );
				oldPools.Add( newPool );

				newPool.StripNum = XmlUtil.GetString( poolEl , "Strip" , false );
				newPool.ScheduledTime = XmlUtil.GetOptionalDateTime( poolEl , "Time" , false );
				newPool.UseTeamOrder = XmlUtil.GetBool( poolEl , "UseTeammateOrder" , false );

				long ref1ID = XmlUtil.GetOptionalLong( poolEl , "Referee1ID" , 0 , false );
				if ( ref1ID != 0 ) {
					newPool.Referee1 = refMap[ ref1ID ];
				}
				long ref2ID = XmlUtil.GetOptionalLong( poolEl , "Referee2ID" , 0 , false );
				if ( ref2ID != 0 ) {
					newPool.Referee2 = refMap[ ref2ID ];
				}
			}
		}

		/// <summary>
		/// Overwrites the round's placeholder elimination type with the saved one and restores its
		/// flags, withdrawal info, tie and swap logs. It then rebuilds every tree, table and bout,
		/// links each bout to its winner and loser next bouts by quick ID in a second pass, and
		/// finally restores the referee draw actions. Collections are cleared before they are
		/// refilled, so anything the constructors created is replaced by the saved data.
		/// </summary>
		void LoadElimRound( XElement parent , EliminationRound er ,
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			XElement erEl = XmlUtil.GetElement( parent , "EliminationRound" , false );
			EliminationType type = XmlUtil.GetEnum< EliminationType >( erEl , "type" , true );
			er.ElimType = type;
			er.SetPrivateField<bool>( "m_bEditable" , XmlUtil.GetBool( erEl , "Editable" , false ) );
			// The scoresheet type is stored before any bout is built, because bout construction
			// further down branches on er.ScoreSheet.
			er.SetPrivateField<ScoreSheetType>( "m_ssType" , XmlUtil.GetEnum<ScoreSheetType>( erEl , "ScoresheetType" , false ) );
			er.SetPrivateField<int>( "m_videoFrom" , XmlUtil.GetOptionalInt( erEl , "VideoFrom" , 0 , false ) );
			er.SetPrivateField<int>( "m_callRoomFrom" , XmlUtil.GetOptionalInt( erEl , "CallRoomFrom" , 0 , false ) );

			Dictionary< Competitor , ElimWithdrawInfo > wdxDict = er.GetPrivateField<Dictionary< Competitor , ElimWithdrawInfo >>( "m_withdrawInfo" );
			wdxDict.Clear();
			foreach ( XElement wdxEl in XmlUtil.GetList( erEl , "WDX" ) ) {
				long cid = XmlUtil.GetLong( wdxEl , "cid" , true );
				int treeNum = XmlUtil.GetInt( wdxEl , "TreeNum" , false);
				int tableNum = XmlUtil.GetInt( wdxEl , "TableNum" , false );
				int boutNum = XmlUtil.GetInt( wdxEl , "BoutNum" , false );
				bool fieForfeit = XmlUtil.GetOptionalBool( wdxEl , "FIEForfeit" , false , false );
				WDXReason reason = XmlUtil.GetEnum< WDXReason >( wdxEl , "Reason" , false );
				ElimWithdrawInfo info = new ElimWithdrawInfo( treeNum , tableNum , boutNum , reason , fieForfeit );
				// Each withdrawn competitor gets one record of the tree, table and bout where the
				// withdrawal happened. A competitor listed twice makes Dictionary.Add throw.
				wdxDict.Add( compMap[ cid ] , info );
			}

			HashSet< ElimTieLog > ties = er.GetPrivateField<HashSet< ElimTieLog >>( "m_ties" );
			ties.Clear();
			foreach ( XElement tieEl in XmlUtil.GetOptionalList( erEl , "Tie" ) ) {
				long cid = XmlUtil.GetLong( tieEl , "cid" , true );
				int seedNum = XmlUtil.GetInt( tieEl , "seed" , true );
				int pos = XmlUtil.GetInt( tieEl , "pos" , true );
				ties.Add( new ElimTieLog( er , compMap[ cid ] , seedNum , pos ) );
			}

			HashSet< ElimSwapLog > swaps = er.GetPrivateField<HashSet< ElimSwapLog >>( "m_swaps" );
			swaps.Clear();
			foreach ( XElement swapEl in XmlUtil.GetOptionalList( erEl , "Swap" ) ) {
				long cid1 = XmlUtil.GetLong( swapEl , "cid1" , true );
				int seed1 = XmlUtil.GetInt( swapEl , "seed1" , true );
				long cid2 = XmlUtil.GetLong( swapEl , "cid2" , true );
				int seed2 = XmlUtil.GetInt( swapEl , "seed2" , true );
				swaps.Add( new ElimSwapLog( er , compMap[ cid1 ] , seed1 , compMap[ cid2 ] , seed2 ) );
			}

			List<EliminationTree > trees = er.GetPrivateField<List<EliminationTree>>( "m_trees" );
			trees.Clear();
			foreach ( XElement treeEl in XmlUtil.GetList( erEl , "ElimTree" ) ) {
				int num = XmlUtil.GetInt( treeEl , "num" , true );
				int size = XmlUtil.GetInt( treeEl , "size" , true );
				Guid guid = XmlUtil.GetOptionalGuid( treeEl , "guid" , Guid.NewGuid() , true );
				string name = XmlUtil.GetString( treeEl , "Name" , false );
				int numTables = XmlUtil.GetInt( treeEl , "NumTables" , false );
				// The tree's tables are cleared right after construction and rebuilt from the
				// Table elements, so the saved tables replace whatever the constructor made.
				EliminationTree tree = new EliminationTree( er , num , name , size , numTables , guid , true );
				trees.Add( tree );

				List< TreeTable > tables = tree.GetPrivateField<List<TreeTable>>( "m_tables" );
				tables.Clear();
				foreach ( XElement tableEl in XmlUtil.GetList( treeEl , "Table" ) ) {
					int tableNum = XmlUtil.GetInt( tableEl , "num" , true );
					int tableSize = XmlUtil.GetInt( tableEl , "size" , true );
					Guid tableGuid = XmlUtil.GetOptionalGuid( tableEl , "guid" , Guid.NewGuid() , true );
					TreeTable table = new TreeTable( tree , tableNum , tableSize , tableGuid );
					table.NumParts = XmlUtil.GetInt( tableEl , "numParts" , true );
					table.SetPrivateField<MatchOrdering>( "m_ordering" , XmlUtil.GetOptionalEnum<MatchOrdering>( tableEl , "ordering" , MatchOrdering.None , true ) );
					table.BoutDelayMins = XmlUtil.GetInt( tableEl , "boutDelayMins" , true );
					table.StartTime = XmlUtil.GetOptionalDateTime( tableEl , "startTime" , true );
					table.CycleByStrip = XmlUtil.GetOptionalBool( tableEl , "cycleByStrip" , false , true );
					table.BoutStrips = XmlUtil.GetOptionalString( tableEl , "boutStrips" , "" , true );
					// The part split counts default to 1 when absent.
					table.NumPartsByBout = XmlUtil.GetOptionalInt( tableEl , "numPartsByBout" , 1 , true );
					table.NumPartsByPart = XmlUtil.GetOptionalInt( tableEl , "numPartsByPart" , 1 , true );
					// CascadeTo8 defaults to true only for tables larger than 8. For example, a
					// size-16 table without the attribute gets true, and a size-8 table gets
					// false.
					table.CascadeTo8 = XmlUtil.GetOptionalBool( tableEl , "cascadeTo8" , tableSize > 8 , true );
					table.PartStrips = XmlUtil.GetOptionalString( tableEl , "partStrips" , "" , true );
					tables.Add( table );

					List< EliminationBout > bouts = table.GetPrivateField<List<EliminationBout>>( "m_bouts" );
					bouts.Clear();
					foreach ( XElement boutEl in XmlUtil.GetList( tableEl , "ElimBout" ) ) {
						int boutNum = XmlUtil.GetInt( boutEl , "num" , true );
						int qid = XmlUtil.GetInt( boutEl , "qid" , true );
						Guid boutGuid = XmlUtil.GetOptionalGuid( boutEl , "guid" , Guid.NewGuid() , true );
						int seedTop = XmlUtil.GetInt( boutEl , "InhSeedTop" , false );
						int seedBot = XmlUtil.GetInt( boutEl , "InhSeedBot" , false );

						EliminationBout bout;
						// Best2Of3 scoresheets use best-of-three bouts, which also load three
						// pairs of part scores further down.
						if ( er.ScoreSheet == ScoreSheetType.Best2Of3 ) {
							bout = new EliminationBoutBest2of3( table , boutNum , qid , seedTop , seedBot , boutGuid );
						}
						else {
							bout = new EliminationBout( table , boutNum , qid , seedTop , seedBot , boutGuid );
						}
						long comp1ID = XmlUtil.GetLong( boutEl , "Comp1ID" , false );
						long comp2ID = XmlUtil.GetLong( boutEl , "Comp2ID" , false );
						// A competitor ID of 0 marks an empty slot and stores null. Any other ID
						// must be in compMap.
						bout.SetPrivateField<Competitor>( "m_competitor1" , comp1ID == 0 ? null : compMap[ comp1ID ] );
						bout.SetPrivateField<Competitor>( "m_competitor2" , comp2ID == 0 ? null : compMap[ comp2ID ] );

						BoutScore score1 = new BoutScore( XmlUtil.GetString( boutEl , "Score1" , false ) );
						BoutScore score2 = new BoutScore( XmlUtil.GetString( boutEl , "Score2" , false ) );
						bout.SetPrivateField<BoutScore>( "m_score1" , score1 );
						bout.SetPrivateField<BoutScore>( "m_score2" , score2 );
						bout.StartTime = XmlUtil.GetOptionalDateTime( boutEl , "StartTime" , false );
						bout.FinishTime = XmlUtil.GetOptionalDateTime( boutEl , "FinishTime" , false );
						bout.OnStrip = XmlUtil.GetOptionalBool( boutEl , "OnStrip" , false , false );
						bout.StripNum = XmlUtil.GetOptionalString( boutEl , "StripNum" , "" , false );
						bout.ScoresVerified = XmlUtil.GetOptionalBool( boutEl , "ScoresVerified" , false , false );

						List< VideoAppeal > appeals = bout.GetPrivateField<List<VideoAppeal>>( "m_videoAppeals" );
						appeals.Clear();
						foreach ( var appealEl in XmlUtil.GetOptionalList( boutEl , "VideoAppeal" ) ) {
							string scoreStr = XmlUtil.GetString( appealEl , "score" , true );
							string timeStr = XmlUtil.GetString( appealEl , "time" , true );
							AppealRequestor reqBy = XmlUtil.GetEnum< AppealRequestor >( appealEl , "reqBy" , true );
							VideoOpinion refOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "ref" , true );
							VideoOpinion videoOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "video" , true );
							VideoOpinion finalOpinion = XmlUtil.GetEnum< VideoOpinion >( appealEl , "final" , true );
							appeals.Add( new VideoAppeal( bout , appeals.Count , scoreStr , timeStr , reqBy , refOpinion , videoOpinion , finalOpinion ) );
						}

						LoadPenaltyCards( boutEl , bout , null , compMap , refMap );
						LoadBoutActions( boutEl , bout , compMap );
						
						long boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref1ID" , 0 , false );
						if ( boutRefID != 0 ) {
							bout.Referee1 = refMap[ boutRefID ];
						}
						boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref2ID" , 0 , false );
						if ( boutRefID != 0 ) {
							bout.Referee2 = refMap[ boutRefID ];
						}
						boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref3ID" , 0 , false );
						if ( boutRefID != 0 ) {
							bout.Referee3 = refMap[ boutRefID ];
						}
						boutRefID = XmlUtil.GetOptionalLong( boutEl , "Ref4ID" , 0 , false );
						if ( boutRefID != 0 ) {
							bout.Referee4 = refMap[ boutRefID ];
						}
						bout.NoSignature1 = XmlUtil.GetOptionalBool( boutEl , "NoSig1" , false , false );
						bout.NoSignature2 = XmlUtil.GetOptionalBool( boutEl , "NoSig2" , false , false );
						bout.NoSignature3 = XmlUtil.GetOptionalBool( boutEl , "NoSig3" , false , false );
						bout.NoSignature4 = XmlUtil.GetOptionalBool( boutEl , "NoSig4" , false , false );
						bout.IsPrinted = XmlUtil.GetBool( boutEl , "IsPrinted" , false );

						// The bye and double-withdrawal flags are required and written straight
						// into the bout's private fields.
						bout.SetPrivateField<bool>( "m_byeTop" , XmlUtil.GetBool( boutEl , "ByeTop" , false ) );
						bout.SetPrivateField<bool>( "m_byeBottom" , XmlUtil.GetBool( boutEl , "ByeBot" , false ) );
						bout.SetPrivateField<bool>( "m_bDoubleWDX" , XmlUtil.GetBool( boutEl , "DoubleWDX" , false ) );
						if ( bout is EliminationBoutBest2of3 ) {
							// Only best-of-three bouts read the three top and bottom part scores.
							// For other scoresheets these elements are never read.
							bout.SetPrivateField<BoutScore>( "m_topScore1" , new BoutScore( XmlUtil.GetString( boutEl , "TopScore1" , false ) ) );
							bout.SetPrivateField<BoutScore>( "m_botScore1" , new BoutScore( XmlUtil.GetString( boutEl , "BotScore1" , false ) ) );
							bout.SetPrivateField<BoutScore>( "m_topScore2" , new BoutScore( XmlUtil.GetString( boutEl , "TopScore2" , false ) ) );
							bout.SetPrivateField<BoutScore>( "m_botScore2" , new BoutScore( XmlUtil.GetString( boutEl , "BotScore2" , false ) ) );
							bout.SetPrivateField<BoutScore>( "m_topScore3" , new BoutScore( XmlUtil.GetString( boutEl , "TopScore3" , false ) ) );
							bout.SetPrivateField<BoutScore>( "m_botScore3" , new BoutScore( XmlUtil.GetString( boutEl , "BotScore3" , false ) ) );
						}

						XElement tmEl = XmlUtil.GetElement( boutEl , "TeamMatch" , true );
						if ( tmEl != null ) {
							LoadTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "MGTeamMatch" , true );
						if ( tmEl != null ) {
							LoadMGTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "DBTeamMatch" , true );
						if ( tmEl != null ) {
							LoadDBTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "SixWeaponTeamMatch" , true );
						if ( tmEl != null ) {
							LoadSixWeaponTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "VetTeamMatch" , true );
						if ( tmEl != null ) {
							LoadVetTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "ParaMixedTeamMatch" , true );
						if ( tmEl != null ) {
							LoadParaMixedTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "ParaRelayTeamMatch" , true );
						if ( tmEl != null ) {
							LoadParaRelayTeamMatch( bout , tmEl , compMap , refMap , extDB );
						}

						tmEl = XmlUtil.GetElement( boutEl , "ABCTeamMatch" , true );
						if ( tmEl != null ) {
							LoadABCTeamMatch( bout , tmEl , compMap , extDB );
						}

						// The bout is added to its table only after all of its data and any team
						// match are loaded.
						bouts.Add( bout );
					}
				}
			}

			// This loop is second so we can link to bouts previously loaded
			foreach ( XElement treeEl in XmlUtil.GetList( erEl , "ElimTree" ) ) {
				foreach ( XElement tableEl in XmlUtil.GetList( treeEl , "Table" ) ) {
					foreach ( XElement boutEl in XmlUtil.GetList( tableEl , "ElimBout" ) ) {
						// Winner and loser next-bout QIDs are required for every bout. Only the
						// bout's own QID is checked; a missing bout throws, while the next-bout
						// lookups are assigned exactly as GetBoutByQuickID returns them.
						int boutQID = XmlUtil.GetInt( boutEl , "qid" , true );
						int winnerID = XmlUtil.GetInt( boutEl , "WinnerNextBoutQID" , false );
						int loserID = XmlUtil.GetInt( boutEl , "LoserNextBoutQID" , false );
						EliminationBout bout = er.GetBoutByQuickID( boutQID );
						if ( bout == null ) { throw new FTException( FTErrorCode.FTX4Loader_MissingData ); }
						bout.WinnerNextBout = er.GetBoutByQuickID( winnerID );
						bout.LoserNextBout = er.GetBoutByQuickID( loserID );
					}
				}
			}

			// Draw actions are cleared and rebuilt, and each one is numbered by the action list's
			// count when it is created.
			er.RefDrawActions.Clear();
			IEnumerable< XElement > actionEls = XmlUtil.GetOptionalList( erEl , "ElimRefDrawAction" );
			foreach ( XElement actionEl in actionEls ) {
				string tableName = XmlUtil.GetString( actionEl , "tableName" , true );
				string tableHash = XmlUtil.GetString( actionEl , "tableHash" , true );
				bool drawPrimary = XmlUtil.GetBool( actionEl , "drawPrimary" , true );
				bool drawVideo = XmlUtil.GetBool( actionEl , "drawVideo" , true );

				List< Referee > groupAs = new List< Referee >();
				List< Referee > groupBs = new List< Referee >();
				List< Referee > groupAll = new List< Referee >();
				// Group A and group B referees are each also appended to groupAll, A first. For
				// example, A = r1, r2 and B = r3 give all = r1, r2, r3.
				foreach ( XElement refEl in XmlUtil.GetList( actionEl , "AReferee" ) ) {
					long rid = XmlUtil.GetLong( refEl , "id" , true );
					groupAs.Add( refMap[ rid ] );
					groupAll.Add( refMap[ rid ] );
				}
				foreach ( XElement refEl in XmlUtil.GetList( actionEl , "BReferee" ) ) {
					long rid = XmlUtil.GetLong( refEl , "id" , true );
					groupBs.Add( refMap[ rid ] );
					groupAll.Add( refMap[ rid ] );
				}

				ElimRefDrawAction action = new ElimRefDrawAction( er , er.RefDrawActions.Count , tableName , tableHash , drawPrimary , drawVideo , groupAll , groupAs , groupBs );
				er.RefDrawActions.Add( action );

				foreach ( XElement drawGroupEl in XmlUtil.GetList( actionEl , "ElimRefDrawGroup" ) ) {
					int groupNum = XmlUtil.GetInt( drawGroupEl , "groupNum" , true );
					List< DrawnReferees > draws = new List< DrawnReferees >();
					foreach ( XElement elimEl in XmlUtil.GetList( drawGroupEl , "EliminationBout" ) ) {
						int qid = XmlUtil.GetInt( elimEl , "qid" , true );
						int refid1 = XmlUtil.GetInt( elimEl , "refID1" , true );
						int refid2 = XmlUtil.GetInt( elimEl , "refID2" , true );
						// A referee id of 0 means no referee drawn and stores null. Any other id
						// must exist in refMap.
						Referee ref1 = refid1 == 0 ? null : refMap[ refid1 ];
						Referee ref2 = refid2 == 0 ? null : refMap[ refid2 ];
						draws.Add( new DrawnReferees( draws.Count , qid , ref1 , ref2 ) );
					}
					List< Referee > group = new List< Referee >();
					foreach ( XElement refEl in XmlUtil.GetList( drawGroupEl , "Referee" ) ) {
						long rid = XmlUtil.GetLong( refEl , "id" , true );
						group.Add( refMap[ rid ] );
					}
					action.AddGroup( groupNum , draws , group );
				}
			}
		}
		
		/// <summary>
		/// The string holds an authority abbreviation, a pipe and a limit abbreviation. For
		/// example, "XYZ|U20" is looked up as authority "XYZ" and limit "U20". A null or empty
		/// string gives no age limit. Without a pipe, IndexOf returns -1 and Substring(0, -1)
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		AgeLimit LoadAgeLimit( string alStr )
		{
			if ( string.IsNullOrEmpty( alStr ) ) {
				return null;
			}
			int index = alStr.IndexOf( '|' );
			string authStr = alStr.Substring( 0 , index );
			string lim = alStr.Substring( index + 1 );
			Authority auth = IoC.Resolve< IAuthorityRepository >().GetByAbbr( m_uow , authStr );
			return IoC.Resolve< IAgeLimitRepository >().GetByAbbr( m_uow , auth , lim );
		}

		/// <summary>
		/// A null or empty abbreviation gives null without querying the repository. Any other value
		/// is looked up as an authority abbreviation.
		/// </summary>
		Authority LoadAuthority( string authStr )
		{
			if ( string.IsNullOrEmpty( authStr ) ) {
				return null;
			}
			return IoC.Resolve< IAuthorityRepository >().GetByAbbr( m_uow , authStr );
		}

		/// <summary>
		/// Clears and refills the bout's private action set. Every field of an action is required.
		/// An action is kept only when both of its competitor ids resolve in compMap; other actions
		/// are dropped without error.
		/// </summary>
		void LoadBoutActions( XElement boutElement , Bout bout , Dictionary< long , Competitor > compMap )
		{
			HashSet< BoutAction > actionSet = bout.GetPrivateField<HashSet<BoutAction>>( "m_boutActions" );
			actionSet.Clear();
			IEnumerable< XElement > actionEls = XmlUtil.GetOptionalList( boutElement , "BoutAction" );
			foreach ( XElement actEl in actionEls ) {
				long comp1ID = XmlUtil.GetLong( actEl , "comp1ID" , true );
				long comp2ID = XmlUtil.GetLong( actEl , "comp2ID" , true );
				int index = XmlUtil.GetInt( actEl , "index" , true );
				int secRemain = XmlUtil.GetInt( actEl , "secRemain" , true );
				int period = XmlUtil.GetInt( actEl , "period" , true );
				int priority = XmlUtil.GetInt( actEl , "priority" , true );
				string action = XmlUtil.GetString( actEl , "action" , true );
				int score1 = XmlUtil.GetInt( actEl , "score1" , true );
				int score2 = XmlUtil.GetInt( actEl , "score2" , true );
				int numY1 = XmlUtil.GetInt( actEl , "numY1" , true );
				int numY2 = XmlUtil.GetInt( actEl , "numY2" , true );
				int numR1 = XmlUtil.GetInt( actEl , "numR1" , true );
				int numR2 = XmlUtil.GetInt( actEl , "numR2" , true );
				int numP1 = XmlUtil.GetInt( actEl , "numP1" , true );
				int numP2 = XmlUtil.GetInt( actEl , "numP2" , true );

				if ( compMap.ContainsKey( comp1ID ) && compMap.ContainsKey( comp2ID ) ) {
					BoutAction ba = new BoutAction( bout , index , compMap[ comp1ID ] , compMap[ comp2ID ] , secRemain , period , priority , action , score1 , score2 , numY1 , numY2 , numR1 , numR2 , numP1 , numP2 );
					actionSet.Add( ba );
				}
			}
		}

		/// <summary>
		/// Writes into the bout's card list when enc is null and into the encounter's list
		/// otherwise. Callers pass exactly one of the two. The cards are cleared first, and each
		/// new card is numbered by the list count.
		/// </summary>
		void LoadPenaltyCards( XElement boutElement , Bout bout , TeamEncounterBase enc , Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap )
		{
			List< PenaltyCard > cards;
			if ( enc == null ) {
				cards = bout.GetPrivateField<List<PenaltyCard>>( "m_cards" );
			}
			else {
				cards = enc.GetPrivateField<List<PenaltyCard>>( "m_cards" );
			}
			cards.Clear();

			IEnumerable< XElement > cardEls = XmlUtil.GetOptionalList( boutElement , "PenaltyCard" );
			foreach ( XElement cardEl in cardEls ) {
				long fencerID = XmlUtil.GetLong( cardEl , "fencerID" , true );
				long refID = XmlUtil.GetLong( cardEl , "refereeID" , true );
				string reason = XmlUtil.GetString( cardEl , "reason" , true );
				CardType cardType = XmlUtil.GetEnum< CardType >( cardEl , "card" , true );

				Person fencer = null;
				// The card's fencer is found by scanning every EventFencer of every competitor in
				// this event until the first whose Fencer.ID matches. Cards whose fencer is not
				// found are dropped.
				foreach ( Competitor comp in compMap.Values ) {
					if ( fencer != null ) { break; }
					foreach ( EventFencer evf in comp.EventFencers ) {
						if ( evf.Fencer.ID == fencerID ) {
							fencer = evf.Fencer;
							break;
						}
					}
				}
				if ( fencer != null ) {
					Referee r;
					// An unknown referee id does not throw. TryGetValue leaves r null and the card
					// is created without a referee.
					refMap.TryGetValue( refID , out r );
					cards.Add( new PenaltyCard( bout , enc , cards.Count , fencer , r , cardType , reason ) );
				}
			}
		}

		/// <summary>
		/// Creates the standard team match and attaches it through the bout's SetTeamMatch, then
		/// assigns six fencer slots and four alternates and rebuilds the encounters. Files
		/// containing RightFencerIndex1 identify fencers by position in each team's EventFencers.
		/// Other files use person IDs, resolved through extDB and matched against the combined list
		/// of both teams' fencers.
		/// </summary>
		void LoadTeamMatch( Bout bout , XElement matchEl , Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];
			TeamMatch match = new TeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetTeamMatch", match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );

			// RightIs123 defaults to true when the right team is the bout's Competitor1. For
			// example, Competitor1 with ID 12 and a TeamRightID of 12 gives true.
			bool right123 = XmlUtil.GetOptionalBool( matchEl , "RightIs123" , bout.Competitor1 != null && ( rtID == bout.Competitor1.ID ) , false );
			match.RightIs123 = right123;
			match.DidSideDraw = XmlUtil.GetOptionalBool( matchEl , "DidSideDraw" , false , false );
			match.OrderRequestedLeft = XmlUtil.GetOptionalBool( matchEl , "OrderReqLeft" , false , false );
			match.OrderRequestedRight = XmlUtil.GetOptionalBool( matchEl , "OrderReqRight" , false , false );

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );

			bool hasIndexes = XmlUtil.HasElement( matchEl , "RightFencerIndex1" );
			if ( hasIndexes ) {
				int index1 = XmlUtil.GetInt( matchEl , "RightFencerIndex1" , false );
				int index2 = XmlUtil.GetInt( matchEl , "RightFencerIndex2" , false );
				int index3 = XmlUtil.GetInt( matchEl , "RightFencerIndex3" , false );
				int indexAlt = XmlUtil.GetInt( matchEl , "RightFencerIndexAlt" , false );
				int indexAlt2 = XmlUtil.GetOptionalInt( matchEl , "RightFencerIndexAlt2" , -1 , false );
				int indexR1 = XmlUtil.GetInt( matchEl , "LeftFencerIndex1" , false );
				int indexR2 = XmlUtil.GetInt( matchEl , "LeftFencerIndex2" , false );
				int indexR3 = XmlUtil.GetInt( matchEl , "LeftFencerIndex3" , false );
				int indexRAlt = XmlUtil.GetInt( matchEl , "LeftFencerIndexAlt" , false );
				int indexRAlt2 = XmlUtil.GetOptionalInt( matchEl , "LeftFencerIndexAlt2" , -1 , false );

				// right123 decides which team fills slots 1 to 3. When true, the right team's
				// three indexes go to slots 1 to 3 and the left team's to slots 4 to 6; otherwise
				// the sides swap.
				if ( right123 ) {
					match.SetPrivateField<EventFencer>( "m_fencer1" , teamRight.EventFencers.ElementAtOrDefault( index1 ) );
					match.SetPrivateField<EventFencer>( "m_fencer2" , teamRight.EventFencers.ElementAtOrDefault( index2 ) );
					match.SetPrivateField<EventFencer>( "m_fencer3" , teamRight.EventFencers.ElementAtOrDefault( index3 ) );
					match.SetPrivateField<EventFencer>( "m_fencer4" , teamLeft.EventFencers.ElementAtOrDefault( indexR1 ) );
					match.SetPrivateField<EventFencer>( "m_fencer5" , teamLeft.EventFencers.ElementAtOrDefault( indexR2 ) );
					match.SetPrivateField<EventFencer>( "m_fencer6" , teamLeft.EventFencers.ElementAtOrDefault( indexR3 ) );
				}
				else {
					match.SetPrivateField<EventFencer>( "m_fencer1" , teamLeft.EventFencers.ElementAtOrDefault( indexR1 ) );
					match.SetPrivateField<EventFencer>( "m_fencer2" , teamLeft.EventFencers.ElementAtOrDefault( indexR2 ) );
					match.SetPrivateField<EventFencer>( "m_fencer3" , teamLeft.EventFencers.ElementAtOrDefault( indexR3 ) );
					match.SetPrivateField<EventFencer>( "m_fencer4" , teamRight.EventFencers.ElementAtOrDefault( index1 ) );
					match.SetPrivateField<EventFencer>( "m_fencer5" , teamRight.EventFencers.ElementAtOrDefault( index2 ) );
					match.SetPrivateField<EventFencer>( "m_fencer6" , teamRight.EventFencers.ElementAtOrDefault( index3 ) );
				}
				// ElementAtOrDefault returns null for an out-of-range index, so the -1 default for
				// an absent second alternate leaves that slot empty.
				match.SetPrivateField<EventFencer>( "m_fencerRightAlt" , teamRight.EventFencers.ElementAtOrDefault( indexAlt ) );
				match.SetPrivateField<EventFencer>( "m_fencerLeftAlt" , teamLeft.EventFencers.ElementAtOrDefault( indexRAlt ) );
				match.SetPrivateField<EventFencer>( "m_fencerRightAlt2" , teamRight.EventFencers.ElementAtOrDefault( indexAlt2 ) );
				match.SetPrivateField<EventFencer>( "m_fencerLeftAlt2" , teamLeft.EventFencers.ElementAtOrDefault( indexRAlt2 ) );
			}
			else {
				long fen1ID = XmlUtil.GetLong( matchEl , "Fencer1ID" , false );
				long fen2ID = XmlUtil.GetLong( matchEl , "Fencer2ID" , false );
				long fen3ID = XmlUtil.GetLong( matchEl , "Fencer3ID" , false );
				long fen4ID = XmlUtil.GetLong( matchEl , "Fencer4ID" , false );
				long fen5ID = XmlUtil.GetLong( matchEl , "Fencer5ID" , false );
				long fen6ID = XmlUtil.GetLong( matchEl , "Fencer6ID" , false );
				long fenAR1ID = XmlUtil.GetLong( matchEl , "FencerAltRight1ID" , false );
				long fenAR2ID = XmlUtil.GetLong( matchEl , "FencerAltRight2ID" , false );
				long fenAL1ID = XmlUtil.GetLong( matchEl , "FencerAltLeft1ID" , false );
				long fenAL2ID = XmlUtil.GetLong( matchEl , "FencerAltLeft2ID" , false );
				
				// Each slot gets the first EventFencer from either team whose person equals the
				// extDB person for that ID, or null if none matches.
				match.SetPrivateField<EventFencer>( "m_fencer1" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen1ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencer2" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen2ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencer3" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen3ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencer4" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen4ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencer5" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen5ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencer6" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fen6ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencerRightAlt" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fenAR1ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencerRightAlt2" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fenAR2ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencerLeftAlt" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fenAL1ID ) ) );
				match.SetPrivateField<EventFencer>( "m_fencerLeftAlt2" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fenAL2ID ) ) );
			}

			List< TeamEncounter > encounters = match.GetPrivateField<List<TeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "TeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				// Encounter numbers are stored zero-based, so a saved num of 1 becomes 0.
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				int rnum = XmlUtil.GetInt( encEl , "RightNum" , false );
				int lnum = XmlUtil.GetInt( encEl , "LeftNum" , false );
				EventFencer right;
				EventFencer left;
				if ( hasIndexes ) {
					int leftIndex = XmlUtil.GetInt( encEl , "LeftFencerIndex" , false );
					int rightIndex = XmlUtil.GetInt( encEl , "RightFencerIndex" , false );
					// ElementAt throws on an out-of-range index. -1 is the only value here that
					// leaves an encounter side empty.
					left = leftIndex == -1 ? null : teamLeft.EventFencers.ElementAt( leftIndex );
					right = rightIndex == -1 ? null : teamRight.EventFencers.ElementAt( rightIndex );
				}
				else {
					long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
					long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
					left = allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) );
					right = allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) );
				}
				TeamEncounter enc = new TeamEncounter( match , num , rnum , lnum , right , left , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				// Passing the encounter sends these cards to its own list rather than the bout's.
				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a mixed-gender team match and attaches it through the bout's
		/// SetMixedGenderTeamMatch. Twelve slots, four starters and two reserves per side, are
		/// resolved from person IDs against the combined fencer list of both teams. RightIs1234
		/// defaults the same way as RightIs123 in LoadTeamMatch. Encounters are zero-based and
		/// carry their own penalty cards.
		/// </summary>
		void LoadMGTeamMatch( Bout bout , XElement matchEl , Dictionary< long , Competitor > compMap ,
			Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			MixedGenderTeamMatch match = new MixedGenderTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetMixedGenderTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );

			match.DidSideDraw = XmlUtil.GetOptionalBool( matchEl , "DidSideDraw" , false , false );
			
			bool right1234 = XmlUtil.GetOptionalBool( matchEl , "RightIs1234" , ( bout.Competitor1 != null ) && ( rtID == bout.Competitor1.ID ) , false );
			match.SetPrivateField<bool>( "m_bRight1234" , right1234 );
			long m1ID = XmlUtil.GetLong( matchEl , "FencerM1ID" , false );
			long m2ID = XmlUtil.GetLong( matchEl , "FencerM2ID" , false );
			long f3ID = XmlUtil.GetLong( matchEl , "FencerF3ID" , false );
			long f4ID = XmlUtil.GetLong( matchEl , "FencerF4ID" , false );
			long mr12ID = XmlUtil.GetLong( matchEl , "FencerMRes12ID" , false );
			long fr34ID = XmlUtil.GetLong( matchEl , "FencerFRes34ID" , false );
			long m5ID = XmlUtil.GetLong( matchEl , "FencerM5ID" , false );
			long m6ID = XmlUtil.GetLong( matchEl , "FencerM6ID" , false );
			long f7ID = XmlUtil.GetLong( matchEl , "FencerF7ID" , false );
			long f8ID = XmlUtil.GetLong( matchEl , "FencerF8ID" , false );
			long mr56ID = XmlUtil.GetLong( matchEl , "FencerMRes56ID" , false );
			long fr78ID = XmlUtil.GetLong( matchEl , "FencerFRes78ID" , false );
			match.SetPrivateField<EventFencer>( "m_fencerM1" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( m1ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerM2" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( m2ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerF3" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f3ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerF4" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f4ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerMRes12" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( mr12ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerFRes34" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fr34ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerM5" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( m5ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerM6" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( m6ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerF7" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f7ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerF8" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f8ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerMRes56" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( mr56ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerFRes78" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( fr78ID ) ) );

			List< MixedGenderTeamEncounter > encounters = match.GetPrivateField<List<MixedGenderTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "MGTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				int rnum = XmlUtil.GetInt( encEl , "RightNum" , false );
				int lnum = XmlUtil.GetInt( encEl , "LeftNum" , false );
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
				
				MixedGenderTeamEncounter enc = new MixedGenderTeamEncounter( match , num , rnum , lnum , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a discrete-bout team match and attaches it through SetDiscreteBoutTeamMatch. Six
		/// fencers and four reserves are resolved from person IDs. Unlike the other match kinds,
		/// encounter scores are BoutScore values built from strings, with an empty string when
		/// absent, and are written into private fields.
		/// </summary>
		void LoadDBTeamMatch( Bout bout , XElement matchEl , Dictionary< long , Competitor > compMap ,
			Dictionary< long , Referee > refMap , ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			DiscreteBoutTeamMatch match = new DiscreteBoutTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetDiscreteBoutTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );

			match.DidSideDraw = XmlUtil.GetOptionalBool( matchEl , "DidSideDraw" , false , false );
			
			bool right123 = XmlUtil.GetOptionalBool( matchEl , "RightIs123" , ( bout.Competitor1 != null ) && ( rtID == bout.Competitor1.ID ) , false );
			match.SetPrivateField<bool>( "m_bRight123" , right123 );
			long f1ID = XmlUtil.GetLong( matchEl , "Fencer1ID" , false );
			long f2ID = XmlUtil.GetLong( matchEl , "Fencer2ID" , false );
			long f3ID = XmlUtil.GetLong( matchEl , "Fencer3ID" , false );
			long f4ID = XmlUtil.GetLong( matchEl , "Fencer4ID" , false );
			long f5ID = XmlUtil.GetLong( matchEl , "Fencer5ID" , false );
			long f6ID = XmlUtil.GetLong( matchEl , "Fencer6ID" , false );
			long r123aID = XmlUtil.GetLong( matchEl , "FencerRes123a" , false );
			long r123bID = XmlUtil.GetLong( matchEl , "FencerRes123b" , false );
			long r456aID = XmlUtil.GetLong( matchEl , "FencerRes456a" , false );
			long r456bID = XmlUtil.GetLong( matchEl , "FencerRes456b" , false );
			match.SetPrivateField<EventFencer>( "m_fencer1" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f1ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer2" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f2ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer3" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f3ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer4" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f4ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer5" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f5ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer6" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f6ID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerRes123a" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r123aID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerRes123b" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r123bID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerRes456a" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r456aID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencerRes456b" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r456bID ) ) );

			List< DiscreteBoutTeamEncounter > encounters = match.GetPrivateField<List<DiscreteBoutTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "DBTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				int rnum = XmlUtil.GetInt( encEl , "RightNum" , false );
				int lnum = XmlUtil.GetInt( encEl , "LeftNum" , false );
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );

				DiscreteBoutTeamEncounter enc = new DiscreteBoutTeamEncounter( match , num , rnum , lnum , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , guid );
				enc.SetPrivateField<BoutScore>( "m_boutScoreLeft" , new BoutScore( XmlUtil.GetOptionalString( encEl , "LeftScore" , "" , false ) ) );
				enc.SetPrivateField<BoutScore>( "m_boutScoreRight" , new BoutScore( XmlUtil.GetOptionalString( encEl , "RightScore" , "" , false ) ) );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a six-weapon team match and attaches it through SetSixWeaponTeamMatch. No fencer
		/// slots are stored on the match; only the IsSetup flag and the encounters are restored.
		/// Each encounter's fencers are resolved from person IDs against both teams.
		/// </summary>
		void LoadSixWeaponTeamMatch( Bout bout , XElement matchEl ,
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap ,
			ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			SixWeaponTeamMatch match = new SixWeaponTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetSixWeaponTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );

			match.IsSetup = XmlUtil.GetOptionalBool( matchEl , "IsSetup" , false , false );
			
			List< SixWeaponTeamEncounter > encounters = match.GetPrivateField<List< SixWeaponTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "SixWeaponTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				int rnum = XmlUtil.GetInt( encEl , "RightNum" , false );
				int lnum = XmlUtil.GetInt( encEl , "LeftNum" , false );
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
				SixWeaponTeamEncounter enc = new SixWeaponTeamEncounter( match , num , rnum , lnum , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a veteran team match with its AgeOrder string and one reserve per age band on each
		/// side, all resolved from person IDs. Its encounters carry an age string and no right or
		/// left bout numbers.
		/// </summary>
		void LoadVetTeamMatch( Bout bout , XElement matchEl , 
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , 
			ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];
			
			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			VetTeamMatch match = new VetTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetVetTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );
			
			match.SetPrivateField<string>( "m_ageOrder" , XmlUtil.GetString( matchEl , "AgeOrder" , false ) );
			long l50ID = XmlUtil.GetLong( matchEl , "V50LeftResID" , false );
			long l60ID = XmlUtil.GetLong( matchEl , "V60LeftResID" , false );
			long l70ID = XmlUtil.GetLong( matchEl , "V70LeftResID" , false );
			long r50ID = XmlUtil.GetLong( matchEl , "V50RightResID" , false );
			long r60ID = XmlUtil.GetLong( matchEl , "V60RightResID" , false );
			long r70ID = XmlUtil.GetLong( matchEl , "V70RightResID" , false );
			match.SetPrivateField<EventFencer>( "m_reserveLeft50" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( l50ID ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveLeft60" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( l60ID ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveLeft70" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( l70ID ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveRight50" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r50ID ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveRight60" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r60ID ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveRight70" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( r70ID ) ) );

			List< VetTeamEncounter > encounters = match.GetPrivateField<List< VetTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "VetTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				string age = XmlUtil.GetString( encEl , "age" , true );
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
				VetTeamEncounter enc = new VetTeamEncounter( match , num , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , age , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a para mixed team match whose order is a required string written into a private
		/// field. Encounters carry only a number, two fencers and scores, plus penalty cards.
		/// </summary>
		void LoadParaMixedTeamMatch( Bout bout , XElement matchEl , 
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , 
			ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			ParaMixedTeamMatch match = new ParaMixedTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetParaMixedTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );
			
			match.SetPrivateField<string>( "m_order" , XmlUtil.GetString( matchEl , "Order" , false ) );

			List< ParaMixedTeamEncounter > encounters = match.GetPrivateField<List< ParaMixedTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "ParaMixedTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
				ParaMixedTeamEncounter enc = new ParaMixedTeamEncounter( match , num , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads a para relay team match with eight slots (A1, A2, B and a reserve on each side)
		/// resolved from person IDs. It then rebuilds the encounters and their penalty cards.
		/// </summary>
		void LoadParaRelayTeamMatch( Bout bout , XElement matchEl , 
			Dictionary< long , Competitor > compMap , Dictionary< long , Referee > refMap , 
			ExternalDatabase extDB )
		{
			long rtID = XmlUtil.GetLong( matchEl , "TeamRightID" , false );
			long ltID = XmlUtil.GetLong( matchEl , "TeamLeftID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team teamRight = (Team) compMap[ rtID ];
			Team teamLeft = (Team) compMap[ ltID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( teamRight.EventFencers );
			allFencers.AddRange( teamLeft.EventFencers );
		
			ParaRelayTeamMatch match = new ParaRelayTeamMatch( teamRight , teamLeft , bout , quickID );
			bout.CallPrivateFunc( "SetParaRelayTeamMatch" , match );

			match.SetPrivateField( "m_encVersion" , XmlUtil.GetOptionalInt( matchEl , "EncVer" , 0 , false ) );
			
			long lA1 = XmlUtil.GetLong( matchEl , "A1LeftID" , false );
			long lA2 = XmlUtil.GetLong( matchEl , "A2LeftID" , false );
			long lB = XmlUtil.GetLong( matchEl , "BLeftID" , false );
			long lRes = XmlUtil.GetLong( matchEl , "ResLeftID" , false );
			long rA1 = XmlUtil.GetLong( matchEl , "A1RightID" , false );
			long rA2 = XmlUtil.GetLong( matchEl , "A2RightID" , false );
			long rB = XmlUtil.GetLong( matchEl , "BRightID" , false );
			long rRes = XmlUtil.GetLong( matchEl , "ResRightID" , false );
			match.SetPrivateField<EventFencer>( "m_a1Left" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( lA1 ) ) );
			match.SetPrivateField<EventFencer>( "m_a2Left" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( lA2 ) ) );
			match.SetPrivateField<EventFencer>( "m_bLeft" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( lB ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveLeft" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( lRes ) ) );
			match.SetPrivateField<EventFencer>( "m_a1Right" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rA1 ) ) );
			match.SetPrivateField<EventFencer>( "m_a2Right" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rA2 ) ) );
			match.SetPrivateField<EventFencer>( "m_bRight" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rB ) ) );
			match.SetPrivateField<EventFencer>( "m_reserveRight" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rRes ) ) );

			List< ParaRelayTeamEncounter > encounters = match.GetPrivateField<List< ParaRelayTeamEncounter>>( "m_encounters" );
			IEnumerable< XElement > encounterEls = XmlUtil.GetList( matchEl, "ParaRelayTeamEncounter" );
			foreach ( XElement encEl in encounterEls ) {
				Guid guid = XmlUtil.GetOptionalGuid( encEl , "guid" , Guid.NewGuid() , true );
				int num = XmlUtil.GetInt( encEl , "num" , true ) - 1;
				long rightID = XmlUtil.GetLong( encEl , "RightFencerID" , false );
				long leftID = XmlUtil.GetLong( encEl , "LeftFencerID" , false );
				ParaRelayTeamEncounter enc = new ParaRelayTeamEncounter( match , num , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( rightID ) ) , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( leftID ) ) , guid );
				enc.ScoreRight = XmlUtil.GetInt( encEl , "RightScore" , false );
				enc.ScoreLeft = XmlUtil.GetInt( encEl , "LeftScore" , false );
				encounters.Add( enc );

				LoadPenaltyCards( encEl , null , enc , compMap , refMap );
			}
		}

		/// <summary>
		/// Loads an ABC team match, whose teams are numbered 1 and 2 rather than right and left. It
		/// reads three fencer slots and a score per slot for each team, plus the NotFenced flags
		/// and the side flag. Unlike the other match loaders, it reads no encounter elements,
		/// penalty cards or version number.
		/// </summary>
		void LoadABCTeamMatch( Bout bout , XElement matchEl , Dictionary< long , Competitor > compMap , ExternalDatabase extDB )
		{
			long t1ID = XmlUtil.GetLong( matchEl , "Team1ID" , false );
			long t2ID = XmlUtil.GetLong( matchEl , "Team2ID" , false );
			int quickID = XmlUtil.GetInt( matchEl , "QuickID" , false );
			Team team1 = (Team) compMap[ t1ID ];
			Team team2 = (Team) compMap[ t2ID ];

			List< EventFencer > allFencers = new List< EventFencer >();
			allFencers.AddRange( team1.EventFencers );
			allFencers.AddRange( team2.EventFencers );
		
			ABCTeamMatch match = new ABCTeamMatch( team1 , team2 , bout , quickID );
			bout.CallPrivateFunc( "SetABCTeamMatch" , match );

			long f1aID = XmlUtil.GetLong( matchEl , "Fencer1AID" , false );
			long f1bID = XmlUtil.GetLong( matchEl , "Fencer1BID" , false );
			long f1cID = XmlUtil.GetLong( matchEl , "Fencer1CID" , false );
			long f2aID = XmlUtil.GetLong( matchEl , "Fencer2AID" , false );
			long f2bID = XmlUtil.GetLong( matchEl , "Fencer2BID" , false );
			long f2cID = XmlUtil.GetLong( matchEl , "Fencer2CID" , false );
			match.SetPrivateField<EventFencer>( "m_fencer1A" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f1aID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer1B" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f1bID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer1C" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f1cID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer2A" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f2aID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer2B" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f2bID ) ) );
			match.SetPrivateField<EventFencer>( "m_fencer2C" , allFencers.FirstOrDefault( ef => ef.Fencer == extDB.GetPerson( f2cID ) ) );
			match.SetPrivateField<BoutScore>( "m_score1A" , new BoutScore( XmlUtil.GetString( matchEl , "Score1A" , false ) ) );
			match.SetPrivateField<BoutScore>( "m_score1B" , new BoutScore( XmlUtil.GetString( matchEl , "Score1B" , false ) ) );
			match.SetPrivateField<BoutScore>( "m_score1C" , new BoutScore( XmlUtil.GetString( matchEl , "Score1C" , false ) ) );
			match.SetPrivateField<BoutScore>( "m_score2A" , new BoutScore( XmlUtil.GetString( matchEl , "Score2A" , false ) ) );
			match.SetPrivateField<BoutScore>( "m_score2B" , new BoutScore( XmlUtil.GetString( matchEl , "Score2B" , false ) ) );
			match.SetPrivateField<BoutScore>( "m_score2C" , new BoutScore( XmlUtil.GetString( matchEl , "Score2C" , false ) ) );
			match.SetPrivateField<bool>( "m_bNotFencedA" , XmlUtil.GetBool( matchEl , "NotFencedA" , false ) );
			match.SetPrivateField<bool>( "m_bNotFencedB" , XmlUtil.GetBool( matchEl , "NotFencedB" , false ) );
			match.SetPrivateField<bool>( "m_bNotFencedC" , XmlUtil.GetBool( matchEl , "NotFencedC" , false ) );
			match.SetPrivateField<bool>( "m_bTeam1OnLeft" , XmlUtil.GetBool( matchEl , "Team1OnLeft" , false ) );
		}
	}
}
