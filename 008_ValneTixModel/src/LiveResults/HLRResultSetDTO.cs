/*
 * Publishes an ABC team results set under its tournament: the tournament's result set version, the
 * set's name and ordinal flag, and the Guids of its epee, foil and saber events.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRResultSetDTO : HLRBaseDTO
    {
        public HLRResultSetDTO(ABCTeamResultsSet rs)
            : base(HLR_DTOTypes.kResultSet, rs, rs.ParentTournament)
        {
            ResultSetVersion = rs.ParentTournament.ResultSetVersion;
            Name = rs.Name;
            IsOrdinal = rs.IsOrdinal;
            // All three events must be set, since none is checked for null.
            EpeeEventGuid = rs.EpeeEvent.Guid.ToString("N").ToUpper();
            FoilEventGuid = rs.FoilEvent.Guid.ToString("N").ToUpper();
            SaberEventGuid = rs.SaberEvent.Guid.ToString("N").ToUpper();
        }

        public int ResultSetVersion { get; }

        public string Name { get; }

        public bool IsOrdinal { get; }

        public string EpeeEventGuid { get; }

        public string FoilEventGuid { get; }

        public string SaberEventGuid { get; }
    }
}
