using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
  // weapon is the weapon this is for.
  // authority is the organization that gave it.
  // rank is the rank, larger is better.
  // year is the year of the calendar year in which the rating takes effect.
  public class RefRating : Rating
  {
    [UsedImplicitlyAttribute]
    protected RefRating()
    {
    }

    /// <summary>
    /// Factories always give referee ratings a year of 0, so age never lowers their value.
    /// </summary>
    public RefRating(Weapon w, Authority auth, int rank, int year, string strVal)
       : base(w, auth, rank, year, strVal)
    {
    }
  }
}
