/*
 * Writes a team bout result into pool data as two directed scores, one for each competitor against
 * the other, and can clear both.
 */
namespace ValneTix.Model.Core {
    public class PoolTeamScoreSetter : ITeamScoreSetter {
        private PoolData m_poolData;
        private IBreakTieResponder m_responder;
        public PoolTeamScoreSetter(PoolData pd,IBreakTieResponder responder)
        {
            m_poolData = pd;
            m_responder = responder;
        }
        /// <summary>
        /// Both directions are cleared first. The method stops with false at the first failed
        /// write, so a failure on the second write leaves the first one stored.
        /// </summary>
        public bool SetScore(Competitor c1,Competitor c2,BoutScore bs1,BoutScore bs2)
        {
            ClearScore(c1,c2);
            if( !m_poolData.SetScore(c1.ID,c2.ID,bs1,m_responder) ) {
                return false;
            }
            if( !m_poolData.SetScore(c2.ID,c1.ID,bs2,m_responder) ) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Passes an empty BoutScore and a null responder for each direction, and ignores what
        /// SetScore returns.
        /// </summary>
        public void ClearScore(Competitor c1,Competitor c2)
        {
            m_poolData.SetScore(c1.ID,c2.ID,new BoutScore(),null);
            m_poolData.SetScore(c2.ID,c1.ID,new BoutScore(),null);
        }
    }
}
