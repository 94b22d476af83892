/*
 * Builds or reloads the strip pre-assignment layout for the round after r, hands it to the view
 * for editing, and stores the result in r.NextRoundStrips as text. A stored layout of the form
 * {type}[tree[tree… is parsed first. Only if that yields no trees is a fresh set of
 * PreAssignStripsElimTree objects built, from the event template or, for registration rounds, from
 * values the view supplies. The view is first asked for the competitor count or registration info,
 * then ShowPreAssignStrips is called. The new layout is written only after ShowPreAssignStrips
 * returns true, though a stored layout that cannot be parsed is cleared to null before that.
 * DERefAssignmentChange is a plain record of one referee slot change on a bout.
 */
using ValneTix.Model.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Presenters
{
    public class DERefAssignmentChange
    {
        public ElimRefAssignmentViewModel Bout { get; set; }
        public int RefNum { get; set; }
        public Referee OldRef { get; set; }
        public Referee NewRef { get; set; }
        public bool Video { get; set; }
    }

    public class AssignNextRoundStripsHelper
    {
        /// <summary>
        /// Returns true when the view accepted the layout and r.NextRoundStrips was updated, and
        /// false when there is nothing to place or the user backed out. A pool round promoting
        /// nobody stops at once.
        /// </summary>
        public bool AssignNextRoundStrips(Round r, int numToPromote, IAssignNextRoundRefStripsView view)
        {
            if (r.RoundType == RoundType.Pool && numToPromote == 0) return false;

            var elimTrees = new List<IEliminationTree>();
            EliminationType eType = EliminationType.SingleElim;
            if (!String.IsNullOrEmpty(r.NextRoundStrips))
            {
                var roundPartMap = r.NextRoundStrips;
                // Text without a leading brace is read as a single-elimination layout, e.g.
                // "T1[T2" becomes "{SingleElim}[T1[T2".
                if (!roundPartMap.StartsWith("{", StringComparison.Ordinal)) roundPartMap = "{" + EliminationType.SingleElim.ToString() + "}[" + r.NextRoundStrips;
                // Splitting on both braces with empty entries removed gives the type name and the
                // "[tree[tree" tail. A type with no trees after it, or extra braces, fails the
                // length check and the layout is rebuilt.
                var parts = roundPartMap.Split(new char[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
                // On a failed parse TryParse resets eType to its default, and the rebuild path
                // below keeps that value unless a template format or the view replaces it.
                if (parts.Length == 2 && Enum.TryParse(parts[0], out eType))
                {
                    foreach (var treeStr in parts[1].Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var tree = PreAssignStripsElimTree.Deserialize(treeStr);
                        if (tree != null)
                        {
                            elimTrees.Add(tree);
                        }
                        else
                        {
                            // One bad tree discards the whole stored layout, so a partial set of
                            // trees is never shown.
                            elimTrees.Clear();
                            break;
                        }
                    }
                }
            }
            if (!elimTrees.Any())
            {
                // The stored text is dropped before any prompting, so it stays null if the user
                // cancels later.
                r.NextRoundStrips = null;
                int numByes = 0;
                bool fenceOff = false;
                int numCompetitors;
                // Registration rounds take no template round format; the view supplies the count,
                // type and fence-off directly.
                if (r.RoundType == RoundType.Registration)
                {
                    (numCompetitors, eType, fenceOff) = view.GetRegRoundPreAssignStripsInfo();
                }
                else
                {
                    var template = EventTemplates.GetEventTemplate(r.ParentEvent.FormatID);
                    if (template != null)
                    {
                        // Template formats are indexed by round number, and ElementAtOrDefault
                        // yields null when there are fewer rounds, which leaves byes at 0 and
                        // eType unchanged.
                        var rf = template.ApplyToEvent(r.ParentEvent, true).ElementAtOrDefault(r.RoundNum);
                        if (rf != null) numByes = rf.NumByes;
                        if (rf is ElimRoundFormat erf)
                        {
                            eType = EliminationType.SingleElim;
                            fenceOff = erf.FenceOff;
                        }
                        if (rf is RepRoundFormat rrf)
                        {
                            // Repechage size picks the layout: 64 and 32 have their own, and any
                            // other size falls back to double elimination.
                            if (rrf.RepSize == 64) eType = EliminationType.Rep64;
                            else if (rrf.RepSize == 32) eType = EliminationType.Rep32;
                            else eType = EliminationType.DoubleElimination;
                            fenceOff = rrf.FenceOff;
                        }
                        if (rf is APFRoundFormat arf)
                        {
                            // Only 16 maps to APF16 and any other size becomes APF8; fence-off is
                            // not read here and stays false.
                            if (arf.APFSize == 16) eType = EliminationType.APF16;
                            else eType = EliminationType.APF8;
                        }
                    }
                    numCompetitors = r.ParentEvent.GetActiveCompetitors(r.RoundNum, false).Count();
                    // Checked before prompting so the view is never asked to size a round with no
                    // active competitors.
                    if (numCompetitors == 0) return false;
                    (numCompetitors, eType) = view.GetNumCompetitorsToPreAssignStrips(numToPromote, r.NumByes, numCompetitors, numByes, eType);
                }
                // This second check covers the registration input and a count of 0 returned by the
                // view.
                if (numCompetitors == 0) return false;

                var wpn = r.ParentEvent.Weapon;
                int initSpacingSec;
                // Spacing in seconds: team events use 45 for foil, 60 for epee and 75 otherwise;
                // individual events use 15 for foil and 20 otherwise, so team sabre gets 75.
                if (r.ParentEvent.Type == EventType.Team) initSpacingSec = wpn == Weapon.Foil ? 45 : (wpn == Weapon.Epee ? 60 : 75);
                else initSpacingSec = wpn == Weapon.Foil ? 15 : 20;
                // Trees get consecutive indices from 0 in the order they are added, and that list
                // order is also the serialized order. The default label shares the
                // single-elimination case, so APF8, APF16 and any other type get that layout.
                switch (eType)
                {
                    case EliminationType.SingleElim:
                    default:
                        var initT = new PreAssignStripsElimTree(0, r.ParentEvent, numCompetitors, initSpacingSec, 2);
                        elimTrees.Add(initT);
                        // Fence-off appends one more tree with 2 competitors and a fixed 20-second
                        // spacing, indexed after the main trees.
                        if (fenceOff)
                        {
                            var fTree = new PreAssignStripsElimTree(1, r.ParentEvent, 2, 20, 2);
                            elimTrees.Add(fTree);
                        }
                        break;
                    case EliminationType.DoubleElimination:
                        // Only the first tree takes the real competitor count; the later ones use
                        // a fixed size of 8, and the last argument is 8 except 2 on the final
                        // tree.
                        var lbDETree = new PreAssignStripsElimTree(0, r.ParentEvent, numCompetitors, initSpacingSec, 8);
                        var wbDE2Tree = new PreAssignStripsElimTree(1, r.ParentEvent, 8, initSpacingSec, 8);
                        var lbDE2Tree = new PreAssignStripsElimTree(2, r.ParentEvent, 8, initSpacingSec, 8);
                        var lbDEFinalsTree = new PreAssignStripsElimTree(3, r.ParentEvent, 8, initSpacingSec, 2);
                        elimTrees.Add(lbDETree);
                        elimTrees.Add(wbDE2Tree);
                        elimTrees.Add(lbDE2Tree);
                        elimTrees.Add(lbDEFinalsTree);
                        if (fenceOff)
                        {
                            var fTree = new PreAssignStripsElimTree(4, r.ParentEvent, 2, 20, 2);
                            elimTrees.Add(fTree);
                        }
                        break;
                    case EliminationType.Rep32:
                        // Same pattern with fixed sizes of 16 and 8 after the first tree, five
                        // trees in all.
                        var lbDE32Tree = new PreAssignStripsElimTree(0, r.ParentEvent, numCompetitors, initSpacingSec, 8);
                        var wbDE32Tree = new PreAssignStripsElimTree(1, r.ParentEvent, 16, initSpacingSec, 16);
                        var wbDE322Tree = new PreAssignStripsElimTree(2, r.ParentEvent, 16, initSpacingSec, 8);
                        var lbDE322Tree = new PreAssignStripsElimTree(3, r.ParentEvent, 8, initSpacingSec, 8);
                        var lbDE32FinalsTree = new PreAssignStripsElimTree(4, r.ParentEvent, 8, initSpacingSec, 2);
                        elimTrees.Add(lbDE32Tree);
                        elimTrees.Add(wbDE32Tree);
                        elimTrees.Add(wbDE322Tree);
                        elimTrees.Add(lbDE322Tree);
                        elimTrees.Add(lbDE32FinalsTree);
                        if (fenceOff)
                        {
                            var fTree = new PreAssignStripsElimTree(5, r.ParentEvent, 2, 20, 2);
                            elimTrees.Add(fTree);
                        }
                        break;
                    case EliminationType.Rep64:
                        // Eight trees: the first takes the real count and passes 32 as its last
                        // argument, and the rest use fixed sizes of 32, 16 and 8.
                        var lbDE64Tree = new PreAssignStripsElimTree(0, r.ParentEvent, numCompetitors, initSpacingSec, 32);
                        var wbDE64Tree1 = new PreAssignStripsElimTree(1, r.ParentEvent, 32, initSpacingSec, 32);
                        var wbDE64Tree2 = new PreAssignStripsElimTree(2, r.ParentEvent, 32, initSpacingSec, 32);
                        var lbDE64Tree2 = new PreAssignStripsElimTree(3, r.ParentEvent, 32, initSpacingSec, 8);
                        var wbDE64FinalTree1 = new PreAssignStripsElimTree(4, r.ParentEvent, 16, initSpacingSec, 16);
                        var wbDE64FinalTree2 = new PreAssignStripsElimTree(5, r.ParentEvent, 16, initSpacingSec, 8);
                        var lbDE64Tree3 = new PreAssignStripsElimTree(6, r.ParentEvent, 8, initSpacingSec, 8);
                        var lbDE64FinalsTree = new PreAssignStripsElimTree(7, r.ParentEvent, 8, initSpacingSec, 2);
                        elimTrees.Add(lbDE64Tree);
                        elimTrees.Add(wbDE64Tree1);
                        elimTrees.Add(wbDE64Tree2);
                        elimTrees.Add(lbDE64Tree2);
                        elimTrees.Add(wbDE64FinalTree1);
                        elimTrees.Add(wbDE64FinalTree2);
                        elimTrees.Add(lbDE64Tree3);
                        elimTrees.Add(lbDE64FinalsTree);
                        if (fenceOff)
                        {
                            var fTree = new PreAssignStripsElimTree(8, r.ParentEvent, 2, 20, 2);
                            elimTrees.Add(fTree);
                        }
                        break;
                }               
            }
            // clear reports that the user asked to wipe the pre-assignment; a false return leaves
            // r.NextRoundStrips as it was set above.
            if (!view.ShowPreAssignStrips(r.ParentEvent, elimTrees, r.ParentEvent.Authority.UseFIERules, eType, out var clear)) return false;

            // An empty string rather than null, but both count as no layout on the next call,
            // which then rebuilds the trees.
            if (clear) r.NextRoundStrips = "";
            else
            {
                // Writes the same {type}[tree[tree… format that is parsed above, using the type
                // that was shown, e.g. {Rep32} followed by five trees, or six with fence-off.
                var map = new StringBuilder();
                map.Append("{" + eType.ToString() + "}");
                foreach (PreAssignStripsElimTree et in elimTrees)
                {
                    map.Append("[");
                    map.Append(et.Serialize());
                }
                r.NextRoundStrips = map.ToString();
            }
            return true;
        }
    }
}
