using System.Linq;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Unique identifier for every grid column that we have
    /// </summary>
    internal enum GridColumnID : int
    {
        /// <summary>
        /// None (-1) lies outside every range below, so it can never match a real column.
        /// </summary>
        None = -1,

        // Start from 0 and increment by 1 for each target, mapping onto current configuration
        ColOrdinal0 = 0,
        /// <summary>
        /// ColOrdinal0 to ColOrdinal9 take the values 0 to 9. LastName starts at 10, so at most ten
        /// ordinal columns fit.
        /// </summary>
        ColOrdinal1, ColOrdinal2, ColOrdinal3, ColOrdinal4, ColOrdinal5, ColOrdinal6, ColOrdinal7, ColOrdinal8, ColOrdinal9,

        // Increment by 1 for each entry here
        LastName = 10, Suffix, FirstName, MiddleName, NickName, FullName,
        /// <summary>
        /// LastName through MemberCurrent run from 10 to 19 and end just before WeaponRating = 20.
        /// </summary>
        BirthDate, Gender, MemberNum, MemberCurrent,

        // Additional fields
        BDVerified = 1000, BirthYear, Handedness, ParaCategory,

        // These must be next to each other and in this order
        WeaponRating = 20, Rank1, Rank2,
        /// <summary>
        /// The run continues from 23 to 25 (foil, epee, sabre), in the order the comment above
        /// requires.
        /// </summary>
        FoilWeapRating, EpeeWeapRating, SaberWeapRating,

        PointListName,
        /// <summary>
        /// FoilRank through SaberRefRating take 27 to 32. RefRating and RefCountries follow as 33
        /// and 34, below Division = 40.
        /// </summary>
        FoilRank, EpeeRank, SaberRank, FoilRefRating, EpeeRefRating, SaberRefRating,

        RefRating, RefCountries,

        Division = 40,
        Country = 41,
        /// <summary>
        /// Region is set to 49, after the club block (42 to 48), although it is listed before it.
        /// </summary>
        Region = 49,

        ClubName = 42,
        ClubAbbr = 43,
        Club2Name = 44,
        Club2Abbr = 45,
        ClubDiv = 46,
        ClubLocation = 47,
        ClubMemberNum = 48,

        TeamName = 50,
        TeamPoints = 51,
        TeamMembers = 52,
        TeamWeaponRating = 53,
        TeamWeaponRank = 54,
        TeamCaptain = 55,
        TeamRank = 56,

        // Registration tab
        CheckIn = 60,
        RegPaid = 61,
        EventPaid = 62,
        PreQual = 63,
        Seed = 64,
        Protected = 65,
        RegNotes = 66,
        MaskNumber = 67,
        AlreadyFenced = 68,

        MembershipAuth = 70,
        MembershipNum = 71,
        MembershipExp = 72,

        MembershipType = 75,
        RefExpOrError = 76,

        /// <summary>
        /// Every block from here on has an explicit base (100, 200 and so on), so adding entries
        /// within a block cannot collide with the next one.
        /// </summary>
        Select = 100,
        Edit,
        Delete,
        CheckMem,
        Status,

        // Pool rounds tab
        PoolVictories = 200,
        PoolPercentage,
        PoolTS,
        PoolTR,
        PoolInd,
        PoolStatus,

        // Pool rounds tab
        PoolNumber = 300,
        PoolStripNum,
        PoolTime,
        PoolReferee1,
        PoolReferee2,

        // Elimination rounds tab
        BoutNumber = 400,
        PartitionNumber,
        AssignedStrip,
        BoutTime,
        BoutComp1,
        BoutComp2,
        BoutRef1,
        BoutRef2,
        BoutRef3,
        BoutRef4,
        Table,
        RefOrVideo,

        // Competitor CSV import tab
        ColumnInCsv = 500,
        ColumnDataType,

        // Time down tab
        TimeMarkTime = 600,
        TimeMarkDesc,

        // Results tab
        Place = 700,
        EarnedRating,
        QualifiedFor,

        DTChangeTime = 800,
        DTChangeEvent,
        DTChangeType,

        ID = 900,
        FIEType,
        WheelchairType, // Wheelchair rule type
        IndOrTeam,      // Identifies whether an event is individual or team
        AgeLimit,      // Upper limit on age allowed in event
        Weapon, // Event weapon
        NumComps,
    }
}
