namespace ValneTix.Model.Core
{
    /// <summary>
    /// Some utility routines to use in the selector.
    /// </summary>
    public static class SelectNextRoundHelper
    {
        /// <summary>
        /// Get the number of APFs we can use assuming "this many active competitors" are left.  This size
        /// can only be 4, 8 or 16.
        /// </summary>
        /// <param name="numActive">The number of active athletes.</param>
        /// <returns>Number of APFs to fence: 0, 4, 8 or 16 are the only possible return values.</returns>
        public static int GetAPFNumAvailable(int numActive)
        {
            // The cutoffs are 0 below 4, 4 at exactly 4, 8 for 5 to 9, and 16 from 10 upward,
            // whatever the size of the field.
            if (numActive < 4)
            {
                return 0;
            }

            if (numActive == 4)
            {
                return 4;
            }

            return numActive <= 9
                ? 8
                : 16;
        }

        /// <summary>
        /// Get the number of Repechage Fs we can use assuming "this many active competitors" are left.  This size
        /// can only be 16 or 32 unless it is a Marathon event, in which case it can also be 64.
        /// </summary>
        /// <param name="numActive">The number of active athletes.</param>
        /// <param name="bIsMarathon">Whether or not the event is a marathon event.</param>
        /// <returns>Number of repechage rounds to fence: 0, 16, 32, or 64 are the only possible return values.</returns>
        public static int GetRepechageNumAvailable(int numActive, bool bIsMarathon)
        {
            // The cutoffs are 0 below 9, 16 for 9 to 16, and 32 for 17 to 32; above 32 the result
            // is 64 only for a marathon event, otherwise 32.
            if (numActive < 9)
            {
                return 0;
            }

            if (numActive <= 16)
            {
                return 16;
            }

            return numActive <= 32
                ? 32
                : bIsMarathon
                  ? 64
                  : 32;
        }
    }
}
