/*
 * NHibernate custom types that store model enums by their member names rather than numeric values,
 * each an empty subclass of NHibernate's EnumStringType<T> that fixes T to one enum. Having a
 * concrete, non-generic class per enum gives mappings a single type name to refer to. Renaming an
 * enum member changes the stored text, so values already saved under the old name no longer match.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using NHibernate.Type;

namespace ValneTix.Data.UserTypes
{
    /// <summary>
    /// Marked as used so analysis does not flag these empty classes, which have no direct code
    /// reference.
    /// </summary>
    [UsedImplicitly]
    public class WeaponEnumType : EnumStringType<Weapon>
    {
    }

    [UsedImplicitly]
    public class ScoreSheetTypeEnumType : EnumStringType<ScoreSheetType>
    {
    }

    [UsedImplicitly]
    public class WheelchairCategoryEnumType : EnumStringType<WheelchairCategory>
    {
    }

    [UsedImplicitly]
    public class UsfaEventLevelEnumType : EnumStringType<UsfaEventLevel>
    {
    }

    [UsedImplicitly]
    public class UsfaEventTierEnumType : EnumStringType<UsfaEventTier>
    {
    }

    [UsedImplicitly]
    public class GenderMixEnumType : EnumStringType<GenderMix>
    {
    }

    /// <summary>
    /// Maps the ScoreState enum nested inside BoutScore.
    /// </summary>
    [UsedImplicitly]
    public class ScoreStateEnumType : EnumStringType<BoutScore.ScoreState>
    {
    }

    [UsedImplicitly]
    public class CheckInStateEnumType : EnumStringType<CheckInState>
    {
    }

    [UsedImplicitly]
    public class EliminationTypeEnumType : EnumStringType<EliminationType>
    {
    }

    [UsedImplicitly]
    public class FeedItemTypeEnumType : EnumStringType<FeedItemType>
    {
    }

    [UsedImplicitly]
    public class SeedStratTypeEnumType : EnumStringType<SeedStrategyType>
    {
    }

    [UsedImplicitly]
    public class PersonChangeFieldEnumType : EnumStringType<PersonChangeField>
    {
    }

    [UsedImplicitly]
    public class FIEEventTypeEnumType : EnumStringType<FIEEventType>
    {
    }

    [UsedImplicitly]
    public class WDXReasonEnumType : EnumStringType<WDXReason>
    {
    }

    [UsedImplicitly]
    public class AffiliationTypeEnumType : EnumStringType<AffiliationType>
    {
    }

    [UsedImplicitly]
    public class CheckInResultEnumType : EnumStringType<CheckInResult>
    {
    }

    [UsedImplicitly]
    public class DTChangeTypeEnumType : EnumStringType<DTChangeType>
    {
    }

    [UsedImplicitly]
    public class PriorityEnumType : EnumStringType<Priority>
    {
    }

    [UsedImplicitly]
    public class TeamTypeEnumType : EnumStringType<TeamType>
    {
    }

    [UsedImplicitly]
    public class MatchOrderingEnumType : EnumStringType<MatchOrdering>
    {
    }

    [UsedImplicitly]
    public class VideoOpinionEnumType : EnumStringType<VideoOpinion>
    {
    }

    [UsedImplicitly]
    public class AppealRequestorEnumType : EnumStringType<AppealRequestor>
    {
    }

    /// <summary>
    /// The class name differs from its enum: it maps CardType, so mappings refer to it as
    /// PenaltyCardEnumType.
    /// </summary>
    [UsedImplicitly]
    public class PenaltyCardEnumType : EnumStringType<CardType>
    {
    }

    [UsedImplicitly]
    public class ODFDocumentTypeEnumType : EnumStringType<ODFDocumentType>
    {
    }

    [UsedImplicitly]
    public class NoteTypeEnumType : EnumStringType<NoteType>
    {
    }
}
