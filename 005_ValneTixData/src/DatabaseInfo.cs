/*
 * Records a database's Guid, the schema version applied to it and when it was applied. The version
 * is held as three integers and rebuilt on every read of Version, and the apply time defaults to
 * the UTC time at construction.
 */
using System;
using JetBrains.Annotations;

namespace ValneTix.Data
{
    public class DatabaseInfo
    {
        private int m_verMajor;
        private int m_verMinor;
        private int m_verBuild;
        private Guid m_dbid = Guid.Empty;
        private DateTime m_applyDate = DateTime.UtcNow;

        [UsedImplicitly]
        protected DatabaseInfo() { }

        public DatabaseInfo(Guid dbid, [NotNull] Version ver)
        {
            m_verMajor = ver.Major;
            m_verMinor = ver.Minor;
            m_verBuild = ver.Build;
            m_dbid = dbid;
        }

        public DatabaseInfo(Guid dbid, [NotNull] Version ver, DateTime applied)
            : this(dbid, ver)
        {
            m_applyDate = applied;
        }

        public virtual Guid DatabaseID { get { return m_dbid; } }

        [NotNull]
        public virtual Version Version
        {
            // Version.Build is -1 when the source Version had only two parts, so 2.1 comes back as
            // 2.1; the three-part constructor would throw on a negative build.
            get { return m_verBuild < 0 ? new Version(m_verMajor, m_verMinor) : new Version(m_verMajor, m_verMinor, m_verBuild); }
        }

        public virtual DateTime ApplyDate { get { return m_applyDate; } }
    }
}
