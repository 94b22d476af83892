/*
 * Drives setup of one discrete-bout team match. It gives the view both teams' names, members and
 * reserve counts. On accept, it writes fencer positions, strip, start time and the four referees
 * chosen in the base presenter back onto the match and its parent bout, then persists the match in
 * a single transaction. The read-only flag given to the constructor blocks only the change to
 * fencer positions; strip, time and referees are still saved.
 */
using System;
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class DBTeamMatchSetupPresenter : TeamMatchPresenterBase
    {
        #region Fields

        private DiscreteBoutTeamMatch m_match;
        private string m_matchName;
        private bool m_bReadOnly;
        #endregion

        #region Constructor
        public DBTeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW, DiscreteBoutTeamMatch match,
                                         string matchName, bool bReadOnly)
            : base(view, existingUOW, match)
        {
            m_match = match;
            m_matchName = matchName;
            m_bReadOnly = bReadOnly;
        }
        #endregion

        #region Public methods
        public DiscreteBoutTeamMatch TypedMatch
        {
            get { return m_match; }
        }

        public string TeamNameLeft
        {
            get { return m_match.TeamLeft.Name; }
        }

        public string TeamNameRight
        {
            get { return m_match.TeamRight.Name; }
        }

        public string MatchName
        {
            get { return m_matchName; }
        }

        /// <summary>
        /// Reserve count follows team size: 4 members give 1 reserve, 5 give 2, and any other size,
        /// such as 3, gives 0.
        /// </summary>
        public int TeamLeftNumReserves
        {
            get
            {
                switch (m_match.TeamLeft.NumMembers)
                {
                    case 4: return 1;
                    case 5: return 2;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Same size-to-reserve mapping as the left side, applied to the right team.
        /// </summary>
        public int TeamRightNumReserves
        {
            get
            {
                switch (m_match.TeamRight.NumMembers)
                {
                    case 4: return 1;
                    case 5: return 2;
                    default: return 0;
                }
            }
        }

        public IEnumerable<EventFencer> TeamLeftMembers
        {
            get { return m_match.TeamLeft.TeamMembers; }
        }

        public IEnumerable<EventFencer> TeamRightMembers
        {
            get { return m_match.TeamRight.TeamMembers; }
        }

        /// <summary>
        /// Delegates to the match, so the number returned uses the match's own position scheme.
        /// </summary>
        public int GetFencerPosition(EventFencer f)
        {
            return m_match.GetFencerPosition(f);
        }

        /// <summary>
        /// fensAtPos maps each fencer to a position or to null, and bRightIs123 is passed to the
        /// match unchanged; both are ignored when the presenter is read-only.
        /// </summary>
        public void OnAcceptChanges(Dictionary<EventFencer, DiscreteBoutTeamMatch.TeamPositions?> fensAtPos, bool bRightIs123,
                                    string stripNum, DateTime? startTime)
        {
            if (!m_bReadOnly)
            {
                m_match.SetFencerPositions(fensAtPos, bRightIs123);
            }
            m_match.ParentBout.StripNum = stripNum;
            m_match.ParentBout.StartTime = startTime;

            // The four referee slots are copied from the base presenter's current selections, so
            // whatever the view has selected at accept time is what gets saved.
            m_match.ParentBout.Referee1 = SelectedReferee1;
            m_match.ParentBout.Referee2 = SelectedReferee2;
            m_match.ParentBout.Referee3 = SelectedReferee3;
            m_match.ParentBout.Referee4 = SelectedReferee4;

            IDBTeamMatchRepository repo = GetRepository<IDBTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            repo.Persist(UnitOfWork, m_match);
            UnitOfWork.EndTransaction();
        }
        #endregion
    }
}
