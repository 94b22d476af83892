using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// A round tab whose content is a PoolControl for the same round id.
	/// </summary>
	class PoolRoundTabPage : RoundTabPage
	{
		public PoolRoundTabPage(long roundID, EventPresenter evPres, CommandMap parentMap, IMainView mainView) :
			base(roundID, new PoolControl(roundID, evPres, parentMap, mainView))
		{
		}

		/// <summary>
		/// Selects the pool with the given 1-based number.
		/// </summary>
		public void ShowPool(int poolNum)
		{
			((PoolControl)m_roundControl).ShowPool(poolNum);
		}
	}
}
