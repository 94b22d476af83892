namespace ValneTix.Presenters
{
    /// <summary>
    /// Base of the presenters of one round of an event. Each command opens its own unit of work.
    /// </summary>
    public abstract class RoundPresenter : SimplePresenter
    {
        protected long m_roundID;
        protected EventPresenter m_evPres;

        protected RoundPresenter(long roundID, EventPresenter evPres)
        {
            m_roundID = roundID;
            m_evPres = evPres;
        }
    }
}
