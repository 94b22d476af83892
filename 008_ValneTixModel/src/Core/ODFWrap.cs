/*
 * Declares enums for document message types and competition phases; both number their members from
 * zero in declaration order.
 */
using System.Xml.Serialization;

namespace ValneTix.Model.Core
{
    public enum ODFDocumentType
    {
        DT_LOCAL_ON,
        DT_LOCAL_OFF,
        DT_KA,
        DT_PARTIC,
        DT_PARTIC_UPDATE,
        DT_PARTIC_TEAMS,
        DT_PARTIC_TEAMS_UPDATE,
        DT_SCHEDULE,
        DT_SCHEDULE_UPDATE,
        DT_RESULT,
        DT_PLAY_BY_PLAY,
        DT_POOL_STANDING,
        DT_CONFIG,
        DT_BRACKETS,
        DT_RANKING,
        DT_MEDALS,
        DT_MEDALLISTS,
        DT_MEDALLISTS_DISCIPLINE,
        DT_PDF
    }

    /// <summary>
    /// None is 0, Pools is 1 and Table256 is 2, down to Final at 9. Table5to8 starts the placement
    /// tables at 10, and Medals ends the list at 14.
    /// </summary>
    public enum ODFPhase
    {
        None,
        Pools,
        Table256,
        Table128,
        Table64,
        Table32,
        Table16,
        Table8,
        Semifinal,
        Final,
        Table5to8,
        Table9to16,
        Table9to12,
        Table13to16,
        Medals
    }
}
