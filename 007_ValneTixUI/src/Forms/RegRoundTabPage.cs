/*
 * Tab page for one round whose content is a RegRoundControl built from the event presenter, main
 * view and parent command map.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    class RegRoundTabPage : RoundTabPage
    {
        public RegRoundTabPage(
            long roundID,
            EventPresenter evPres,
            CommandMap parentMap,
            IMainView mainView) : base(roundID, new RegRoundControl(evPres,mainView,parentMap))
        {
            
        }
    }
}
