using System;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A class for helping determine the place from a USFA Excel upload file(see section G.14 of the tournament rules
    /// for 2012-13 season).  Note that members are keyed by FencingClub and not Team, since they are based on teams
    /// but decided after the fact.
    /// </summary>
    public class SquadPlaceResult
    {
        public SquadPlaceResult(FencingClub club)
        {
            Club = club;
            // 10000 stands for "did not fence this weapon", so it sorts worse than any real place.
            // Three absent weapons sum to 30000.
            FoilPlace = 10000;
            EpeePlace = 10000;
            SaberPlace = 10000;
        }

        /// <summary>
        /// The club this result corresponds to
        /// </summary>
        public FencingClub Club { get; private set; }

        /// <summary>
        /// The place in foil.  Default is 10,000 (no appearance in the weapon)
        /// </summary>
        public int FoilPlace { get; set; }

        /// <summary>
        /// The place in Epee.  Default is 10,000 (no appearance in the weapon)
        /// </summary>
        public int EpeePlace { get; set; }

        /// <summary>
        /// The place in Saber.  Default is 10,000 (no appearance in the weapon)
        /// </summary>
        public int SaberPlace { get; set; }

        /// <summary>
        /// The final place to be used in the Excel file (from section G.14, last paragraph: "if multiple squads tie for first,
        /// then 2nd place, then all will get credit for the place they finished"
        /// </summary>
        public Seed FinalPlace { get; set; }

        /// <summary>
        /// The sum of the places the squad received in each of its tournament matches, or 30,000 if it has no
        /// finishes.
        /// </summary>
        public int TotalPlace { get { return FoilPlace + EpeePlace + SaberPlace; } }

        /// <summary>
        /// The best place the team finished in in any of its weapons.
        /// </summary>
        public int BestFinish { get { return Math.Min(FoilPlace, Math.Min(EpeePlace, SaberPlace)); } }
    }
}
