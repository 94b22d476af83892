/*
 * Builds one final-results row for a competitor from a withdrawal record, an individual result or
 * a team result. Each public constructor chains to the private one. That one sets the place and
 * lets the competitor visit this object, which fills the ID, name and a default rating. It then
 * copies club, division and country, using 0 or an empty string when one is missing. The public
 * constructor's body runs afterwards, so it can overwrite what the visitor set.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO;

[DataContract(Name = "Result", Namespace = "http://www.valnetix.com")]
public class ResultDTO : ICompetitorVisitor
{
    [DataMember] public long FencerID { get; set; }

    [DataMember] public long TeamID { get; set; }

    [DataMember] public string FinalPlace { get; set; }

    [DataMember] public string Name { get; set; }

    [DataMember] public bool IsExcluded { get; set; }

    [DataMember] public bool IsNoShow { get; set; }

    [DataMember] public string Rating { get; set; }

    [DataMember] public string EarnedRating { get; set; }

    [DataMember] public string QualifiedFor { get; set; }

    [DataMember] public string PrimaryClubAbbr { get; set; }

    [DataMember] public long PrimaryClubID { get; set; }

    [DataMember] public string SecondaryClubAbbr { get; set; }

    [DataMember] public long SecondaryClubID { get; set; }

    [DataMember] public string DivisionAbbr { get; set; }

    [DataMember] public long DivisionID { get; set; }

    [DataMember] public string CountryAbbr { get; set; }

    [DataMember] public long CountryID { get; set; }

    [UsedImplicitly]
    public ResultDTO()
    {
    }

    private ResultDTO(Competitor comp, Seed place)
    {
        FinalPlace = place.ToString();
        // The visitor's return value is discarded because VisitIndividual and VisitTeam write
        // straight into this object's properties.
        _ = comp.AcceptVisitor(this);

        PrimaryClubAbbr = comp.Club1 == null ? "" : comp.Club1.ShortName;
        PrimaryClubID = comp.Club1 == null ? 0 : comp.Club1.ID;
        SecondaryClubAbbr = comp.Club2 == null ? "" : comp.Club2.ShortName;
        SecondaryClubID = comp.Club2 == null ? 0 : comp.Club2.ID;
        DivisionAbbr = comp.Division == null ? "" : comp.Division.Abbreviation;
        DivisionID = comp.Division == null ? 0 : comp.Division.ID;
        CountryAbbr = comp.Country == null ? "" : comp.Country.Abbreviation;
        CountryID = comp.Country == null ? 0 : comp.Country.ID;
    }

    /// <summary>
    /// This constructor is for competitors that have only a seed and an optional withdrawal reason.
    /// There is no earned rating or qualification. A null wdx leaves both flags false.
    /// </summary>
    public ResultDTO(Competitor comp, Seed s, WDXReason? wdx)
        : this(comp, s)
    {
        IsExcluded = wdx.HasValue && wdx.Value == WDXReason.Exclude;
        IsNoShow = wdx.HasValue && wdx.Value == WDXReason.ScratchNoShow;
        EarnedRating = "";
        QualifiedFor = "";
    }

    public ResultDTO(FencingEvent ev, IndividualResult res)
        : this(res.Competitor, res.FinalPlace)
    {
        // The rating the visitor took from the fencer's rating in the event is replaced by the
        // result's old rating if there is one. Otherwise it is replaced by the authority's unrated
        // text. If neither exists, the visitor's value stays.
        IAuthorityData authorityData = AuthDataFactory.GetAuthData(ev.Authority);
        if (res.OldRating != null)
        {
            Rating = res.OldRating.StrVal;
        }
        else if (authorityData.WeaponRatingFactory != null)
        {
            Rating = authorityData.WeaponRatingFactory.UnratedStr;
        }

        EarnedRating = res.NewRating != null ? res.NewRating.StrVal : "";
        IsExcluded = res.BlackCarded;
        IsNoShow = res.ScratchedNoShow;
        QualifiedFor = res.GetQualificationString(true);
    }

    public ResultDTO(TeamResult res)
        : this(res.Competitor, res.FinalPlace)
    {
        // Members, when listed, are added to the name VisitTeam set. For example, "Team A" with
        // members "X, Y" becomes "Team A (X, Y)".
        if (!string.IsNullOrEmpty(res.MemberNames))
        {
            Name += $" ({res.MemberNames})";
        }

        IsExcluded = res.BlackCarded;
        IsNoShow = res.ScratchedNoShow;
    }

    public object VisitIndividual(Individual ind, params object[] args)
    {
        FencerID = ind.Fencer.ID;
        TeamID = 0;
        Name = PersonNameBuilder.Build(ind.Fencer);
        if (ind.RatingInEvent != null)
        {
            Rating = ind.RatingInEvent.StrVal;
        }
        else
        {
            // With no rating in this event, the authority's unrated text is used if that authority
            // has a weapon-rating factory. Otherwise Rating stays unset.
            IAuthorityData authorityData = AuthDataFactory.GetAuthData(ind.ParentEvent.Authority);
            if (authorityData.WeaponRatingFactory != null)
            {
                Rating = authorityData.WeaponRatingFactory.UnratedStr;
            }
        }

        return null;
    }

    /// <summary>
    /// Team rows have no fencer ID, rating or qualification, so these are set to zero or empty.
    /// </summary>
    public object VisitTeam(Team t, params object[] args)
    {
        FencerID = 0;
        TeamID = t.ID;
        Name = t.Name;
        Rating = "";
        EarnedRating = "";
        QualifiedFor = "";

        return null;
    }
}
