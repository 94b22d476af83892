using System;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	///<summary>A class contain a description of an important event that just happened, timestamped.</summary>
	public class TimeMark : FTEntity, IComparable<TimeMark>
	{
		#region Fields

		/// <summary>
		/// Marks are ordered by time alone; the event and the description play no part in the
		/// comparison.
		/// </summary>
		private FencingEvent m_event;
		private DateTime m_time;
		private String m_description;

		#endregion

		///<summary>Constructs a blank object.</summary>
		///  
		///<remarks><para>This constructor is used by Nhibernate and shouldn't be used by anything else. Instead,
		///use the regular constructor.</para>
		///</remarks>
		///
		///<seealso cref="TimeMark(FencingEvent, String)"/>
		[UsedImplicitly]
		protected TimeMark()
		{
		}

		///<summary>Constructs an object with DateTime.Now and a description.</summary>
		///<param name="parentEvent">The event this timestamp is for.</param>
		///<param name="description">The description of the event.</param>
		public TimeMark(FencingEvent parentEvent, String description)
			: this(parentEvent, DateTime.Now, description)
		{
		}

		///<summary>Constructs an event with a timestamp and description.</summary>
		///<param name="parentEvent">The event this timestamp is for.</param>
		///<param name="time">The timestamp.</param>
		///<param name="description">The description.</param>
		public TimeMark(FencingEvent parentEvent, DateTime time, String description)
		{
			m_event = parentEvent;
			// The short constructor passes DateTime.Now, which is local time, unlike the UTC
			// stamps in Feed. Explicit times are kept as given.
			m_time = time;
			// Stored description is capped at 250 characters.
			m_description = description.ClampLength(250);
		}

		///<summary>The event that generated this timestamp.</summary>
		public virtual FencingEvent ParentEvent {
			get
			{
				return m_event;
			}
		}

		///<summary>The timestamp.</summary>
		public virtual DateTime Time {
			get
			{
				return m_time;
			}
		}

		///<summary>The description of what happened.</summary>
		public virtual String Description {
			get
			{
				return m_description;
			}
		}

		#region IComparable Members
		///<summary>Compares this <see cref="TimeMark"/> instance against another instance.</summary>
		///<param name="other">Other instance to compare against.</param>
		///<returns><list type="bullet">
		///     <item>
		///	        <term>less than 0</term> 
		///	        <description>This instance happened before <paramref name="other"/>.</description> 
		///	     </item> 
		///	     <item> 
		///	        <term>0</term> 
		///	        <description>This is a duplicate (probably) instance</description> 
		///	     </item> 
		///	     <item> 
		///	        <term>greater than 0</term> 
		///	        <description>This instance occurs later than <paramref name="other"/></description> 
		///	     </item>
		///   </list></returns>
		public virtual int CompareTo(TimeMark other)
		{
			// Two marks at the same instant compare equal even when their descriptions differ. A
			// null other throws here.
			return m_time.CompareTo(other.m_time);
		}
		#endregion
	}
}
