using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IEditTeamView : IHasPersonGridView
    {
        /// <summary>
        /// Returns the new club's ID, or 0 when cancelled.
        /// </summary>
        long EditNewClub();
        void UpdateClubLists(FencingClub newClub);
        /// <summary>
        /// Asks whether to add a fencer already on another team; bCancel stops the whole add.
        /// </summary>
        bool ConfirmAddFencerAlreadyOnTeam(Person per, out bool bCancel);
        void AddFencersToGrid(List<Person> people);
    }
}
