/*
 * A round tab page whose content is an EventResultsControl for the same round ID.
 */
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	class ResultsRoundTabPage : RoundTabPage
	{
		public ResultsRoundTabPage( long roundID,EventPresenter evPres, CommandMap parentMap, IMainView mainView) :
			base(roundID, new EventResultsControl(roundID, evPres, parentMap, mainView))
		{
		}
	}
}
