using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	///<summary>A container of <see cref="FencingEvent">FencingEvents</see> and display data for TripleV.</summary>
	///<remarks><para>A <c>Feed</c> differs from a <see cref="Sheet"/> in that the former is meant to be shown on
	///the TripleV. There are allocations for more <see cref="FencingEvent">FencingEvents</see>, extra display items like
	///the time and an announcement item.</para>
	///</remarks>
	public class Feed : FTEntity
	{
		#region Fields

		private Tournament m_tourn;
		private string m_name;
		private int m_omittedItems;
		/// <summary>
		/// Kept as a plain int; DisplayOptions casts it to and from FeedDisplayOption, so any bit
		/// combination round-trips unchanged.
		/// </summary>
		private int m_displayOpts = 115;
		private string m_announcementMessage = "";
		private Priority m_announcementPriority = Priority.High;
		private DateTime m_announcementOffTime = DateTime.Now;
		private ISet<FencingEvent> m_events = new HashSet<FencingEvent>();

		/// <summary>
		/// Stamped in UTC by every setter and by AddEvent/RemoveEvent, but only when something
		/// actually changes, so assigning the current value leaves it alone.
		/// </summary>
		private DateTime m_lastChange = DateTime.UtcNow;
		#endregion

		///<summary>Constructs a new object with the default values.</summary>
		///  
		///<remarks><para>This constructor is used by Nhibernate and shouldn't be used by anything else. Instead,
		///use the regular constructor.</para>
		///</remarks>
		///
		///<seealso cref="Feed(Tournament, string)"/>
		[UsedImplicitly]
		protected Feed()
		{
		}

		///<summary>Constructs a new empty object.</summary>
		///<param name="t">The parent tournament.</param>
		///<param name="name">The name of the Feed.</param>
		public Feed(Tournament t, String name)
		{
			m_tourn = t;
			m_name = name;

			// The starting omitted-item mask depends on whether the tournament's authority is FIE
			// or a confederation; t must not be null here.
			if (t.Authority.IsFIEOrConfederation)
			{
				m_omittedItems = 1;
			}
			else
			{
				m_omittedItems = 33280;
			}
		}

		///<summary>Constructs a copy of a <see cref="Feed"/>.</summary>
		///<param name="other">The <see cref="Feed"/> to copy.</param>
		///<param name="name">The name for the copy.</param>
		public Feed(Feed other, String name)
		{
			// The copy does not take other's LastChange; its own stays at the time this
			// constructor ran.
			m_name = name;

			m_tourn = other.m_tourn;
			m_omittedItems = other.m_omittedItems;
			m_displayOpts = other.m_displayOpts;
			m_announcementMessage = other.m_announcementMessage;
			m_announcementPriority = other.m_announcementPriority;
			m_announcementOffTime = other.m_announcementOffTime;
			//shallow copy of events
			foreach (var feEv in other.m_events)
				m_events.Add(feEv);
		}

		///<summary>The parent tournament.</summary>
		public virtual Tournament ParentTournament { get { return m_tourn; } }

		///<summary>The name of the Feed.</summary>
		public virtual string Name 
		{ 
			get
			{
				return m_name;
			}
			set
			{
				if (m_name != value)
				{
					m_name = value;
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>The events in the Feed.</summary>
		public virtual IEnumerable<FencingEvent> Events { get { return m_events; } }

		///<summary>The items that are omitted from being shown.</summary>
		///<remarks><para>Strange, it appears that any item set here will be suppressed. This is reverse of what I'd expect.</para></remarks>
		public virtual FeedItemType OmittedItems {
			get
			{
				// Any FeedItemType bit set here hides that item rather than showing it.
				return (FeedItemType)m_omittedItems;
			}
			set
			{
				if(m_omittedItems != (int)value)
				{
					m_omittedItems = (int)value;
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>The display options for the Feed.</summary>
		public virtual FeedDisplayOption DisplayOptions {
			get
			{
				return (FeedDisplayOption)m_displayOpts;
			}
			set
			{
				if (m_displayOpts != (int)value)
				{
					m_displayOpts = (int)value;
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>The announcement message displayed.</summary>
		public virtual String AnnouncementMessage {
			get
			{
				return m_announcementMessage;
			}
			set
			{
				if(value != m_announcementMessage)
				{
					// Stored text is capped at 2000 characters through ClampLength.
					m_announcementMessage = value.ClampLength(2000);
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>The announcement priority. Used to determine display priority if multiple announcements.</summary>
		public virtual Priority AnnouncementPriority {
			get
			{
				return m_announcementPriority;
			}
			set
			{
				if(m_announcementPriority != value)
				{
					m_announcementPriority = value;
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>The time for the announcement to stop.</summary>
		public virtual DateTime AnnouncementOffTime {
			get
			{
				return m_announcementOffTime;
			}
			set
			{
				if (m_announcementOffTime != value)
				{
					m_announcementOffTime = value;
					m_lastChange = DateTime.UtcNow;
				}
			}
		}

		///<summary>Add a <see cref="FencingEvent">FencingEvent</see> to the Feed.</summary>
		///<param name="ev">The event to add.</param>
		public virtual void AddEvent(FencingEvent ev)
		{
			// Duplicates are ignored, and LastChange moves only when the set actually grows.
			if(!m_events.Contains(ev))
			{
				m_events.Add(ev);
				m_lastChange = DateTime.UtcNow;
			}
		}

		///<summary>Remove a <see cref="FencingEvent">FencingEvent</see> from the Feed.</summary>
		///<param name="ev">The event to remove.</param>
		public virtual void RemoveEvent(FencingEvent ev)
		{
			// Removing an event that isn't in the Feed does nothing and leaves LastChange
			// untouched.
			if (m_events.Contains(ev))
			{
				m_events.Remove(ev);
				m_lastChange = DateTime.UtcNow;
			}
		}

		public override string ToString() {
			return m_name;
		}

		public virtual DateTime LastChange
		{
			get { return m_lastChange; }
		}
	}
}
