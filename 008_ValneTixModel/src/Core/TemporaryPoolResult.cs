using System;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// This class is a PoolResult subtype which represents a pool result with a prediction,
	/// an overall place and an optional WDX reason.
	/// </summary>
	public class TemporaryPoolResult : PoolResult, IComparable<TemporaryPoolResult>
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pd">the data from the pool in which they competed</param>
		/// <param name="c">the competitor</param>
		public TemporaryPoolResult(PoolData pd, Competitor c) : base(pd, c)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the predicted effective result
		/// </summary>
		public virtual PromotionPrediction Prediction { get; set; }

		/// <summary>
		/// Get the WDX reason, if any, for this competitor
		/// </summary>
		public virtual WDXReason? WDXReason { get; set; }

		/// <summary>
		/// Get the overall place
		/// </summary>
		public virtual string OverallPlace { get; set; }

		#endregion

		#region Implement IComparable

		/// <summary>
		/// Implement IComparable
		/// </summary>
		/// <param name="other">the other object</param>
		/// <returns>int comparison value</returns>
		public virtual int CompareTo(TemporaryPoolResult other)
		{
			// Compare competitors with no WDX reason to those with one
			if (WDXReason != null)
			{
				// Two withdrawn or excluded results rank as equal, whatever their base results.
				if (other.WDXReason != null)
				{
					return 0;
				}
			}

			if (WDXReason != null)
			{
				if (other.WDXReason == null)
				{
					// Results with a WDX reason sort after all results without one. Two results
					// without a reason are ordered by the base PoolResult comparison.
					return 1;
				}
			}

			if (WDXReason == null)
			{
				if (other.WDXReason != null)
				{
					return -1;
				}
			}

			return base.CompareTo(other);
		}

		#endregion
	}
}
