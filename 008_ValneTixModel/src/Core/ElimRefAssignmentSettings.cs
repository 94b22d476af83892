/*
 * A plain settings holder with no defaults and no checks: the flags start false, NumParts starts
 * at zero, and TableSet and RefsUsedLastRound start null, so callers must set every value they
 * rely on.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class ElimRefAssignmentSettings
    {
        public TreeTableSet TableSet
        {
            get; set;
        }

        /// <summary>
        /// Null until assigned, so readers must handle a missing list.
        /// </summary>
        public List<Referee> RefsUsedLastRound
        {
            get; set;
        }

        public int NumParts
        {
            get; set;
        }
        public bool StayOnStrip
        {
            get; set;
        }
        public bool SkipCompletedBouts
        {
            get; set;
        }
        public bool MinimizeClubConflicts
        {
            get; set;
        }
        public bool MinimizeDivisionConflicts
        {
            get; set;
        }
        public bool MinimizeCountryConflicts
        {
            get; set;
        }
        public bool ConflictWithOtherRefs
        {
            get; set;
        }
        public bool FixCrossConflicts
        {
            get; set;
        }
    }
}
