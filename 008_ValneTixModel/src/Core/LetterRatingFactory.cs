/*
 * Turns letter ratings, a letter followed by a two- or four-digit year, into WeaponRating objects,
 * ranking each letter by its position in the letter list given to the constructor. The constructor
 * builds a reversed copy of that list, which LetterToRank and RankToLetter both index, so the
 * lowest letter gets rank 100 and each higher letter adds 100. Create trims and validates the
 * input, parses the year and clamps it to the current year, then rebuilds a canonical short
 * string. It looks up the authority by abbreviation on every call.
 */
using System;
using System.Linq;
using ValneTix.Model.Repository;
using log4net;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
  public class LetterRatingFactory : IWeaponRatingFactory
  {
    private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(LetterRatingFactory));

    /// <summary>
    /// letsHighToLow lists the valid letters best first; Create and IsValidRatingString upper-case
    /// input before searching it, so only upper-case letters in it can ever match.
    /// </summary>
    public LetterRatingFactory(string authAbbr, string letsHighToLow)
    {
      m_authAbbr = authAbbr;
      m_letsHighToLow = letsHighToLow;

      // Reverse the string to use for mapping to rank.
      char[] letLowFirst = letsHighToLow.ToCharArray();
      Array.Reverse(letLowFirst);
      // For "ABCDE" this gives "EDCBA", so 'E' gets rank 100 and 'A' gets rank 500.
      m_letsLowToHigh = new string(letLowFirst);

      // Fill up the array of legitimate ratings.
      m_ratingStrings = new string[letsHighToLow.Length];
      for (int i = 0; i < letsHighToLow.Length; ++i)
        m_ratingStrings[i] = letsHighToLow.Substring(i, 1);
    }

    public WeaponRating Create(Weapon w, string rstr, IUnitOfWork uow, IAuthorityRepository authRep)
    {
      if (rstr != null)
        rstr = rstr.Trim();

      if (string.IsNullOrEmpty(rstr))
      {
        s_log.Error("Empty/null is not a valid letter rating");
        throw new FTValidationException(FTErrorCode.Rating_EmptyWeaponRating);
      }

      // If just the letter is given, assume the year is current.
      if (rstr.Length == 1)
        rstr += System.DateTime.Now.Year.ToString();

      if (rstr.Length != 3 && rstr.Length != 5)
      {
        s_log.Error(rstr + " is not a valid letter rating in the form of LYY or LYYYY");
        throw new FTValidationException(FTErrorCode.Rating_InvalidLetterRating);
      }

      char letter = Char.ToUpper(rstr[0]);
      letter = ValidateLetter(letter);
      int rank = LetterToRank(letter);

      int year;
      if (rstr.Length == 3)
      {
        // Two-digit years above 80 fall in the 1900s and the rest in the 2000s: "A95" gives 1995
        // and "A05" gives 2005, while "A80" gives 2080, which ValidateYear then pulls back to the
        // current year.
        if (int.TryParse(rstr.Substring(rstr.Length - 2, 2), out year))
        {
          if (year > 80)
            year += 1900;
          else
            year += 2000;
        }
        else
        {
          // An unparseable year is not an error here; the current year is used instead.
          year = System.DateTime.Now.Year;
        }
      }
      else
      {
        if (!int.TryParse(rstr.Substring(1, 4), out year))
        {
          year = System.DateTime.Now.Year;
        }
      }

      year = ValidateYear(year);

      // The stored string is rebuilt from rank and year, so "b2015" is stored as "B15".
      string shortStr = ToShortString(rank, year);

      Authority auth = authRep.GetByAbbr(uow, m_authAbbr);
      return new WeaponRating(w, auth, rank, year, shortStr);
    }

    // Return all possible values of rating strings.
    public string[] RankStrings
    {
      get { return m_ratingStrings; }
    }

    public bool IsNumeric
    {
      get { return false; }
    }

    public string UnratedStr
    {
      get { return "U"; }
    }

    private char ValidateLetter(char let)
    {
      if (-1 == m_letsHighToLow.IndexOf(let))
      {
        s_log.Error(let.ToString() + " is not a valid letter rating");
        throw new FTValidationException(FTErrorCode.Rating_InvalidLetterRatingLetter);
      }

      return let;
    }

    /// <summary>
    /// Future years are clamped to the current year; past years pass unchanged.
    /// </summary>
    private static int ValidateYear(int year)
    {
      int thisYear = System.DateTime.Now.Year;
      if (year > thisYear)
        year = thisYear;
      return year;
    }

    /// <summary>
    /// Unlike Create, this rejects a lone letter and only checks that the remaining two or four
    /// characters parse as an unsigned number, with no year mapping or clamping.
    /// </summary>
    public bool IsValidRatingString(string rstr)
    {
      if (string.IsNullOrWhiteSpace(rstr))
        return false;

      rstr = rstr.ToUpper().Trim();

      if (m_letsHighToLow.IndexOf(rstr[0]) == -1)
        return false;

      String nums = rstr.Substring(1);
      if (nums.Length != 2 && nums.Length != 4)
        return false;

      uint year;
      return UInt32.TryParse(nums, out year);
    }

    private string ToShortString(int rank, int year)
    {
      char let = RankToLetter(rank);
      string shortYear = year.ToString();

      return string.Format("{0}{1}", let, shortYear.Substring(2, 2));
    }

    public static char GetLetterFromRating(WeaponRating r)
    {
      if (r == null)
        return 'U';

      // For letter ratings the first character of the stored string is the letter; a null rating
      // reads as 'U'.
      return r.StrVal[0];
    }

    public static int GetYearFromRating(WeaponRating r)
    {
      if (r == null)
        return System.DateTime.Now.Year;

      return r.Year;
    }

    // Private members

    private int LetterToRank(char let)
    {
      // Index in the low-to-high string plus one, times 100; a missing letter would give 0, but
      // Create calls ValidateLetter first.
      return (m_letsLowToHigh.IndexOf(Char.ToUpper(let)) + 1) * 100;
    }

    private char RankToLetter(int rank)
    {
      // Inverse of LetterToRank: rank 300 gives index 2.
      int index = (rank / 100) - 1;
      return m_letsLowToHigh[index];
    }

    private string m_authAbbr;
    private string m_letsHighToLow;
    private string m_letsLowToHigh;
    private string[] m_ratingStrings;
  }
}
