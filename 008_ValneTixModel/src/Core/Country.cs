/*
 * Stores a country affiliation as a name and an abbreviation, which change only through Update.
 * Update compares each field, logs the old and new value of any that differ, and returns true if
 * at least one changed. ShortName and ToString both give the abbreviation, while NameAbbr joins
 * the two as "Name (ABBR)".
 */
using System;
using JetBrains.Annotations;
using log4net;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class Country : FTEntity, IAffiliation
	{
		[UsedImplicitlyAttribute]
		protected Country()
		{

		}

		public Country(string name, string abbr)
		{
			m_name = name;
			m_abbr = abbr;
		}

		public virtual bool Update(string name, string abbr)
		{
			Boolean bUpdated = false;
			if (m_name != name)
			{
				s_log.InfoFormat("Country {0} changed name to {1}", m_name, name);
				m_name = name;
				bUpdated = true;
			}
			if (m_abbr != abbr)
			{
				s_log.InfoFormat("Country {0} changed abbr to {1}", m_abbr, abbr);
				m_abbr = abbr;
				bUpdated = true;
			}
			return bUpdated;
		}

		public virtual string Name
		{
			get { return m_name; }
		}

		public virtual string Abbreviation
		{
			get { return m_abbr; }
		}

		public virtual string ShortName
		{
			get { return m_abbr; }
		}

		public virtual string NameAbbr
		{
			get { return String.Format("{0} ({1})", m_name, m_abbr); }
		}

		public override string ToString()
		{
			return Abbreviation;
		}




		// Private members
		string m_name;
		string m_abbr;
		static ILog s_log = LogManager.GetLogger(typeof(Country));
	}
}
