/*
 * Turns an elimination table into a display label, a long one from GetTableName and a short one
 * from GetShortTableName. Both read the table's tree number, the tree's table count and the table
 * size, then branch on the parent round's elimination type. Single elimination builds the label
 * from the size. The repechage and APF types look up a per-tree array of fixed labels, except in
 * the main tree, where only the last few tables have fixed labels and earlier ones fall back to
 * the size. The two methods use the same branching and array shapes, so their arrays must stay
 * aligned tree by tree and table by table.
 */
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    public static class TreeTableNameBuilder
    {
        /// <summary>
        /// Returns the long label for a table. Tree and table numbers index the label arrays
        /// directly from zero, so a number past the end of a row throws IndexOutOfRangeException
        /// rather than producing a default.
        /// </summary>
        public static string GetTableName(TreeTable tt)
        {
            var treeNum = tt.ParentTree.TreeNum;
            var numTables = tt.ParentTree.NumTables;
            var tableSize = tt.TableSize;
            // Every case returns, so an elimination type with no case falls out of the switch to
            // the empty string at the end.
            switch (tt.ParentTree.ParentRound.ElimType)
            {
                case EliminationType.SingleElim:
                    // In single elimination, tree 1 gets this label whatever its size; every other
                    // tree is named by size.
                    if (treeNum == 1) return "Fence-off for Third";
                    // The fixed names for sizes 2 and 4 apply only when the round has no byes.
                    // With byes, a size-4 table reads "Table of 4" and a size-2 table reads "Table
                    // of 2".
                    if (tt.ParentTree.ParentRound.NumByes == 0)
                    {
                        if (tableSize == 2) return "Finals";
                        if (tableSize == 4) return "Semifinals";
                    }
                    return $"Table of {tableSize}";
                case EliminationType.Rep64:
                    {
                        // The outer index is the tree number and the inner index is the table
                        // within that tree; the main tree's row names only its last two tables.
                        var tableNames = new[]
                        {
                            // Tree 0: Main tree
                            new[] { "T64 1/2 (A)", "T64 2/2 (B)", },
                            // Tree 1: Repechage 1
                            new[] { "T64 Rep 1/2 (C)", },
                            // Tree 2: Repechage 2
                            new[] { "T64 Rep 2/2 (D)", },
                            // Tree 3: Repechage 3
                            new[] { "T32 1/3 (E)", "T32 2/3 (F)", "T32 3/3 (G)", },
                            // Tree 4: Repechage 4
                            new[] { "T32 Rep 1/4 (H)", },
                            // Tree 5: Repechage 5
                            new[] { "T32 Rep 2/4 (I)", "T32 Rep 3/4 (J)", },
                            // Tree 6: Repechage 6
                            new[] { "T32 Rep 4/4 (K)", },
                            // Tree 7: Classification
                            new[] { "Quarterfinals", "SemiFinals", "Finals", },
                            // Tree 8: Bronze
                            new[] { "Bronze", },
                        };

                        // In a main tree with more than two tables, the earlier tables are named
                        // by size and the last two map onto row 0. With numTables 5, tables 0 to 2
                        // give "Table of N", table 3 maps to index 0 "T64 1/2 (A)" and table 4
                        // maps to index 1 "T64 2/2 (B)".
                        if (treeNum == 0 && numTables > 2)
                        {
                            if (tt.TableNum < numTables - 2)
                                return $"Table of {tableSize}";
                            else
                                return tableNames[0][tt.TableNum - (numTables - 2)];
                        }
                        // Covers a main tree with at most two tables, where TableNum indexes row 0
                        // directly, and every other tree.
                        return tableNames[treeNum][tt.TableNum];
                    }
                case EliminationType.Rep32:
                    {
                        // Same layout as the Rep64 arrays, but the main tree's row fixes its last
                        // three tables, so the cutoff below is numTables - 3.
                        var tableNames = new[]
                        {
                            // Tree 0: Main tree
                            new[] { "T32 1/3 (A)", "T32 2/3 (B)", "T32 3/3 (C)", },
                            // Tree 1: Repechage 1
                            new[] { "T32 Rep 1/4 (D)", },
                            // Tree 2: Repechage 2
                            new[] { "T32 Rep 2/4 (E)", "T32 Rep 3/4 (F)", },
                            // Tree 3: Repechage 3
                            new[] { "T32 Rep 4/4 (G)", },
                            // Tree 4: Classification
                            new[] { "Quarterfinals", "Semifinals", "Finals", },
                            // Tree 5: Bronze
                            new[] { "Bronze", },
                        };

                        // With numTables 4, table 0 is "Table of N" and tables 1 to 3 map to
                        // indexes 0 to 2, "T32 1/3 (A)" through "T32 3/3 (C)".
                        if (treeNum == 0 && numTables > 3)
                        {
                            if (tt.TableNum < numTables - 3)
                                return $"Table of {tableSize}";
                            else
                                return tableNames[0][tt.TableNum - (numTables - 3)];
                        }
                        return tableNames[treeNum][tt.TableNum];
                    }
                case EliminationType.Rep16:
                    {
                        var tableNames = new[]
                        {
                            // Tree 0: Main tree
                            new[] { "T16 1/2 (A)", "T16 2/2 (B)", },
                            // Tree 1: Repechage 1
                            new[] { "T16 Rep 1/2 (C)", },
                            // Tree 2: Repechage 2
                            new[] { "T16 Rep 2/2 (D)", },
                            // Tree 3: Classification tree
                            new[] { "Quarterfinals", "Semifinals", "Finals", },
                            // Tree 4: Bronze
                            new[] { "Bronze", },
                        };

                        // Same two-table cutoff as Rep64, applied to the shorter Rep16 rows.
                        if (treeNum == 0 && numTables > 2)
                        {
                            if (tt.TableNum < numTables - 2)
                                return $"Table of {tableSize}";
                            else
                                return tableNames[0][tt.TableNum - (numTables - 2)];
                        }
                        return tableNames[treeNum][tt.TableNum];
                    }
                case EliminationType.APF16:
                    // Unlike the repechage types, the main tree row here holds four labels, from
                    // "Table of 16" down to "Finals".
                    var tableNamesTE = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "Table of 16", "Table of 8", "Semifinals", "Finals", },
                        // Tree 1: 9-16 classification tree
                        new[] { "Table of 8 (Pl. 9-16)", "Table of 4 (Pl. 9-12)", "Table of 2 (Pl. 9-10)", },
                        // Tree 2: Bronze match tree
                        new[] { "Bronze", },
                        // Tree 3: 5-8 classification tree
                        new[] { "Table of 4 (Pl. 5-8)", "Table of 2 (Pl. 5-6)", },
                        // Tree 4: 7-8 match tree
                        new[] { "Table of 2 (Pl. 7-8)", },
                        // Tree 5: 11-12 match tree
                        new[] { "Table of 2 (Pl. 11-12)", },
                        // Tree 6: 13-16 classification tree
                        new[] { "Table of 4 (Pl. 13-16)", "Table of 2 (Pl. 13-14)", },
                        // Tree 7: 15-16 match tree
                        new[] { "Table of 2 (Pl. 15-16)", },
                    };

                    // With numTables 6, tables 0 and 1 are named by size, and tables 2 to 5 take
                    // "Table of 16", "Table of 8", "Semifinals" and "Finals" in order, whatever
                    // each table's actual size.
                    if (treeNum == 0 && numTables > 4)
                    {
                        if (tt.TableNum < numTables - 4)
                            return $"Table of {tableSize}";
                        else
                            return tableNamesTE[0][tt.TableNum - (numTables - 4)];
                    }
                    return tableNamesTE[treeNum][tt.TableNum];
                case EliminationType.APF8:
                    // The main tree row holds three labels, so the cutoff below keeps fixed names
                    // for the last three tables of tree 0.
                    var tableNamesRO = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "Table of 8", "Semifinals", "Finals", },
                        // Tree 1: 5-8 classification tree
                        new[] { "Table of 4 (Pl. 5-8)", "Table of 2 (Pl. 5-6)", },
                        // Tree 2: Bronze match tree
                        new[] { "Bronze", },
                        // Tree 3: 7-8 match tree
                        new[] { "Table of 2 (Pl. 7-8)", },
                    };

                    // With numTables 4, table 0 is named by size and tables 1 to 3 read "Table of
                    // 8", "Semifinals" and "Finals".
                    if (treeNum == 0 && numTables > 3)
                    {
                        if (tt.TableNum < numTables - 3)
                            return $"Table of {tableSize}";
                        else
                            return tableNamesRO[0][tt.TableNum - (numTables - 3)];
                    }
                    return tableNamesRO[treeNum][tt.TableNum];
            }
            // Reached only when the elimination type matches no case above.
            return "";
        }

        /// <summary>
        /// Mirrors GetTableName with compact labels, using the same cases, cutoffs and array
        /// shapes, so any table gets a matching short and long label. For example, Rep32 tree 0
        /// with numTables 3 gives "B(16)" here for table 1 and "T32 2/3 (B)" in the long form.
        /// </summary>
        public static string GetShortTableName(TreeTable tt)
        {
            var treeNum = tt.ParentTree.TreeNum;
            var numTables = tt.ParentTree.NumTables;
            var tableSize = tt.TableSize;
            switch (tt.ParentTree.ParentRound.ElimType)
            {
                case EliminationType.SingleElim:
                    // Single elimination tree 1 is labelled "Bronze" here, where the long form
                    // uses "Fence-off for Third".
                    if (treeNum == 1) return "Bronze";
                    if (tt.ParentTree.ParentRound.NumByes == 0)
                    {
                        if (tableSize == 2) return "Final";
                        if (tableSize == 4) return "Semi";
                    }
                    // Size-based fallback, such as "T16" for a 16-fencer table, or "T4" for a
                    // size-4 table in a round with byes.
                    return $"T{tableSize}";
                case EliminationType.Rep64:
                {
                    var tableNames = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "A", "B", },
                        // Tree 1: Repechage 1
                        new[] { "C", },
                        // Tree 2: Repechage 2
                        new[] { "D", },
                        // Tree 3: Repechage 3
                        new[] { "E", "F", "G", },
                        // Tree 4: Repechage 4
                        new[] { "H", },
                        // Tree 5: Repechage 5
                        new[] { "I", "J", },
                        // Tree 6: Repechage 6
                        new[] { "K", },
                        // Tree 7: Classification tree                   
                        new[] { "Quarter", "Semi", "Finals", },
                        // Tree 8: Bronze
                        new[] { "Bronze", },
                    };

                    // With numTables 4, tables 0 and 1 give "T" plus the size, table 2 gives "A"
                    // and table 3 gives "B".
                    if (treeNum == 0 && numTables > 2)
                    {
                        if (tt.TableNum < numTables - 2)
                            return $"T{tableSize}";
                        else
                            return tableNames[0][tt.TableNum - (numTables - 2)];
                    }
                    return tableNames[treeNum][tt.TableNum];
                }
                case EliminationType.Rep32:
                {
                    var tableNames = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "A(32)", "B(16)", "C(8)", },
                        // Tree 1: Repechage 1
                        new[] { "D(16)", },
                        // Tree 2: Repechage 2
                        new[] { "E(16)", "F(8)", },
                        // Tree 3: Repechage 3
                        new[] { "G(8)", },
                        // Tree 4: Classification tree
                        new[] { "Quarter", "Semi", "Final", },
                        // Tree 5: Bronze
                        new[] { "Bronze", },
                    };

                    // Same three-table cutoff as the long Rep32 form.
                    if (treeNum == 0 && numTables > 3)
                    {
                        if (tt.TableNum < numTables - 3)
                            return $"T{tableSize}";
                        else
                            return tableNames[0][tt.TableNum - (numTables - 3)];
                    }
                    return tableNames[treeNum][tt.TableNum];
                }
                case EliminationType.Rep16:
                {
                    var tableNames = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "A(16)", "B(8)", },
                        // Tree 1: Repechage 1
                        new[] { "C(8)", },
                        // Tree 2: Repechage 2
                        new[] { "D(8)", },
                        // Tree 3: Classification tree
                        new[] { "Quarter", "Semi", "Final", },
                        // Tree 4: Bronze
                        new[] { "Bronze", },
                    };

                    if (treeNum == 0 && numTables > 2)
                    {
                        if (tt.TableNum < numTables - 2)
                            return $"T{tableSize}";
                        else
                            return tableNames[0][tt.TableNum - (numTables - 2)];
                    }
                    return tableNames[treeNum][tt.TableNum];
                }
                case EliminationType.APF16:
                    var tableNamesTE = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "T16", "T8", "Semi", "Final", },
                        // Tree 1: 9-16 classification tree
                        new[] { "Pl.9-16", "Pl.9-12", "Pl.9-10", },
                        // Tree 2: Bronze match tree
                        new[] { "Bronze", },
                        // Tree 3: 5-8 classification tree
                        new[] { "Pl.5-8", "Pl.5-6", },
                        // Tree 4: 7-8 match tree
                        new[] { "Pl.7-8", },
                        // Tree 5: 11-12 match tree
                        new[] { "Pl.11-12", },
                        // Tree 6: 13-16 classification tree
                        new[] { "Pl.13-16", "Pl.13-14", },
                        // Tree 7: 15-16 match tree
                        new[] { "Pl.15-16", },
                    };

                    // Same four-table cutoff as the long APF16 form, so the last four main-tree
                    // tables read "T16", "T8", "Semi" and "Final".
                    if (treeNum == 0 && numTables > 4)
                    {
                        if (tt.TableNum < numTables - 4)
                            return $"T{tableSize}";
                        else
                            return tableNamesTE[0][tt.TableNum - (numTables - 4)];
                    }
                    return tableNamesTE[treeNum][tt.TableNum];
                case EliminationType.APF8:
                    var tableNamesRO = new[]
                    {
                        // Tree 0: Main tree
                        new[] { "T8", "Semi", "Final", },
                        // Tree 1: 5-8 classification tree
                        new[] { "Pl.5-8", "Pl.5-6", },
                        // Tree 2: Bronze match tree
                        new[] { "Bronze", },
                        // Tree 3: 7-8 match tree
                        new[] { "Pl.7-8", },
                    };

                    // Same three-table cutoff as the long APF8 form.
                    if (treeNum == 0 && numTables > 3)
                    {
                        if (tt.TableNum < numTables - 3)
                            return $"T{tableSize}";
                        else
                            return tableNamesRO[0][tt.TableNum - (numTables - 3)];
                    }
                    return tableNamesRO[treeNum][tt.TableNum];
            }
            // Empty label for an elimination type with no case.
            return "";
        }
    }
}
