using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
  // weapon is the weapon this is for.
  // authority is the organization that gave it.
  // rank is the rank, larger is better.
  // year is the year of the calendar year in which the rating takes effect.
  // strVal is the string representation that is shown (A05, or "29")
  public class WeaponRating : Rating
  {
    [UsedImplicitly]
    protected WeaponRating()
    {
    }

    public WeaponRating(Weapon w, Authority auth, int rank, int year, string strVal)
       : base(w, auth, rank, year, strVal)
    {
    }
  }
}
