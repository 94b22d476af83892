/*
 * Builds the display data for one competitor in an event: its ID, short name, club, division and
 * country, and an initial seed shown only while registration is still the current round. The
 * constructor finishes by passing itself to the competitor's AcceptVisitor. An individual then
 * gets its rating and pool presence, and a team gets an empty rating. The parameterless
 * constructor makes a TBD placeholder with no affiliations.
 */
using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class CompetitorViewModel : ViewModelBase, ICompetitorVisitor
    {
        public CompetitorViewModel(Competitor c, ICompetitorNameBuilder nb)
        {
            ID = c.ID;
            Name = nb.BuildShort(c);
            Club = new AffiliationViewModel(c.Club1, null);
            Division = new AffiliationViewModel(c.Division, null);
            Country = new AffiliationViewModel(c.Country, c.TrueCountry);
            TBD = false;
            FencingEvent ev = c.ParentBaseEvent;
            // The seed is read only when PBlackUsePoolResults is off and the current round is
            // registration. Skip(1) takes the second entry of Rounds; with no such round,
            // InitialSeed stays null.
            if (!ev.PBlackUsePoolResults && ev.CurrentRound.RoundType == RoundType.Registration)
            {
                Round rd = ev.Rounds.Skip(1).FirstOrDefault();
                if (rd != null)
                {
                    Seed seed = rd.GetSeed(c);
                    InitialSeed = seed.ToString();
                }
            }
            // Visitor dispatch: VisitIndividual or VisitTeam fills Rating, and for individuals
            // also PoolPresent.
            c.AcceptVisitor(this);
        }

        /// <summary>
        /// Placeholder entry: Name, Rating and InitialSeed stay null.
        /// </summary>
        public CompetitorViewModel()
        {
            ID = 0;
            TBD = true;
            Club = null;
            Division = null;
            Country = null;
            PoolPresent = false;
        }

        public virtual object VisitIndividual(Individual ind, params object[] args)
        {
            PoolPresent = ind.PresentInPool;
            // Without an in-event rating, the authority's unrated string is shown, or an empty
            // string if the authority has no rating factory.
            if (ind.RatingInEvent != null)
            {
                Rating = ind.RatingInEvent.ToString();
            }
            else
            {
                IAuthorityData authData = AuthDataFactory.GetAuthData(ind.ParentEvent.Authority);
                if (authData.WeaponRatingFactory == null)
                    Rating = string.Empty;
                else
                    Rating = authData.WeaponRatingFactory.UnratedStr;
            }
            return null;
        }

        public virtual object VisitTeam(Team t, params object[] args)
        {
            Rating = string.Empty;
            return null;
        }

        public long ID
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public AffiliationViewModel Club
        {
            get; private set;
        }

        public AffiliationViewModel Division
        {
            get; private set;
        }

        public AffiliationViewModel Country
        {
            get; private set;
        }

        public string Rating
        {
            get; private set;
        }

        public bool TBD
        {
            get; private set;
        }

        public string InitialSeed
        {
            get; private set;
        }

        public bool PoolPresent
        {
            get; set;
        }
    }
}
