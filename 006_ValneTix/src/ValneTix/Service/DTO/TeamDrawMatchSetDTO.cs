/*
 * Packages an elimination round's ID and elimination type with one table record for each tree
 * table passed in.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "TeamDrawMatchSet", Namespace = "http://www.valnetix.com")]
public class TeamDrawMatchSetDTO
{
    [DataMember] public long RoundID { get; set; }

    [DataMember] public string ElimType { get; set; }

    [DataMember] public TeamDrawTreeTableDTO[] Tables { get; set; }

    [UsedImplicitly]
    public TeamDrawMatchSetDTO()
    {
    }

    public TeamDrawMatchSetDTO(EliminationRound r, List<TreeTable> tables)
    {
        RoundID = r.ID;
        ElimType = r.ElimType.ToString();
        // A null table list becomes an empty array rather than null, so serialized clients always
        // receive a list.
        Tables = tables == null ? ([]) : tables.Select(t => new TeamDrawTreeTableDTO(t)).ToArray();
    }
}
