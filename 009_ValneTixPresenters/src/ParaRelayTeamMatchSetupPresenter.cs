/*
 * Drives setup of a para relay team match. The view gets both teams' names, their fencers sorted
 * by last then first name, and whether each side has an alternate, and on accept it passes back
 * position-to-fencer maps for each side. Those maps become fixed-order lists for the match. The
 * strip, start time and four selected referees are written to the parent bout, and the match is
 * persisted in one transaction. Afterwards the presenter visits the parent bout as an
 * IBoutVisitor, so an elimination bout also has its changes handed to ODFActionManager while a
 * pool bout gets nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class ParaRelayTeamMatchSetupPresenter : TeamMatchPresenterBase, IBoutVisitor
    {
        #region Fields

        private ParaRelayTeamMatch m_match;
        private string m_matchName;
        private bool m_bReadOnly;
        #endregion

        #region Constructor
        public ParaRelayTeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW,
                                                ParaRelayTeamMatch match, string matchName, bool bReadOnly)
            : base(view, existingUOW, match)
        {
            m_match = match;
            m_matchName = matchName;
            m_bReadOnly = bReadOnly;
        }
        #endregion

        #region Public methods
        public ParaRelayTeamMatch TypedMatch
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
        /// An alternate exists when the team has more than 3 members, so 4 members give true and 3
        /// give false.
        /// </summary>
        public bool TeamLeftHasAlternate
        {
            get { return m_match.TeamLeft.NumMembers > 3; }
        }

        public bool TeamRightHasAlternate
        {
            get { return m_match.TeamRight.NumMembers > 3; }
        }

        /// <summary>
        /// The query is deferred, so the sort runs again each time the result is enumerated.
        /// </summary>
        public IEnumerable<EventFencer> TeamLeftFencers
        {
            get
            {
                return from f in m_match.TeamLeft.EventFencers
                orderby f.Fencer.LastName, f.Fencer.FirstName
                select f;
            }
        }

        public IEnumerable<EventFencer> TeamRightFencers
        {
            get
            {
                return from f in m_match.TeamRight.EventFencers
                orderby f.Fencer.LastName, f.Fencer.FirstName
                select f;
            }
        }

        public int GetFencerPosition(EventFencer f)
        {
            return m_match.GetFencerPosition(f);
        }

        public void OnAcceptChanges(Dictionary<string, EventFencer> fensAtPosLeft,
                                    Dictionary<string, EventFencer> fensAtPosRight,
                                    string stripNum, DateTime? startTime)
        {
            // Read-only mode skips only the lineup; bout details and referees are still saved.
            if (!m_bReadOnly)
            {
                m_match.SetupMatch(OrderFencers(fensAtPosLeft),
                                   OrderFencers(fensAtPosRight));
            }
            m_match.ParentBout.StripNum = stripNum;
            m_match.ParentBout.StartTime = startTime;

            m_match.ParentBout.Referee1 = SelectedReferee1;
            m_match.ParentBout.Referee2 = SelectedReferee2;
            m_match.ParentBout.Referee3 = SelectedReferee3;
            m_match.ParentBout.Referee4 = SelectedReferee4;
            m_match.ParentBout.RecordChange(true);

            IParaRelayTeamMatchRepository repo = GetRepository<IParaRelayTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            repo.Persist(UnitOfWork, m_match);
            UnitOfWork.EndTransaction();

            // The visit runs only after the transaction ends, so elimination-bout processing
            // starts only once the match has been persisted.
            m_match.ParentBout.AcceptVisitor(this);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the lineup in the order A1, A2, B, then Res if present, so the list has 3 or 4
        /// entries; a missing A1, A2 or B key throws KeyNotFoundException.
        /// </summary>
        private List<EventFencer> OrderFencers(Dictionary<string, EventFencer> posToFencer)
        {
            List<EventFencer> fencers = new List<EventFencer>();
            fencers.Add(posToFencer["A1"]);
            fencers.Add(posToFencer["A2"]);
            fencers.Add(posToFencer["B"]);
            if (posToFencer.ContainsKey("Res"))
                fencers.Add(posToFencer["Res"]);
            return fencers;
        }

        #endregion

        #region IBoutVisitor Members

        public object VisitPoolBout(PoolBout bout, params object[] args)
        {
            return null;
        }

        public object VisitEliminationBout(EliminationBout bout, params object[] args)
        {
            // The changed elimination bout is registered with ODFActionManager, and the changes
            // are processed right away on this presenter's unit of work.
            ODFActionManager.AddChangedElimBout(bout, true, true, false, false);
            ODFActionManager.ProcessElimBoutChanges(UnitOfWork, null);
            return null;
        }

        #endregion
    }
}
