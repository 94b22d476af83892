/*
 * Builds the list of sanctioning authorities offered as startup defaults. It reads them from the
 * AuthorityList.xml data file. If the file cannot be read or yields no entries, it falls back to a
 * built-in USFA and FIE pair. The list is filled once in the constructor and exposed read-only
 * through Authorities.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using log4net;
using ValneTix.Common;

namespace ValneTix.Presenters
{
    public class StartupDefaultsPresenter : SimplePresenter
    {
        #region Member Vars

        private List<TempAuth> m_auths;

        private ILog s_log = LogManager.GetLogger(typeof(StartupDefaultsPresenter)) ;

        #endregion

        #region Constructor
        public StartupDefaultsPresenter()
        {
            LoadAuthorities();
        }

        #endregion

        #region Properties

        public IEnumerable<TempAuth> Authorities
        {
            get { return m_auths; }
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// The namespace-qualified XPath selects each Authority element. A missing name, abbr or
        /// country attribute throws a NullReferenceException, which the catch below handles like
        /// any other load failure.
        /// </summary>
        private void LoadAuthorities()
        {
            m_auths = new List<TempAuth>();

            try
            {
                string listFile = PathManager.LocateDataFile("AuthorityList.xml");

                XmlDocument xa = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the file
                // refers to.
                xa.XmlResolver = null;
                xa.Load(listFile);

                XmlNamespaceManager xnsm = new XmlNamespaceManager(xa.NameTable);
                xnsm.AddNamespace("ft", "http://www.valnetix.example");

                XmlNodeList authList = xa.SelectNodes("/ft:AuthorityList/ft:Authority", xnsm);
                if (authList == null)
                    throw new FTException(FTErrorCode.Error_AuthorityList); 

                foreach (XmlNode xn in authList)
                {
                    if (xn.Attributes == null)
                        throw new FTException(FTErrorCode.Error_AuthorityList);

                    string auth = xn.Attributes["name"].Value;
                    string abbr = xn.Attributes["abbr"].Value.ToUpper();
                    string country = xn.Attributes["country"].Value.ToUpper();

                    // The abbreviation is compared after upper-casing, so "usfa" in the file also
                    // matches. That entry is put first so it heads the list. If there are several
                    // such entries, the last one read ends up first.
                    if (abbr == "USFA")
                        m_auths.Insert(0, new TempAuth { Name = auth, Abbreviation = abbr, CountryAbbr = country });
                    else
                        m_auths.Add(new TempAuth { Name = auth, Abbreviation = abbr, CountryAbbr = country });
                }
            }
            catch (Exception ex)
            {
                // If anything above fails, fallback to these two defaults.
                s_log.Error("Unable to load temp auths", ex);
                // Entries added before the failure are dropped so a partial list is never shown.
                m_auths.Clear();
            }

            // This also covers a file that loads cleanly but has no Authority elements.
            if (m_auths.Count == 0)
            {
                m_auths.Add(new TempAuth { Name = "United States Fencing Association", Abbreviation = "USFA", CountryAbbr = "USA" });
                m_auths.Add(new TempAuth { Name = "Fédération Internationale d'Escrime", Abbreviation = "FIE", CountryAbbr = string.Empty });
            }
        }
        #endregion

        public class TempAuth
        {
            /// <summary>
            /// Prefers the country code as the label prefix and falls back to the abbreviation. For
            /// example, the defaults give "USA - United States Fencing Association" and "FIE -
            /// Fédération Internationale d'Escrime".
            /// </summary>
            public override string ToString()
            {
                if (!string.IsNullOrEmpty(CountryAbbr))
                    return string.Format("{0} - {1}", CountryAbbr, Name);

                return string.Format("{0} - {1}", Abbreviation, Name);
            }

            public string Name{ get; set; }
            public string Abbreviation{ get; set; }
            public string CountryAbbr { get; set; }
        }
    }
}
