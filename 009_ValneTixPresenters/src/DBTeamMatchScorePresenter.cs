/*
 * Scores a team match made of discrete bouts and saves it. The team result is the number of
 * individual bouts each side won. VerifyNoTies is a separate check that SaveChanges does not call
 * itself. SaveChanges first passes the team score to the optional score setter, then copies
 * fencers and bout scores onto the match encounters and the referees onto the parent bout. It then
 * persists the match in one transaction.
 */
using System;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class DBTeamMatchScorePresenter : TeamMatchScorePresenterBase
	{
		private DiscreteBoutTeamMatch m_teamMatch;

		public DBTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, DiscreteBoutTeamMatch match, ITeamScoreSetter ss)
			: base(view, existingUOW, match, ss)
		{
			m_teamMatch = match;
		}

        public DiscreteBoutTeamMatch TypedMatch
		{
			get { return m_teamMatch; }
		}

        /// <summary>
        /// A tie is only rejected when at least one bout has been won. For example, 3 wins to 3
        /// shows the no-ties message and returns false, while 0 to 0 passes because nothing has
        /// been scored yet.
        /// </summary>
        public bool VerifyNoTies(BoutScore[] scoresLeft, BoutScore[] scoresRight)
        {
            int fencerBoutsWonLeft = scoresLeft.Count(s => s.State == BoutScore.ScoreState.Victory);
            int fencerBoutsWonRight = scoresRight.Count(s => s.State == BoutScore.ScoreState.Victory);

            if ((fencerBoutsWonLeft == fencerBoutsWonRight) && (fencerBoutsWonLeft + fencerBoutsWonRight != 0))
            {
                m_view.ShowNoTiesAllowed();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The right team is passed first to the setter. With 5 left wins and 4 right wins, it gets
        /// BoutScore(4,false) for the right and BoutScore(5,true) for the left. If the setter
        /// refuses, this returns false before any encounter or referee is changed.
        /// </summary>
        public bool SaveChanges(EventFencer[] fencersLeft, EventFencer[] fencersRight, BoutScore[] scoresLeft, BoutScore[] scoresRight)
        {
            int fencerBoutsWonLeft = scoresLeft.Count(s => s.State == BoutScore.ScoreState.Victory);
            int fencerBoutsWonRight = scoresRight.Count(s => s.State == BoutScore.ScoreState.Victory);

            if (m_scoreSetter != null)
            {
                if (fencerBoutsWonLeft + fencerBoutsWonRight == 0)
                    m_scoreSetter.ClearScore(Match.TeamRight, Match.TeamLeft);
                else if (!m_scoreSetter.SetScore(Match.TeamRight, Match.TeamLeft,
                                    new BoutScore(fencerBoutsWonRight, fencerBoutsWonRight > fencerBoutsWonLeft),
                                    new BoutScore(fencerBoutsWonLeft, fencerBoutsWonLeft > fencerBoutsWonRight)))
                {
                    return false;
                }
            }

            // The four arrays are read by position in the same order as TypedMatch.Encounters, so
            // each needs at least one entry per encounter.
            int i = 0;
            foreach (DiscreteBoutTeamEncounter enc in TypedMatch.Encounters)
            {
                enc.FencerRight = fencersRight[i];
                enc.FencerLeft = fencersLeft[i];
                // If either side is undetermined, both scores of that encounter are cleared rather
                // than half-set.
                if (scoresLeft[i].Undetermined || scoresRight[i].Undetermined)
                    enc.ClearScores();
                else
                    enc.SetScores(scoresLeft[i], scoresRight[i]);

                ++i;
            }

            Match.ParentBout.Referee1 = SelectedReferee1;
            Match.ParentBout.Referee2 = SelectedReferee2;
            Match.ParentBout.Referee3 = SelectedReferee3;
            Match.ParentBout.Referee4 = SelectedReferee4;

            PersistMatch();

            return true;
        }

		protected override void PersistMatch()
		{
			// The persist is wrapped in its own begin and end on the shared unit of work.
			IDBTeamMatchRepository dtmr = GetRepository<IDBTeamMatchRepository>();
			UnitOfWork.BeginTransaction();
			dtmr.Persist(UnitOfWork, m_teamMatch);
			UnitOfWork.EndTransaction();
		}
    }
}
