using System.Linq;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Display names of the tables of an elimination tree. With finals notation the last tables
    /// are called final, semifinals and quarterfinals; otherwise every table is named by its size.
    /// A single elimination's second tree is the fence-off for third place.
    /// </summary>
    internal static class TreeTableNameBuilder
    {
        public static string BuildLongName(TreeTable tt, bool bFinalsNotation)
        {
            EliminationTree tree = tt.ParentTree;
            string name = TableName(tt.TableSize, bFinalsNotation, tree.ParentRound.ElimType, tree.TreeNum);
            if (tree.ParentRound.ElimType != EliminationType.SingleElim && !string.IsNullOrEmpty(tree.Name))
                name = tree.Name + " - " + name;
            return name;
        }

        /// <summary>
        /// Name of column tn of a drawn tree: the table whose competitors it shows, or the winner
        /// after the last table.
        /// </summary>
        public static string BuildLongName(ElimTreeViewModel tree, int tn, bool bFinalsNotation)
        {
            int size = tn < tree.NumTables ? tree.GetTableSize(tn) : 1;
            return TableName(size, bFinalsNotation, tree.ElimType, tree.TreeNum);
        }

        /// <summary>
        /// Short name for bout sheets and time marks ("T16", "Final"); bWithTree puts the tree's
        /// name in front.
        /// </summary>
        public static string BuildShortName(EliminationTree tree, int tableNum, bool bFinalsNotation, bool bWithTree)
        {
            int size = tree.Tables.ElementAtOrDefault(tableNum) == null ? 1 : tree.Tables.ElementAtOrDefault(tableNum).TableSize;
            string name = (bFinalsNotation && size <= 4) || size == 1 || (tree.ParentRound.ElimType == EliminationType.SingleElim && tree.TreeNum == 1)
                ? TableName(size, bFinalsNotation, tree.ParentRound.ElimType, tree.TreeNum) : "T" + size;
            return bWithTree && !string.IsNullOrEmpty(tree.Name) ? tree.Name + " " + name : name;
        }

        private static string TableName(int size, bool bFinalsNotation, EliminationType type, int treeNum)
        {
            if (type == EliminationType.SingleElim && treeNum == 1)
                return Strings.TreeTableNameBuilder_FenceOff;
            if (size <= 1)
                return Strings.TreeTableNameBuilder_Gold;
            if (bFinalsNotation)
            {
                if (size == 2)
                    return Strings.TreeTableNameBuilder_Final;
                if (size == 4)
                    return Strings.TreeTableNameBuilder_SemiFinals;
                if (size == 8)
                    return Strings.TreeTableNameBuilder_Quarterfinals;
            }
            return string.Format(Strings.TreeTableNameBuilder_TableOf, size);
        }
    }
}
