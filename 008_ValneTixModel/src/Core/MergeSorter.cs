using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// This mergesort implementation does a comparison on the basis of a comparison function
	/// for a list of elements T.
	/// </summary>
	/// <typeparam name="T">The list type to sort.</typeparam>
	public class MergeSorter<T>
	{
		/// <summary>
		/// Sort the given list using the given element comparison function.
		/// </summary>
		/// <param name="list">List to sort.</param>
		/// <param name="compareFunc">Function to use for the comparisons.</param>
		public void Sort(List<T> list, Comparison<T> compareFunc)
		{
			// Sorts into a new list and then refills the caller's list, so the same list instance
			// ends up holding the sorted result.
			List<T> sorted = MergeSort(list, compareFunc);
			list.Clear();
			list.AddRange(sorted);
		}
		
		private static List<T> MergeSort(List<T> list, Comparison<T> compareFunc)
		{
			var result = new List<T>(list.Count);

			if (list.Count < 2)
			{
				result.AddRange(list);

				return result;
			}

			// For an odd count the right half gets the extra element; for example, 5 items split
			// into 2 and 3.
			int middle = list.Count / 2;
			var left = list.GetRange(0, middle);
			var right = list.GetRange(middle, list.Count - middle);

			left = MergeSort(left, compareFunc);
			right = MergeSort(right, compareFunc);

			int leftIndex = 0;
			int rightIndex = 0;

			for (int i = 0; i < left.Count + right.Count; i++)
			{
				if (leftIndex == left.Count)
				{
					result.Add(right[rightIndex]);
					rightIndex++;
				}
				else if (rightIndex == right.Count)
				{
					result.Add(left[leftIndex]);
					leftIndex++;
				}
				else if (compareFunc(left[leftIndex], right[rightIndex]) <= 0)
				{
					result.Add(left[leftIndex]);
					leftIndex++;
				}
				else
				{
					result.Add(right[rightIndex]);
					rightIndex++;
				}
			}

			return result;
		}
	}
}
