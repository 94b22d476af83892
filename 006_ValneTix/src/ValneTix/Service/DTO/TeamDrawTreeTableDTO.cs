/*
 * Identifies a table within an elimination tree. It records the tree's ID and number, the table's
 * own number and size, and how many tables the tree has, so clients can place the table without
 * the whole tree.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO;

[DataContract(Name = "TeamDrawTreeTable", Namespace = "http://www.valnetix.com")]
public class TeamDrawTreeTableDTO
{
    [DataMember] public long TreeID { get; set; }

    [DataMember] public int TableSize { get; set; }

    [DataMember] public int TreeNum { get; set; }

    [DataMember] public int TableNum { get; set; }

    [DataMember] public int NumTreeTables { get; set; }

    [UsedImplicitly]
    public TeamDrawTreeTableDTO()
    {
    }

    public TeamDrawTreeTableDTO(TreeTable tt)
    {
        TreeID = tt.ParentTree.ID;
        TableSize = tt.TableSize;
        TreeNum = tt.ParentTree.TreeNum;
        TableNum = tt.TableNum;
        NumTreeTables = tt.ParentTree.NumTables;
    }
}
