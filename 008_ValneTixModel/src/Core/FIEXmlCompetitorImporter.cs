/*
 * Reads competition XML files that list fencers or referees and, for fencers, teams. It turns them
 * into external person, club and team records, matches these against stored people and clubs, and
 * persists the results. The static helpers read one root attribute without building any records.
 * On one instance the expected order is: ValidateSameEvent, which records the external ID. Then
 * LoadTeams, so that LoadPeople can attach fencers to teams. LoadPeople fills the club list and
 * the rank and note maps. ImportClubs builds the club map, and ImportPeople consumes it and
 * republishes ranks and notes keyed by stored Person. The responder settles ambiguous matches, and
 * a null return from an import means the user cancelled.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using ValneTix;
using ValneTix.Common;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using System.Text.RegularExpressions;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Keeps state between calls. Referee mode and authority are fixed at construction. The file
    /// weapon and the external rank and note maps are filled by LoadPeople and read later by
    /// ImportPeople and SynchronizePerson.
    /// </summary>
    public class FIEXmlCompetitorImporter
    {
        private static ILog s_log = LogManager.GetLogger(typeof(FIEXmlCompetitorImporter));
        private bool m_bReferee;                        // Loading referee file
        private string m_extID;                         // Competition external ID if found
        private Authority m_memAuthority;               // Authority for xml file competitors/referees
        /// <summary>
        /// Only LoadPeople sets this, and only for referee files with a version below 3.3. While it
        /// stays null, the plain "categorie" attribute is ignored and SynchronizePerson adds no
        /// ratings for other weapons.
        /// </summary>
        private Weapon? m_fileWeapon;                   // Weapon for this file
        /// <summary>
        /// Keyed by the ExternalPerson instance built in LoadPeople and cleared at the start of
        /// each LoadPeople. ImportPeople translates it into m_perRanks once each external person is
        /// matched.
        /// </summary>
        private Dictionary<ExternalPerson, int> m_extPerRanks = new Dictionary<ExternalPerson, int>();  // Ranks after external import
        /// <summary>
        /// Cleared at the start of each ImportPeople and exposed through FencerRanks. Its key is
        /// the final matched or created Person.
        /// </summary>
        private Dictionary<Person, int> m_perRanks = new Dictionary<Person, int>(); // Ranks after regular import
        private Dictionary<ExternalPerson, string> m_extPerNotes = new Dictionary<ExternalPerson, string>();  // Notes after external import
        private Dictionary<Person, string> m_perNotes = new Dictionary<Person, string>(); // Notes after regular import

        /// <summary>
        /// bReferee makes LoadPeople read Arbitres/Arbitre instead of Tireurs/Tireur and enables
        /// the rating attributes. memAuthority names the authority under which memberships,
        /// divisions and ratings are recorded.
        /// </summary>
        public FIEXmlCompetitorImporter(bool bReferee, Authority memAuthority)
        {
            m_bReferee = bReferee;
            m_memAuthority = memAuthority;
        }

        // Statics ============================================================
        // Get authority from file without loading everything else
        public static string GetFileAuthority(string fname)
        {
            // Loads the whole document and accepts only the four listed root element names. A load
            // failure, any other root, or a missing Championnat attribute all raise
            // FTValidationException with FIE_InvalidXmlFile. The attribute value is returned as
            // written, without case changes.
            XmlDocument doc = new XmlDocument();
            string authAbbr;

            try
            {
                doc.Load(fname);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to load FIE XML", e);
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement == null)
            {
                s_log.Error("Null document element");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement.Name != "BaseCompetitionIndividuelle" &&
                doc.DocumentElement.Name != "BaseCompetitionParEquipes" &&
                doc.DocumentElement.Name != "CompetitionIndividuelle" &&
                doc.DocumentElement.Name != "CompetitionParEquipes")
            {
                s_log.Error("Root element not valid");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            try
            {
                // The attribute indexer yields null when Championnat is absent, so reading Value
                // throws. The bare catch turns that into the validation error.
                authAbbr = doc.DocumentElement.Attributes["Championnat"].Value;
            }
            catch
            {
                s_log.Error("Unable to get Championnat attribute");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            return authAbbr;
        }

        // Get weapon from file without loading everything else
        public static Weapon? GetFileWeapon(string fname)
        {
            // Runs the same load and root checks as GetFileAuthority, then maps the Arme attribute
            // by its first letter, ignoring case. For example, "sabre" gives Saber. An empty value
            // or one starting with any other letter returns null instead of throwing.
            XmlDocument doc = new XmlDocument();
            string weapon;

            try
            {
                doc.Load(fname);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to load FIE XML", e);
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement == null)
            {
                s_log.Error("Null document element");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement.Name != "BaseCompetitionIndividuelle" &&
                doc.DocumentElement.Name != "BaseCompetitionParEquipes" &&
                doc.DocumentElement.Name != "CompetitionIndividuelle" &&
                doc.DocumentElement.Name != "CompetitionParEquipes")
            {
                s_log.Error("Root element not valid");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            try
            {
                weapon = doc.DocumentElement.Attributes["Arme"].Value;
            }
            catch
            {
                s_log.Error("Unable to get Arme attribute");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // The letters are tested in the order E, F, S. An empty string matches none of them
            // and falls through to null.
            if (weapon.StartsWith("E", StringComparison.OrdinalIgnoreCase))
                return Weapon.Epee;
            if (weapon.StartsWith("F", StringComparison.OrdinalIgnoreCase))
                return Weapon.Foil;
            if (weapon.StartsWith("S", StringComparison.OrdinalIgnoreCase))
                return Weapon.Saber;

            return null;
        }

        // Check that file type matches event type and event number
        public bool ValidateSameEvent(string fname, FencingEvent ev)
        {
            // Two outcomes differ. A mismatch between an individual and a team event throws
            // FIE_EventTypeMismatch, while a mismatch of the ID only returns false. The caller can
            // therefore go on after false but not after the exception.
            XmlDocument doc = new XmlDocument();
            string id;

            try
            {
                doc.Load(fname);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to load FIE XML", e);
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement == null)
            {
                s_log.Error("Null document element");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement.Name != "BaseCompetitionIndividuelle" &&
                doc.DocumentElement.Name != "BaseCompetitionParEquipes" &&
                doc.DocumentElement.Name != "CompetitionIndividuelle" &&
                doc.DocumentElement.Name != "CompetitionParEquipes")
            {
                s_log.Error("Root element not valid");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // Check individual vs team competition type
            if (((doc.DocumentElement.Name == "BaseCompetitionIndividuelle" || doc.DocumentElement.Name == "CompetitionIndividuelle") && ev.Type == EventType.Team) ||
                ((doc.DocumentElement.Name == "BaseCompetitionParEquipes" || doc.DocumentElement.Name == "CompetitionParEquipes") && ev.Type == EventType.Individual))
            {
                throw new FTValidationException(FTErrorCode.FIE_EventTypeMismatch);
            }

            // Get the ID
            try
            {
                id = doc.DocumentElement.Attributes["ID"].Value;
            }
            catch
            {
                s_log.Error("Unable to get ID attribute");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // Stored before the comparison, so ExternalID is available even when this method
            // returns false.
            m_extID = id;
            // If there is a mismatch, inform the caller
            if (string.Compare(id, ev.ExternalID, StringComparison.InvariantCultureIgnoreCase) != 0)
                return false;

            return true;
        }       

        // Import equipes 
        public List<FIETeam> LoadTeams(IUnitOfWork uow, string fname)
        {
            // Referee files carry no teams, so the method returns null without opening the file.
            // LoadPeople accepts a null team list and then ignores "equipe" attributes.
            if (m_bReferee)
                return null;

            XmlDocument doc = new XmlDocument();
            XmlNodeList xnl;
            ICountryRepository fcr;
            List<FIETeam> files;

            try
            {
                doc.Load(fname);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to load FIE XML", e);
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // The wildcard root lets this match under any root element, because no root check is
            // made here. With no matches SelectNodes yields an empty list, so the result is an
            // empty team list rather than null.
            xnl = doc.SelectNodes("/*/Equipes/Equipe");
            if (xnl == null)
                return null;

            fcr = IoC.Resolve<ICountryRepository>();
            files = new List<FIETeam>();
            foreach (XmlNode xn in xnl)
            {
                if (xn.Attributes != null)
                {
                    FIETeam t = new FIETeam();
                    // ID and Nation must be present. A missing one makes Value throw a
                    // NullReferenceException, which this method does not catch.
                    t.ID = xn.Attributes["ID"].Value;
                    string na = xn.Attributes["Nation"].Value;
                    // The country is looked up by the normalised code, while TrueCountry keeps the
                    // underscore form. For example, "_ain" looks up "AIN" and keeps "_AIN".
                    t.Country = fcr.GetByAbbr(uow, FixNation(na));;
                    t.TrueCountry = GetTrueCountry(na);
                    if (xn.Attributes["Nom"] != null)
                    {
                        t.Name = xn.Attributes["Nom"].Value;
                    }
                    else
                    {
                        t.Name = t.ID;
                    }

                    // A failed TryParse leaves r at 0, so "abc" gives Rank 0. Values of 9999 and
                    // above leave Rank untouched. For example, "12" sets 12 and "9999" sets
                    // nothing.
                    if (xn.Attributes["Classement"] != null)
                    {
                        int r;
                        int.TryParse(xn.Attributes["Classement"].Value, out r);
                        if (r < 9999)
                            t.Rank = r;
                    }
                    
                    files.Add(t);
                }
            }

            return files;
        }

        // Import competitors
        public List<ExternalPerson> LoadPeople(IUnitOfWork uow, string fname, List<FIETeam> teams, List<ExternalClub> clubList, bool bIsPara)
        {
            // Builds one ExternalPerson per node that has both a first and a last name. As side
            // effects it adds unseen clubs to clubList, adds fencers to the given teams, records
            // ranks and notes for ImportPeople, and may set m_fileWeapon.
            XmlDocument doc = new XmlDocument();
            string ver;
            bool bIsOphardt;
            XmlAttribute xa;
            WheelchairCategory iwasCat;
            XmlNodeList xnl;
            List<ExternalPerson> files;
            

            try
            {
                doc.Load(fname);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to load FIE XML", e);
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            if (doc.DocumentElement == null)
            {
                s_log.Error("NULL document element");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // Get the version
            ver = "1.0";
            if (doc.DocumentElement.Attributes["Version"] != null)
            {
                ver = doc.DocumentElement.Attributes["Version"].Value;
            }

            // First versions do not have the required "Arme" attribute for referees
            if (new Version(ver) < new Version(3, 3) && m_bReferee)
            {
                Weapon? w = null;
                if (doc.DocumentElement.Attributes["Arme"] != null)
                {
                    string v = doc.DocumentElement.Attributes["Arme"].Value.ToUpper();
                    if (v.StartsWith("F", StringComparison.Ordinal))
                        w = Weapon.Foil;
                    else if (v.StartsWith("E", StringComparison.Ordinal))
                        w = Weapon.Epee;
                    else if (v.StartsWith("S", StringComparison.Ordinal))
                        w = Weapon.Saber;
                }

                if (w == null)
                {
                    s_log.Error("Invalid or missing 'Arme' weapon attribute");
                    throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
                }

                m_fileWeapon = w.Value;
            }

            // Check for ophardt sport event
            bIsOphardt = false;
            // The Championnat value is compared in lower case with one fixed name. When it
            // matches, license numbers that start with three letters get the country-prefix
            // handling further down.
            xa = doc.DocumentElement.Attributes["Championnat"];
            if (xa != null)
            {
                bIsOphardt = xa.Value.ToLower() == "ophardtteamsportevent";
            }

            // Check for wheelchair categories
            iwasCat = WheelchairCategory.None;
            // Read only for para imports, and later applied only to fencers. Any value other than
            // A, B or C, or a missing attribute, leaves None.
            if (bIsPara)
            {
                xa = doc.DocumentElement.Attributes["Class"];
                if (xa != null)
                {
                    switch (xa.Value.ToUpper())
                    {
                        case "A":
                            iwasCat = WheelchairCategory.A;
                            break;
                        case "B":
                            iwasCat = WheelchairCategory.B;
                            break;
                        case "C":
                            iwasCat = WheelchairCategory.C;
                            break;

                    }
                }
            }

            // Get the node list
            if (m_bReferee)
                xnl = doc.SelectNodes("/*/Arbitres/Arbitre");
            else
                xnl = doc.SelectNodes("/*/Tireurs/Tireur");
            if (xnl == null)
            {
                s_log.Error("Unable to get Arbitre or Tireur nodes");
                throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
            }

            // Iterate over all the competitors
            m_extPerRanks.Clear();
            files = new List<ExternalPerson>();
            foreach (XmlNode xn in xnl)
            {
                // A single node without attributes aborts the whole load, not just that person.
                if (xn.Attributes == null)
                {
                    s_log.Error("No attributes on Arbitre or Tireur node");
                    throw new FTValidationException(FTErrorCode.FIE_InvalidXmlFile);
                }

                int rank = 0;
                string notes = null;
                string memNum = null;
                string weapon = null;

                ExternalPerson p = new ExternalPerson();
                FIETeam pt = null;

                if (xn.Attributes != null)
                {
                    foreach (XmlAttribute xa2 in xn.Attributes)
                    {
                        // Each value is trimmed, and empty values are skipped so they never
                        // overwrite anything. Names are matched in lower case, so "Nom" and "NOM"
                        // both reach "nom". Unknown attributes are ignored. Inside this switch,
                        // continue moves on to the next attribute.
                        string s = xa2.Value;
                        if (s != null)
                        {
                            s = s.Trim();
                        }
                        if (string.IsNullOrEmpty(s))
                            continue;

                        switch (xa2.Name.ToLower())
                        {
                            case "id":
                                long nn;
                                // A non-numeric id is skipped and leaves FIEID at 0. ImportPeople
                                // reads 0 as meaning no id.
                                if (!long.TryParse(s, out nn))
                                    continue;
                                p.FIEID = nn;
                                break;
                            case "odfid":
                                p.ODFID = s;
                                break;
                            case "nom":
                                // Only the last name goes through FixCase. The first name is kept
                                // as written apart from trimming.
                                p.LastName = ExternalPerson.FixCase(s);
                                break;
                            case "prenom":
                                p.FirstName = s;
                                break;
                            case "sexe":
                                // Any value other than M, in any case, sets female. Without the
                                // attribute IsMale stays unset.
                                p.IsMale = s.ToUpper() == "M";
                                break;
                            case "lateralite":
                                // G or L, in either case, means left-handed, and any other value
                                // means right-handed.
                                p.IsLeftHanded = s.ToUpper() == "G" || s.ToUpper() == "L";
                                break;
                            case "datenaissance":
                                DateTime bd;
                                // Two formats are tried in turn, so "05.03.1990" and "1990-03-05"
                                // both give 5 March 1990. Any other form leaves BirthDate unset.
                                if (DateTime.TryParseExact(s, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out bd))
                                    p.BirthDate = bd;
                                else if (DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out bd))
                                    p.BirthDate = bd;
                                break;
                            case "nation":
                                p.CountryAbbr = FixNation(s);
                                p.TrueCountry = GetTrueCountry(s);
                                break;

                            case "club":
                                // Stores the ID of the matching entry in clubList, creating that
                                // entry if needed. It stores 0 when clubList is null.
                                p.Club1ID = GetClub(s, clubList);
                                break;
                            case "ligue":
                                if (string.IsNullOrEmpty(s))
                                    continue;
                                // Builds the division key as authority abbreviation, a bar, then
                                // the upper-cased value. For example, authority "X" with "ile"
                                // gives "X|ILE", which ImportPeople resolves through
                                // GetByAuthDivStr.
                                p.AuthDivAbbr = string.Format("{0}|{1}", m_memAuthority.Abbreviation, s.ToUpper());
                                break;
                            case "licence":
                            case "license":
                                memNum = s;
                                Authority auth = m_memAuthority;
                                // For example, "ABC00123" has digits after the prefix that parse
                                // to 123, which is not zero. If ABC is a stored country that has
                                // an authority, the membership goes under that authority with
                                // number "00123", keeping the leading zeros. A zero or non-numeric
                                // suffix, an unknown country or a missing authority drops the
                                // license. The person then stays without this membership.
                                if (bIsOphardt && Regex.IsMatch(memNum, "^[a-zA-Z][a-zA-Z][a-zA-Z]"))
                                {
                                    int n;
                                    if (!int.TryParse(memNum.Substring(3), out n) || n == 0)
                                    {
                                        memNum = null;
                                        continue;
                                    }

                                    ICountryRepository fcr = IoC.Resolve<ICountryRepository>();
                                    string country = memNum.Substring(0, 3).ToUpper();
                                    Country c = fcr.GetByAbbr(uow, country);
                                    if (c == null)
                                    {
                                        memNum = null;
                                        continue;
                                    }
                                    IAuthorityRepository far = IoC.Resolve<IAuthorityRepository>();
                                    Authority a2 = far.GetByCountry(uow, c);
                                    if (a2 == null)
                                    {
                                        memNum = null;
                                        continue;
                                    }
                                    // The membership is then added under the country's
                                    // authority a2 rather than m_memAuthority.
                                    auth = a2;
                                    memNum = memNum.Substring(3);
                                }

                                // Each already accepted person is compared only on their first
                                // membership number. A match aborts the whole load. The current
                                // person is not in files yet, so two license attributes on one
                                // node are not caught here.
                                if (files.FirstOrDefault(fp => fp.Memberships.Any() && fp.Memberships.First().MemberNum == memNum) != null)
                                {
                                    s_log.Warn(string.Format("Duplicate license #{0}", memNum));
                                    throw new FTValidationException(FTErrorCode.FIE_ImportDuplicateLicense);
                                }

                                p.AddMembership(null, auth.Abbreviation, memNum);
                                break;
                            case "ophardt_id":
                                // Used only when the authority passes IsWPForIWAS. Referees get an
                                // "R" prefix, so "123" becomes "R123", which keeps their numbers
                                // apart from fencers' numbers.
                                if (!AuthDataFactory.IsWPForIWAS(m_memAuthority.Abbreviation))
                                    continue;
                                if (m_bReferee)
                                    memNum = "R" + s;
                                else
                                    memNum = s;

                                p.AddMembership(null, m_memAuthority.Abbreviation, memNum);
                                break;
                            case "categorie":
                                // The plain "categorie" attribute needs the file weapon, which
                                // only pre-3.3 referee files set. The weapon-specific variants
                                // below work in any referee file.
                                if (!m_bReferee || m_fileWeapon == null)
                                    continue;
                                p.AddRefRating((Weapon)m_fileWeapon, m_memAuthority.Abbreviation, s.ToUpper());
                                break;
                            case "categorieepee":
                                if (!m_bReferee)
                                    continue;
                                p.AddRefRating(Weapon.Epee, m_memAuthority.Abbreviation, s.ToUpper());
                                break;
                            case "categoriefleuret":
                                if (!m_bReferee)
                                    continue;
                                p.AddRefRating(Weapon.Foil, m_memAuthority.Abbreviation, s.ToUpper());
                                break;
                            case "categoriesabre":
                                if (!m_bReferee)
                                    continue;
                                p.AddRefRating(Weapon.Saber, m_memAuthority.Abbreviation, s.ToUpper());
                                break;
                            case "classement":
                                if (m_bReferee)
                                    continue;
                                // A failed parse leaves 0, and 9999 or above is turned into 0, so
                                // "9999" ends up as rank 0.
                                int.TryParse(s, out rank);
                                if (rank >= 9999)
                                    rank = 0;
                                break;
                            case "equipe":
                                if (teams == null)
                                    continue;
                                // The team is matched by ID, ignoring case. An unknown ID leaves
                                // pt null, and the person then joins no team.
                                pt = teams.FirstOrDefault(tt => string.Compare(tt.ID, s, StringComparison.OrdinalIgnoreCase) == 0);
                                break;
                            case "weapon":
                            case "arme":
                                // The weapon value is used only when the person is added to a
                                // team.
                                weapon = s;
                                break;
                            case "umage":
                            case "photourl":
                                p.PhotoURL = s;
                                break;
                            case "note":
                                notes = s;
                                break;
                        }
                    }
                }

                // People missing either name are dropped silently. They get no rank or note entry
                // and join no team.
                if (!string.IsNullOrEmpty(p.FirstName) && !string.IsNullOrEmpty(p.LastName))
                {
                    files.Add(p);

                    // The guards rely on ExternalPerson equality. If an equal person is already a
                    // key, the first entry's rank and note are kept.
                    if (!m_extPerRanks.ContainsKey(p))
                        m_extPerRanks.Add(p, rank);

                    if (!m_extPerNotes.ContainsKey(p))
                        m_extPerNotes.Add(p, notes);

                    // For the "EVFC" authority, team members without a license are keyed by FIEID.
                    // For example, FIEID 4567 becomes "4567", and an FIEID left at 0 becomes "0".
                    if (pt != null && m_memAuthority.Abbreviation == "EVFC" && string.IsNullOrEmpty(memNum))
                    {
                        memNum = p.FIEID.ToString();
                    }

                    if (bIsPara && !m_bReferee)
                    {
                        p.IwasClass = iwasCat;
                    }

                    // Add to team if there is one
                    if (pt != null && !string.IsNullOrWhiteSpace(memNum))
                    {
                        pt.AddFencer(memNum, weapon);
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Upper-cases the code, maps "TÜR" to "TUR" and maps either underscore form to plain AIN.
        /// For example, "ain_" gives "AIN" and "fra" gives "FRA". A null code throws.
        /// </summary>
        private string FixNation(string noc)
        {
            noc = noc.ToUpper();
            if (noc == "TÜR")
            {
                noc = "TUR";
            }
            // Neutral athletes may be marked with a leading or trailing underscore
            if (noc == "_AIN" || noc == "AIN_")
            {
                noc = "AIN";
            }
            return noc;
        }

        /// <summary>
        /// Returns the upper-cased underscore form only for the two AIN variants. Every other code
        /// returns null, so callers leave TrueCountry unset.
        /// </summary>
        private string GetTrueCountry(string noc)
        {
            noc = noc.ToUpper();
            if (noc == "_AIN" || noc == "AIN_")
                return noc;

            return null;
        }

        public List<Person> ImportPeople(IUnitOfWork uow, List<ExternalPerson> toImport, Dictionary<long, FencingClub> clubMap, IFIEXmlImportResponder resp)
        {
            // First pass: a membership under m_memAuthority is looked up by number. Failing that,
            // people with similar names and gender are searched, excluding anyone who already
            // holds a membership of this authority when the incoming person has one. One candidate
            // is taken as is, several go to the responder, and none means a new Person. Second
            // pass: each person is created or synchronised and then persisted.
            ICountryRepository ccr = IoC.Resolve<ICountryRepository>();
            IDivisionRepository fdir = IoC.Resolve<IDivisionRepository>();
            IPersonRepository fpr = IoC.Resolve<IPersonRepository>();
            EditPersonHelper eph = new EditPersonHelper(uow);
            m_perRanks.Clear();
            m_perNotes.Clear();

            Dictionary<ExternalPerson, Person> pr = new Dictionary<ExternalPerson, Person>();
            Dictionary<ExternalPerson, IEnumerable<Person>> ar = new Dictionary<ExternalPerson, IEnumerable<Person>>();
            List<Person> r = new List<Person>();

            // First pass: Match people we know, or flag for similarities
            foreach (ExternalPerson fp in toImport)
            {
                Person p = null;
                // Only memberships under m_memAuthority are used. One placed under a country's
                // authority by the license prefix handling is not looked up here.
                var pm = fp.Memberships.FirstOrDefault(m => m.AuthAbbr == m_memAuthority.Abbreviation);
                if (pm != null)
                    p = fpr.GetByMemberNum(uow, m_memAuthority, pm.MemberNum);
                if (p != null)
                {
                    pr.Add(fp, p);
                    continue;
                }

                IEnumerable<Person> similarPeople = eph.GetSimilarPeople(fp.FirstName,
                                                                         fp.LastName, fp.NickName,
                                                                         fp.IsMale, 0);
                if (pm != null)
                    similarPeople = similarPeople.Where(m => m.Memberships.All(mm => mm.Authority.Abbreviation != m_memAuthority.Abbreviation));

                if (similarPeople.Any())
                {
                    // A single candidate is accepted without asking the user, even if only the
                    // name is similar.
                    if (similarPeople.Count() == 1)
                        pr.Add(fp, similarPeople.First());
                    else
                        ar.Add(fp, similarPeople);
                    continue;
                }

                pr.Add(fp, null);
            }

            // Handle mismatched people
            if (ar.Any(kvp => true))
            {
                Dictionary<ExternalPerson, Person> r2 = resp.MatchSimilarPeople(ar, clubMap);
                if (r2 == null)
                    return null;

                foreach (ExternalPerson fp in r2.Keys)
                {
                    // After the first pass each external person sits in only one of pr and ar, so
                    // entries for keys of ar do not collide with pr.
                    pr.Add(fp, r2[fp]);
                }
            }

            // Second pass: We have all potential Person matches
            IAuthorityData ad = AuthDataFactory.GetAuthData(m_memAuthority.Abbreviation);
            foreach (ExternalPerson fp2 in pr.Keys)
            {
                Person p = pr[fp2];
                if (p == null)
                {
                    p = new Person();
                    p.LastName = fp2.LastName;
                    p.FirstName = fp2.FirstName;
                    // Unknown gender defaults to male and unknown handedness to right-handed.
                    p.IsMale = (bool)(fp2.IsMale ?? true);
                    p.BirthDate = fp2.BirthDate;
                    p.IsLeftHanded = (bool)(fp2.IsLeftHanded ?? false);
                    p.Country = ccr.GetByAbbr(uow, fp2.CountryAbbr);
                    p.Division = fdir.GetByAuthDivStr(uow, fp2.AuthDivAbbr);
                    p.Photo = fp2.PhotoURL;
                    // A Club1ID of 0, or one without an imported club, leaves Club1 unset.
                    if (clubMap.ContainsKey(fp2.Club1ID))
                        p.Club1 = clubMap[fp2.Club1ID];

                    // Only the membership under m_memAuthority is copied onto a new person.
                    // Memberships under other authorities are not carried over.
                    var pm = fp2.Memberships.FirstOrDefault(m => m.AuthAbbr == m_memAuthority.Abbreviation);
                    if (pm != null)
                    {
                        Membership pm2 = new Membership(m_memAuthority);
                        pm2.MemberNum = pm.MemberNum;
                        p.AddMembership(pm2);
                    }

                    if (m_bReferee)
                    {
                        foreach (ExternalRating fr in fp2.RefRatings)
                        {
                            if (ad.RefRatingFactory != null && !string.IsNullOrEmpty(fr.Value))
                            {
                                // A rating that the factory rejects by throwing is skipped, and
                                // the person is still created with the other ratings.
                                try
                                {
                                    RefRating r2 = ad.RefRatingFactory.Create(fr.Weapon, fr.Value, m_memAuthority);
                                    p.SetRefRating(r2);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Synchronize
                    if (!SynchronizePerson(uow, fp2, p, clubMap, resp))
                        return null;
                }

                // FIEID 0 and an empty ODFID mean absent, so existing values on a matched person
                // are kept.
                if (fp2.FIEID != 0)
                    p.FIEID = fp2.FIEID;
                if (!string.IsNullOrEmpty(fp2.ODFID))
                    p.ODFID = fp2.ODFID;
                if (!string.IsNullOrEmpty(fp2.TrueCountry))
                    p.TrueCountry = fp2.TrueCountry;
                // Keyed by the final Person. If two external people map to one Person, the first
                // one's rank wins.
                if (!m_bReferee && m_extPerRanks.ContainsKey(fp2))
                {
                    if (!m_perRanks.ContainsKey(p))
                        m_perRanks.Add(p, m_extPerRanks[fp2]);
                }

                if (!m_bReferee && m_extPerNotes.ContainsKey(fp2))
                {
                    if (!m_perNotes.ContainsKey(p))
                        m_perNotes.Add(p, m_extPerNotes[fp2]);
                }

                // Each person is persisted in its own transaction, and the result follows the
                // enumeration order of pr.
                uow.BeginTransaction();
                fpr.Persist(uow, p);
                uow.EndTransaction();
                r.Add(p);
            }

            return r;
        }

        private bool SynchronizePerson(IUnitOfWork uow, ExternalPerson extPer, Person ftPer, Dictionary<long, FencingClub> clubMap, IFIEXmlImportResponder resp)
        {
            // Personal fields, country and division take the external value. Club1 is synced only
            // when the club map has entries. The result is false only when the responder returns
            // true for a difference; the responder's true means cancel.
            PersonSynchronizer ps = new PersonSynchronizer(uow);
            ps.SetSyncMode(PersonSyncFields.LastName, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.FirstName, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.IsMale, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.IsLeftHanded, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.BirthDate, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.PhotoURL, ObjectSyncMode.AcceptExternal);
            if (clubMap.Any())
                ps.SetSyncMode(PersonSyncFields.Club1, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.Country, ObjectSyncMode.AcceptExternal);
            ps.SetSyncMode(PersonSyncFields.Division, ObjectSyncMode.AcceptExternal);
            if (m_bReferee)
            {
                ps.SetSyncMode(PersonSyncFields.RefereeRatings, ObjectSyncMode.AcceptExternal);

                // Add empty weapon ratings to the ext data (FIE files only have 1)
                if (m_fileWeapon != null)
                {
                    if ((Weapon)m_fileWeapon != Weapon.Foil)
                    {
                        var rating = (RefRating)ftPer.GetRefRating(Weapon.Foil, m_memAuthority);
                        if (rating != null)
                            extPer.AddRefRating(Weapon.Foil, m_memAuthority.Abbreviation, rating.StrVal);
                    }
                    if (m_fileWeapon != Weapon.Epee)
                    {
                        var rating = (RefRating)ftPer.GetRefRating(Weapon.Epee, m_memAuthority);
                        if (rating != null)
                            extPer.AddRefRating(Weapon.Epee, m_memAuthority.Abbreviation, rating.StrVal);
                    }
                    if (m_fileWeapon != Weapon.Saber)
                    {
                        var rating = (RefRating)ftPer.GetRefRating(Weapon.Saber, m_memAuthority);
                        if (rating != null)
                            extPer.AddRefRating(Weapon.Saber, m_memAuthority.Abbreviation, rating.StrVal);
                    }
                }
            }

            // Returns the fields that differ. The responder is consulted only when this list is
            // not empty.
            IEnumerable<PersonSyncFields> r = ps.Synchronize(extPer, ftPer, clubMap);
            if (r.Any())
            {
                if (resp.SynchronizePerson(uow, ftPer, extPer, r, ps, clubMap))
                    return false;
            }

            return true;
        }

        // Find club in the list, adding it if not there. Matching is on name only
        private long GetClub(string name, List<ExternalClub> clubs)
        {
            // A null list or empty name gives 0, which ImportPeople treats as no club.
            if (clubs == null || string.IsNullOrEmpty(name))
                return 0;

            // Matches on name only, using current-culture case-insensitive comparison.
            ExternalClub ec = clubs.FirstOrDefault(c => string.Compare(c.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (ec == null)
            {
                // The ID is the list count plus one, so with two clubs the new ID is 3. The
                // abbreviation is the name itself only when it is shorter than 5 characters. For
                // example, "ABC" gets "ABC" and "Club X" gets "".
                ec = new ExternalClub(clubs.Count + 1, name,
                                      name.Length < 5 ? name : "", "",
                                      "", "", "");
                clubs.Add(ec);
            }

            return ec.ID;
        }

        // If the club can be matched directly or by user, a map of fencing clubs will
        // be constructed with translations. Those clubs may need to be flushed to the
        // Database before they can be used.
        // May return null if user cancelled the import process
        public Dictionary<long, FencingClub> ImportClubs(IUnitOfWork uow, List<ExternalClub> toImport,
                                                        IFIEXmlImportResponder resp)
        {
            // Clubs with a member number are looked up by it. Otherwise similar names are
            // searched, and a single candidate is auto-matched only when its name equals the
            // imported name, ignoring case. All other candidates go to the responder. The returned
            // map is keyed by ExternalClub.ID, the same value LoadPeople stored in Club1ID.
            IClubRepository fcr = IoC.Resolve<IClubRepository>();
            EditClubHelper ech = new EditClubHelper(fcr, uow);

            Dictionary<ExternalClub, FencingClub> pr = new Dictionary<ExternalClub, FencingClub>();
            Dictionary<ExternalClub, IEnumerable<FencingClub>> ar = new Dictionary<ExternalClub, IEnumerable<FencingClub>>();

            // First pass: Match clubs we know, or flag for similarities
            foreach (ExternalClub fc in toImport)
            {
                FencingClub c = null;
                if (!string.IsNullOrEmpty(fc.MemberNum))
                    c = fcr.GetByMemberNum(uow, fc.MemberNum);
                if (c != null)
                {
                    pr.Add(fc, c);
                    continue;
                }

                IEnumerable<FencingClub> ec = ech.GetSimilarNamedClubs(fc.Name, 0);
                if (ec.Any())
                {
                    // For example, one candidate "Club Alpha" for "CLUB ALPHA" is matched
                    // directly, while one candidate "Club Alphas" still goes to the responder.
                    if (ec.Count() == 1 && string.Compare(fc.Name, ec.First().Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                        pr.Add(fc, ec.First());
                    else
                        ar.Add(fc, ec);
                    continue;
                }

                pr.Add(fc, null);
            }

            // Handle mismatched clubs
            if (ar.Any(kvp => true))
            {
                // A null from the responder cancels before any club is persisted.
                Dictionary<ExternalClub, FencingClub> r2 = resp.MatchSimilarClubs(ar);
                if (r2 == null)
                    return null;

                foreach (ExternalClub fc in r2.Keys)
                {
                    pr.Add(fc, r2[fc]);
                }
            }

            // Second pass: We have all potential club matches
            Dictionary<long, FencingClub> r = new Dictionary<long, FencingClub>();
            foreach (ExternalClub fc2 in pr.Keys)
            {
                FencingClub c = pr[fc2];
                if (c == null)
                {
                    // A new club gets name, abbreviation and member number only; no country is set
                    // here.
                    c = new FencingClub();
                    c.Name = fc2.Name;
                    c.Abbreviation = fc2.Abbreviation;
                    c.MemberNum = fc2.MemberNum;
                }
                else
                {
                    // Synchronize
                    if (!SynchronizeClub(uow, fc2, c, resp))
                        return null;
                }

                // Clubs are persisted one per transaction. A later cancel leaves the earlier clubs
                // stored.
                uow.BeginTransaction();
                fcr.Persist(uow, c);
                uow.EndTransaction();
                // Adding the same ID twice throws. IDs stay distinct when the list only grows
                // through GetClub.
                r.Add(fc2.ID, c);
            }

            return r;
        }

        private bool SynchronizeClub(IUnitOfWork uow, ExternalClub extClub, FencingClub ftClub, IFIEXmlImportResponder resp)
        {
            // Country, abbreviation and member number are flagged for manual handling unless the
            // stored value is unknown, and the name is not synced. The responder returning true
            // cancels, and this method then returns false.
            ClubSynchronizer cs = new ClubSynchronizer(uow);
            cs.SetSyncMode(ClubSyncFields.Country, ObjectSyncMode.ManualUnlessInternalUnknown);
            cs.SetSyncMode(ClubSyncFields.Abbreviation, ObjectSyncMode.ManualUnlessInternalUnknown);
            cs.SetSyncMode(ClubSyncFields.MemberNum, ObjectSyncMode.ManualUnlessInternalUnknown);

            IEnumerable<ClubSyncFields> r = cs.Synchronize(extClub, ftClub);

            if (r.Any())
            {
                if (resp.SynchronizeClub(uow, ftClub, extClub, r))
                    return false;
            }

            return true;
        }

        // Return a mapping of fencers and their ranks.
        // Will allow to set competitor ranks on mass
        public Dictionary<Person, int> FencerRanks
        {
            // Returns the live map. It is emptied and refilled on the next ImportPeople.
            get { return m_perRanks; }
        }

        // Return a mapping of fencers and their notes
        // Will allow to set competitor notes on mass
        public Dictionary<Person, string> FencerNotes
        {
            // Live map, rebuilt by each ImportPeople alongside FencerRanks. Notes may be null for
            // people without a note attribute.
            get { return m_perNotes; }
        }

        // Return external ID of competition if there started out with the file.
        // Valid after a successful ValidateSameEvent()
        public string ExternalID
        {
            // Null until ValidateSameEvent has read the ID attribute.
            get { return m_extID; }
        }
    }
}
