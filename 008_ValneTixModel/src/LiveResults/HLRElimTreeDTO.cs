/*
 * Publishes a summary of one elimination tree, with its round as parent: the round's tree version
 * plus the tree's number, start and end sizes and table count.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRElimTreeDTO : HLRBaseDTO
    {
        //--- Construction ---
        public HLRElimTreeDTO(EliminationTree tree, int displayIndex)
            : base(HLR_DTOTypes.kElimTree, tree, tree.ParentRound)
        {
            TreeVersion = tree.ParentRound.TreeVersion;
            TreeNum = tree.TreeNum;
            // The display position is supplied by the caller rather than read from the tree.
            DisplayIndex = displayIndex;
            StartSize = tree.TreeSize;
            EndSize = tree.EndSize;
            NumTables = tree.NumTables;
        }

        #region Public properties (DTO fields)
        public int TreeVersion { get; }

        public int TreeNum { get; }

        public int DisplayIndex { get; }

        public int StartSize { get; }

        public int EndSize { get; }

        public int NumTables { get; }
        #endregion
    }
}
