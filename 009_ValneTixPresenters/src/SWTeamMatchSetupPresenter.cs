/*
 * Drives setup of a six-weapon team match. It exposes team and match names plus whether men fence
 * first, and on accept decides who fences the last encounter on each side. The men-first setting
 * comes from the parent event; when it is unset, men-first is treated as false. After the lineup
 * choice, the match is marked set up, the strip, start time and selected referees go onto the
 * parent bout, and everything is persisted in one transaction.
 */
using System;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class SWTeamMatchSetupPresenter : TeamMatchPresenterBase
    {
        #region Fields

        private SixWeaponTeamMatch m_match;
        private string m_matchName;
        private bool m_bReadOnly;
        #endregion

        #region Constructor
        public SWTeamMatchSetupPresenter(ITeamMatchView view, IUnitOfWork existingUOW, SixWeaponTeamMatch match,
                                         string matchName, bool bReadOnly)
            : base(view, existingUOW, match)
        {
            m_match = match;
            m_matchName = matchName;
            m_bReadOnly = bReadOnly;
        }
        #endregion

        #region Public methods
        public SixWeaponTeamMatch TypedMatch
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

        public bool MenFirst
        {
            get
            {
                return m_match.ParentBout.ParentRound.ParentEvent.SixWeaponMenFirst.HasValue 
                    ? m_match.ParentBout.ParentRound.ParentEvent.SixWeaponMenFirst.Value 
                    : false;
            }
        }

        public void OnAcceptChanges(bool bLeftReserveIsFencing,
                                    bool bRightReserveIsFencing,
                                    string stripNum, DateTime? startTime)
        {
            if (!m_bReadOnly)
            {
                // Only the last encounter changes. With men first, its default fencers are the
                // female epee fencers, otherwise the male epee fencers, and a side whose reserve
                // is fencing gets its reserve instead. Example: men first, left reserve fencing
                // and right not gives ReserveLeft against FemaleEpeeRight.
                bool menFirst = MenFirst;
                // Last() throws InvalidOperationException if the match has no encounters.
                SixWeaponTeamEncounter lastEnc = m_match.Encounters.Last();
                if (menFirst)
                {
                    lastEnc.FencerLeft = bLeftReserveIsFencing ? m_match.ReserveLeft: m_match.FemaleEpeeLeft;
                    lastEnc.FencerRight = bRightReserveIsFencing ? m_match.ReserveRight : m_match.FemaleEpeeRight;
                }
                else
                {
                    lastEnc.FencerLeft = bLeftReserveIsFencing ? m_match.ReserveLeft : m_match.MaleEpeeLeft;
                    lastEnc.FencerRight = bRightReserveIsFencing ? m_match.ReserveRight : m_match.MaleEpeeRight;
                }
            }

            // IsSetup is set even in read-only mode, where the lineup was left untouched.
            m_match.IsSetup = true;
            m_match.ParentBout.StripNum = stripNum;
            m_match.ParentBout.StartTime = startTime;

            m_match.ParentBout.Referee1 = SelectedReferee1;
            m_match.ParentBout.Referee2 = SelectedReferee2;
            m_match.ParentBout.Referee3 = SelectedReferee3;
            m_match.ParentBout.Referee4 = SelectedReferee4;

            ISWTeamMatchRepository repo = GetRepository<ISWTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            repo.Persist(UnitOfWork, m_match);
            UnitOfWork.EndTransaction();
        }
        #endregion
    }
}
