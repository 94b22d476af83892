/*
 * Builds WeaponRating objects from plain integer strings, with year 0 and the authority looked up
 * by abbreviation on each call; it offers no fixed list of rating strings and uses "0" for
 * unrated.
 */
using ValneTix.Model.Repository;
using log4net;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
  public class NumericRatingFactory : IWeaponRatingFactory
  {
    private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(NumericRatingFactory));

    public NumericRatingFactory(string authAbbr)
    {
      m_authAbbr = authAbbr;
    }

    public WeaponRating Create(Weapon w, string rstr, IUnitOfWork uow, IAuthorityRepository authRep)
    {
      if (rstr != null)
        rstr = rstr.Trim();

      if (string.IsNullOrEmpty(rstr))
      {
        s_log.Error("Empty/null is not a valid numeric rating");
        throw new FTValidationException(FTErrorCode.Rating_EmptyWeaponRating);
      }

      int num;
      // Any int.Parse failure, such as non-digits or a value beyond int range, becomes a
      // validation exception.
      try
      {
        num = int.Parse(rstr);
      }
      catch
      {
        s_log.Error(rstr + " is not a valid numeric rating");
        throw new FTValidationException(FTErrorCode.Rating_InvalidNumericRating);
      }

      Authority auth = authRep.GetByAbbr(uow, m_authAbbr);
      // Year 0 makes Rating.ComputeNumericValue skip its yearly decrease; the stored string is the
      // parsed number, so "007" is shown as "7".
      return new WeaponRating(w, auth, num, 0, num.ToString());
    }

    // Return all possible values of rating strings (null for numeric).
    public string[] RankStrings
    {
      get { return null; }
    }

    public bool IsNumeric
    {
      get { return true; }
    }

    public string UnratedStr
    {
      get { return "0"; }
    }

    private string m_authAbbr;
  }
}
