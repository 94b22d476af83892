/*
 * Describes a team match between a left and a right team, reached through its parent bout. It
 * hands out encounters by index, lists reserves for each side and returns a fencer's position as
 * an int.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public interface ITeamMatch
    {
        long ID { get; }
        int EncounterVersion { get; }
        int QuickID { get; }
        Bout ParentBout { get; }

        int NumEncounters { get; }
        Team TeamLeft { get; }
        Team TeamRight { get; }

        bool AnyFencersSet { get; }
        bool DidSideDraw { get; }

        IEnumerable<EventFencer> AllReserves { get; }
        IEnumerable<EventFencer> LeftReserves { get; }
        IEnumerable<EventFencer> RightReserves { get; }

        void SetDefaults(bool bRandomSide);
        ITeamEncounter GetEncounter(int index);

        int GetFencerPosition(EventFencer f);
    }
}
