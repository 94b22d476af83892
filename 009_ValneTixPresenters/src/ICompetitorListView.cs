using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Competitor list of one event: registration, check-in and teams.
    /// </summary>
    public interface ICompetitorListView : IHasPersonGridView
    {
        void UpdateClubLists();
        void WarnFencerNotFound(string memNum);
        /// <summary>
        /// The view may change fees, notes or membership before it confirms.
        /// </summary>
        bool ConfirmQuickCheckIn(Competitor c, string note, bool bNoMem, bool bRegFee, bool bNeedDOB);
        void UpdateAfterQuickCheckIn(Competitor c, bool bScrollToCompetitor);
        bool WarnFencerAlreadyInEvent(Person p);
        bool ConfirmAddAsCheckedIn();
        void UpdateAfterCompetitorsAdded(List<Competitor> newCompetitors);
        void ShowError(FTErrorCode code);
        bool ConfirmPersistChangesInEvent();
        bool EditTeamDetails(Team t);
        void UpdateTeamAfterEdit(object row);
        void AnnounceLostConnection();
    }
}
