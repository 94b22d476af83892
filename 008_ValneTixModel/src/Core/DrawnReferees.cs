/*
 * Holds a fixed record of one bout index, a quick ID and two referees, tied to a parent
 * ElimRefDrawGroup that is the only value able to change after construction.
 */
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class DrawnReferees : FTEntity
    {
        private ElimRefDrawGroup m_parentGroup;
        private readonly int m_boutIndex;
        private readonly int m_quickID;
        private readonly Referee m_referee1;
        private readonly Referee m_referee2;       

        /// <summary>
        /// Leaves every field at its default (zero or null). The attribute marks it as used, since
        /// the shown code never calls it.
        /// </summary>
        [UsedImplicitly]
        protected DrawnReferees()
        {
        }

        /// <summary>
        /// ParentGroup stays null here until it is set through the property.
        /// </summary>
        public DrawnReferees(int index, int quickID, Referee ref1, Referee ref2)
        {
            m_boutIndex = index;
            m_quickID = quickID;
            m_referee1 = ref1;
            m_referee2 = ref2;
        }

        /// <summary>
        /// Copies another record's values but not its parent, so the copy can be attached to a
        /// different group. The referee objects are shared, not cloned.
        /// </summary>
        public DrawnReferees(ElimRefDrawGroup parentGroup, DrawnReferees other)
        {
            m_parentGroup = parentGroup;
            m_boutIndex = other.BoutIndex;
            m_quickID = other.QuickID;
            m_referee1 = other.Referee1;
            m_referee2 = other.Referee2;
        }

        public virtual ElimRefDrawGroup ParentGroup
        {
            get
            {
                return m_parentGroup;
            }
            set
            {
                m_parentGroup = value;
            }
        }
        public virtual int BoutIndex
        {
            get
            {
                return m_boutIndex;
            }
        }
        public virtual int QuickID
        {
            get
            {
                return m_quickID;
            }
        }
        public virtual Referee Referee1
        {
            get
            {
                return m_referee1;
            }
        }
        public virtual Referee Referee2
        {
            get
            {
                return m_referee2;
            }
        }
    }
}
