/*
 * Captures one check-in action for an event as a read-only record. It stores the person's name and
 * member number, the computer used, whether a kiosk was involved, the requested state and its
 * result, and when the entry was created.
 */
using System;
namespace ValneTix.Model.Core
{
    public class CheckInLogEntry : FTEntity
    {
        private Tournament m_tourn;
        private FencingEvent m_event;
        private string m_name;
        private string m_memberNum;
        private string m_computerName;
        private bool m_bUsedKiosk;
        private CheckInState m_action;
        private CheckInResult m_result;
        private DateTime m_time;

        [JetBrains.Annotations.UsedImplicitlyAttribute]
        protected CheckInLogEntry()
        {
        }

        public CheckInLogEntry(FencingEvent ev, string name, string memberNum, string computerName, bool bUsedKiosk,
                                CheckInState action, CheckInResult result)
        {
            m_event = ev;
            // The tournament is read from the event here, so ev must not be null. The entry keeps
            // this tournament even if the event's parent later changes.
            m_tourn = ev.ParentTournament;
            m_name = name;
            m_memberNum = memberNum;
            m_computerName = computerName;
            m_bUsedKiosk = bUsedKiosk;
            m_action = action;
            m_result = result;
            // The time is always the moment of construction in UTC; callers cannot supply a
            // different time.
            m_time = DateTime.UtcNow;
        }

        public virtual Tournament Tournament { get { return m_tourn; } }
        public virtual FencingEvent Event { get { return m_event; } }
        public virtual string Name { get { return m_name; } }
        public virtual string MemberNum { get { return m_memberNum; } }
        public virtual string ComputerName { get { return m_computerName; } }
        public virtual bool UsedKiosk { get { return m_bUsedKiosk; } }
        public virtual CheckInState Action { get { return m_action; } }
        public virtual CheckInResult Result { get { return m_result; } }
        public virtual DateTime Time { get { return m_time; } }
    }
}
