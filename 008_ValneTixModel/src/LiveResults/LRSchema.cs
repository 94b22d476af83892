/*
 * Plain data types with public fields and no behaviour describe a tournament's live results:
 * tournaments, events, rounds, check-in, formats, seeding, strip assignments, pools, elimination
 * trees and final results. Objects link in two ways: by string identifiers such as EventIDs,
 * RoundIDs, TournamentID and EventID, and by nested arrays of child objects. Several competitor
 * types inherit the name, club, division and country fields of LRCompetitor, so code taking an
 * LRCompetitor accepts referees and check-in, seeding, pool and result competitors. With no
 * constructors, arrays and references start null, numbers zero and DateTime fields
 * DateTime.MinValue until a caller sets them.
 */
using System;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// Events are listed only by string ID in EventIDs, not as objects, so reaching an event needs
    /// a lookup keyed by those IDs.
    /// </summary>
    public class LRTournament
    {
        public string Name;
        public string Location;
        public string Authority;
        public DateTime StartDate;
        public DateTime EndDate;
        public String FTVersion;
        public string Logo1Image;
        public string Logo1Url;
        public string Logo2Image;
        public string Logo2Url;
        public string[] EventIDs;
    }

    public class LREvent
    {
        public string TournamentID;
        public string Authority;
        public bool   IsUSFA;
        public bool   IsFIE;
        public string Level;
        public string Age;
        public string Gender;
        public string Weapon;
        public string Type;
        public string Chair;
        public string AltName;
        public DateTime DateAndTime;
        /// <summary>
        /// Nullable so it can stay empty when no finish time exists, unlike DateAndTime, which
        /// falls back to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? FinishedAt;
        /// <summary>
        /// These status flags are independent bools, and nothing in the type keeps them consistent.
        /// For example, IsFinished true with IsStarted false can be stored.
        /// </summary>
        public bool IsStarted;
        public bool IsFinished;
        public bool HasRSF;
        public bool IsCheckingIn;
        public bool IsFencingPools;
        public bool IsFencingDEs;
        /// <summary>
        /// Rounds are referenced by ID. Each LRRound carries EventID and TournamentID pointing back
        /// up the hierarchy.
        /// </summary>
        public string[] RoundIDs;
    }

    public class LRRound
    {
        public string EventID;
        public string TournamentID;
        public int RoundNum;
        public string Type;
        public bool HasStripsByName;
        public bool HasStripsByClub;
    }

    public class LRCompetitor
    {
        public string Name;
        public string Club1;
        public string Club2;
        public string Division;
        public string Country;
    }

    /// <summary>
    /// Adds no fields. It shares LRCompetitor's data but stays a distinct type, so referee arrays
    /// cannot be mixed up with competitor arrays.
    /// </summary>
    public class LRReferee : LRCompetitor
    {
    }
    
    public class LRCheckInList
    {
        public string TournamentID;
        public bool IsUSFA;
        public bool IsFIE;
        /// <summary>
        /// These counts are stored apart from Competitors and are not computed from it, so they
        /// match the array only if the producer keeps them in step.
        /// </summary>
        public int  NumComps;
        public int  NumCheckedIn;
        public int  NumScratched;
        public int  NumAbsent;
        public bool ShowClubCol;
        public bool ShowDivisionCol;
        public bool ShowCountryCol;
        public LRCheckInCompetitor[] Competitors;
    }

    public class LRCheckInCompetitor : LRCompetitor
    {
        /// <summary>
        /// Free text. No enumeration restricts the allowed values.
        /// </summary>
        public string Status;
    }

    public class LREventFormat
    {
        public string TournamentID;
        public int NumCompetitors;
        public LRRoundFormat[] RoundFormats;
    }

    public class LRRoundFormat
    {
        public int RoundNum;
        public string RoundType;
        public int RandomizePairsStartSeed;
        public int RandomizePairsEndSeed;
        public int NumByes;
        public int NumCompsInRound;
        /// <summary>
        /// Both format objects are declared, and nothing ties which one is set to RoundType, so
        /// either may be null.
        /// </summary>
        public LRPoolRoundFormat PoolRoundFormat;
        public LRElimRoundFormat ElimRoundFormat;
    }

    public class LRPoolRoundFormat
    {
        public int NumToPromote;
        public int NumToCombine;
        public int NumPoolSize1;
        public int NumPoolSize2;
        public int PoolSize1;
        public int PoolSize2;
    }
    
    public class LRElimRoundFormat
    {
        public bool CompleteTableau;
        public int  TableSize;
        public int  DETo;
        public bool FenceOff;
        public int  RepSize;
        public int  APFSize;
    }
    
    public class LRPrelimSeeding
    {
        public string TournamentID;
        public bool IsUSFA;
        public bool IsFIE;
        public bool IsTeamEvent;
        public bool ShowClubCol;
        public bool ShowDivisionCol;
        public bool ShowCountryCol;
        public bool ShowRating;
        public bool ShowTeamPoints;
        public bool ShowTeamRank;
        public string PrimaryPointList;
        public string SecondaryPointList;
        public LRPrelimSeedCompetitor[] Competitors;
    }
    
    public class LRPrelimSeedCompetitor : LRCompetitor
    {
        public string Seed;
        public string Rating;
        public float  Rank1;
        public float  Rank2;
        public float  TeamRank;
        public float  TeamPoints;
        /// <summary>
        /// LRTeamMember does not inherit LRCompetitor, so team members carry only a name, rating
        /// and two ranks, with no club or country.
        /// </summary>
        public LRTeamMember[] TeamMembers;
    }
    
    public class LRTeamMember
    {
        public string Name;
        public string Rating;
        public float Rank1;
        public float Rank2;
    }
    
    public class LRRoundSeeding
    {
        public string TournamentID;
        public string EventID;
        public int RoundNum;
        public bool IsUSFA;
        public bool IsFIE;
        public bool IsTeamEvent;
        public bool ShowClubCol;
        public bool ShowDivisionCol;
        public bool ShowCountryCol;
        public bool ShowRating;
        public bool ShowTeamPoints;
        public bool ShowTeamRank;
        public string PrimaryPointList;
        public string SecondaryPointList;
        public LRRoundSeedCompetitor[] Competitors;
    }

    /// <summary>
    /// Inherits seed, rating, ranks and team members from LRPrelimSeedCompetitor, and adds
    /// per-round status flags and the LRPoolResult also used by LRPoolCompetitor.Results.
    /// </summary>
    public class LRRoundSeedCompetitor : LRPrelimSeedCompetitor
    {
        public bool IsExempt;
        public bool IsExcluded;
        public bool IsScratched;
        public bool IsEliminated;
        public LRPoolResult PoolResult;
    }
    
    public class LRStripAssignments
    {
        public string EventID;
        public string TournamentID;
        public int RoundNum;
        public bool IsUSFA;
        public bool IsFIE;
        public bool IsPoolRound;
        public bool ShowTimeCol;
        public LRStripCompetitor[] Competitors;
    }
    
    /// <summary>
    /// Does not inherit LRCompetitor. It has a single Club field instead of Club1 and Club2.
    /// </summary>
    public class LRStripCompetitor
    {
        public string Name;
        public string Club;
        public int PoolNum;
        public string Strip;
        public DateTime? Time;
    }
    
    public class LRPool
    {
        public string   RoundID;
        public string   EventID;
        public string   TournamentID;
        public bool     IsUSFA;
        public bool     IsFIE;
        public int      PoolNum;
        public string   Strip;
        public DateTime? Time;
        /// <summary>
        /// Bouts refer to fencers by the integers Position1 and Position2, not by object
        /// references, so pairing a bout with its competitors goes through these integer fields.
        /// </summary>
        public LRPoolCompetitor[] Competitors;
        public LRReferee[] Referees;
        public LRPoolBout[] Bouts;
    }

    public class LRPoolCompetitor : LRCompetitor
    {
        public int Position;
        public LRPoolResult Results;
    }

    public class LRPoolBout
    {
        public int Position1;
        public int Position2;
        public int Score1;
        public int Score2;
        public string ScoreState1;
        public string ScoreState2;
    }

    public class LRPoolResult
    {
        public int V;
        public float VM;
        public int TS;
        public int TR;
        public int Ind;
    }

    public class LRTree
    {
        public string    RoundID;
        public string    EventID;
        public string    TournamentID;
        public string    ElimType;
        public int       TreeNum;
        public int       StartSize;
        public int       EndSize;
        public int       ActiveSize;
        public bool      IsUSFA;
        public bool      IsFIE;
        /// <summary>
        /// Each table holds its own bouts, so the whole elimination tree nests as tree, then
        /// tables, then bouts.
        /// </summary>
        public LRTreeTable[] Tables;
    }
    
    public class LRTreeTable
    {
        public int TableNum;
        public int TableSize;
        public int NumParts;
        public LRElimBout[] Bouts;
    }
    
    public class LRElimBout
    {
        public int        BoutNum;
        public string     Strip;
        public DateTime?  StartTime;
        public string     TopSeed;
        public bool       TopBye;
        /// <summary>
        /// Typed as the base LRCompetitor. A bye is marked by TopBye, a separate flag, and is not
        /// inferred from this field.
        /// </summary>
        public LRCompetitor TopCompetitor;
        public string     BottomSeed;
        public bool       BottomBye;
        public LRCompetitor BottomCompetitor;
        public string     Score;
        public string     WDXReason;
        /// <summary>
        /// The winner is given as a seed string plus the WinnerIsTop and WinnerIsBye flags, not as
        /// a competitor reference, so finding the winning competitor means checking those flags
        /// against the top and bottom slots.
        /// </summary>
        public string     WinnerSeed;
        public bool       WinnerIsBye;
        public bool       WinnerIsTop;
        public LRReferee[]  Referees;
    }

    public class LRResults
    {
        public string TournamentID;
        public string EventID;
        public bool   IsUSFA;
        public bool   IsFIE;
        public bool   IsTeamEvent;
        public bool   IsQualifier;
        public string EventClass;
        public bool   IsFinal;
        public bool   ShowClubCol;
        public bool   ShowDivisionCol;
        public bool   ShowCountryCol;
        public LRResultCompetitor[] Competitors;
    }

    public class LRResultCompetitor : LRCompetitor
    {
        /// <summary>
        /// Place, Rating, Earned and QualFor are strings, so no numeric ordering is imposed here.
        /// </summary>
        public string Place;
        public string Rating;
        public string Earned;
        public string QualFor;
        /// <summary>
        /// Only names are kept here, unlike the LRTeamMember objects used in seeding.
        /// </summary>
        public string[] TeamMembers;
        /// <summary>
        /// Boolean is the same type as bool, so these flags behave exactly like the bool fields
        /// elsewhere.
        /// </summary>
        public Boolean IsExcluded;
        public Boolean IsScratched;
    }
}
