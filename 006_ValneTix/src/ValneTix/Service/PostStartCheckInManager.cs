using System;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Service.DTO;

namespace ValneTix.Service
{
    /// <summary>
    /// Decides from the event's current round whether changeovers are still allowed for one
    /// competitor. A result of true means registration is closed.
    /// </summary>
    class PostStartCheckInManager : IRoundVisitor
    {
        private readonly FencingEvent m_event;
        private readonly Competitor m_competitor;

        public PostStartCheckInManager(FencingEvent ev, Competitor c)
        {
            m_event = ev;
            m_competitor = c;
        }

        /// <summary>
        /// Evaulates whether we are still allowed to perform a changeover that removes the competitor from the event entirely
        /// as well as unrolling their past bouts.
        /// </summary>
        /// <returns></returns>
        public bool IsRegistrationClosed()
        {
            // Every Visit method returns a boxed bool, which this cast depends on.
            return (bool) m_event.CurrentRound.AcceptVisitor(this);
        }

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return false;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            // If the competitor has been assigned a table with a specific time on it
            // then it is possible they had an expected start on it and have been disqualified.
            var info = pr.GetStripAssignment(m_competitor);
            // A competitor with no strip assignment in this pool round is still open.
            if (info == null)
            {
                return false;
            }
            
            // An assignment without a time falls back to the event's own closed flag.
            if (!info.Item2.HasValue)
            {
                return m_event.IsRegistrationClosed;
            }
            
            // Only the time of day is compared; the date is ignored. For example, with a start of
            // 09:30, 09:30 exactly is still open and 09:31 is closed.
            if (DateTime.Now.TimeOfDay > info.Item2.Value.TimeOfDay)
            {
                return true;
            }

            return false;
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            // DE1 never allowed changeovers, because all competitors are in the DTable.
            // At least only a couple people would be disqualified.
            if (er.RoundNum == 2)
            {
                // Elimination round number 2 stays open. Every other elimination round is closed.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Once results are reached, registration is always closed.
        /// </summary>
        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return true;
        }
    }
}
