/*
 * Holds one competitor's entry in a published pool: Guid, version, position and withdrawal reason.
 */
namespace ValneTix.Model.LiveResults
{
    public class HLRPoolCompetitor
    {
        public string CompetitorGuid { get; set; }

        public int PoolCompVersion { get; set; }

        public int PoolPosition { get; set; }

        public string WDXReason { get; set; }
    }
}
