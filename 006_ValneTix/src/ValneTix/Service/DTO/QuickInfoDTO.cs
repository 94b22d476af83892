/*
 * Bundles an error code with an optional event, pool and elimination bout. Each argument is
 * converted to its DTO only when it is non-null, and a null argument leaves its property null.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "QuickInfo", Namespace = "http://www.valnetix.com")]
    public class QuickInfoDTO
    {
        [DataMember]
        public EventDTO Event { get; private set; }
        [DataMember]
        public PoolDTO Pool { get; private set; }
        [DataMember]
        public ElimBoutDTO ElimBout { get; private set; }
        [DataMember]
        public QuickInfoErrorCode ErrorCode { get; private set; }

        public QuickInfoDTO(FencingEvent ev, PoolData pool, EliminationBout bout, QuickInfoErrorCode errCode)
        {
            // The error code is set even when every other argument is null.
            ErrorCode = errCode;
            if (ev != null)
                Event = new EventDTO(ev);
            if (pool != null)
                Pool = new PoolDTO(pool);
            if (bout != null)
                ElimBout = new ElimBoutDTO(bout);
        }
    }
}
