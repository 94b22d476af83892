/*
 * Holds one official communication item for a tournament. It is identified by tournament, time and
 * item number, which only the constructor sets and which are read-only afterwards. Its text
 * properties can be changed, and each setter clamps the value to a maximum length: 250 characters
 * for most, 2000 for Summary and 4000 for Details.
 */
using System;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class OfficialCommunication : FTEntity
    {
        private Tournament m_tournament;
        private DateTime m_time;
        private int m_itemNum;

        private string m_source;
        private string m_affects;
        private string m_eventName;
        private string m_phase;
        private string m_title;
        private string m_summary;
        private string m_details;

        #region Construct/Destruct

        /// <summary>
        /// Marked UsedImplicitly because no shown code calls it. It leaves every field at its
        /// default, so Affects is null here instead of empty.
        /// </summary>
        [UsedImplicitly]
        protected OfficialCommunication() { }

        public OfficialCommunication(Tournament t, DateTime time, int itemNum)
        {
            m_tournament = t;
            m_time = time;
            m_itemNum = itemNum;

            // Affects starts as an empty string, while the other text fields stay null until set.
            m_affects = "";
        }

        #endregion

        // Primary key elements
        public virtual Tournament Tournament { get { return m_tournament; } }
        public virtual DateTime Time { get { return m_time; } }
        public virtual int ItemNum { get { return m_itemNum; } }

        // Values
        public virtual string Source
        {
            get { return m_source; }
            set { m_source = value.ClampLength(250); }
        }

        public virtual string Affects
        {
            get { return m_affects; }
            set { m_affects = value.ClampLength(250); }
        }

        public virtual string EventName
        {
            get { return m_eventName; }
            set { m_eventName = value.ClampLength(250); }
        }

        public virtual string Phase
        {
            get { return m_phase; }
            set { m_phase = value.ClampLength(250); }
        }

        public virtual string Title
        {
            get { return m_title; }
            set { m_title = value.ClampLength(250); }
        }

        public virtual string Summary
        {
            get { return m_summary; }
            set { m_summary = value.ClampLength(2000); }
        }

        public virtual string Details
        {
            get { return m_details; }
            set { m_details = value.ClampLength(4000); }
        }
    }
}
