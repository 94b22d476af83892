/*
 * Abstract base for anything entered in an event. It holds the check-in, fee and qualification
 * state that subclasses share, plus the EventFencer list they fill. Each setter returns early when
 * the value is unchanged. Otherwise it calls RecordChange with true for the two check-in states
 * and FencerVersion, and false for fee, pre-qualification and pool presence. LastChangeForSave
 * includes the newest change time of its event fencers, so a change to one of them also makes the
 * competitor count as changed. Team or individual details come from the abstract members.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public abstract class Competitor : FTPublishableEntity
    {
        [UsedImplicitly] protected Competitor() { }

        protected Competitor(Guid guid) : base(guid)
        {
            // Nothing to do.
        }

        public virtual int NumLeftys
        {
            // Counts the event fencers whose Fencer is left-handed; an empty list gives 0.
            get { return m_evFencers.Count(f => f.Fencer.IsLeftHanded); }
        }

        public virtual CheckInState CheckInState
        {
            get { return m_ciState; }
            set
            {
                if (value == m_ciState)
                    return;

                m_ciState = value;
                // Passes true, as FencerVersion does, whose comment calls that a major change; the
                // fee and flag setters pass false.
                RecordChange(true);
            }
        }

        public virtual CheckInState PostStartCheckInState
        {
            get { return m_psciState; }
            set
            {
                if (value == m_psciState)
                    return;

                m_psciState = value;
                RecordChange(true);
            }
        }

        public virtual float EventFeePaid
        {
            get { return m_eventFeePaid; }
            set
            {
                // A float within 0.001 of the stored fee counts as equal, so setting 10.0004 over
                // 10 records nothing, while 10.01 is stored.
                if (Math.Abs(value - m_eventFeePaid) <= 0.001f)
                    return;

                m_eventFeePaid = value;
                RecordChange(false);
            }
        }

        public virtual bool PreQualified
        {
            get { return m_bPreQualified; }
            set
            {
                if (value == m_bPreQualified)
                    return;

                m_bPreQualified = value;
                RecordChange(false);
            }
        }

        public virtual bool PresentInPool
        {
            get { return m_bPresentInPool; }
            set
            {
                if (value == m_bPresentInPool)
                    return;

                m_bPresentInPool = value;
                RecordChange(false);
            }
        }

        public virtual IEnumerable<EventFencer> EventFencers { get { return m_evFencers; } }

        public override DateTime LastChangeForSave
        {
            get
            {
                // Starts from the base time and keeps the latest of it and each event fencer's
                // time. With no event fencers the base value comes back unchanged.
                var dt = base.LastChangeForSave;
                foreach (var evFencer in m_evFencers)
                {
                    var dtTmp = evFencer.LastChangeForSave;
                    if (dtTmp > dt)
                        dt = dtTmp;
                }

                return dt;
            }
        }

        public virtual int FencerVersion
        {
            get { return m_fencerVersion; }
            set
            {
                if (m_fencerVersion != value)
                {
                    m_fencerVersion = value;
                    RecordChange(true); // This is a major change (need to resync and re-id)
                }
            }
        }

        public abstract object AcceptVisitor(ICompetitorVisitor visitor, params object[] args);
        public abstract bool IsTeam { get; }
        public abstract FencingEvent ParentBaseEvent { get; }
        public abstract FencingClub Club1 { get; }
        public abstract FencingClub Club2 { get; }
        public abstract Division Division { get; }
        public abstract Country Country { get; }
        public abstract string TrueCountry { get; set; }
        public abstract int Region { get; }
        public abstract bool ProtectedFromPass2PoolSwaps { get; }
        public abstract bool ProtectedInSeeding { get; }
        public abstract int ExternalID { get; set; }

        public abstract void Snapshot(bool bRanksOnly);

        /// <summary>
        /// Protected so that subclasses can fill it. NumLeftys, EventFencers and LastChangeForSave
        /// all read this same list.
        /// </summary>
        protected IList<EventFencer> m_evFencers = new List<EventFencer>();
        private CheckInState m_ciState, m_psciState;
        private bool m_bPreQualified, m_bPresentInPool;
        private float m_eventFeePaid;
        private int m_fencerVersion;
    }
}
