using System;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A single bout in a dual meet match, between a home team fencer and an away team fencer.
    /// </summary>
    public class DualMeetEncounter : FTEntity
    {
        private DualMeetMatch m_match;      // Parent match

        private int m_encIndex;
        private EventFencer m_homeFencer;   // Home team fencer (displayed on left)
        private EventFencer m_awayFencer;   // Away team fencer (displayed on right)

        private string m_awayLet;
        private string m_homeLet;

        private BoutScore m_homeScore = new BoutScore();   // Score of home team fencer
        private BoutScore m_awayScore = new BoutScore();   // Score of away team fencer

        private DateTime m_lastChange = DateTime.UtcNow;

        [UsedImplicitly]
        protected DualMeetEncounter()
        {
        }

        public DualMeetEncounter(DualMeetMatch match, int encIndex, string homeLet, string awayLet, EventFencer homeFencer, EventFencer awayFencer)
        {
            m_match = match;

            m_encIndex = encIndex;
            m_homeLet = homeLet;
            m_awayLet = awayLet;

            m_homeFencer = homeFencer;
            m_awayFencer = awayFencer;
        }

        public virtual DualMeetMatch ParentMatch { get { return m_match; } }

        /// <summary>
        /// EncounterNum is 1-based for display, while the stored index is 0-based.
        /// </summary>
        public virtual int EncounterNum { get { return m_encIndex + 1; } }

        public virtual string HomeLetter { get { return m_homeLet; } }

        public virtual string AwayLetter { get { return m_awayLet; } }

        public virtual EventFencer HomeFencer { get { return m_homeFencer; } set { if (value != m_homeFencer) { m_homeFencer = value; m_lastChange = DateTime.UtcNow; } } }
        public virtual EventFencer AwayFencer { get { return m_awayFencer; } set { if (value != m_awayFencer) { m_awayFencer = value; m_lastChange = DateTime.UtcNow; } } }

        public virtual BoutScore HomeScore {  get { return m_homeScore; }
 // Replacement is decided on VDScore alone; a new score with the same VDScore is ignored and the
 // change stamp is not updated.
 set { if (m_homeScore.VDScore != value.VDScore) { m_homeScore = value; m_lastChange = DateTime.UtcNow; } } }
        public virtual BoutScore AwayScore { get { return m_awayScore; } set { if (m_awayScore.VDScore != value.VDScore) { m_awayScore = value; m_lastChange = DateTime.UtcNow; } } }

        /// <summary>
        /// True if both home/away scores are valid
        /// </summary>
        public virtual bool Completed
        {
            get
            {
                // A bout counts toward the totals only once both sides have a determined score.
                return !m_homeScore.Undetermined && !m_awayScore.Undetermined;
            }
        }

        public virtual DateTime LastChange { get { return m_lastChange; } }
    }
}
