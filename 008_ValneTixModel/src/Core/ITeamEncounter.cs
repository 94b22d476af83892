/*
 * Describes one encounter in a team match as a publishable item. It has left and right fencers,
 * settable integer scores beside read-only bout scores, and a list of penalty cards.
 */
using System.Collections.Generic;
using log4net;

namespace ValneTix.Model.Core
{
    public interface ITeamEncounter : ValneTix.Model.LiveResults.IPublishable
    {
        /// <summary>
        /// Adds a publish flag beside the LastPublish timestamp inherited from IPublishable.
        /// </summary>
        bool NeedsPublish { get; }
        int EncounterNum { get; }

        string AgeCategory { get; }

        int NumRight { get; }
        int NumLeft { get; }
        
        EventFencer FencerRight { get; set; }
        EventFencer FencerLeft { get; set; }

        int ScoreRight { get; set; }
        int ScoreLeft { get; set; }
        BoutScore BoutScoreRight { get; }
        BoutScore BoutScoreLeft { get; }

        IList<PenaltyCard> Cards { get; }

        string GetLeftPosition();
        string GetRightPosition();
    }
}
