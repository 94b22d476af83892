/*
 * Declares enums for score sheet kinds, event level and event tier. None sets explicit values, so
 * each member's number is its declaration position from zero; for example, Open is 0 and DivIA is
 * 6.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;
using ValneTix.Model.LiveResults;

using log4net;

namespace ValneTix.Model.Core
{
    public enum ScoreSheetType
    {
        FifteenTouch,
        TenTouch,
        Best2Of3,
        TeamRelay,
        EightTouch,
        TwelveTouch,
        Best5of9Team,
        SixTouch
    }

    public enum UsfaEventLevel
    {
        Open,
        Unrated,
        EAndUnder,
        DivIII,
        DivII,
        DivI,
        DivIA
    }

    public enum UsfaEventTier
    {
        None,
        Challenger,
        Elite
    }
}
