/*
 * Records one change made to a fencing event: its time, its change type, the changed lines and the
 * reason lines. The constructor joins each array with Environment.NewLine into one string, clamped
 * to 16300 characters, and the Changes and Reason getters split that string back into lines.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using System;

namespace ValneTix.Model.Core
{
    public class FIEChange : FTEntity
    {
        [UsedImplicitlyAttribute]
        protected FIEChange()
        { }

        public FIEChange(FencingEvent ev, DateTime time, DTChangeType changeType, string[] changes, string[] reason)
        {
            m_event = ev;
            m_time = time;
            m_changeType = changeType;

            // A null or empty array is stored as "". When read back it comes out as one empty
            // element, not an empty array.
            if (changes == null || changes.Length == 0)
                m_changes = "";
            else
                m_changes = String.Join(Environment.NewLine, changes).ClampLength(16300);

            if (reason == null || reason.Length == 0)
                m_reason = "";
            else
                m_reason = String.Join(Environment.NewLine, reason).ClampLength(16300);
        }

        public virtual FencingEvent Event
        {
            get { return m_event; }
        }

        public virtual string[] Changes
        {
            // A line that itself contains Environment.NewLine comes back as several elements. Text
            // cut off by the clamp loses its trailing lines or part of a line.
            get { return m_changes.Split(new string[] { Environment.NewLine }, StringSplitOptions.None); }
        }

        public virtual string[] Reason
        {
            get { return m_reason.Split(new string[] { Environment.NewLine }, StringSplitOptions.None); }
        }

        public virtual DateTime Time
        {
            get { return m_time; }
        }

        public virtual DTChangeType ChangeType
        {
            get { return m_changeType; }
        }

        private FencingEvent m_event;
        private string m_changes;
        private string m_reason;
        private DateTime m_time;
        private DTChangeType m_changeType;
    }
}
