/*
 * Four cell formatters turn raw data values into display text. Each one returns itself from
 * GetFormat when asked for an ICustomFormatter, so formatting calls that pass it as the provider
 * land in its Format method. Format ignores the format string and provider it is given. DBNull, or
 * the type's empty value (DateTime.MinValue, TimeSpan.Zero, or a zero amount when so configured),
 * prints as an empty string.
 */
using System;

namespace ValneTix.UI.Controls
{
	/// <summary>
	/// Custom formatter for DataSource cell rendering.  gets around issue of DateTime.MinValue not supporting localized cultures.
	/// </summary>
	public class DateTimeCustomFormatter : IFormatProvider, ICustomFormatter
	{
		#region IFormatProvider Members
		public object GetFormat(Type formatType)
		{
			// Returning null for any other requested type lets the caller fall back to its default
			// formatting.
			if (formatType == typeof(ICustomFormatter))
				return this;
			return null;
		}
		#endregion

		#region ICustomFormatter Members
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			DateTime d;
			// DBNull is mapped to MinValue so that it takes the blank branch below; any other
			// value that is not a boxed DateTime throws at the cast.
			if (arg == DBNull.Value)
				d = DateTime.MinValue;
			else
				d = (DateTime)arg;
			if (d == DateTime.MinValue)
				return "";
			else
				return d.ToShortDateString() + " " + d.ToShortTimeString();
		}
		#endregion
	}

	/// <summary>
	/// Custom formatter for DataSource cell rendering.  gets around issue of DateTime.MinValue not supporting localized cultures.
	/// </summary>
	public class DateCustomFormatter : IFormatProvider, ICustomFormatter
	{
		#region IFormatProvider Members
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return null;
		}
		#endregion

		#region ICustomFormatter Members
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			DateTime d;
			if (arg == DBNull.Value)
				d = DateTime.MinValue;
			else
				d = (DateTime)arg;
			if (d == DateTime.MinValue)
				return "";
			else
				return d.ToShortDateString();
		}
		#endregion
	}

	public class TimeSpanCustomFormatter : IFormatProvider, ICustomFormatter
	{
		#region IFormatProvider Members
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return null;
		}
		#endregion

		#region ICustomFormatter Members
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			TimeSpan t;
			// A database null becomes Zero and prints blank, the same as a real zero span.
			if (arg == DBNull.Value)
                t = TimeSpan.Zero;
			else
				t = (TimeSpan)arg;
			// Only the Hours and Minutes components are shown, so whole days drop out and seconds
			// are cut off: 1 day 2 h 5 m 30 s prints "02 h 05 m".
			if (t == TimeSpan.Zero)
				return "";
			else
				return string.Format("{0:00} h {1:00} m", t.Hours, t.Minutes);
		}
		#endregion
	}

	public class CurrencyCustomFormatter : IFormatProvider, ICustomFormatter
	{
		/// <summary>
		/// When true, an amount that rounds to zero prints as an empty string instead of a currency
		/// zero.
		/// </summary>
		bool m_bBlankIfZero;

		public CurrencyCustomFormatter(bool bBlankIfZero) { m_bBlankIfZero = bBlankIfZero; }

		#region IFormatProvider Members
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return null;
		}
		#endregion

		#region ICustomFormatter Members
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			// The value must be a boxed float or DBNull; a boxed double or decimal throws at the
			// cast.
			float c;
			if (arg == DBNull.Value)
				c = 0.0f;
			else
				c = (float)arg;
			//round it to the nearest 2 decimal places.
			c = (float)Math.Round(c, 2);
			// The check comes after rounding, so 0.004 becomes 0 and prints blank when the flag is
			// set, while 0.006 becomes 0.01 and prints as currency.
			if (Math.Abs(c) < 0.001f && m_bBlankIfZero)
				return "";
			else if (c < 0.0f)
				return string.Format("({0:c})", c);
			else
				return string.Format("{0:c}", c);
		}
		#endregion
	}
}
