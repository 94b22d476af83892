/*
 * A named point list belonging to an authority rather than a tournament, read-only after
 * construction, whose display names carry the authority abbreviation as a prefix when an authority
 * is set.
 */
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
  public class StandardPointList : FTEntity
  {
    #region Initialization

    [UsedImplicitly]
    protected StandardPointList()
    {
    }

    public StandardPointList(string name, string abbr, Authority auth)
    {
      m_name = name;
      m_abbr = abbr;
      m_auth = auth;
    }
    #endregion

    public virtual string Name
    {
      get { return m_name; }
    }
    public virtual string Abbreviation
    {
      get { return m_abbr; }
    }
    public virtual string AuthAndName
    {
      get
      {
        // With authority abbreviation "X" and name "Points" this gives "X Points"; without an
        // authority it gives just the name.
        if (m_auth != null)
          return string.Format("{0} {1}", m_auth.Abbreviation, m_name);

        return m_name;
      }
    }
    public virtual string AuthAndAbbr
    {
      get
      {
        if (m_auth != null)
          return string.Format("{0} {1}", m_auth.Abbreviation, m_abbr);

        return m_abbr;
      }
    }

    public virtual Authority Authority
    {
      get { return m_auth; }
    }
    /// <summary>
    /// The display text uses the authority-prefixed name.
    /// </summary>
    public override string ToString()
    {
      return AuthAndName;
    }
    #region Data members

    private string m_name;
    private string m_abbr;
    private Authority m_auth;
    #endregion
  }
}
