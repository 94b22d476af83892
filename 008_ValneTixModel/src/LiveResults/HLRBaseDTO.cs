using ValneTix.Model.Core;
using System;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// Record type names that tag each DTO; they are held in the JsonIgnore'd Type property, so
    /// they never appear in the serialized body.
    /// </summary>
    public static class HLR_DTOTypes
    {
        public static string kTournament = "tournaments";
        public static string kEvent = "events";
        public static string kCompetitor = "competitors";
        public static string kEventFencer = "fencers";
        public static string kRound = "rounds";
        public static string kSeeding = "seeding";
        public static string kResults = "results";
        public static string kEventFormat = "formats";
        public static string kPool = "pools";
        public static string kPoolBout = "poolbouts";
        public static string kElimTree = "elimtrees";
        public static string kElimBout = "elimbouts";
        public static string kReferee = "referees";
        public static string kTeamEncounter = "teamencounters";
        public static string kResultSet = "abcresultsets";
    }

    /// <summary>
    /// This is the base class for all the HLR DTO's (Data Transfer Objects).
    /// The constructors which take an IPublishable object and an IPublishable 
    /// should check if the first object is a null reference and if so specify
    /// that as null. Otherwise specify the appropriate upper case Guid string
    /// </summary>
    public abstract class HLRBaseDTO : IHLR_DTO
    {
        /// <summary>
        /// obj must be non-null because its Guid is read directly; a null parent gives a null
        /// ParentGuid. IDs use format "N": 32 hex digits, no hyphens, upper-cased.
        /// </summary>
        protected HLRBaseDTO(string type, IPublishable obj, IPublishable parent = null)
        {
            Type = type;
            Guid = obj.Guid.ToString("N").ToUpper();
            ParentGuid = (parent == null) ? null : parent.Guid.ToString("N").ToUpper();
            SourceObject = obj;
        }

        public string Guid { get; }

        public string ParentGuid { get; }

        /// <summary>
        /// Type, SourceObject and PublishedAt stay local bookkeeping and are left out of the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Type { get; }

        [Newtonsoft.Json.JsonIgnore]
        public IPublishable SourceObject { get; }

        [Newtonsoft.Json.JsonIgnore]
        public DateTime? PublishedAt { get; set; }
    }
}
