using ValneTix.Model.Core;

namespace ValneTix.UI
{
	/// <summary>
	/// Responsible for building string for 1 and 2-day events.
	/// </summary>
	public static class EventDateBuilder
	{
		/// <summary>
		/// Builds a Long-string representation of the date of the event
		/// </summary>
		/// <param name="ev">The competition to build this string for</param>
		/// <param name="bIncludeTime">Should we include the start time?</param>
		/// <returns>
		/// A string representation of the date of the event
		/// </returns>
		public static string BuildLongDate(FencingEvent ev, bool bIncludeTime)
		{
			// Three layouts: one day, two consecutive days joined with " - ", and two
			// non-consecutive days joined with " & ".
			string strResult;
			// The start time is added only for one-day events; the bIncludeTime argument is
			// ignored for two-day events.
			if (!ev.Day2DateAndTime.HasValue)
			{
				// Formatting follows the current culture, so the output differs between machines
				// with different regional settings.
				strResult = ev.DateAndTime.ToLongDateString();
				if (bIncludeTime)
				{
					strResult += " - " + ev.DateAndTime.ToShortTimeString();
				}
			}
			//Check to see if the second day directly follows the first.
			else if (ev.DateAndTime.Date.AddDays(1) == ev.Day2DateAndTime.Value.Date)
			{
				// Consecutive days read as a range, for example "Saturday, March 4 - Sunday, March
				// 5".
				strResult = ev.DateAndTime.ToLongDateString() + " - " + ev.Day2DateAndTime.Value.ToLongDateString();
			}
			else
			{
				// Days that are not consecutive, including a second day set before the first or on
				// the same date, are joined with " & ".
				strResult = ev.DateAndTime.ToLongDateString() + " & " + ev.Day2DateAndTime.Value.ToLongDateString();
			}

			return strResult;
		}

		/// <summary>
		/// Builds a Short-string representation of the date of the event
		/// </summary>
		/// <param name="ev">The competition to build this string for</param>
		/// <param name="bIncludeTime">Should we include the start time?</param>
		/// <returns>
		/// A string representation of the date of the event
		/// </returns>
		public static string BuildShortDate(FencingEvent ev, bool bIncludeTime)
		{
			// Follows the same rules as BuildLongDate but uses culture-dependent short date
			// formats.
			string strResult;
			// As in BuildLongDate, the start time is included only when there is no second day.
			if (!ev.Day2DateAndTime.HasValue)
			{
				strResult = ev.DateAndTime.ToShortDateString();
				if (bIncludeTime)
				{
					strResult += " - " + ev.DateAndTime.ToShortTimeString();
				}
			}
			//Check to see if the second day directly follows the first.
			else if (ev.DateAndTime.Date.AddDays(1) == ev.Day2DateAndTime.Value.Date)
			{
				strResult = ev.DateAndTime.ToShortDateString() + " - " + ev.Day2DateAndTime.Value.ToShortDateString();
			}
			else
			{
				strResult = ev.DateAndTime.ToShortDateString() + " & " + ev.Day2DateAndTime.Value.ToShortDateString();
			}

			return strResult;
		}
	}
}
