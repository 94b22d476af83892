/*
 * Wraps an elimination bout as an editable row for referee assignment. The three referee slots are
 * copied out on construction, edited freely, and written back only when UpdateReferees is called,
 * while competitors, strip, time and status are read live from the bout.
 */
using ValneTix.Model.Core;
using System;

namespace ValneTix.Presenters
{
    public class ElimRefAssignmentViewModel
    {
        public ElimRefAssignmentViewModel(EliminationBout bout, TreeTableSet ts)
        {
            Bout = bout;
            // GetBoutIndex counts from zero, so the first bout is shown as 1.
            BoutNum = ts.GetBoutIndex(bout) + 1;
            Referee1 = bout.Referee1;
            Referee2 = bout.Referee2;
            Referee3 = bout.Referee3;
        }
        /// <summary>
        /// Copies the pending referee edits too, so the copy can be changed without touching this
        /// one; both still point to the same bout.
        /// </summary>
        public ElimRefAssignmentViewModel(ElimRefAssignmentViewModel other)
        {
            Bout = other.Bout;
            BoutNum = other.BoutNum;
            Referee1 = other.Referee1;
            Referee2 = other.Referee2;
            Referee3 = other.Referee3;
        }

        public EliminationBout Bout { get; }

        public int BoutNum { get; }

        public Referee Referee1 { get; set; }

        public Referee Referee2 { get; set; }

        public Referee Referee3 { get; set; }

        public Competitor TopCompetitor => Bout.Competitor1;

        public Competitor BottomCompetitor => Bout.Competitor2;

        public string StripNum => Bout.StripNum;

        public DateTime? StartTime => Bout.StartTime;

        public bool HasBye => Bout.BottomBye || Bout.TopBye;

        public bool Completed => Bout.Completed;

        /// <summary>
        /// Writes back only the slots that differ by != and returns true if any did, so callers can
        /// skip saving when nothing changed.
        /// </summary>
        public bool UpdateReferees()
        {
            var changed = false;
            if (Bout.Referee1 != Referee1)
            {
                Bout.Referee1 = Referee1;
                changed = true;
            }
            if (Bout.Referee2 != Referee2)
            {
                Bout.Referee2 = Referee2;
                changed = true;
            }
            if (Bout.Referee3 != Referee3)
            {
                Bout.Referee3 = Referee3;
                changed = true;
            }
            return changed;
        }
    }
}
