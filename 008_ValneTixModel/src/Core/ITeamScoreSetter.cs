/*
 * Sets or clears the score between two competitors; SetScore returns a bool.
 */
namespace ValneTix.Model.Core
{
    public interface ITeamScoreSetter
    {
        bool SetScore(Competitor c1, Competitor c2, BoutScore bs1, BoutScore bs2);
        void ClearScore(Competitor c1, Competitor c2);
    }
}
