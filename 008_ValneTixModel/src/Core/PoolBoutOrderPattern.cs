namespace ValneTix.Model.Core
{
	/// <summary>
	/// Class holding the pool round bout-order pattern information
	/// </summary>
	public class PoolBoutOrderPattern
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="orderID">the unique ID of this bout order</param>
		/// <param name="orderPos">the int[][] array holding the bout orders</param>
		public PoolBoutOrderPattern(int orderID, int[][] orderPos)
		{
			// The jagged array is stored as given rather than copied, so changes the caller makes
			// to it afterwards are seen through OrderPositions.
			BoutOrderID = orderID;
			OrderPositions = orderPos;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the bout order table ID
		/// </summary>
		public int BoutOrderID { get; }

		/// <summary>
		/// Get the order positions for the given pool size.
		/// </summary>
		public int[][] OrderPositions { get; }

		#endregion
	}
}
