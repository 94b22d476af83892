/*
 * Builds one competitor row for a pool layout. The seed and the second club come from the round
 * and the competitor. The Visit overrides then fill either the individual fields or the team
 * fields before passing control to the base visitor.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
  public class LayoutPoolCompetitorViewModel : CompetitorViewModel
  {
    public LayoutPoolCompetitorViewModel(ValneTix.Model.Core.Competitor c, ICompetitorNameBuilder nb, PoolRound pr)
      : base(c, nb)
    {
      // The seed text is built from both the value and the tie, while SeedValue keeps only the
      // number for sorting or comparison.
      var s = ((Round)pr).GetSeed(c);
      Seed = new Seed(s.Value, s.Tie).ToString();
      SeedValue = s.Value;
      Club2 = new AffiliationViewModel(c.Club2, null);
      // This runs after the seed fields are set, and it fills every property that Visit sets.
      c.AcceptVisitor(this);
    }

    public override object VisitIndividual(Individual ind, params object[] args)
    {
      ConflictName = ind.Fencer.LastName;
      Protected = (ind as Competitor).ProtectedInSeeding ? "P" : string.Empty;
      // Ranks at or below 0.0001 show as blank, so 0 gives an empty string and 3 gives "3".
      Rank1 = ind.PrimaryRankInEvent > 0.0001f ? ind.PrimaryRankInEvent.ToString() : string.Empty;
      Rank2 = ind.SecondaryRankInEvent > 0.0001f ? ind.SecondaryRankInEvent.ToString() : string.Empty;
      // Strength is 0 when there is no rating.
      Strength = ind.RatingInEvent == null ? 0 : ind.RatingInEvent.Rank;
      return base.VisitIndividual(ind, args);
    }

    public override object VisitTeam(Team t, params object[] args)
    {
      ConflictName = t.Name;
      // The "#.##" format drops zero digits, so 12.5 gives "12.5" and 0 gives an empty string.
      TeamPoints = t.TeamPoints.ToString("#.##");
      TeamRank = t.TeamRank < 0.0001f ? string.Empty : t.TeamRank.ToString("#.##");
      Strength = 0;
      return base.VisitTeam(t, args);
    }
       
    public string Seed { get; private set; }
    public int SeedValue { get; private set; }
    public string Protected { get; private set; }
    public AffiliationViewModel Club2 { get; private set; }
    public string Rank1 { get; private set; }
    public string Rank2 { get; private set; }
    public string TeamPoints { get; private set; }
    public string TeamRank { get; private set; }
    public string ConflictName { get; private set; }
    public int Strength { get; private set; }
  }
}
