/*
 * Holds one license record, an ID and its raw text, which NHDatabase reads with the ServerLicense
 * query and exposes through RawLicense.
 */
using System;
using JetBrains.Annotations;

namespace ValneTix.Data
{
    public class ServerLicense
    {
        Guid   m_id        = Guid.Empty;
        string m_license   = "";

        /// <summary>
        /// NHibernate needs a parameterless constructor to create loaded instances.
        /// </summary>
        [UsedImplicitly]
        protected ServerLicense()
        {}

        public ServerLicense(Guid id, string license)
        {
            m_license    = license;
            m_id         = id;
        }

        // Required
        public virtual Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public virtual string RawLicense
        {
            get
            {
                return m_license;
            }
        }
    }
}
