using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Seed value with a tie flag; a value of zero always means did-not-finish, and the tie flag is
    /// then dropped.
    /// </summary>
    public struct Seed : System.IComparable<Seed>, System.IComparable
    {
        /// <summary>   Constructor. </summary>
        public Seed(int val)
            :this(val,false)
        {
            
        }

        /// <summary>   Constructor. </summary>
        public Seed(int val, bool tie)
        {
            m_value = val;
            if (val == 0)
            {
                m_bTie = false;
                m_bDidNotFinish = true;
            }
            else
            {
                m_bTie = tie;
                m_bDidNotFinish = false;
            }
        }

        /// <summary>   Constructor. </summary>
        public Seed([NotNull]string seedStr)
        {
            m_value = 0;
            m_bTie = false;
            m_bDidNotFinish = false;

            // The marker is matched without regard to case, so "dnf" parses the same as "DNF".
            if (string.Compare(seedStr, kDidNotFinish, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_bDidNotFinish = true;
            }
            else
            {
                // A "T" anywhere marks a tie, e.g. "3T" gives value 3 with Tie set.
                if (seedStr.Contains("T"))
                {
                    m_bTie = true;
                    seedStr = seedStr.Replace("T", string.Empty);
                }

                // Unparseable text leaves the value at 0, which the check below turns into
                // did-not-finish.
                int.TryParse(seedStr, out m_value);
            }

            if (m_value == 0)
            {
                m_bDidNotFinish = true;
                m_bTie = false;
            }
        }

        /// <summary>   Constructor. </summary>
        public Seed([NotNull]Seed other)
        {
            m_value = other.m_value;
            m_bTie = other.m_bTie;
            m_bDidNotFinish = other.m_bDidNotFinish;
        }

        /// <summary>    The numeric value of the seed.
        ///             </summary>
        public int Value
        {
            get { return m_value; }
        }

        /// <summary>    Flag indicating whether the seed is tied with someone else.
        ///             </summary>
        public bool Tie
        {
            get { return m_bTie; }
        }

        /// <summary>    Flag indicating whether the person did not finish in the list from
        ///              which the seeding is based.  This is true if the seed is either un-seeded
        ///              or the person was not ranked at all, for example.
        ///             </summary>
        public bool DidNotFinish
        {
            get { return m_bDidNotFinish; }
        }

        /// <summary>   Converts this object to a string. </summary>
        public override string ToString()
        {
            if (m_bDidNotFinish)
            {
                return kDidNotFinish;
            }

            // Add "T" if tie is set
            var strVal = m_value.ToString();
            // Round-trips with the string constructor: value 3 tied prints "3T".
            if (m_bTie)
            {
                strVal += "T";
            }

            return strVal;
        }

        /// <summary>
        /// Only the value is compared; the tie flag never affects the order.
        /// </summary>
        public int CompareTo(Seed other)
        {
            // compare values, with did-not-finish mapped to the end
            int thisVal = m_bDidNotFinish ? int.MaxValue : m_value;
            int otherVal = other.m_bDidNotFinish ? int.MaxValue : other.m_value;

            return thisVal.CompareTo(otherVal);
        }

        public int CompareTo(object obj)
        {
            // Any non-null object that is not a Seed throws on the cast.
            if (obj == null)  
                return 1;  
            else  
                return CompareTo((Seed)obj);  
        }

        private int m_value;
        private bool m_bTie;
        private bool m_bDidNotFinish;

        public const string kDidNotFinish = "DNF";
    }
}
