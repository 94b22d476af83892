/*
 * Collects events whose initial seeding must be redone, along with fencers whose rating or ranking
 * changed, and then reseeds them in one pass. Callers record changes on the shared Instance
 * through AddEvent and the AddFencerChanged methods. GetEventsToReseed turns the recorded fencer
 * changes into affected events of a tournament, and ReseedEvents seeds each event and then clears
 * both pending collections. Because the state lives in one static instance, every caller shares
 * one pending set until ReseedEvents runs.
 */
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;
using log4net.Repository.Hierarchy;
using ValneTix.Model.Core;

namespace ValneTix.Model.Core
{
    public class ReseedManager
    {
        /// <summary>
        /// Private, so s_instance is the only instance.
        /// </summary>
        private ReseedManager()
        {

        }

        public static ReseedManager Instance
        {
            get { return s_instance; }
        }

        public void AddEvent(FencingEvent ev)
        {
            // Started events are ignored, and an event that is already pending is not added twice.
            if (ev.IsStarted)
            {
                return;
            }

            if (!m_events.Contains(ev))
            {
                m_events.Add(ev);
            }
        }

        public void AddFencerChangedRating(Person f, Weapon w)
        {
            // Records a rating change for the weapon. GetEventsToReseed later queues any unstarted
            // event of that weapon that contains the fencer.
            m_fencerChanges.Add(f, new RatingItemChanged(w));
        }

        public void AddFencerChangedRanking(Person f, Weapon w, PointList pl)
        {
            // Without a point list there is nothing to match against an event's seed strategy, so
            // the change is not recorded.
            if (pl != null)
            {
                m_fencerChanges.Add(f, new RankItemChanged(w, pl));
            }
        }

        /// <summary>
        /// Returns the IDs of events queued by AddEvent plus unstarted tournament events hit by a
        /// recorded change. Matched events are appended to m_events, so they stay pending until
        /// ReseedEvents clears them.
        /// </summary>
        public IEnumerable<long> GetEventsToReseed([NotNull]Tournament t)
        {
            // Add events where a ...
            foreach (var f in m_fencerChanges.Keys)
            {
                foreach (var ev in t.Events)
                {
                    // ... fencer was in the event... 
                    if (!ev.IsStarted && !m_events.Contains(ev) && ev.IsFencerInEvent(f))
                    {
                        // ... and the rating/ranking change was for the right wepaon for the event
                        foreach (var change in m_fencerChanges.GetItemList(f))
                        {
                            // Example: a sabre rating change queues only sabre events. A sabre
                            // ranking change also needs the event's primary or secondary point
                            // list to be the change's list.
                            if (change.Weapon == ev.Weapon)
                            {
                                // For rating changes, reseed this event
                                if (change is RatingItemChanged)
                                {
                                    m_events.Add(ev);
                                    // Leaves the change loop once the event is queued, so one
                                    // fencer cannot add it twice. The Contains check above covers
                                    // other fencers.
                                    break;
                                }

                                // For ranking changes, reseed only if the point list coincides
                                var rankChange = change as RankItemChanged;
                                if (rankChange != null)
                                {
                                    if (ev.SeedStrategy.PrimaryPointList == rankChange.PointList ||
                                        ev.SeedStrategy.SecondaryPointList == rankChange.PointList)
                                    {
                                        m_events.Add(ev);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // ToList takes a snapshot, so clearing m_events afterwards does not alter the returned
            // IDs.
            return m_events.Select(e => e.ID).ToList();
        }

        public void ReseedEvents([NotNull]Tournament t)
        {
            ReseedEvents(t,GetEventsToReseed(t));
        }

        public void ReseedEvents([NotNull]Tournament t, IEnumerable<long> eventIDs)
        {
            foreach (var id in eventIDs)
            {

                var ev = t.GetEvent(id);
                // IDs with no matching event in t are skipped.
                if (ev != null)
                {
                    // The second argument is true only for individual events whose seeding has not
                    // been changed by hand.
                    ev.DoInitialSeeding(true,(ev.Type == EventType.Individual) && !ev.DidManualSeedChange);
                }
            }

            // Pending events and changes are dropped after every call, including when eventIDs
            // came from the caller.
            m_events.Clear();
            m_fencerChanges.Clear();
        }

        private static readonly ReseedManager s_instance = new ReseedManager();

        /// <summary>
        /// Base for recorded changes; it holds the weapon each change applies to.
        /// </summary>
        private abstract class SeedItemChanged
        {
            private Weapon m_weapon;

            protected SeedItemChanged(Weapon w)
            {
                m_weapon = w;
            }

            public Weapon Weapon
            {
                get { return m_weapon; }
            }
        }

        private class RatingItemChanged : SeedItemChanged
        {
            public RatingItemChanged(Weapon w)
                : base(w)
            {

            }
        }

        private class RankItemChanged : SeedItemChanged
        {
            private PointList m_pointList;

            public RankItemChanged(Weapon w, PointList pl)
                : base(w)
            {
                m_pointList = pl;
            }

            public PointList PointList
            {
                get { return m_pointList; }
            }
        }

        List<FencingEvent> m_events = new List<FencingEvent>();
        /// <summary>
        /// Changes keyed by fencer; GetItemList returns every change recorded for one fencer.
        /// </summary>
        KeyedList<Person,SeedItemChanged> m_fencerChanges = new KeyedList<Person, SeedItemChanged>();
    }
}
