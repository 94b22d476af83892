/*
 * Builds a WeaponRating for a weapon from a rating string, and exposes the rank strings, a numeric
 * flag and the unrated text.
 */
using System;

using log4net;

using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public interface IWeaponRatingFactory
    {
        WeaponRating Create(Weapon w, string rstr, IUnitOfWork uow, IAuthorityRepository authRep);

        String[] RankStrings { get; }
        Boolean IsNumeric { get; }
        String UnratedStr { get; }
    }
}
