/*
 * Copies a referee's identity, club, division, country and per-weapon ratings into a serializable
 * record. Each missing club, division, country or rating becomes an empty string, so every text
 * field is non-null.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO;

[DataContract(Name = "Referee", Namespace = "http://www.valnetix.com")]
public class RefereeDTO
{
    [DataMember] public long ID { get; set; }

    [DataMember] public string Name { get; set; }

    [DataMember] public string ClubAbbr { get; set; }

    [DataMember] public string DivAbbr { get; set; }

    [DataMember] public string CountryAbbr { get; set; }

    [DataMember] public string FoilRating { get; set; }

    [DataMember] public string EpeeRating { get; set; }

    [DataMember] public string SaberRating { get; set; }

    [UsedImplicitly]
    public RefereeDTO()
    {
    }

    public RefereeDTO(Referee r)
    {
        ID = r.ID;
        // Name uses the full form from PersonNameBuilder.Build, not the short form used in strip
        // assignments.
        Name = PersonNameBuilder.Build(r.Person);
        ClubAbbr = r.Club1 != null ? r.Club1.ShortName : "";
        DivAbbr = r.Division != null ? r.Division.Abbreviation : "";
        CountryAbbr = r.Country != null ? r.Country.Abbreviation : "";
        FoilRating = r.FoilRating != null ? r.FoilRating.StrVal : "";
        EpeeRating = r.EpeeRating != null ? r.EpeeRating.StrVal : "";
        SaberRating = r.SaberRating != null ? r.SaberRating.StrVal : "";
    }
}
