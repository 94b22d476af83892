/*
 * Stores a named, read-only set of tournament results that ties together one event per weapon
 * (epee, foil and saber) plus an ordinal flag. All values are fixed at construction and exposed
 * through getters only. One constructor passes an explicit Guid to the base entity; the other
 * leaves the base to its default.
 */
using System;

using ValneTix.Common;
using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// This is for recabbing ABC team match results.  Since ABC isn't a results type
    /// per se, we need to save off the weapon (implicitly SampleEvent), and the
    /// 3 subevents (for simplicity).
    /// </summary>
    public class ABCTeamResultsSet : FTPublishableEntity
    {
        private Tournament m_tourn;
        private string m_name;
        private bool m_bIsOrdinal;
        private FencingEvent m_epeeEvent;
        private FencingEvent m_foilEvent;
        private FencingEvent m_saberEvent;

        // For database
        protected ABCTeamResultsSet()
        {
        }

        /// <summary>
        /// Use this constructor when the Guid is already known and must be kept. The name is passed
        /// through ClampLength(250) before storing, so it cannot exceed 250 characters.
        /// </summary>
        public ABCTeamResultsSet(Guid guid, Tournament t, string name, bool bOrdinal, FencingEvent epee, FencingEvent foil, FencingEvent saber)
            : base(guid)
        {
            m_tourn = t;
            m_name = name.ClampLength(250);
            m_bIsOrdinal = bOrdinal;
            m_epeeEvent = epee;
            m_foilEvent = foil;
            m_saberEvent = saber;
        }

        /// <summary>
        /// Same storage as the Guid constructor, including the name clamp, but the base entity is
        /// built by its parameterless constructor.
        /// </summary>
        public ABCTeamResultsSet(Tournament t, string name, bool bOrdinal, FencingEvent epee, FencingEvent foil, FencingEvent saber)
        {
            m_tourn = t;
            m_name = name.ClampLength(250);
            m_bIsOrdinal = bOrdinal;
            m_epeeEvent = epee;
            m_foilEvent = foil;
            m_saberEvent = saber;
        }

        public virtual Tournament ParentTournament
        {
            get { return m_tourn; }
        }

        public virtual string Name
        {
            get { return m_name; }
        }

        public virtual bool IsOrdinal
        {
            get { return m_bIsOrdinal; }
        }

        public virtual FencingEvent EpeeEvent
        {
            get { return m_epeeEvent; }
        }

        public virtual FencingEvent FoilEvent 
        {
            get { return m_foilEvent; }
        }

        public virtual FencingEvent SaberEvent
        {
            get { return m_saberEvent; }
        }
    }
}
