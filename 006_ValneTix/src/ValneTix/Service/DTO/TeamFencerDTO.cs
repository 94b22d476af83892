/*
 * Turns a rostered team fencer into a record whose optional fields depend on the event. Birthdate
 * is sent only for FIE or confederation authorities. Gender is sent only for events that are not
 * mixed; otherwise these fields stay null.
 */
using ValneTix.Model.Core;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "TeamFencer", Namespace = "http://www.valnetix.com")]
public class TeamFencerDTO
{
    [DataMember] public string Name { get; set; }

    [DataMember] public System.DateTime? Birthdate { get; set; }

    [DataMember] public bool? IsMale { get; set; }

    [DataMember] public float RankOrPoints { get; set; }

    [DataMember] public string WeaponOrReserve { get; set; }

    public TeamFencerDTO(TeamRosterFencer f, FencingEvent ev)
    {
        Name = PersonNameBuilder.BuildShort(f.Fencer.Fencer);
        if (ev.Authority.IsFIEOrConfederation)
        {
            Birthdate = f.Fencer.Fencer.BirthDate;
        }

        if (ev.GenderMix != GenderMix.Mixed)
        {
            IsMale = f.Fencer.Fencer.IsMale;
        }

        // Rank takes priority over points. A fencer with rank 3 and 120 points sends 3. If neither
        // is above zero, RankOrPoints stays 0.
        if (f.Rank > 0)
        {
            RankOrPoints = f.Rank;
        }
        else if (f.Points > 0)
        {
            RankOrPoints = f.Points;
        }

        // WeaponOrReserve is sent only for six-weapon events and stays null for every other team type.
        if (ev.TeamType == TeamType.SixWeapon)
        {
            WeaponOrReserve = f.Fencer.WeaponOrReserve;
        }
    }
}
