/*
 * Tallies competitors by club, division or country, and adds small list helpers for shuffling.
 * Each Get…Counts method fills a ValueSortedDictionary keyed by affiliation. SortItemCounts then
 * rebuilds it so the entries are re-added from highest count to lowest. The matching Get…Count
 * methods count one affiliation in any sequence of competitors. RandomizeRange uses Swap to
 * shuffle one slice of a list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public static class CompetitorListUtil
	{
		/// <summary>
		/// Null entries are skipped. Club1 is counted whenever it is set. Club2 is counted when
		/// bIncludeClub2 is set or when Club1 is null, so a competitor with only a secondary club
		/// is still counted. Example: Club1 null, Club2 X and bIncludeClub2 false give X one count.
		/// </summary>
		public static ValueSortedDictionary<IAffiliation, int> GetClubCounts(IList<Competitor> allComps, bool bIncludeClub2)
		{
			ValueSortedDictionary<IAffiliation, int> itemCounts = new ValueSortedDictionary<IAffiliation, int>();
			itemCounts.Ascending = false;
			foreach (Competitor c in allComps)
			{
				if (c != null)
				{
					bool bIsClub2 = false;
					if (c.Club1 != null)
					{
						if (!itemCounts.ContainsKey(c.Club1))
							itemCounts[c.Club1] = 0;
						++itemCounts[c.Club1];
					}
					else if (c.Club2 != null)
					{
						bIsClub2 = true;
					}

					if ((bIncludeClub2 || bIsClub2) && c.Club2 != null)
					{
						if (!itemCounts.ContainsKey(c.Club2))
							itemCounts[c.Club2] = 0;
						++itemCounts[c.Club2];
					}
				}
			}

			SortItemCounts(itemCounts);

			return itemCounts;
		}

		/// <summary>
		/// A null club returns 0 without scanning. With bCheckSecondary, a competitor whose Club1
		/// and Club2 are both this club adds 2, one for each matching slot.
		/// </summary>
		public static int GetClubCount(IEnumerable<Competitor> list, FencingClub club, bool bCheckSecondary)
		{
			if (club == null)
				return 0;

			int nCount = 0;
			foreach (Competitor c in list)
			{
				if (c.Club1 == club)
					++nCount;
				if (bCheckSecondary && c.Club2 == club)
					++nCount;
			}

			return nCount;
		}

		public static ValueSortedDictionary<IAffiliation, int> GetDivisionCounts(IList<Competitor> allComps)
		{
			ValueSortedDictionary<IAffiliation, int> itemCounts = new ValueSortedDictionary<IAffiliation, int>();
			itemCounts.Ascending = false;
			foreach (Competitor c in allComps)
			{
				if (c != null && c.Division != null)
				{
					if (!itemCounts.ContainsKey(c.Division))
						itemCounts[c.Division] = 0;
					++itemCounts[c.Division];
				}
			}

			SortItemCounts(itemCounts);

			return itemCounts;
		}

		public static int GetDivisionCount(IEnumerable<Competitor> list, Division div)
		{
			if (div == null)
				return 0;

			int nCount = 0;
			foreach (Competitor c in list)
			{
				if (c.Division == div)
					++nCount;
			}

			return nCount;
		}

		public static ValueSortedDictionary<IAffiliation, int> GetCountryCounts(IList<Competitor> allComps)
		{
			ValueSortedDictionary<IAffiliation, int> itemCounts = new ValueSortedDictionary<IAffiliation, int>();
			itemCounts.Ascending = false;
			foreach (Competitor c in allComps)
			{
				if (c != null && c.Country != null)
				{
					if (!itemCounts.ContainsKey(c.Country))
						itemCounts[c.Country] = 0;
					++itemCounts[c.Country];
				}
			}

			SortItemCounts(itemCounts);

			return itemCounts;
		}

		public static int GetCountryCount(IEnumerable<Competitor> list, Country country)
		{
			if (country == null)
				return 0;

			int nCount = 0;
			foreach (Competitor c in list)
			{
				if (c.Country == country)
					++nCount;
			}

			return nCount;
		}

		/// <summary>
		/// Copies the pairs out, sorts them by count from high to low, then clears the dictionary
		/// and re-adds the pairs in that order. List.Sort is not stable, so affiliations with equal
		/// counts may come out in any order.
		/// </summary>
		private static void SortItemCounts(ValueSortedDictionary<IAffiliation, int> itemCounts)
		{
			List<KeyValuePair<IAffiliation, int>> list = new List<KeyValuePair<IAffiliation, int>>();
			foreach (IAffiliation c in itemCounts.Keys)
				list.Add(new KeyValuePair<IAffiliation, int>(c, itemCounts[c]));
			list.Sort((KeyValuePair<IAffiliation, int> first, KeyValuePair<IAffiliation, int> second) =>
				{
					return second.Value.CompareTo(first.Value);
				});

			itemCounts.Clear();
			foreach (KeyValuePair<IAffiliation, int> kv in list)
				itemCounts.Add(kv.Key, kv.Value);
		}

		/// <summary>
		/// Equal indices return at once; any other indices must be valid for the list.
		/// </summary>
		public static void Swap<T>(this IList<T> list, int index1, int index2)
		{
			if (index1 == index2)
				return;

			T temp = list[index1];
			list[index1] = list[index2];
			list[index2] = temp;
		}

		/// <summary>
		/// Each position i swaps with a position between i and the end of the slice. A slice that
		/// runs past the list is cut to fit: startIndex 8 and count 5 on a 10-item list give count
		/// 2. A count under 2 returns before any swap.
		/// </summary>
		public static void RandomizeRange<T>(this IList<T> list, int startIndex, int count)
		{
			if (count < 2)
				return;
			if (startIndex + count > list.Count)
				count -= (startIndex + count) - list.Count;
			for (int i = startIndex; i < startIndex + count; ++i)
			{
				// j is drawn from i onward, up to the end of the slice.
				int j = i + RandomNumber.Next(startIndex + count - i);
				Swap(list, i, j);
			}
		}
	}
}
