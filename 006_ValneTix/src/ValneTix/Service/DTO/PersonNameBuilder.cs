/*
 * Formats a person's name for display with the last name upper-cased and first. Build adds the
 * nickname and middle initial, while BuildShort gives only the surname, suffix and first name.
 */
using System;
using System.Text;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	public static class PersonNameBuilder
	{
		public static String Build(Person per)
		{
			if (per == null)
			{
				return "";
			}

			StringBuilder bldr = new StringBuilder();
			if (!String.IsNullOrEmpty(per.LastName))
			{
				bldr.Append(per.LastName.ToUpper());
				if (!String.IsNullOrEmpty(per.Suffix))
				{
					bldr.Append(" ");
					bldr.Append(per.Suffix);
				}
			}

			// Example: last Smith, suffix Jr, first Robert, nickname Bob and middle James give
			// "SMITH Jr Robert (Bob) J.". The nickname is skipped when it matches the first name
			// ignoring case, and the middle initial appears only when a first name or nickname is
			// present.
			if (!String.IsNullOrEmpty(per.FirstName) || !String.IsNullOrEmpty(per.NickName))
			{
				if (bldr.Length > 0)
				{
					bldr.Append(" ");
				}

				bldr.Append(per.FirstName);
				if (!String.IsNullOrEmpty(per.NickName) && String.Compare(per.FirstName, per.NickName, StringComparison.CurrentCultureIgnoreCase) != 0)
				{
					bldr.AppendFormat(" ({0})", per.NickName);
				}

				if (!String.IsNullOrEmpty(per.MiddleName))
				{
					bldr.Append(" ");
					bldr.Append(per.MiddleName.Substring(0, 1));
					bldr.Append(".");
				}
			}

			return bldr.ToString();
		}

		public static String BuildShort(Person per)
		{
			// Unlike Build, this method does not check for a null person.
			StringBuilder bldr = new StringBuilder();
			if (!String.IsNullOrEmpty(per.LastName))
			{
				bldr.Append(per.LastName.ToUpper());
				if (!String.IsNullOrEmpty(per.Suffix))
				{
					bldr.Append(" ");
					bldr.Append(per.Suffix);
				}
			}

			if (!String.IsNullOrEmpty(per.FirstName))
			{
				if (bldr.Length > 0)
				{
					bldr.Append(" ");
				}

				bldr.Append(per.FirstName);
			}

			return bldr.ToString();
		}
	}
}
