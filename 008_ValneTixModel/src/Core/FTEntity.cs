namespace ValneTix.Model.Core
{
    /// <summary>
    /// Abstract base class for all entities in the domain.  Provides an ID
    /// that is unique across the entire domain.
    /// </summary>
    public abstract class FTEntity
    {
        /// <summary>
        /// Zero marks an entity that has not been given an ID yet.
        /// </summary>
        public const long kNoID = 0;

        public virtual long ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Each entity has a version number.  The version number can be used as the basis for optimistic
        ///  concurrency control.
        /// </summary>
        public virtual long Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// Assert whether the given entity object is equal to this
        /// entity object.  Equal entities have the same ID - if both IDs are kNoID, the entities
        /// are equal only if they are the same object instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            FTEntity entity = obj as FTEntity;
            if (entity == null) return false;
            // Unsaved entities, with both IDs kNoID, compare by reference. Otherwise equality is
            // by ID alone, even between different subclasses.
            if (object.Equals(entity.ID, kNoID) && object.Equals(ID, kNoID))
                return ((object)entity) == ((object)this);
            return entity.ID.Equals(ID);
        }

        public override int GetHashCode()
        {
            // The hash is cached once taken from an unsaved object, so it stays the same after an
            // ID is assigned later. This keeps entities findable in hash sets they joined before
            // saving.
            if (m_oldHashCode != null) return m_oldHashCode.Value;
            if (object.Equals(ID, kNoID))
            {
                m_oldHashCode = base.GetHashCode();
                return m_oldHashCode.Value;
            }
            return ID.GetHashCode();
        }

        /// <summary>
        /// Goes through object.Equals, so two nulls are equal and a single null is not equal to
        /// anything else.
        /// </summary>
        public static bool operator ==(FTEntity x, FTEntity y)
        {
            return object.Equals(x, y);
        }

        public static bool operator !=(FTEntity x, FTEntity y)
        {
            return !(x == y);
        }

        private int? m_oldHashCode;
        private long m_id = kNoID;
        private long m_version;
    }
}
