/*
 * Holds the setup of a para mixed team match. It exposes the team and match names for display and
 * applies the edited order, strip, start time and referees when the user accepts. The match is
 * then persisted through its repository inside one unit-of-work transaction.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System;

namespace ValneTix.Presenters
{
    public class ParaMixedTeamMatchSetupPresenter : TeamMatchPresenterBase
    {
        private ParaMixedTeamMatch m_match;
        private string m_matchName;
        private bool m_bReadOnly;

        public ParaMixedTeamMatchSetupPresenter( ITeamMatchView view, IUnitOfWork existingUOW,
            ParaMixedTeamMatch match, string matchName, bool bReadOnly)
            : base(view, existingUOW, match)
        {
            m_match = match;
            m_matchName = matchName;
            m_bReadOnly = bReadOnly;
        }

        public ParaMixedTeamMatch TypedMatch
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
        /// In read-only mode the fencer order string is ignored. The strip, start time and referees
        /// are still written to the parent bout and saved. A null startTime is stored as given.
        /// </summary>
        public void OnAcceptChanges(string order, string stripNum, DateTime? startTime)
        {
            if (!m_bReadOnly)
            {
                m_match.SetupMatch(order);
            }

            m_match.ParentBout.StripNum = stripNum;
            m_match.ParentBout.StartTime = startTime;
            m_match.ParentBout.Referee1 = SelectedReferee1;
            m_match.ParentBout.Referee2 = SelectedReferee2;
            m_match.ParentBout.Referee3 = SelectedReferee3;
            m_match.ParentBout.Referee4 = SelectedReferee4;
            m_match.ParentBout.RecordChange(true);

            IParaMixedTeamMatchRepository rep = GetRepository<IParaMixedTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            rep.Persist(UnitOfWork, m_match);
            UnitOfWork.EndTransaction();
        }
    }
}
