/*
 * Holds an immutable award: any place from StartPlace to EndPlace, tested inclusively by ECGroup,
 * earns RatingLetter.
 */
namespace ValneTix.Model.Core
{
    public class ECAward
    {
        /// <summary>
        /// A range whose start exceeds its end matches no place under that inclusive test.
        /// </summary>
        public ECAward(int start, int end, char rating)
        {
            m_start = start;
            m_end = end;
            m_rating = rating;
        }


        public int StartPlace
        {
            get { return m_start; }
        }


        public int EndPlace
        {
            get { return m_end; }
        }


        public char RatingLetter
        {
            get { return m_rating; }
        }


        #region Data
        readonly int m_start;
        readonly int m_end;
        readonly char m_rating;
        #endregion
    }
}
