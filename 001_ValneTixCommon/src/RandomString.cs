using System;
using System.Security.Cryptography;
using System.Text;

namespace ValneTix.Common
{
    /// <summary>
    /// Produces codes from 23 characters that are hard to confuse with each other, with no vowels
    /// and no 0, 1, 2 or 5.
    /// </summary>
    public static class RandomString
    {
        /// <summary>
        /// Generates a random string of 'len' characters, chosen from
        /// a set of easily distinguishable characters.
        /// </summary>
        /// <remarks>
        /// Uses the cryptographically secure RandomNumber.Next method
        /// to pick each character.
        /// </remarks>
        public static string Get(int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < len; index++)
            {
                // Returns an index in the range 0 to 22.
                int chIndex = RandomNumber.Next(kRsnChars.Length);
                sb.Append(kRsnChars[chIndex]);
            }
            return sb.ToString();
        }

        private const string kRsnChars = "BCDFGHJKMPQRTVWXY346789";
    }

    /// <summary>
    /// Generates cryptographically secure random numbers thanks to the .net framework
    /// RNGCryptoServiceProvider.
    /// </summary>
    public static class RandomNumber
    {
        /// <summary>
        /// Returns a cryptographically secure random number underneath maxVal
        /// </summary>
        public static int Next(int maxVal)
        {
            // The four random bytes form an int that can be negative. The remainder then keeps
            // that sign, and Abs maps it back into the range 0 to maxVal-1.
            byte[] array = new byte[4];
            s_random.GetBytes(array);
            return Math.Abs((array[0] + (array[1] << 8) + (array[2] << 16) + (array[3] << 24)) % maxVal);
        }

        private static RNGCryptoServiceProvider s_random = new RNGCryptoServiceProvider();
    }
}
