/*
 * Maps a Division to a region number from 0 to 6 by looking up its upper-cased abbreviation in a
 * fixed table. The lookup runs only for one authority abbreviation. A null division, any other
 * authority, or an abbreviation not in the table all give 0, the same value as the "None" region.
 */
using System;
using System.Collections.Generic;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public static class RegionMap
	{
		/// <summary>
		/// Keys are upper-case and the dictionary uses the default case-sensitive comparer, so a
		/// lookup must upper-case its key first.
		/// </summary>
		static readonly Dictionary<string, int> s_regionMap = new Dictionary<string, int> 
		{
			{ "ALABAMA", 6 },
			{ "ALASKA", 0 },
			{ "ARIZONA", 4 },
			{ "ARK-LA-MISS", 5 },
			{ "BORDER TX", 5 },
			{ "CAPITOL", 6 },
			{ "CENTRAL CA", 4 },
			{ "CENTRAL FL", 6 },
			{ "CENTRAL PA", 3 },
			{ "COLORADO", 4 },
			{ "COLUMBUS OH", 2 },
			{ "CONNECTICUT", 3 },
			{ "GATEWAY FL", 6 },
			{ "GEORGIA", 6 },
			{ "GOLD COAST", 6 },
			{ "GREEN MT.", 3 },
			{ "GULF COAST", 5 },
			{ "HARRISBURG", 3 },
			{ "HAWAII", 0 },
			{ "HUDS-BERKS", 3 },
			{ "ILLINOIS", 2 },
			{ "INDIANA", 2 },
			{ "INLAND EMP", 1 },
			{ "IOWA", 2 },
			{ "KANSAS", 2 },
			{ "KENTUCKY", 2 },
			{ "LONG ISLAND", 3 },
			{ "LOUISIANA", 5 },
			{ "MARYLAND", 6 },
			{ "METRO NYC", 3 },
			{ "MICHIGAN", 2 },
			{ "MINNESOTA", 2 },
			{ "MT. VALLEY", 4 },
			{ "NATIONAL", 0 },
			{ "NEBR-S.DAK", 2 },
			{ "NEVADA", 4 },
			{ "NEW ENGLAND", 3 }, 
			{ "NEW JERSEY", 3 },
			{ "NEW MEXICO", 4 },
			{ "N. CAROLINA", 6 },
			{ "NORTH COAST", 4 },
			{ "NORTH TX", 5 },
			{ "NORTHEAST", 3 },
			{ "NORTHEAST PA", 3 },
			{ "NORTHERN CA", 4 },
			{ "NORTHERN OH", 2 },
			{ "OKLAHOMA", 5 },
			{ "ORANGE COAST", 4 },
			{ "OREGON", 1 },
			{ "PHILADELPHIA", 3 },
			{ "PLAINS TX", 5 },
			{ "SAN BERN'DO", 4 },
			{ "SAN DIEGO", 4 },
			{ "S. CAROLINA", 6 },
			{ "S. JERSEY", 3 },
			{ "SOUTH TX", 5 },
			{ "SOUTHERN CA", 4 },
			{ "SOUTHWEST OH", 2 },
			{ "ST. LOUIS", 2 },
			{ "TENNESSEE", 6 },
			{ "UTAH-S.IDAHO", 4 },
			{ "VIRGINIA", 6 },
			{ "WEST-ROCK", 3 },
			{ "WESTERN NY", 3 },
			{ "WESTERN PA", 3 },
			{ "WESTERN WA", 1 },
			{ "WISCONSIN", 2 },
			{ "WYOMING", 1 }
		};

		public static int DivisionToRegion(Division div)
		{
			if(div == null)
				return 0;

			// We currently only support USFA regions (sorry y'all)
			if(div.Authority.Abbreviation != "USFA")
				return 0;

			// On a miss, TryGetValue sets iResult to 0, and that becomes the result. For example,
			// the abbreviation "Oregon" upper-cases to OREGON and returns 1.
			int iResult;
			s_regionMap.TryGetValue(div.Abbreviation.ToUpper(), out iResult);
			return iResult;
		}
	}
}
