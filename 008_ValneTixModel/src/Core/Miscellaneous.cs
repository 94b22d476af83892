/*
 * Declares small enums for note kind, priority, weapon, new round kind, person change fields,
 * promotion prediction, video opinion and wheelchair category. None of them assigns explicit
 * values.
 */
using ValneTix.Model.DBSync;
using ValneTix.Model.LiveResults;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public enum NoteType
    {
        Other,
        Medical,
        Coach
    }

    public enum Priority
    {
        Low,
        Medium,
        High
    }

    public enum Weapon
    {
        Foil,
        Epee,
        Saber
    }

    /// <summary>
    /// None is 0, so a default-initialized field of this type reads as None.
    /// </summary>
    public enum NewRoundType
    {
        None,
        Pool,
        SingleElim,
        Repechage,
        AllPlacesFenced
    }

    /// <summary>
    /// Unlike PersonSyncFields, ratings here are split per weapon, so FoilWeaponRating is 11 and
    /// SaberWeaponRating is 13.
    /// </summary>
    public enum PersonChangeField
    {
        Club1,
        Club2,
        Division,
        Country,
        FirstName,
        MiddleName,
        LastName,
        Suffix,
        NickName,
        BirthDate,
        Gender,
        FoilWeaponRating,
        EpeeWeaponRating,
        SaberWeaponRating
    }

    public enum PromotionPrediction
    {
        CertainPromotion,
        LikelyPromotion,
        PossiblePromotion,
        PossibleElimination,
        LikelyElimination
    }

    public enum VideoOpinion
    {
        TouchRight,
        TouchLeft,
        Simultaneous,
        NoTouch,
        Abstain,
        NoEntry
    }

    /// <summary>
    /// None is 0, so default(WheelchairCategory) and an unset field both read as None.
    /// </summary>
    public enum WheelchairCategory
    {
        None,
        Combined,
        A,
        B,
        C
    }
}
