/*
 * Imports competition XML files into an existing tournament in two phases. ImportFiles parses each
 * file through LoadEvent into an ImportEventInfo holding the weapon, gender, age limit, wheelchair
 * class, event type, point list and competitor count. It keeps the entry in m_events unless that
 * ID is already listed, and the view may drop entries with RemoveEvent. AddEvents then turns each
 * remaining entry into a tournament event via ImportEvent, which builds NewEventParams, loads
 * teams, clubs and people from the same file, seeds the event and persists the tournament.
 * Failures in either phase are reported through the view, and that entry or event is dropped
 * without throwing.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Holds everything read from one file's root element before any event exists.
    /// CreateNewEventParams later turns it into event settings, and ID is matched against existing
    /// events' ExternalID to detect repeats.
    /// </summary>
    public class ImportEventInfo
    {
        public string Filename { get; set; }
        public string ID { get; set; }
        public DateTime Date { get; set; }
        public Weapon Weapon { get; set; }
        public WheelchairCategory ChairCategory { get; set; }
        public GenderMix Gender { get; set; }
        public FIEEventType FIEType { get; set; }
		/// <summary>
		/// Upper-cased Championnat attribute, or the tournament's own abbreviation when a WP/IWAS
		/// tournament receives one particular organizer value. It drives the event type, the vet
		/// age rules and the seeding choice.
		/// </summary>
		public string FileAuth { get; set; }
        public AgeLimit Age { get; set; }
        public bool IsTeam { get; set; }
        public TeamType TeamType { get; set; }
        /// <summary>
        /// Count of Equipe or Tireur elements in the file, passed to EventFormats.GetDefaultFormat
        /// to choose the event format.
        /// </summary>
        public int NumCompetitors { get; set; }
        /// <summary>
        /// Null for team events. For individual events it is set by LoadEvent, falling back to the
        /// tournament's first point list.
        /// </summary>
        public PointList PointList { get; set; } 
    }
    
    public class ImportFIEEventPresenter : UowPresenter
    {
        IImportFIEEventView m_view;
        Tournament m_tournament;
        /// <summary>
        /// m_fie and m_bfa are looked up once by fixed abbreviation. They serve as fallback sources
        /// for age limits and point lists when the tournament's authority lacks an entry.
        /// </summary>
        Authority m_fie;
		Authority m_bfa;
		IAuthorityRepository m_authRep;

        /// <summary>
        /// Events parsed but not yet added. ImportFiles never adds an ID that is already present
        /// here.
        /// </summary>
        List<ImportEventInfo> m_events = new List<ImportEventInfo>();
        
        public ImportFIEEventPresenter(long tournID, IImportFIEEventView view)
        {
            m_view = view;
            var rep = GetRepository<ITournamentRepository>();
            m_tournament = rep.GetByID(this.UnitOfWork, tournID);
            m_authRep = GetRepository<IAuthorityRepository>();
            m_fie = m_authRep.GetByAbbr(this.UnitOfWork, "FIE");
			m_bfa = m_authRep.GetByAbbr(this.UnitOfWork, "BFA");
        }

        public Tournament Tournament { get { return m_tournament; } }
        /// <summary>
        /// Returns a copy, so a caller can loop over it while calling RemoveEvent without changing
        /// the list under the loop.
        /// </summary>
        public IEnumerable<ImportEventInfo> Events { get { return m_events.ToList(); } }

		public List<AgeLimit> GetAgeLimits()
		{
			var rep = GetRepository<IAgeLimitRepository>();
			// Starts with the age limits defined for the tournament's own authority.
			var alimits = rep.GetAll(this.UnitOfWork, m_tournament.Authority).ToList();
			if(m_tournament.Authority.Abbreviation != "FIE")
			{
				// If we don't have any age limits for the tournament's authority, use BFA age limits.
				if(alimits.All(a => a.Authority == null))
				{
					// All returns true on an empty list, so an authority with no age limits at all
					// also falls back to m_bfa's list.
					alimits = rep.GetAll(this.UnitOfWork, m_bfa).ToList();
				}
			}
			return alimits;
		}

        public IEnumerable<PointList> GetPointLists()
        {
            return m_tournament.PointLists;
        }

        public void RemoveEvent(ImportEventInfo ev)
        {
            m_events.Remove(ev);
        }

        public void ImportFiles(string[] fnames)
        {
            foreach(string f in fnames)
            {
                ImportEventInfo iei = LoadEvent(f);
                if(iei != null)
                {
                    // Here IDs are compared exactly, including case. AddEvents later compares
                    // against the tournament's events without regard to case.
                    if(m_events.Any(e => (e.ID == iei.ID)))
                        m_view.ShowAlreadyImportedError(iei.ID);
                    else
                        m_events.Add(iei);
                }
            }
        }

        private ImportEventInfo LoadEvent(string fname)
        {
            // Stays null on any failure. The view is always told why first, so callers only need a
            // null check.
            ImportEventInfo ei = null;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fname);
                if(xmlDoc.DocumentElement == null)
                    return null;
                
                XmlElement xmlEl = xmlDoc.DocumentElement;
                // Only these four root names are accepted. The root name also sets IsTeam below:
                // the two ParEquipes roots are team files.
                if(xmlEl.Name != "BaseCompetitionIndividuelle" &&
                    xmlEl.Name != "CompetitionIndividuelle" &&
                    xmlEl.Name != "BaseCompetitionParEquipes" &&
                    xmlEl.Name != "CompetitionParEquipes") 
                {
                    m_view.ShowInvalidFileError(fname);
                    return null;
                }

                // A file without a Version attribute counts as version 1.0. A malformed value
                // makes the Version constructor throw, and the catch reports it as an import
                // error.
                var ver = new Version(GetAttribute(xmlEl, "Version") ?? "1.0");
                Version boundaryVersion = new Version(3, 3);

                ei = new ImportEventInfo();
                ei.Filename = fname;
				
				ei.FileAuth = (GetAttribute(xmlEl, "Championnat") ?? "").ToUpper();
				
                ei.ID = GetAttribute(xmlEl, "ID") ?? "";
				// When ID is missing or empty, the IDs attribute is tried. If both are absent the
				// ID is empty, and all such files then share that empty ID in duplicate checks.
				if(ei.ID == "")
					ei.ID = GetAttribute(xmlEl, "IDs") ?? "";
                ei.Date = ParseDate(GetAttribute(xmlEl, "Date"));
                ei.IsTeam = (xmlEl.Name != "BaseCompetitionIndividuelle" && xmlEl.Name != "CompetitionIndividuelle");
                ei.TeamType = (ei.IsTeam)  ? TeamType.Relay : TeamType.None;
				
				if(AuthDataFactory.IsWPForIWAS(m_tournament.Authority.Abbreviation))
				{
					if(ei.FileAuth == "OPHARDTTEAMSPORTEVENT")
						ei.FileAuth = m_tournament.Authority.Abbreviation;
				}
				var auth = m_authRep.GetByAbbr(this.UnitOfWork, ei.FileAuth);
				// A file from a known FIE-or-confederation authority must match the tournament's
				// authority exactly. An unknown abbreviation or a missing Championnat looks up
				// null and passes this check.
				if(auth != null && auth.IsFIEOrConfederation && 
					(ei.FileAuth != m_tournament.Authority.Abbreviation))
				{
					m_view.ShowAuthMismatchError(fname, ei.FileAuth,
						m_tournament.Authority.Abbreviation);
					return null;
				}
				
                // A missing Categorie is treated as "S", which reaches the default age branch
                // below and is itself looked up as an age abbreviation.
                var fieCat = GetAttribute(xmlEl, "Categorie") ?? "S";
                var fieCatDet = GetAttribute(xmlEl, "CategorieDetail");
                // Worked case: FileAuth "FIE" with Categorie "GV" gives WorldChampionships, while
                // "FIE" with "J" gives WorldCup.
                if(ei.FileAuth == "FIE")
                {
                    if(fieCat == "V" || fieCat == "GV")
                        ei.FIEType = FIEEventType.WorldChampionships;
                    else
                        ei.FIEType = FIEEventType.WorldCup;
                }
                else if(ei.FileAuth == "EFC" && (fieCat == "U" || fieCat == "U23"))
                    ei.FIEType = FIEEventType.EuropeanU23Circuit;
                else if(ei.FileAuth == "EFC" && (fieCat == "4" || fieCat == "U14"))
                    ei.FIEType = FIEEventType.EuropeanU14Circuit;
                else if(ei.FileAuth == "EFC" && fieCat == "C")
                    ei.FIEType = FIEEventType.EuropeanCadetCircuit;
                else if(ei.FileAuth == "FCA" && fieCat == "C")
                    ei.FIEType = FIEEventType.AsianCadetCircuit;

                else if(AuthDataFactory.IsWPForIWAS(ei.FileAuth))
                    ei.FIEType = FIEEventType.WorldCup;
                else
                    ei.FIEType = FIEEventType.None;
                
                // An absent Arme attribute or "E" reaches the default branch, so any value not
                // listed becomes Epee.
                switch(GetAttribute(xmlEl, "Arme"))
                {
                    case "F":
                        ei.Weapon = Weapon.Foil;
                        break;
                    case "S":
                        ei.Weapon = Weapon.Saber;
                        break;
                    // "M" has no body and falls through into the next case.
                    case "M":
                    // Team files with these weapon values become six-weapon team events; the
                    // weapon is still set to Epee.
                    case "S, E, F":
                        ei.Weapon = Weapon.Epee;
                        if(ei.IsTeam)
                            ei.TeamType = TeamType.SixWeapon;
						break;
                    default:
                        ei.Weapon = Weapon.Epee;
                        break;
                }
                // Files before version 3.3 name this attribute Class, later ones Classe. For
                // example, Version "3.2" reads Class and "3.3" reads Classe.
                string classAttrName = (ver < boundaryVersion) ? "Class" : "Classe";
                switch(GetAttribute(xmlEl, classAttrName))
                {
                    case null:
                    case "":
                        ei.ChairCategory = WheelchairCategory.None;
                        break;
                    case "A":
                        ei.ChairCategory = WheelchairCategory.A;
                        break;
                    case "B":
                        ei.ChairCategory = WheelchairCategory.B;
                        break;
                    case "C":
                        ei.ChairCategory = WheelchairCategory.C;
                        break;
                    // Any class value other than empty, A, B or C is mapped to Combined.
                    default:
                        ei.ChairCategory = WheelchairCategory.Combined;
                        break;
                }
                
                // Letters are compared upper-cased, so "h" and "H" both give Mens. Missing, empty
                // or unknown values give Mixed.
                string xmlGender = GetAttribute(xmlEl, "Sexe");
                if(string.IsNullOrEmpty(xmlGender))
                    ei.Gender = GenderMix.Mixed;
                else
                {
                    switch(xmlGender.ToUpper())
                    {
                        case "M": // for Men
                        case "H": // for Hommes (in French)
                            ei.Gender = GenderMix.Mens;
                            break;
                        case "F": // for Femmes (Female in French) 
                        case "D": // for Damen (in German)
                        case "W": // for Women
                            ei.Gender = GenderMix.Womens;
                            break;
                        default:
                            ei.Gender = GenderMix.Mixed;
                            break;
                    }
                }
                
                // Figure out the age limit.  This is conditioned by the FIE category attr.
                // Also, the set of age limit is tied to the authority type.
				IAgeLimitRepository agRep = GetRepository<IAgeLimitRepository>();
                // Each branch first asks for an abbreviation under the tournament's authority and
                // then falls back to a fixed entry, usually under m_fie.
                switch(fieCat)
                {
                    case "V40":
                    case "V50":
                    case "V60":
                    case "V70":
                    case "V":
                        // For FCA, managers can optionally bring in the Vet age limit using an attribute.
                        string vetAbbr = null;
                        // Worked case: an FCA file with Categorie "V" and VetAge "60" gives "V60".
                        // Without VetAge, the detail attribute, then the category itself, then the
                        // long title are tried in turn.
                        if(ei.FileAuth == "FCA")
                        {
                            var vetAgeStr = GetAttribute(xmlEl, "VetAge");
                            if(vetAgeStr != null)
                                vetAbbr = "V" + vetAgeStr;
                        }
                        // For everyone else, or if the FCA didn't both to specify the age, sniff
                        // it out.
                        if(string.IsNullOrEmpty(vetAbbr))
                        {
                            // First, see if a detailed category attribute exists.
                            if(!string.IsNullOrEmpty(fieCatDet))
                                vetAbbr = fieCatDet;
                            else if(fieCat == "V40" || fieCat == "V50" || fieCat == "V60" || fieCat == "V70")
                                vetAbbr = fieCat;
                            else
                            {
                                // lastly, use the title to sniff out the vet age limit
                                var vetTitle = GetAttribute(xmlEl, "TitreLong");
                                // The title is searched for age-band text, so a title containing
                                // "50-59" gives "V50". A title matching none of the four leaves
                                // vetAbbr null.
                                if(!string.IsNullOrEmpty(vetTitle))
                                {
                                    if(vetTitle.Contains("40-49"))
                                        vetAbbr = "V40";
                                    else if(vetTitle.Contains("50-59"))
                                        vetAbbr = "V50";
                                    else if(vetTitle.Contains("60-69"))
                                        vetAbbr = "V60";
                                    else if(vetTitle.Contains("70+"))
                                        vetAbbr = "V70";
								}
                            }
						}
                        // FIE team veteran files always use "VETRN", overriding whatever was found
                        // above.
                        if (ei.IsTeam && ei.FileAuth == "FIE")
                            vetAbbr = "VETRN";
                        if(string.IsNullOrEmpty(vetAbbr))
                            vetAbbr = "V50";
						
                        // If the tournament's authority lacks vetAbbr, m_fie's "V50" limit is used
                        // regardless of the band that was detected.
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, vetAbbr);
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "V50");
                        break;
                    case "GV":
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, "GRVET");
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "GRVET");
                        break;
                    case "J":
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, "JR");
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "JR");
                        break;
                    case "C":
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, "CDT");
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "CDT");
                        break;
                    // Both "U" and "U23" ask for U23. When the tournament's authority has no such
                    // limit, the fallback is m_fie's junior limit rather than an under-23 one.
                    case "U23":
                    case "U":
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, "U23");
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "JR");
                        break;
                    case "U14":
                        // When the tournament's authority has no U14 limit, m_fie's cadet limit is
                        // used instead.
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, "U14");
                        if(ei.Age == null)
                            ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "CDT");
                        break;
                    default:
                        // Worked case: Categorie "S" looks up "S" under the tournament's
                        // authority, then under m_bfa, and finally takes m_fie's "SR".
                        ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_tournament.Authority, fieCat);
						// Some organizers are using BFA codes like QUA, SCO, SCA, SCU, SCJ, SCC when relaying FIE events. Support that.
                        if(ei.Age == null)
						{
							ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_bfa, fieCat);
							if(ei.Age == null)
								ei.Age = agRep.GetByAbbr(this.UnitOfWork, m_fie, "SR");
						}
                        break;
                }
                
                // World cup and world championship IWAS team events are forced to class Combined,
                // and their team type depends on whether gender is mixed.
                if(ei.IsTeam && AuthDataFactory.IsWPForIWAS(m_tournament.Authority.Abbreviation))
                {
                    // Fix the intricacies for the new IWAS 2014 rules
                    if(ei.FIEType == FIEEventType.WorldCup || ei.FIEType == FIEEventType.WorldChampionships)
                    {
                        // Runs after the class was read from the file, so it overrides that value.
                        // The test uses the tournament's authority, while FIEType came from the
                        // file's authority.
                        ei.ChairCategory = WheelchairCategory.Combined;
                        if(ei.Gender == GenderMix.Mixed)
                            ei.TeamType = TeamType.ParaMixed;
                        else
                            ei.TeamType = TeamType.ParaRelay;
                    }
                }
                
                XmlNodeList nl;
                // Count the competitors in the file
                if(ei.IsTeam)
                    nl = xmlDoc.SelectNodes("/*/Equipes/Equipe");
                else
                    nl = xmlDoc.SelectNodes("/*/Tireurs/Tireur");
                // The XPath paths start at the root element whatever its name. No matching nodes
                // give a count of 0.
                ei.NumCompetitors = (nl == null) ? 0 : nl.Count;
                if(ei.IsTeam)
                    ei.PointList = null;
                else
                {
                    // Worked case: age limit "CDT" gives "Cdt", so the lookup tries the
                    // tournament's abbreviation plus " Cdt", then m_fie's abbreviation plus "
                    // Cdt". Limits not listed, such as "V40" or "SR", keep "Sr".
                    string plAbbr = "Sr";
                    if(ei.Age != null)
                    {
                        if(ei.Age.Abbreviation == "JR")
                            plAbbr = "Jr";
                        else if(ei.Age.Abbreviation == "CDT")
                            plAbbr = "Cdt";
                        else if(ei.Age.Abbreviation == "U23")
                            plAbbr = "U23";
                        else if(ei.Age.Abbreviation == "U14")
                            plAbbr = "U14";
                        else if(ei.Age.Abbreviation == "V50")
                            plAbbr = "Vet A";
                        else if(ei.Age.Abbreviation == "V60")
                            plAbbr = "Vet B";
                        else if(ei.Age.Abbreviation == "V70")
                            plAbbr = "Vet C";
                    }
                    var pl = m_tournament.GetPointList(m_tournament.Authority.Abbreviation + " " + plAbbr);
                    if(pl == null)
                        pl = m_tournament.GetPointList(m_fie.Abbreviation + " " + plAbbr);
                    // Last resort is the tournament's first point list. First throws on an empty
                    // collection, and the catch then reports the file as an import error.
                    if(pl == null)
                        pl = m_tournament.PointLists.First();
                    ei.PointList = pl;
                }
            }
            catch(Exception e)
            {
                // Any exception while reading becomes a per-file message, including XML parse
                // errors and failed lookups. That file is skipped, and the remaining files in the
                // batch still load.
                m_view.ShowImportDataError(fname, e.Message);
                ei = null;
            }
            return ei;
        }

        /// <summary>
        /// Returns null only when the attribute is absent. A present but empty attribute returns
        /// "", which callers such as the Class switch treat as a separate case.
        /// </summary>
        private string GetAttribute(XmlElement el, string attName)
        {
            if(el.Attributes[attName] != null)
                return el.Attributes[attName].Value;
            return null;
        }
        
        /// <summary>
        /// Expects day.month.year: "15.03.2014" splits into 15, 3 and 2014. A missing value, too
        /// few parts, non-numbers or an impossible date all yield the current date and time instead
        /// of an error.
        /// </summary>
        private DateTime ParseDate(string dateStr)
        {
            if(string.IsNullOrEmpty(dateStr)) {
                return DateTime.Now;
            }
            try
            {
                string[] dslist = dateStr.Split(new char[] { '.' } );
                
                int day = int.Parse(dslist[0]);
                int month = int.Parse(dslist[1]);
                int year = int.Parse(dslist[2]);
                return new DateTime(year, month, day);
            }
            catch
            {
                return DateTime.Now;
            }
        }
    
        /// <summary>
        /// Returns only the events actually created. Nothing is removed from m_events here, whether
        /// the entry was skipped, failed or succeeded.
        /// </summary>
        public List<ImportEventInfo> AddEvents()
        {
            var imported = new List<ImportEventInfo>();
            foreach(ImportEventInfo ei in m_events)
            {
                // Matches the tournament's existing ExternalID values ignoring case, so an ID
                // imported earlier is refused.
                if(m_tournament.Events.Any(e =>
					string.Compare(e.ExternalID, ei.ID, StringComparison.InvariantCultureIgnoreCase) == 0))
                {
                    m_view.ShowAlreadyInTournamentError(ei.ID);
                    continue;
                }
                if(ImportEvent(ei))
                    imported.Add(ei);
            }
            return imported;
        }

        /// <summary>
        /// The event is created first so its Authority can configure the importer. Clubs are
        /// imported before people so clubHash can link fencers to clubs, and seeding runs only
        /// after competitors, ranks and notes are in place. Any failure cancels the new event and
        /// returns false.
        /// </summary>
        private bool ImportEvent(ImportEventInfo ei)
        {
            FencingEvent ev = null;
            try
            {
                this.m_view.ShowWaitCursor(true);
                NewEventParams param = CreateNewEventParams(ei);
                ev = m_tournament.AddNewEvent(param);
                // Records the file's ID, which AddEvents compares on later runs.
                ev.ExternalID = ei.ID;
                FIEXmlCompetitorImporter fiex = new FIEXmlCompetitorImporter(false, ev.Authority);
                var teams = fiex.LoadTeams(this.UnitOfWork, ei.Filename);
                List<ExternalClub> clubs = new List<ExternalClub>();
                // LoadPeople fills clubs as an output list. The last argument is true when the
                // event has a wheelchair class.
                List<ExternalPerson> people = fiex.LoadPeople(this.UnitOfWork, ei.Filename, teams, clubs, ei.ChairCategory != WheelchairCategory.None);
                if(people != null && people.Any())
                {
                    Dictionary<long, FencingClub> clubHash = new Dictionary<long, FencingClub>();
                    // With no clubs, an empty map is passed on, so ImportPeople still runs.
                    if(clubs.Any())
                    {
                        clubHash = fiex.ImportClubs(this.UnitOfWork, clubs, this.m_view);
                        // A null map signals that the club step failed.
                        if(clubHash == null)
                        {
                            // Cancel the entire import operation, since something
                            // went wrong.
                            m_tournament.CancelEvent(ev, this.UnitOfWork);
                            return false;
                        }
                    }
                    var fencers = fiex.ImportPeople(this.UnitOfWork, people, clubHash, this.m_view);
                    if(fencers == null)
                    {
                        // Cancel the entire import operation, since something
                        // went wrong.
                        m_tournament.CancelEvent(ev, this.UnitOfWork);
                        return false;
                    }
                    ev.ReplaceFIECompetitors(fencers, teams);
                }
                else if(teams.Any())
                {
                    // A team file with no person entries still has its teams placed in the event.
                    ev.ReplaceFIECompetitors(null, teams);
                }
                if(ev.SeedStrategy.PrimaryPointList != null)
                {
                    // The point list is fetched from the tournament by the strategy's
                    // abbreviation. Each entry of FencerRanks is stored against this weapon and
                    // list.
                    var pl = ev.ParentTournament.GetPointList(ev.SeedStrategy.PrimaryPointList.Abbreviation);
                    foreach(var rank in fiex.FencerRanks)
                        ev.ParentTournament.SetWeaponRanking(rank.Key, ev.Weapon, pl, rank.Value);
                }
                foreach(var note in fiex.FencerNotes)
                    ev.ParentTournament.SetRegNotes(note.Key, note.Value);
                ev.DoInitialSeeding(true, true);
                var tournRep = GetRepository<ITournamentRepository>();
                // Only the persist call runs inside the transaction; every step before it changes
                // in-memory objects.
                this.UnitOfWork.BeginTransaction();
                tournRep.Persist(this.UnitOfWork, m_tournament);
                this.UnitOfWork.EndTransaction();
                this.m_view.ShowWaitCursor(false);
                return true;
            }
            catch(FTValidationException fte)
            {
                // Validation errors are shown as thrown, while any other exception becomes a
                // generic FIE_ImportError. In both cases an event that was already created is
                // cancelled.
                m_view.ShowImportFIEXmlError(fte);
                if(ev != null)
                    m_tournament.CancelEvent(ev, this.UnitOfWork);
            }
            catch(Exception)
            {
                FTException exc = new FTException(FTErrorCode.FIE_ImportError);
                m_view.ShowImportFIEXmlError(exc);
                if(ev != null)
                    m_tournament.CancelEvent(ev, this.UnitOfWork);
            }
            return false;
        }

        private NewEventParams CreateNewEventParams(ImportEventInfo ei)
        {
            // Fixed settings for every import: no entry fee, unrated level, qualification rule 0
            // and automatic formatting.
            NewEventParams nep = new NewEventParams(null);
            nep.IsTeamEvent = ei.IsTeam;
            nep.TeamType = (ei.IsTeam) ? ei.TeamType : TeamType.None;
            nep.GenderMix = ei.Gender;
            // Keeps only the date from the file and starts the event at 9:00.
            nep.DateAndTime = new DateTime(ei.Date.Year, ei.Date.Month, ei.Date.Day, 9, 0, 0);
            nep.Weapon = ei.Weapon;
            nep.AgeLimit = ei.Age;
            nep.EntryFee = 0.0f;
            nep.Wheelchair = ei.ChairCategory;
            nep.ScratchExcluded = m_tournament.Authority.DefaultScratchExcluded;
            nep.UseAflRules = false;
            nep.EventLevel = UsfaEventLevel.Unrated;
            nep.QualRuleID = 0;
            nep.AutoFormat = true;
            nep.FIEType = ei.FIEType;
			
            // The default format depends on event type, team type, age limit, competitor count,
            // whether the file's authority is WP/IWAS, and wheelchair class.
            nep.FormatID = EventFormats.GetDefaultFormat(ei.FIEType, nep.TeamType, ei.Age,
                ei.NumCompetitors, AuthDataFactory.IsWPForIWAS(ei.FileAuth), ei.ChairCategory);
            if(ei.IsTeam)
            {
				// FIE veteran team events seed by the top two veterans on each team, and other
				// team events seed by team ranks.
				if(ei.FileAuth == "FIE" && nep.AgeLimit != null && nep.AgeLimit.IsVeteran)
					nep.SeedStrategy = new SeedStrategy(SeedStrategyType.SeedByTopTwoVetsOnTeam, null, 0, null, null, null);
				else
					nep.SeedStrategy = new SeedStrategy(SeedStrategyType.SeedByTeamRanks, null, 0, null, null, null);
            }
            else
            {
				// Individual events seed by rank on the chosen point list, and FIE veteran events
				// also take age into account.
				SeedStrategyType stype = SeedStrategyType.SeedByRank;
				if(ei.FileAuth == "FIE" && nep.AgeLimit != null && nep.AgeLimit.IsVeteran)
					stype = SeedStrategyType.SeedByRankAndAge;

                nep.SeedStrategy = new SeedStrategy(stype, ei.PointList, 0, null, null, null);
			}
			
            return nep;
        }
    }
}
