/*
 * A view whose one call hands it the tournament's live results URL.
 */
namespace ValneTix.Presenters
{
    public interface ILiveResultsConfigView
    {
        void SetTournamentUrl(string liveUrl);
    }
}
