/*
 * Stores a division affiliation with a name, an abbreviation and the owning Authority. Update logs
 * each changed field together with the authority's abbreviation and returns whether anything
 * changed. AuthDivAbbr combines both abbreviations as "AUTH|DIV", and ToString gives the full
 * name.
 */
using System;
using JetBrains.Annotations;
using log4net;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class Division : FTEntity, IAffiliation
	{
		[UsedImplicitly]
		protected Division()
		{

		}

		public Division(string name, string abbr, Authority auth)
		{
			m_name = name;
			m_abbr = abbr;
			m_auth = auth;
		}

		/// <summary>
		/// The log lines here and AuthDivAbbr both read m_auth.Abbreviation. An instance from the
		/// parameterless constructor has a null m_auth, so it throws NullReferenceException once
		/// either field differs.
		/// </summary>
		public virtual bool Update(string name, string abbr)
		{
			Boolean bUpdated = false;
			if (m_name != name)
			{
				s_log.InfoFormat("{0} division {1} changed name to {2}", m_auth.Abbreviation, m_name, name);
				m_name = name;
				bUpdated = true;
			}
			if (m_abbr != abbr)
			{
				s_log.InfoFormat("{0} division {1} changed abbreviation to {2}", m_auth.Abbreviation, m_abbr, abbr);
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

		public virtual Authority Authority
		{
			get { return m_auth; }
		}

		public virtual string AuthDivAbbr
		{
			get { return string.Format("{0}|{1}", m_auth.Abbreviation, m_abbr); }
		}

		public override string ToString()
		{
			return m_name;
		}



		
		private string m_name = String.Empty;
		private string m_abbr = String.Empty;
		private Authority m_auth;
		public const string kUsfaNationalAbbr = "National";
		static ILog s_log = LogManager.GetLogger(typeof(Division));
	}
}
