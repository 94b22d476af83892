/*
 * A named point list belonging to one tournament, optionally tied to an event ID used for ranking.
 */
using JetBrains.Annotations;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
  public class PointList : FTEntity
  {
    #region Initialization

    /// <summary>
    /// Marked UsedImplicitly so that it is not reported as unused, even though no code here calls
    /// it.
    /// </summary>
    [UsedImplicitly]
    protected PointList()
    {
    }

    public PointList(Tournament t, string name, string abbr)
    {
      m_tourn = t;
      m_name = name;
      m_abbr = abbr;
    }

    /// <summary>
    /// The three-argument constructor leaves the event ID at 0.
    /// </summary>
    public PointList(Tournament t, string name, string abbr, long eventID)
    {
      m_tourn = t;
      m_name = name;
      m_abbr = abbr;
      m_eventID = eventID;
    }

    public virtual Tournament ParentTournament
    {
      get { return m_tourn; }
    }
    #endregion

    public virtual long EventIDForRank
    {
      get { return m_eventID; }
    }
    public virtual string Name
    {
      get { return m_name; }
      // The setters pass values through ClampLength(250), but the constructors store name and
      // abbreviation as given.
      set { m_name = value.ClampLength(250); }
    }
    public virtual string Abbreviation
    {
      get { return m_abbr; }
      set { m_abbr = value.ClampLength(250); }
    }

    public override string ToString()
    {
      return m_name;
    }

    private Tournament m_tourn;
    private string m_name;
    private string m_abbr;
    private long m_eventID;
  }
}
