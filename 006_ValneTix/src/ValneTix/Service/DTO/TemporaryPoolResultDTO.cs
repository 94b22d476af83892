/*
 * Builds one row of the provisional standings after the pools for a competitor. The row holds
 * identity, club, division and country, pool statistics and the predicted outcome. The constructor
 * first lets the competitor visit this object, which sets the fencer or team ID and the name. It
 * then copies the affiliations, using 0 or an empty string when one is missing, and takes the
 * statistics straight from the result. Unlike the final-results row, no rating is included.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "TemporaryPoolResult", Namespace = "http://www.valnetix.com")]
public class TemporaryPoolResultDTO : ICompetitorVisitor
{
    [DataMember] public long FencerID { get; set; }

    [DataMember] public long TeamID { get; set; }

    [DataMember] public string Place { get; set; }

    [DataMember] public string Name { get; set; }

    [DataMember] public string PrimaryClubAbbr { get; set; }

    [DataMember] public long PrimaryClubID { get; set; }

    [DataMember] public string SecondaryClubAbbr { get; set; }

    [DataMember] public long SecondaryClubID { get; set; }

    [DataMember] public string DivisionAbbr { get; set; }

    [DataMember] public long DivisionID { get; set; }

    [DataMember] public string CountryAbbr { get; set; }

    [DataMember] public long CountryID { get; set; }

    [DataMember] public int Victories { get; set; }

    [DataMember] public int BoutsFenced { get; set; }

    [DataMember] public float WinPercentage { get; set; }

    [DataMember] public int TouchesScored { get; set; }
    [DataMember] public int TouchesReceived { get; set; }

    [DataMember] public int Indicator { get; set; }
    [DataMember] public string Prediction { get; set; }

    [DataMember] public string WDXReason { get; set; }

    [UsedImplicitly]
    public TemporaryPoolResultDTO()
    {
    }

    public TemporaryPoolResultDTO(TemporaryPoolResult res)
    {
        Competitor comp = res.Competitor;
        // The return value is discarded because the visitor methods write directly to this
        // object's properties.
        _ = comp.AcceptVisitor(this);

        Place = res.OverallPlace;
        PrimaryClubAbbr = comp.Club1 == null ? "" : comp.Club1.ShortName;
        PrimaryClubID = comp.Club1 == null ? 0 : comp.Club1.ID;
        SecondaryClubAbbr = comp.Club2 == null ? "" : comp.Club2.ShortName;
        SecondaryClubID = comp.Club2 == null ? 0 : comp.Club2.ID;
        DivisionAbbr = comp.Division == null ? "" : comp.Division.Abbreviation;
        DivisionID = comp.Division == null ? 0 : comp.Division.ID;
        CountryAbbr = comp.Country == null ? "" : comp.Country.Abbreviation;
        CountryID = comp.Country == null ? 0 : comp.Country.ID;

        Victories = res.Victories;
        BoutsFenced = res.BoutsFenced;
        // WinPercentage is copied from the result as given, not worked out here from Victories and
        // BoutsFenced.
        WinPercentage = res.WinPercentage;
        TouchesScored = res.TouchesScored;
        TouchesReceived = res.TouchesReceived;
        Indicator = res.Indicator;
        // Prediction and the withdrawal reason are sent as enum names. A result with no withdrawal
        // sends an empty string.
        Prediction = res.Prediction.ToString();
        WDXReason = !res.WDXReason.HasValue ? "" : res.WDXReason.Value.ToString();
    }

    /// <summary>
    /// Only the applicable ID is non-zero: individuals send TeamID 0 and teams send FencerID 0.
    /// </summary>
    public object VisitIndividual(Individual ind, params object[] args)
    {
        FencerID = ind.Fencer.ID;
        TeamID = 0;
        Name = PersonNameBuilder.Build(ind.Fencer);

        return null;
    }

    public object VisitTeam(Team t, params object[] args)
    {
        FencerID = 0;
        TeamID = t.ID;
        Name = t.Name;

        return null;
    }
}
