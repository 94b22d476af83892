/*
 * Converts a team roster entry into its rank-or-points value and an array with one fencer record
 * per rostered fencer, in roster order. Each fencer record gets the event, so its optional fields
 * follow that event's settings.
 */
using ValneTix.Model.Core;
using System.Linq;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "Team", Namespace = "http://www.valnetix.com")]
public class TeamDTO
{
    [DataMember] public float TeamRankOrPoints { get; set; }

    [DataMember] public TeamFencerDTO[] TeamFencers { get; set; }

    public TeamDTO(TeamRosterTeam t, FencingEvent ev)
    {
        TeamRankOrPoints = t.RankOrPoints;
        TeamFencers = new TeamFencerDTO[t.Fencers.Count()];
        for (int i = 0; i < t.Fencers.Count(); i++)
        {
            TeamRosterFencer f = t.Fencers.ElementAt(i);
            TeamFencers[i] = new TeamFencerDTO(f, ev);
        }
    }
}
