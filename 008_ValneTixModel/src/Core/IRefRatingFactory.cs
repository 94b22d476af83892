/*
 * Creates a referee rating from a weapon, a rating string and an authority, and lists the rank
 * strings.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public interface IRefRatingFactory
	{
		RefRating Create(Weapon w, string rstr, Authority auth);
		IEnumerable<string> RankStrings { get; }
	}
}
