using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IEditPersonView
    {
        /// <summary>
        /// Returns the new club's ID, or 0 when cancelled.
        /// </summary>
        long EditNewClub();
        /// <summary>
        /// clubNum is the club slot (1 or 2) that gets the new club.
        /// </summary>
        void UpdateClubList(FencingClub newClub, int clubNum);
    }
}
