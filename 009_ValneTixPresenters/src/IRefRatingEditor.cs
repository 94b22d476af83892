/*
 * Lets a referee-rating editor fetch an Authority by abbreviation, and get, clear, set or create a
 * RefRating for a person and weapon. The rating is given as a string and built through an
 * IRefRatingFactory. Every rating call carries authAbbr, so ratings are kept per authority.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IRefRatingEditor
    {
        Authority OnGetAuthority(string authAbbr);
        RefRating OnGetRefRating(Person per, Weapon w, string authAbbr);
        void OnClearRefRating(Person per, Weapon w, string authAbbr);
        void OnSetRefRating(Person per, IRefRatingFactory fact, Weapon w, string rstr, string authAbbr);
        RefRating OnCreateRefRating(IRefRatingFactory fact, Weapon w, string rstr, string authAbbr);
        Tournament Tournament { get; }
    }
}
