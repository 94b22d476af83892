/*
 * Describes one finish requirement: among the first Top places, how many fencers of each rating
 * letter must appear, with any letter never added counting as zero.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class ECFinishRequirement
    {
        public ECFinishRequirement(int top)
        {
            m_top = top;
        }


        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each rating letter can be given only once
        /// per requirement.
        /// </summary>
        public void AddRatingRequirement(int count, char rating)
        {
            m_ratingReqs.Add(rating, count);
        }


        public int Top
        {
            get { return m_top; }
        }


        public int GetNumRatingsRequired(char rating)
        {
            if (m_ratingReqs.ContainsKey(rating))
            {
                return m_ratingReqs[rating];
            }
            else
            {
                return 0;
            }
        }


        #region Data

        readonly int m_top;
        private Dictionary<char, int> m_ratingReqs = new Dictionary<char, int>();
        #endregion
    }
}
