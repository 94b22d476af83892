/*
 * Describes one team match for the side draw: both teams and their countries, whether the draw has
 * been done, the strip, time and completion state, and the tree table it belongs to. The
 * constructor picks the team match from one of two bout properties, depending on the event's team
 * type. It then reads everything else through the shared ITeamMatch view.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "TeamDrawTeamMatch", Namespace = "http://www.valnetix.com")]
public class TeamDrawTeamMatchDTO
{
    [DataMember] public long TeamMatchID { get; set; }

    [DataMember] public string TeamRightName { get; set; }

    [DataMember] public string TeamLeftName { get; set; }

    [DataMember] public string TeamRightCountry { get; set; }

    [DataMember] public string TeamLeftCountry { get; set; }

    [DataMember] public bool DidDraw { get; set; }

    [DataMember] public bool RightIs123 { get; set; }

    [DataMember] public string StripNum { get; set; }

    [DataMember] public System.DateTime? Time { get; set; }

    [DataMember] public bool Completed { get; set; }

    [DataMember] public TeamDrawTreeTableDTO ParentTable { get; set; }

    [UsedImplicitly]
    public TeamDrawTeamMatchDTO() { }

    public TeamDrawTeamMatchDTO(EliminationBout bout)
    {
        ITeamMatch match;
        bool rightIs123;
        // Relay events keep the match in TeamMatch and all other team types in
        // DiscreteBoutTeamMatch; reading the wrong one would hit the unset property.
        if (bout.ParentRound.ParentEvent.TeamType == TeamType.Relay)
        {
            match = bout.TeamMatch;
            rightIs123 = bout.TeamMatch.RightIs123;
        }
        else
        {
            match = bout.DiscreteBoutTeamMatch;
            rightIs123 = bout.DiscreteBoutTeamMatch.RightIs123;
        }

        TeamMatchID = match.ID;
        TeamRightName = match.TeamRight.Name;
        TeamLeftName = match.TeamLeft.Name;
        // A team with no country sends an empty string instead of null.
        TeamRightCountry = match.TeamRight.Country?.Abbreviation ?? "";
        TeamLeftCountry = match.TeamLeft.Country?.Abbreviation ?? "";
        // The match counts as drawn once the side draw is recorded or any fencer is placed; either
        // one alone sets DidDraw.
        DidDraw = match.DidSideDraw || match.AnyFencersSet;
        RightIs123 = rightIs123;
        // Strip, time and completion come from the match's own parent bout, not from the bout
        // argument.
        StripNum = match.ParentBout.StripNum;
        Time = match.ParentBout.StartTime;
        Completed = match.ParentBout.Completed;
        // Each match carries its own table record, so matches in the same table repeat the same
        // values.
        ParentTable = new TeamDrawTreeTableDTO(bout.ParentTable);
    }
}
