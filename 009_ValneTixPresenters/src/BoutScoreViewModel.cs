/*
 * Turns bout scores into display values: either one score's text and flags, or a combined row with
 * no text or victory whose three children hold the separate scores.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
  public class BoutScoreViewModel : ViewModelBase
  {
    public BoutScoreViewModel(BoutScore bs)
    {
      ScoreStr = bs.ToString();
      Victory = bs.Victory;
      Undetermined = bs.Undetermined;
      ABCScores = null;
    }

    public BoutScoreViewModel(
      BoutScore bsA, BoutScore bsB, BoutScore bsC,
      bool bNotFencedA, bool bNotFencedB, bool bNotFencedC)
    {
      ScoreStr = "";
      Victory = false;
      // Only parts that were fenced count, so an undetermined score in a part marked not fenced
      // leaves the row determined.
      Undetermined = (!bNotFencedA && bsA.Undetermined) ||
        (!bNotFencedB && bsB.Undetermined) ||
        (!bNotFencedC && bsC.Undetermined);
      ABCScores = new BoutScoreViewModel[3];
      // The children are stored in reverse: C at index 0, B at 1 and A at 2.
      ABCScores[0] = new BoutScoreViewModel(bsC);
      ABCScores[1] = new BoutScoreViewModel(bsB);
      ABCScores[2] = new BoutScoreViewModel(bsA);
    }

    public string ScoreStr { get; }
    public bool Victory { get; }
    public bool Undetermined { get; }
    public BoutScoreViewModel[] ABCScores { get; }
  }
}
