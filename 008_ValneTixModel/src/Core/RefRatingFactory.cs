/*
 * Maps referee rating strings to ranks and back, with ranks set by position in the constructor
 * array, and creates RefRating objects with year 0 from trimmed, case-insensitive input.
 */
using System.Collections.Generic;
using ValneTix.Model.Repository;
using ValneTix.Common;
using log4net;

namespace ValneTix.Model.Core
{
  public class RefRatingFactory : IRefRatingFactory
  {
    private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(RefRatingFactory));

    public RefRatingFactory(string[] rstrs)
    {
      m_strToRank = new Dictionary<string, int>();
      m_rankToStr = new Dictionary<int, string>();

      for (int i = 0; i < rstrs.Length; ++i)
      {
        string str = rstrs[i].ToUpper();
        // The first string gets rank 100 and each later one 100 more, so the array must run lowest
        // to highest; two strings that are equal after upper-casing make Dictionary.Add throw.
        int rank = ((i + 1) * 100);
        m_strToRank.Add(str, rank);
        m_rankToStr.Add(rank, str);
      }
    }

    public RefRating Create(Weapon w, string rstr, Authority auth)
    {
      if (rstr != null)
        rstr = rstr.Trim();

      if (rstr == null)
      {
        s_log.Error("RefRating can't be null");
        throw new FTValidationException(FTErrorCode.Rating_EmptyRefRating);
      }

      // Null is already ruled out, so this second trim only repeats the first.
      rstr = rstr.Trim();
      if (rstr.Length == 0)
      {
        s_log.Error("RefRating can't be empty");
        throw new FTValidationException(FTErrorCode.Rating_EmptyRefRating);
      }

      int newRank = StringToRank(rstr);
      // The round trip returns the stored upper-case form, so "b" is saved as "B".
      string newString = RankToString(newRank);

      return new RefRating(w, auth, newRank, 0, newString);
    }

    public IEnumerable<string> RankStrings
    {
      // The keys are the upper-cased strings.
      get { return m_strToRank.Keys; }
    }

    private int StringToRank(string rstr)
    {
      rstr = rstr.ToUpper();
      if (m_strToRank.ContainsKey(rstr))
        return m_strToRank[rstr];

      s_log.Error("Invalid ref rating string: " + rstr);
      throw new FTValidationException(FTErrorCode.Rating_InvalidRefRating);
    }

    private string RankToString(int rank)
    {
      if (m_rankToStr.ContainsKey(rank))
        return m_rankToStr[rank];

      s_log.Error("Invalid ref rating rank: " + rank);
      throw new FTValidationException(FTErrorCode.Rating_InvalidRefRating);
    }

    private IDictionary<string, int> m_strToRank;
    private IDictionary<int, string> m_rankToStr;
  }
}
