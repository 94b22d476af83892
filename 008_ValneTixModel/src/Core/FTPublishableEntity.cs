/*
 * Tracks three timestamps per entity: the last change that needs saving, the last change that
 * affects live results, and the last publish. RecordChange stamps the change times from the UTC
 * clock. Callers set LastPublish after publishing, and NeedsPublish compares it with the
 * live-results stamp. The Guid is generated at construction unless one is passed in.
 */
using System;
using System.Runtime.CompilerServices;
using ValneTix.Common;
using ValneTix.Model.LiveResults;
using log4net;

namespace ValneTix.Model.Core {
    /// <summary>
    /// Represents an entity that changes over its lifetime, and needs to track how it needs to be liveresults
    /// published or saved.
    /// </summary>
    public abstract class FTPublishableEntity : FTEntity, IPublishable {
        public virtual System.Guid Guid => m_guid;

        public virtual void RecordChange(bool bAffectsLiveResults = true) {
            m_lastChangeForSave = DateTime.UtcNow;
            // Passing false marks the entity dirty for saving only, leaving NeedsPublish
            // unchanged.
            if (bAffectsLiveResults) {
                m_lastChangeForLR = m_lastChangeForSave;

                // If the clock reads earlier than LastPublish, the change is moved to one second
                // past it, so NeedsPublish still turns true.
                if (m_lastChangeForLR < m_lastPublish) {
                    s_log.WarnFormat("Attempted to set lastChangeForLR={0} to earlier than lastPublish={1}, type={2}, guid={3}",
                        m_lastChangeForLR, m_lastPublish, GetType(), m_guid);

                    m_lastChangeForLR = m_lastPublish + new TimeSpan(0, 0, 1);
                }
            }
        }

        public virtual DateTime LastChangeForSave => m_lastChangeForSave;

        public virtual DateTime LastPublish {
            get { return m_lastPublish; }
            set {
                m_lastPublish = value;
            }
        }

        /// <summary>
        /// Also true for an entity never published, whose LastPublish still equals
        /// DateTimeUtil.MinDate.
        /// </summary>
        public virtual bool NeedsPublish => ((m_lastChangeForLR > m_lastPublish) || m_lastPublish == DateTimeUtil.MinDate);

        protected FTPublishableEntity() {
        }

        protected FTPublishableEntity(System.Guid g) {
            m_guid = g;
        }

        private System.Guid m_guid = System.Guid.NewGuid();
        private System.DateTime m_lastChangeForLR = ValneTix.Common.DateTimeUtil.MinDate;
        private System.DateTime m_lastChangeForSave = ValneTix.Common.DateTimeUtil.MinDate;
        private System.DateTime m_lastPublish = ValneTix.Common.DateTimeUtil.MinDate;

        private readonly ILog s_log = LogManager.GetLogger(typeof(FTPublishableEntity));
    }
}
