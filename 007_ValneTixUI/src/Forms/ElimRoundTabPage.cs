using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// A round tab whose content is an EliminationControl for the same round id.
	/// </summary>
	class ElimRoundTabPage : RoundTabPage
	{
		public ElimRoundTabPage(long roundID, EventPresenter evPres, CommandMap parentMap, IMainView mainView) :
			base(roundID, new EliminationControl(roundID, evPres, parentMap, mainView))
		{
		}
	}
}
