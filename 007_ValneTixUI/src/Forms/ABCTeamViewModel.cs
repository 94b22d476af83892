/*
 * A plain holder with no logic that pairs one Team with three fencers and three bout scores,
 * lettered A, B and C.
 */
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
  public class ABCTeamViewModel
  {
    public Team Team { get; set; }
    public EventFencer FencerC { get; set; }
    public EventFencer FencerB { get; set; }
    public EventFencer FencerA { get; set; }
    public BoutScore ScoreC { get; set; }
    public BoutScore ScoreB { get; set; }
    public BoutScore ScoreA { get; set; }

    public ABCTeamViewModel()
    {

    }
  }
}
