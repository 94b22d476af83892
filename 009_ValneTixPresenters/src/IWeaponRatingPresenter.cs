/*
 * Presenter contract for weapon ratings: look up an Authority, read a person's rating, and create
 * one from a string through a factory.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IWeaponRatingPresenter
    {
        Authority OnGetAuthority(string authAbbr);
        WeaponRating OnGetWeaponRating(Person per, Weapon w, Authority auth);
        WeaponRating OnCreateWeaponRating(IWeaponRatingFactory fact, Weapon w, string rstr);
    }
}
