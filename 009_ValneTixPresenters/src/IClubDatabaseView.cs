using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IClubDatabaseView
    {
        /// <summary>
        /// Opens the club editor; clubID is the club edited, or the new club's ID on return.
        /// </summary>
        bool EditClubDetails(ref long clubID);
        void AddClub(FencingClub fc);
        void UpdateClub(FencingClub fc);
        /// <summary>
        /// Returns the pair to merge (from, to), or null when the user cancels.
        /// </summary>
        FencingClub[] SelectMergeClubs(List<FencingClub> allClubs);
        bool ConfirmMerge(FencingClub mergeFrom, FencingClub mergeTo);
        bool ShowMergeClubs(FencingClub mergeFrom, FencingClub mergeTo);
    }
}
