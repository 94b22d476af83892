namespace ValneTix.Model.Core
{
	// define an interface for a class response to tie breaking requests
	public interface IBreakTieResponder
	{
		// we only support two competitors at this point
		bool OnTieScore(Competitor c1, Competitor c2, int score, out bool bCancel);

		// notification that a large score was entered for tieing
		// used only for saber tournaments
		void OnInvalidSaberScore(int score);
	}
}
