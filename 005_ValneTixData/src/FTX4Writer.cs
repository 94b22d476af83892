/*
 * Serializes a whole Tournament object graph into one indented UTF-8 XML file. SaveTournament
 * opens the writer and then makes two passes. The first pass walks the tournament and gathers
 * every referenced person and club into two ID-keyed dictionaries, which are written as the
 * database section. The second pass writes the tournament itself: its events through a two-phase
 * visitor callback, each round by its type, and each bout together with any kind of team match it
 * holds. All private writers share m_writer, which is open only while SaveTournament runs. When a
 * non-null FredExport is given, only the clubs and people found in its maps are written, and the
 * IDs taken from its maps replace the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Linq;
using System.Globalization;
using ValneTix.Model.Core;

namespace ValneTix.Data
{
	/// <summary>
	/// Utilty class to write the FTX4 file format.
	/// </summary>
	public class FTX4Writer : IEventVisitor
	{
		/// <summary>
		/// Exposes s_fileVer, the value SaveTournament writes into the root element's "version"
		/// attribute.
		/// </summary>
		public static Version FTX4FileVersion { get { return s_fileVer; } }
		/// <summary>
		/// Version(4, 6, 0) has three components, so ToString gives "4.6.0" with no trailing
		/// revision part.
		/// </summary>
		private static readonly Version s_fileVer = new Version(4, 6, 0);

		/// <summary>
		/// Next temporary FIE ID that AddPerson hands out. It starts at -1 and goes down by one for
		/// each person given an ID, so the sequence is -1, -2, -3 and never collides with a real
		/// positive FIE ID.
		/// </summary>
		int m_fakeFIEID = -1;

		/// <summary>
		/// People to write in ArrayOfFencer, keyed by Person.ID. Adding the same ID again only
		/// replaces the entry, so each person is written once however many places refer to them.
		/// </summary>
		readonly Dictionary<long, Person> m_people = new Dictionary<long, Person>();
		/// <summary>
		/// Clubs to write in ArrayOfClub, keyed by FencingClub.ID with the same
		/// replace-on-duplicate behaviour as m_people.
		/// </summary>
		readonly Dictionary<long, FencingClub> m_clubs = new Dictionary<long, FencingClub>();

		/// <summary>
		/// The open XML writer. It is assigned and cleared by SaveTournament, so every Write method
		/// here works only while that call is in progress.
		/// </summary>
		private XmlTextWriter m_writer;
		/// <summary>
		/// Optional export mapping. When non-null, WriteDatabase skips clubs and people missing
		/// from its maps, IDs from ClubMap, PersonMap, EventMap and TeamMap replace the stored
		/// ones, and SaveDatabase changes which competitors and ranks it collects.
		/// </summary>
		private FredExport m_fredExport;
		/// <summary>
		/// Read by AddPerson to decide whether people with FIEID 0 receive a temporary negative ID.
		/// </summary>
		private bool m_bUseFakeFIEDIDs;


		/// <summary>
		/// Writes the whole tournament to filename as one ValneTixData document. The database
		/// section (clubs and people) comes first, so that every fencer, club and referee ID used
		/// later in the Tournament section is already listed. With bFakeFIEIDs, people without an
		/// FIE ID are given temporary negative IDs for this file only. Those IDs are cleared again
		/// after the file is closed.
		/// </summary>
		public void SaveTournament(String filename, String ftVer, Tournament t, Guid dbid, FredExport fex, bool bUppercase, bool bIncludePoolBoutSeqNums, bool bFakeFIEIDs)
		{
			// These are kept in fields, not passed along, because AddPerson and the Write methods
			// deep in the call chain consult them.
			m_fredExport = fex;
			m_bUseFakeFIEDIDs = bFakeFIEIDs;

			// Opening the writer on a file name creates the file or overwrites an existing one.
			m_writer = new XmlTextWriter(filename, Encoding.UTF8);
			m_writer.Formatting = Formatting.Indented;
			m_writer.Indentation = 2;
			m_writer.IndentChar = ' ';
			// Writes the XML declaration before the root element.
			m_writer.WriteStartDocument();

			m_writer.WriteStartElement("ValneTixData");
			m_writer.WriteAttributeString("version", s_fileVer.ToString());
			m_writer.WriteAttributeString("ftversion", ftVer);
			// The default-namespace declaration is written as a plain attribute on the root
			// element.
			m_writer.WriteAttributeString("xmlns", "http://www.valnetix.com");

			// SaveDatabase assigns any temporary FIE IDs while it collects people, so the FIEID
			// elements written in the same call already carry them.
			SaveDatabase(dbid, t, bUppercase);
			WriteTournament(t, bIncludePoolBoutSeqNums);

			// Closes ValneTixData; Flush then Close release the file before the field is cleared.
			m_writer.WriteEndElement();
			m_writer.Flush();
			m_writer.Close();
			m_writer = null;

			// Runs after the file is closed, so the temporary IDs reach the file but not the
			// in-memory people afterwards.
			if (bFakeFIEIDs)
			{
				foreach (KeyValuePair<long, Person> k in m_people)
				{
					//Don't save FakeFIEIDS for next time
					Person p = k.Value;
					// Any collected person whose FIEID is negative goes back to 0, which is the
					// value AddPerson treats as "has no FIE ID".
					if (p.FIEID < 0)
					{
						p.FIEID = 0;
					}
				}
			}
		}

		/// <summary>
		/// Collects people and clubs from registration fees and notes, person changes, event
		/// competitors, referees and (outside export mode) rankings, then hands the filled
		/// dictionaries to WriteDatabase. Nothing is written until that last call.
		/// </summary>
		private void SaveDatabase(Guid dbid, Tournament t, bool bUppercase)
		{
			//Look for persons in the tournament, such as in reg fee paid, 
			foreach (KeyValuePair<Person, float> k in t.RegFeesPaid)
			{
				// Registration fees and notes are keyed by Person, so their keys are the people to
				// collect.
				AddPerson(k.Key);
			}
			foreach (KeyValuePair<Person, string> note in t.RegNotes)
			{
				AddPerson(note.Key);
			}
			// PersonChanges is projected to its people and copied with ToList before the loop
			// walks it.
			foreach (Person p in t.PersonChanges.Select(pt => pt.Person).ToList())
			{
				AddPerson(p);
			}
			foreach (FencingEvent ev in t.Events)
			{
				//pull out all persons and clubs
				foreach (Competitor c in ev.AllCompetitors)
				{
					// Clubs in event are collected for every competitor of the event, even when
					// the loop further down narrows the people to checked-in competitors.
					foreach (EventFencer ef in c.EventFencers)
					{
						AddClub(ef.Club1InEvent);
						AddClub(ef.Club2InEvent);
					}
				}

				// By default all competitors of the event supply people.
				IEnumerable<Competitor> comps = ev.AllCompetitors;
				// In export mode, once the event has started, only checked-in competitors are
				// collected, so people who never checked in are left out of the database section.
				if (m_fredExport != null && ev.IsStarted)
					comps = ev.CheckedInCompetitors;

				// Individual events hold Individual competitors and other events hold Team
				// competitors.
				if (ev.Type == EventType.Individual)
				{
					// Cast throws InvalidCastException if a competitor is not an Individual.
					IEnumerable<Individual> indivs = comps.Cast<Individual>();
					foreach (Individual i in indivs)
					{
						AddPerson(i.Fencer);
					}
				}
				else
				{
					// Each team is expanded by AddTeam into its people and its clubs.
					IEnumerable<Team> teams = comps.Cast<Team>();
					foreach (Team team in teams)
					{
						AddTeam(team);
					}
				}
			}

			// Referees contribute their own clubs and the person behind them, so the FencerID
			// written for each Referee element points to a Fencer in the database section.
			foreach (Referee r in t.Referees)
			{
				AddClub(r.Club1);
				AddClub(r.Club2);
				AddPerson(r.Person);
			}

			// Rank holders are collected only outside export mode.
			if (m_fredExport == null)
			{
				foreach (RankValue val in t.AllRanks)
				{
					AddPerson(val.Fencer);
				}
			}
			// Writing happens last so that both dictionaries are complete before either array is
			// emitted.
			WriteDatabase(dbid, bUppercase);
		}

		/// <summary>
		/// A null club is ignored. Otherwise the club is stored under its ID, replacing any earlier
		/// entry with that ID.
		/// </summary>
		private void AddClub(FencingClub fc)
		{
			if (fc != null)
			{
				m_clubs[fc.ID] = fc;
			}
		}

		/// <summary>
		/// Adds a non-null person and both of their clubs. In fake-ID mode it also gives a person
		/// with FIEID 0 the next negative ID. For example, three such people added in turn get -1,
		/// -2 and -3. A person added a second time keeps the ID from the first time, because their
		/// FIEID is no longer 0.
		/// </summary>
		private void AddPerson(Person p)
		{
			if (p != null)
			{
				m_people[p.ID] = p;
				AddClub(p.Club1);
				AddClub(p.Club2);
				if (m_bUseFakeFIEDIDs)
				{
					if (p.FIEID == 0)
					{
						p.FIEID = m_fakeFIEID;
						m_fakeFIEID--;
					}
				}
			}
		}

		/// <summary>
		/// Adds every person returned by the team's GetAllPeople(false), then the team's two clubs;
		/// a null team is ignored.
		/// </summary>
		private void AddTeam(Team t)
		{
			if (t != null)
			{
				foreach (Person p in t.GetAllPeople(false))
				{
					AddPerson(p);
				}
				AddClub(t.Club1);
				AddClub(t.Club2);
			}
		}

		/// <summary>
		/// Emits the ExternalDatabase element with its club array and then its fencer array, in
		/// dictionary enumeration order. Fencers refer to clubs by ID through BuildClubIdentifier.
		/// </summary>
		private void WriteDatabase(Guid dbid, bool bUppercase)
		{
			// The databaseID attribute is the Guid in its default "D" format, 32 hex digits in
			// hyphenated groups.
			m_writer.WriteStartElement("ExternalDatabase");
			m_writer.WriteAttributeString("databaseID", dbid.ToString());

			//tableClub
			m_writer.WriteStartElement("ArrayOfClub");

			// Walks the clubs gathered by SaveDatabase, which already include the clubs of every
			// collected person.
			foreach (FencingClub fc in m_clubs.Values)
			{
				// Outside export mode every club is written; in export mode only clubs that appear
				// as keys in ClubMap are written.
				if (m_fredExport == null || m_fredExport.ClubMap.ContainsKey(fc))
				{
					m_writer.WriteStartElement("Club");
					m_writer.WriteAttributeString("id", fc.ID.ToString());
					m_writer.WriteElementString("Name", fc.Name);
					m_writer.WriteElementString("Abbreviation", fc.Abbreviation);
					m_writer.WriteElementString("Location", fc.Location);
					m_writer.WriteElementString("MemberNum", fc.MemberNum);
					m_writer.WriteElementString("Division", BuildDivisionIdentifier(fc.Division));
					m_writer.WriteElementString("Country", BuildCountryIdentifier(fc.Country));
					// The club's own FredID is used unless export mode maps the club, in which
					// case the mapped integer is written.
					int fakeID = fc.FredID;
					if (m_fredExport != null && m_fredExport.ClubMap.ContainsKey(fc))
					{
						fakeID = m_fredExport.ClubMap[fc];
					}
					m_writer.WriteElementString("FredID", fakeID.ToString());
					m_writer.WriteEndElement();
				}
			}
			m_writer.WriteEndElement();

			//tableFencer
			m_writer.WriteStartElement("ArrayOfFencer");
			foreach (Person p in m_people.Values)
			{
				if (m_fredExport == null || m_fredExport.PersonMap.ContainsKey(p))
				{
					m_writer.WriteStartElement("Fencer");
					m_writer.WriteAttributeString("id", p.ID.ToString());
					// Only the last name is upper-cased, using ToUpper with the current culture;
					// the other name parts are written as stored.
					m_writer.WriteElementString("LastName", bUppercase ? p.LastName.ToUpper() : p.LastName);
					m_writer.WriteElementString("FirstName", p.FirstName);
					m_writer.WriteElementString("MiddleName", p.MiddleName);
					m_writer.WriteElementString("Suffix", p.Suffix);
					m_writer.WriteElementString("Nickname", p.NickName);
					// Gender and handedness are reduced to one letter: "M" or "F", and "L" or "R".
					m_writer.WriteElementString("Gender", p.IsMale ? "M" : "F");
					m_writer.WriteElementString("Handedness", p.IsLeftHanded ? "L" : "R");
					// Birth dates keep only the date part and use the sortable "s" pattern,
					// yyyy-MM-ddTHH:mm:ss, so the time is always 00:00:00. A missing date gives an
					// empty element.
					m_writer.WriteElementString("BirthDate", p.BirthDate.HasValue ? p.BirthDate.Value.Date.ToString("s") : "");
					// Booleans are written through bool.ToString, giving "True" or "False".
					m_writer.WriteElementString("BDVerified", p.BirthdateVerified.ToString());
					// In fake-ID mode this is where the temporary negative values appear in the
					// file.
					m_writer.WriteElementString("FIEID", p.FIEID.ToString());
					m_writer.WriteElementString("ODFID", p.ODFID ?? "");
					m_writer.WriteElementString("PhotoURL", p.Photo ?? "");
					m_writer.WriteElementString("RefExpires", p.RefExpires.HasValue ? p.RefExpires.Value.Date.ToString("s") : "");
					m_writer.WriteElementString("IwasClass", p.IWASClassification.ToString());
					m_writer.WriteElementString("TrueCountry", p.TrueCountry ?? "");
					int fakeID = p.FredID;
					if (m_fredExport != null && m_fredExport.PersonMap.ContainsKey(p))
					{
						fakeID = m_fredExport.PersonMap[p];
					}
					m_writer.WriteElementString("FredID", fakeID.ToString());
					// A missing club is written as "0", not as an empty string.
					m_writer.WriteElementString("Club1", BuildClubIdentifier(p.Club1));
					m_writer.WriteElementString("Club2", BuildClubIdentifier(p.Club2));
					m_writer.WriteElementString("Country", BuildCountryIdentifier(p.Country));
					m_writer.WriteElementString("Division", BuildDivisionIdentifier(p.Division));
					m_writer.WriteElementString("Region", p.Region.ToString());

					// tableMembership
					m_writer.WriteStartElement("ArrayOfMembership");
					// Membership, weapon-rating and referee-rating arrays are nested inside each
					// Fencer element.
					foreach (Membership mem in p.Memberships)
					{
						// A membership is skipped when it has neither an expiration date nor a
						// member number.
						if (mem.ExpirationDate.HasValue || !String.IsNullOrEmpty(mem.MemberNum))
						{
							m_writer.WriteStartElement("Membership");
							m_writer.WriteAttributeString("authority", BuildAuthIdentifier(mem.Authority));
							m_writer.WriteAttributeString("expirationDate", mem.ExpirationDate.HasValue ? mem.ExpirationDate.Value.Date.ToString("s") : "");
							m_writer.WriteAttributeString("canFenceLocal", mem.CanFenceLocal.ToString());
							m_writer.WriteAttributeString("canFenceRegional", mem.CanFenceRegional.ToString());
							// The member number is the element's text. It comes after the
							// attributes, which must be written while the start tag is still open.
							m_writer.WriteString(mem.MemberNum);
							m_writer.WriteEndElement();
						}
					}
					m_writer.WriteEndElement(); //</tableMembership>

					//tableWeaponRating
					m_writer.WriteStartElement("ArrayOfWeaponRating");
					// Each weapon rating carries its weapon and authority as attributes and its
					// StrVal as text.
					foreach (WeaponRating wr in p.GetAllWeaponRatings())
					{
						m_writer.WriteStartElement("WeaponRating");
						m_writer.WriteAttributeString("weapon", wr.Weapon.ToString());
						m_writer.WriteAttributeString("authority", BuildAuthIdentifier(wr.Authority));
						m_writer.WriteString(wr.StrVal);
						m_writer.WriteEndElement();
					}

					//	tableRefRating
					m_writer.WriteEndElement();//</tableWeaponRating>
					// Referee ratings use the same weapon, authority and text layout as weapon
					// ratings.
					m_writer.WriteStartElement("ArrayOfRefereeRating");
					foreach (RefRating rr in p.GetAllRefRatings())
					{
						m_writer.WriteStartElement("RefereeRating");
						m_writer.WriteAttributeString("weapon", rr.Weapon.ToString());
						m_writer.WriteAttributeString("authority", BuildAuthIdentifier(rr.Authority));
						m_writer.WriteString(rr.StrVal);
						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();
					// Closes the Fencer element opened for this person.
					m_writer.WriteEndElement();
				}
			}
			// Closes ArrayOfFencer, then ExternalDatabase.
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Builds "authority|abbreviation" for an age limit, using "FIE" when the age limit has no
		/// authority. For example, authority abbreviation "N" and age abbreviation "J" give "N|J".
		/// A null age limit gives "".
		/// </summary>
		private static string BuildAgeIdentifier(AgeLimit age)
		{
			if (age == null)
				return "";

			StringBuilder agid;
			agid = new StringBuilder();
			// Only the authority's Abbreviation is used, not any other part of the Authority
			// object.
			if (age.Authority != null)
				agid.Append(age.Authority.Abbreviation);
			else
				agid.Append("FIE");
			// The pipe separates the two parts.
			agid.Append("|");
			agid.Append(age.Abbreviation);
			return agid.ToString();
		}

		/// <summary>
		/// This and the next two builders turn a null reference into "" and otherwise write the
		/// object's short code.
		/// </summary>
		private static string BuildDivisionIdentifier(Division div)
		{
			if (div == null)
				return "";

			return div.AuthDivAbbr;
		}

		private static string BuildCountryIdentifier(Country c)
		{
			if (c == null)
				return "";

			return c.Abbreviation;
		}

		private static string BuildAuthIdentifier(Authority auth)
		{
			if (auth == null)
				return "";

			return auth.Abbreviation;
		}

		/// <summary>
		/// Unlike the other builders, a missing club becomes "0", the same placeholder this file
		/// uses for absent referee, competitor and bout IDs.
		/// </summary>
		private static string BuildClubIdentifier(FencingClub fc)
		{
			if (fc == null)
				return "0";

			return fc.ID.ToString();
		}

		/// <summary>
		/// Writes the Tournament element: scalar settings first, then events, point lists,
		/// rankings, registration fees and notes, referees, feeds, ODF data, communications and ABC
		/// result sets. Apart from ODFSettings, every array element is written even when it is
		/// empty.
		/// </summary>
		private void WriteTournament(Tournament t, bool bIncludePoolBoutSeqNums)
		{

			m_writer.WriteStartElement("Tournament");
			m_writer.WriteAttributeString("guid", t.Guid.ToString());
			m_writer.WriteElementString("Name", t.Name);
			m_writer.WriteElementString("Venue", t.Venue);
			// City, State and Country are left out entirely when they are empty or null, whereas
			// Venue and Name are always written.
			if (!String.IsNullOrEmpty(t.City)) { m_writer.WriteElementString("City", t.City); }
			if (!String.IsNullOrEmpty(t.State)) { m_writer.WriteElementString("State", t.State); }
			if (t.Country != null) { m_writer.WriteElementString("Country", t.Country.Abbreviation); }
			// InvariantCulture fixes the decimal separator to a period on any machine; most other
			// numbers in this file use the parameterless, culture-dependent ToString.
			m_writer.WriteElementString("RegFee",
					t.RegistrationFee.ToString(CultureInfo.InvariantCulture));
			// Start and end dates are written as date only, with 00:00:00 as the time.
			m_writer.WriteElementString("StartDate", t.StartDate.Date.ToString("s"));
			m_writer.WriteElementString("EndDate", t.EndDate.Date.ToString("s"));
			m_writer.WriteElementString("Authority", BuildAuthIdentifier(t.Authority));
			m_writer.WriteElementString("ExternalID", t.ExternalID.ToString());
			m_writer.WriteElementString("ExternalIDType", t.ExternalIDType);
			m_writer.WriteElementString("GamesMode", t.GamesMode.ToString());
			m_writer.WriteElementString("BCChair", t.BoutCommitteeChair);
			m_writer.WriteElementString("BCStaff", t.BoutCommitteeStaff);
			m_writer.WriteElementString("RefAssigners", t.RefereeAssigners);
			m_writer.WriteElementString("FIEObserver", t.FIEObserver);
			m_writer.WriteElementString("Notes", t.Notes);
			m_writer.WriteElementString("NextQuickID", t.PeekNextQuickID.ToString());
			m_writer.WriteElementString("EventVer", t.EventVersion.ToString());
			m_writer.WriteElementString("RefereeVer", t.RefereeVersion.ToString());
			m_writer.WriteElementString("LRSettings", t.LRSettings.ToString());
			m_writer.WriteElementString("FTLiveUrl", t.FTLiveURL ?? "");
			m_writer.WriteElementString("LiveStreamStrips", t.LiveStreamStrips ?? "");

			m_writer.WriteElementString("UseCR", t.UseCountryRegion.ToString());

			// Events, with their competitors and rounds, are nested inside Tournament before the
			// tournament-wide arrays that follow.
			WriteEvents(t.Events, bIncludePoolBoutSeqNums);

			//tablePointList
			m_writer.WriteStartElement("ArrayOfPointList");
			// Point lists are written by name and abbreviation; seed strategies and rankings later
			// refer to them by Abbreviation.
			foreach (PointList pl in t.PointLists)
			{
				m_writer.WriteStartElement("PointList");
				m_writer.WriteElementString("Name", pl.Name);
				m_writer.WriteElementString("Abbreviation", pl.Abbreviation);
				m_writer.WriteElementString("EventIDForRank", pl.EventIDForRank.ToString());
				m_writer.WriteEndElement();
			}

			//tableRanking
			m_writer.WriteEndElement(); //</tablePointList>
			m_writer.WriteStartElement("ArrayOfRanking");
			// Each ranking names its fencer by person ID, its weapon, and its point list by
			// abbreviation; the rank value is the text.
			foreach (RankValue rv in t.AllRanks)
			{
				m_writer.WriteStartElement("Ranking");
				// rv.Fencer and rv.PointList are dereferenced directly, so every rank needs both.
				m_writer.WriteAttributeString("fencerID", rv.Fencer.ID.ToString());
				m_writer.WriteAttributeString("weapon", rv.Weapon.ToString());
				m_writer.WriteAttributeString("pointList", rv.PointList.Abbreviation);
				m_writer.WriteString(rv.Value.ToString());
				m_writer.WriteEndElement();
			}

			// tableRegFee
			m_writer.WriteEndElement();
			m_writer.WriteStartElement("ArrayOfRegFee");
			// Each paid registration fee is written as the fencer's ID with the float amount as
			// text.
			foreach (KeyValuePair<Person, float> pair in t.RegFeesPaid)
			{
				m_writer.WriteStartElement("RegFee");
				m_writer.WriteAttributeString("fencerID", pair.Key.ID.ToString());
				// The float is formatted with the current culture.
				m_writer.WriteString(pair.Value.ToString());
				m_writer.WriteEndElement();
			}

			//tableRegNote
			m_writer.WriteEndElement();
			m_writer.WriteStartElement("ArrayOfRegNote");
			// Registration notes are written as plain text keyed by fencer ID.
			foreach (KeyValuePair<Person, String> pair in t.RegNotes)
			{
				m_writer.WriteStartElement("RegNote");
				m_writer.WriteAttributeString("fencerID", pair.Key.ID.ToString());
				m_writer.WriteString(pair.Value);
				m_writer.WriteEndElement();
			}

			//tableReferee
			m_writer.WriteEndElement();
			m_writer.WriteStartElement("ArrayOfReferee");
			// Referees get both an integer id and a guid. Round, pool, bout and draw elements
			// refer to referees through this id.
			foreach (Referee r in t.Referees)
			{
				m_writer.WriteStartElement("Referee");
				m_writer.WriteAttributeString("id", r.ID.ToString());
				m_writer.WriteAttributeString("guid", r.Guid.ToString());
				// Refers to the Fencer element for the referee's person, which SaveDatabase put
				// into the database section.
				m_writer.WriteElementString("FencerID", r.Person.ID.ToString());
				m_writer.WriteElementString("RefError", r.RefereeError ?? "");
				// A null RefereePin makes the null-conditional chain yield null, so the ?? turns
				// it into an empty element.
				m_writer.WriteElementString("RefPin", r.RefereePin?.ToString() ?? "");
				m_writer.WriteElementString("Country2", BuildCountryIdentifier(r.Country2));
				m_writer.WriteElementString("Country3", BuildCountryIdentifier(r.Country3));
				m_writer.WriteElementString("Country4", BuildCountryIdentifier(r.Country4));
				m_writer.WriteEndElement();
			}

			m_writer.WriteEndElement();

			// Feeds are written between the referees and the ODF settings.
			WriteFeeds(t);

			//tableODFSettings
			if (t.ODFSettings != null)
			{
				// The ODFSettings element appears only when the tournament has settings; the
				// arrays around it are always present.
				m_writer.WriteStartElement("ODFSettings");
				m_writer.WriteElementString("EnablePost", t.ODFSettings.EnablePost.ToString());
				m_writer.WriteElementString("CRSUrl", t.ODFSettings.CRSUrl);
				m_writer.WriteElementString("Token", t.ODFSettings.Token);
				m_writer.WriteElementString("CompCode", t.ODFSettings.CompCode);
				m_writer.WriteElementString("VenueCode", t.ODFSettings.VenueCode);
				m_writer.WriteElementString("VenueName", t.ODFSettings.VenueName);
				m_writer.WriteElementString("TZOffsetMins", t.ODFSettings.TZOffsetMins.ToString());
				m_writer.WriteElementString("SourceCode", t.ODFSettings.SourceCode);
				m_writer.WriteElementString("TestMode", t.ODFSettings.IsTestMode.ToString());
				m_writer.WriteElementString("Branding", t.ODFSettings.Branding);
				m_writer.WriteElementString("OmitODF", t.ODFSettings.OmitODF);
				m_writer.WriteEndElement();
			}

			//tableODFMessageVersion
			m_writer.WriteStartElement("ArrayOfODFMessageVersion");
			// Each message version is written as child elements; a null DocumentSubtype becomes
			// "".
			foreach (ODFMessageVersion mv in t.ODFMessageVersions)
			{
				m_writer.WriteStartElement("ODFMessageVersion");
				m_writer.WriteElementString("CompCode", mv.CompetitionCode);
				m_writer.WriteElementString("RSC", mv.RSC);
				m_writer.WriteElementString("DocType", mv.DocumentType.ToString());
				m_writer.WriteElementString("DocSubtype", mv.DocumentSubtype ?? "");
				m_writer.WriteElementString("Source", mv.Source);
				m_writer.WriteElementString("MessageVer", mv.MessageVer.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//tableCommunication
			WriteCommunications(t.Communications);

			//tableABCTeamResultsSet
			m_writer.WriteStartElement("ArrayOfABCTeamResultsSet");
			// ABC result sets refer to their three events by event id, so EpeeEvent, FoilEvent and
			// SaberEvent are each dereferenced.
			foreach (ABCTeamResultsSet abcTeamResSet in t.ABCResultSets)
			{
				m_writer.WriteStartElement("ABCTeamResultsSet");
				m_writer.WriteAttributeString("guid", abcTeamResSet.Guid.ToString());
				m_writer.WriteElementString("Name", abcTeamResSet.Name);
				m_writer.WriteElementString("IsOrdinal", abcTeamResSet.IsOrdinal.ToString());
				// These IDs match the id attribute written on each Event element.
				m_writer.WriteElementString("EpeeEventID", abcTeamResSet.EpeeEvent.ID.ToString());
				m_writer.WriteElementString("FoilEventID", abcTeamResSet.FoilEvent.ID.ToString());
				m_writer.WriteElementString("SaberEventID", abcTeamResSet.SaberEvent.ID.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
			// Closes the Tournament element.
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes official communications in ascending ItemNum order. OrderBy is stable, so items
		/// with equal numbers keep their source order.
		/// </summary>
		private void WriteCommunications(IEnumerable<OfficialCommunication> comms)
		{
			m_writer.WriteStartElement("ArrayOfCommunication");
			// Sorting happens here, so the order of the source collection does not matter.
			foreach (OfficialCommunication c in comms.OrderBy(c => c.ItemNum))
			{
				m_writer.WriteStartElement("Communication");
				// Time uses the "s" pattern, which carries no time-zone offset.
				m_writer.WriteAttributeString("time", c.Time.ToString("s"));
				m_writer.WriteAttributeString("num", c.ItemNum.ToString());
				m_writer.WriteAttributeString("source", c.Source ?? "");
				m_writer.WriteAttributeString("affects", c.Affects ?? "");
				m_writer.WriteAttributeString("event", c.EventName ?? "");
				m_writer.WriteAttributeString("phase", c.Phase ?? "");
				m_writer.WriteAttributeString("title", c.Title ?? "");

				// Summary and Details are stored as Base64 of their bytes in Encoding.Default, so
				// line breaks and markup survive as opaque text. For example, "Hi" becomes bytes
				// 48 69 hex and then "SGk=". Reading them back needs the same encoding, and a null
				// text is written as Base64 of an empty string, which is "".
				String data = Convert.ToBase64String(Encoding.Default.GetBytes(c.Summary ?? ""));
				m_writer.WriteElementString("Summary", data);
				data = Convert.ToBase64String(Encoding.Default.GetBytes(c.Details ?? ""));
				m_writer.WriteElementString("Details", data);

				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes each event as an Event element. The first visitor pass adds the type attributes,
		/// then the scalar fields, seed strategy, time marks, athlete notes and FIE changes follow,
		/// then the second visitor pass writes the competitors, and finally the rounds.
		/// </summary>
		private void WriteEvents(IEnumerable<FencingEvent> eventList, bool bIncludePoolBoutSeqNums)
		{
			m_writer.WriteStartElement("ArrayOfEvent");
			//tableEvent
			foreach (FencingEvent ev in eventList)
			{
				// id and guid must be written before anything else, because attributes are
				// accepted only while the start tag is open.
				m_writer.WriteStartElement("Event");
				m_writer.WriteAttributeString("id", ev.ID.ToString());
				m_writer.WriteAttributeString("guid", ev.Guid.ToString());
				// Pass 1 makes the Visit methods below write the type attributes. It must run
				// before the first WriteElementString, which closes the start tag.
				ev.AcceptVisitor(this, 1);
				m_writer.WriteElementString("PublishOnLR", ev.PublishOnLiveResults.ToString());
				m_writer.WriteElementString("CompVer", ev.CompetitorVersion.ToString());
				m_writer.WriteElementString("RoundVer", ev.RoundVersion.ToString());
				m_writer.WriteElementString("DispIndex", ev.DisplayIndex.ToString());
				// Unlike tournament dates, event times keep their time of day.
				m_writer.WriteElementString("DateTime", ev.DateAndTime.ToString("s"));
				// Day2DateTime and FinishTime are written only when they have values.
				if (ev.Day2DateAndTime.HasValue)
				{
					m_writer.WriteElementString("Day2DateTime", ev.Day2DateAndTime.Value.ToString("s"));
				}

				if (ev.FinishTime.HasValue)
				{
					m_writer.WriteElementString("FinishTime", ev.FinishTime.Value.ToString("s"));
				}

				m_writer.WriteElementString("EntryFee", ev.EntryFee.ToString());
				m_writer.WriteElementString("Weapon", ev.Weapon.ToString());
				m_writer.WriteElementString("GenderMix", ev.GenderMix.ToString());
				m_writer.WriteElementString("Wheelchair", ev.Wheelchair.ToString());
				m_writer.WriteElementString("Tier", ev.Tier.ToString());

				// Written as "authority|abbreviation", or "" when the event has no age limit.
				m_writer.WriteElementString("AgeLimit", BuildAgeIdentifier(ev.AgeLimit));
				m_writer.WriteElementString("ScratchExcluded", ev.ScratchExcluded.ToString());
				m_writer.WriteElementString("Championship", ev.Championship.ToString());
				m_writer.WriteElementString("FIEType", ev.FIEEventType.ToString());
				m_writer.WriteElementString("AflRules", ev.UseAFLRules.ToString());
				m_writer.WriteElementString("Notes", ev.Notes);
				m_writer.WriteElementString("AltName", ev.AltName ?? "");
				m_writer.WriteElementString("OperatorName", ev.OperatorName ?? "");
				m_writer.WriteElementString("AssignerName", ev.AssignerName ?? "");
				m_writer.WriteElementString("PrelimSchedule", ev.PrelimScheduleStr ?? "");
				m_writer.WriteElementString("AutoTimeMark", ev.AutoTimeMark.ToString());
				m_writer.WriteElementString("Level", ev.RatingLevel.ToString());
				m_writer.WriteElementString("Region", ev.Region.ToString());
				// Gives the same result as BuildDivisionIdentifier: AuthDivAbbr, or "" when
				// Division is null.
				m_writer.WriteElementString("Division", ev.Division?.AuthDivAbbr ?? "");
				m_writer.WriteElementString("DidManualSeeding", ev.DidManualSeedChange.ToString());
				m_writer.WriteElementString("QualRuleID", ev.QualRuleID.ToString());
				m_writer.WriteElementString("AutoFormat", ev.AutoFormat.ToString());
				m_writer.WriteElementString("SeasonYearOffset", ev.SeasonYearOffset.ToString());
				m_writer.WriteElementString("BirthYearOnly", ev.BirthYearOnly.ToString());
				m_writer.WriteElementString("FormatID", ev.FormatID ?? "");
				m_writer.WriteElementString("PBlackRule", ev.PBlackUsePoolResults.ToString());
				m_writer.WriteElementString("PostStartCheckIn", ev.PostStartCheckIn.ToString());
				m_writer.WriteElementString("PausePublish", ev.PausePublish.ToString());
				m_writer.WriteElementString("PriorDayCheckIn", ev.PriorDayCheckIn.ToString());
				m_writer.WriteElementString("Sanctioned", ev.Sanctioned.ToString());

				// The stored ExternalID string is written unless export mode maps this event, in
				// which case the mapped value's ToString is used.
				String extID = ev.ExternalID;
				if (m_fredExport != null && m_fredExport.EventMap.ContainsKey(ev))
				{
					extID = m_fredExport.EventMap[ev].ToString();
				}

				m_writer.WriteElementString("ExternalID", extID);

				WriteSeedStrategy(ev.SeedStrategy);

				WriteTimeMarks(ev.TimeMarks);

				WriteAthleteNotes(ev.AthleteNotes);

				WriteFIEChanges(ev.FIEChanges);

				// Pass 2 writes the competitor array, after the event fields and before the
				// rounds.
				ev.AcceptVisitor(this, 2);
				// Rounds come last in each Event, after the competitors they refer to by id.
				WriteRounds(ev.Rounds, bIncludePoolBoutSeqNums);

				m_writer.WriteEndElement(); // </Event>		
			}
			m_writer.WriteEndElement();

		}

		/// <summary>
		/// Visitor callback for individual events. args[0] picks the phase: 1 writes the type
		/// attribute and 2 writes the competitor array; any other value writes nothing. It always
		/// returns null.
		/// </summary>
		public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
		{
			// Unboxing throws if args is empty or args[0] is not a boxed int.
			int type = (int)args[0];
			if (type == 1)
			{
				m_writer.WriteAttributeString("type", "ind");
			}
			else if (type == 2)
			{
				// Writes every competitor of the event, cast to Individual; a non-Individual entry
				// makes the cast throw.
				WriteIndividuals(ev.AllCompetitors.Cast<Individual>());
			}
			// The return value is not used by WriteEvents.
			return null;
		}

		/// <summary>
		/// Visitor callback for team events, using the same phase numbers as VisitIndividualEvent.
		/// </summary>
		public object VisitTeamEvent(TeamEvent ev, params object[] args)
		{
			int type = (int)args[0];
			if (type == 1)
			{
				m_writer.WriteAttributeString("type", "team");
				// teamType is an attribute, so it is written in the same phase as "type", while
				// the start tag is still open.
				m_writer.WriteAttributeString("teamType", ev.TeamType.ToString());

				// Writing this optional element closes the Event start tag, so no attribute can
				// follow it.
				if (ev.SixWeaponMenFirst.HasValue)
				{
					m_writer.WriteElementString("SixWeapMenFirst", ev.SixWeaponMenFirst.Value.ToString());
				}
			}
			else if (type == 2)
			{
				// Team events write AllTeams rather than AllCompetitors.
				WriteTeams(ev.AllTeams);
			}
			return null;
		}


		/// <summary>
		/// Writes the event's seed strategy; strat is dereferenced and must not be null.
		/// </summary>
		private void WriteSeedStrategy(SeedStrategy strat)
		{
			m_writer.WriteStartElement("SeedStrategy");
			m_writer.WriteAttributeString("type", strat.SeedStratType.ToString());
			// Point lists are referenced by abbreviation; a missing one gives "".
			m_writer.WriteElementString("PointList1", strat.PrimaryPointList == null ? "" : strat.PrimaryPointList.Abbreviation);
			m_writer.WriteElementString("PointList2", strat.SecondaryPointList == null ? "" : strat.SecondaryPointList.Abbreviation);
			m_writer.WriteElementString("NumProt", strat.NumToProtect.ToString());
			// Source events are referenced by event id; a missing one gives "".
			m_writer.WriteElementString("SeedFromEventID", strat.SeedFromEvent == null ? "" : strat.SeedFromEvent.ID.ToString());
			m_writer.WriteElementString("SeedFromEventID2", strat.SeedFromEvent2 == null ? "" : strat.SeedFromEvent2.ID.ToString());
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Each time mark stores its time in "s" format and its description as text.
		/// </summary>
		private void WriteTimeMarks(IEnumerable<TimeMark> tmList)
		{
			m_writer.WriteStartElement("ArrayOfTimeMark");
			foreach (TimeMark tm in tmList)
			{
				m_writer.WriteStartElement("TimeMark");
				// tm.Description becomes element text.
				m_writer.WriteAttributeString("time", tm.Time.ToString("s"));
				m_writer.WriteString(tm.Description);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

		}

		/// <summary>
		/// Athlete notes carry the fencer's person ID and the note type as attributes, with the
		/// note as text.
		/// </summary>
		private void WriteAthleteNotes(IEnumerable<AthleteNote> noteList)
		{
			m_writer.WriteStartElement("ArrayOfAthleteNote");
			foreach (AthleteNote an in noteList)
			{
				m_writer.WriteStartElement("AthleteNote");
				// an.Fencer is dereferenced for every note.
				m_writer.WriteAttributeString("fencerID", an.Fencer.ID.ToString());
				m_writer.WriteAttributeString("type", an.Type.ToString());
				m_writer.WriteString(an.Note);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes FIE changes. The items of Changes and of Reason are each joined with
		/// Environment.NewLine and stored as Base64 of Encoding.Default bytes, the same scheme used
		/// for communications.
		/// </summary>
		private void WriteFIEChanges(IEnumerable<FIEChange> changes)
		{
			m_writer.WriteStartElement("ArrayOfFIEChange");
			foreach (FIEChange c in changes)
			{
				m_writer.WriteStartElement("FIEChange");
				m_writer.WriteAttributeString("time", c.Time.ToString("s"));
				m_writer.WriteAttributeString("type", c.ChangeType.ToString());

				// For example, two change lines "a" and "b" join to "a", a newline, then "b", with
				// "\r\n" as the newline on Windows, and that text is what gets encoded.
				String data = string.Join(Environment.NewLine, c.Changes);
				String dataEncoded = Convert.ToBase64String(Encoding.Default.GetBytes(data));
				m_writer.WriteElementString("Changes", dataEncoded);

				data = string.Join(Environment.NewLine, c.Reason);
				dataEncoded = Convert.ToBase64String(Encoding.Default.GetBytes(data));
				m_writer.WriteElementString("Reason", dataEncoded);

				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes individual competitors, each with "type" set to "ind", its own id and guid,
		/// check-in and fee state, and its nested event fencers.
		/// </summary>
		private void WriteIndividuals(IEnumerable<Individual> compList)
		{
			m_writer.WriteStartElement("ArrayOfCompetitor");
			//tableCompetitor
			foreach (Individual comp in compList)
			{
				m_writer.WriteStartElement("Competitor");
				m_writer.WriteAttributeString("type", "ind");
				m_writer.WriteAttributeString("id", comp.ID.ToString());
				m_writer.WriteAttributeString("guid", comp.Guid.ToString());
				m_writer.WriteElementString("EventFeePaid", comp.EventFeePaid.ToString());
				m_writer.WriteElementString("CheckInState", comp.CheckInState.ToString());
				m_writer.WriteElementString("PSCheckInState", comp.PostStartCheckInState.ToString());
				m_writer.WriteElementString("PreQualified", comp.PreQualified.ToString());
				m_writer.WriteElementString("FencerVer", comp.FencerVersion.ToString());
				m_writer.WriteElementString("PresentInPool", comp.PresentInPool.ToString());
				// Only the authority's abbreviation is written, and MembershipAuthority is
				// dereferenced, so it must be set.
				m_writer.WriteElementString("MemAuth", comp.MembershipAuthority.Abbreviation);
				m_writer.WriteElementString("MaskNum", comp.MaskNum);
				// The single fencer of an individual still goes through the EventFencer array, the
				// same as team members.
				WriteEventFencers(comp.EventFencers);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes team competitors with "type" set to "team". They carry team-level fields,
		/// optional starters and an external ID, plus their members as event fencers.
		/// </summary>
		private void WriteTeams(IEnumerable<Team> compList)
		{
			m_writer.WriteStartElement("ArrayOfCompetitor");
			foreach (Team comp in compList)
			{
				m_writer.WriteStartElement("Competitor");
				m_writer.WriteAttributeString("type", "team");
				m_writer.WriteAttributeString("id", comp.ID.ToString());
				m_writer.WriteAttributeString("guid", comp.Guid.ToString());
				m_writer.WriteElementString("EventFeePaid", comp.EventFeePaid.ToString());
				m_writer.WriteElementString("CheckInState", comp.CheckInState.ToString());
				m_writer.WriteElementString("PreQualified", comp.PreQualified.ToString());
				m_writer.WriteElementString("FencerVer", comp.FencerVersion.ToString());
				m_writer.WriteElementString("TeamName", comp.Name);
				m_writer.WriteElementString("TeamCaptain", comp.Captain);
				m_writer.WriteElementString("TeamRegNotes", comp.RegNotes);
				m_writer.WriteElementString("TeamRegFeePaid", comp.RegFeePaid.ToString());
				m_writer.WriteElementString("TeamPoints", comp.TeamPoints.ToString());
				m_writer.WriteElementString("TeamRank", comp.TeamRank.ToString());
				m_writer.WriteElementString("Division", BuildDivisionIdentifier(comp.Division));
				m_writer.WriteElementString("Country", BuildCountryIdentifier(comp.Country));
				// Only Club1 is written as the team's club, as "0" when it is absent.
				m_writer.WriteElementString("TeamClubID", BuildClubIdentifier(comp.Club1));
				m_writer.WriteElementString("UseMobileSetup", comp.UseMobileSetup.ToString());
				m_writer.WriteElementString("UseSetupSMS", comp.UseSetupSMS.ToString());
				m_writer.WriteElementString("SMSPhoneNum", comp.SMSPhoneNum ?? "");
				m_writer.WriteElementString("MobileCode", comp.MobileCode ?? "");
				m_writer.WriteElementString("TrueCountry", comp.TrueCountry ?? "");
				// Starter A, B and C elements appear only for starters that are set, and each
				// stores the starter's person ID.
				if (comp.StarterA != null) { m_writer.WriteElementString("StarterAID", comp.StarterA.Fencer.ID.ToString()); }
				if (comp.StarterB != null) { m_writer.WriteElementString("StarterBID", comp.StarterB.Fencer.ID.ToString()); }
				if (comp.StarterC != null) { m_writer.WriteElementString("StarterCID", comp.StarterC.Fencer.ID.ToString()); }

				// The team's ExternalID is used unless export mode maps this team in TeamMap.
				int fakeID = comp.ExternalID;
				if (m_fredExport != null && m_fredExport.TeamMap.ContainsKey(comp))
				{
					fakeID = m_fredExport.TeamMap[comp];
				}
				m_writer.WriteElementString("TeamExternalID", fakeID.ToString());

				WriteEventFencers(comp.EventFencers);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the per-event data of each fencer: rating, ranks, clubs, division, country and
		/// weapon or reserve as used in this event.
		/// </summary>
		private void WriteEventFencers(IEnumerable<EventFencer> fencers)
		{
			m_writer.WriteStartElement("ArrayOfEventFencer");
			//tableEventFencer
			foreach (EventFencer ef in fencers)
			{
				m_writer.WriteStartElement("EventFencer");
				// The id attribute is the person's ID, which links this element to the Fencer
				// element in the database section.
				m_writer.WriteAttributeString("id", ef.Fencer.ID.ToString());
				m_writer.WriteAttributeString("guid", ef.Guid.ToString());
				m_writer.WriteElementString("WeaponRating", ef.RatingInEvent == null ? "" : ef.RatingInEvent.StrVal);
				m_writer.WriteElementString("Rank1", ef.PrimaryRankInEvent.ToString());
				m_writer.WriteElementString("Rank2", ef.SecondaryRankInEvent.ToString());
				m_writer.WriteElementString("Club1ID", BuildClubIdentifier(ef.Club1InEvent));
				m_writer.WriteElementString("Club2ID", BuildClubIdentifier(ef.Club2InEvent));
				m_writer.WriteElementString("Division", BuildDivisionIdentifier(ef.DivisionInEvent));
				m_writer.WriteElementString("Country", BuildCountryIdentifier(ef.CountryInEvent));
				// A null WeaponOrReserve becomes an empty element.
				m_writer.WriteElementString("Weapon", ef.WeaponOrReserve == null ? "" : ef.WeaponOrReserve);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes each round: type, number and guid as attributes, then timing and hold state,
		/// seeding, referees, withdrawals and eliminations, and finally data specific to results,
		/// pool or elimination rounds.
		/// </summary>
		private void WriteRounds(IEnumerable<Round> rounds, bool bIncludePoolBoutSeqNums)
		{
			m_writer.WriteStartElement("ArrayOfRound");
			//tableRound
			foreach (Round r in rounds)
			{
				m_writer.WriteStartElement("Round");
				m_writer.WriteAttributeString("type", r.RoundType.ToString());
				m_writer.WriteAttributeString("num", r.RoundNum.ToString());
				m_writer.WriteAttributeString("guid", r.Guid.ToString());
				m_writer.WriteElementString("Finished", r.Finished.ToString());
				m_writer.WriteElementString("NumByes", r.NumByes.ToString());
				m_writer.WriteElementString("RandPairsStartSeed", r.RandomizePairsStartSeed.ToString());
				m_writer.WriteElementString("RandPairsEndSeed", r.RandomizePairsEndSeed.ToString());
				// StartTime, EndTime and HoldUntil are always written in "s" format; WasHeld and
				// HoldPauseTime only when they have values.
				m_writer.WriteElementString("StartTime", r.StartTime.ToString("s"));
				m_writer.WriteElementString("EndTime", r.EndTime.ToString("s"));
				m_writer.WriteElementString("NextRoundStrips", r.NextRoundStrips ?? "");
				m_writer.WriteElementString("HoldUntil", r.HoldUntil.ToString("s"));
				// WasHeld is nullable, so checking for null and then reading Value is the same
				// test as HasValue.
				var wasHeld = r.WasHeld;
				if (wasHeld != null)
				{
					m_writer.WriteElementString("WasHeld", wasHeld.Value.ToString());
				}
				var holdPausedTime = r.HoldPauseTime;
				if (holdPausedTime.HasValue)
				{
					m_writer.WriteElementString("HoldPauseTime", holdPausedTime.Value.ToString("s"));
				}
			
				//seeding
				var seeds = r.GetSeeding().ToList();
				// seeds holds one tuple per seeded competitor: Item1 is the competitor, Item2 the
				// actual seed, Item3 an optional withdrawal reason and Item4 a flag for "empty".
				m_writer.WriteStartElement("ArrayOfRoundSeed");
				// Competitors are written in the order of their ToString text, compared with the
				// default culture-sensitive string comparer, not in seed order.
				foreach (Competitor c in r.SeededCompetitors.OrderBy(sc => sc.ToString()).ToList())
				{
					m_writer.WriteStartElement("RoundSeed");
					m_writer.WriteAttributeString("cid", c.ID.ToString());
					// SingleOrDefault returns null when the competitor has no tuple and throws if
					// it has more than one.
					var rs = seeds.SingleOrDefault(s => s.Item1 == c);
					if (rs != null)
					{
						// The actual attribute holds the seed from the tuple, which may differ
						// from the GetSeed value written as text.
						m_writer.WriteAttributeString("actual", rs.Item2.ToString());
						// wdx is written only when the tuple carries a reason.
						if (rs.Item3 != null)
							m_writer.WriteAttributeString("wdx", rs.Item3.ToString());
						// empty="true" is written only when the flag is set; a false flag adds no
						// attribute.
						if (rs.Item4)
							m_writer.WriteAttributeString("empty", "true");
					}
					else
					{
						// The competitor is not in the seeding, so the event is asked for a
						// withdrawal. Reasons are tried in order ScratchNoShow, MedicalWithdraw, Exclude, and the
						// first that finds a round (not -1) is written. If none matches, no wdx
						// attribute is written.
						if (r.ParentEvent.GetRoundOfWDX(c, WDXReason.ScratchNoShow) != -1)
						{
							m_writer.WriteAttributeString("wdx", WDXReason.ScratchNoShow.ToString());
						}
						else if (r.ParentEvent.GetRoundOfWDX(c, WDXReason.MedicalWithdraw) != -1)
						{
							m_writer.WriteAttributeString("wdx", WDXReason.MedicalWithdraw.ToString());
						}
						else if (r.ParentEvent.GetRoundOfWDX(c, WDXReason.Exclude) != -1)
						{
							m_writer.WriteAttributeString("wdx", WDXReason.Exclude.ToString());
						}
					}
					// The element text is the seed from GetSeed, whichever branch ran above.
					m_writer.WriteString(r.GetSeed(c).ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				//tableRoundRef
				m_writer.WriteStartElement("ArrayOfReferee");
				// Active round referees are listed by referee id, and inactive ones in a separate
				// array.
				foreach (Referee r2 in r.RoundRefs)
				{
					m_writer.WriteStartElement("Referee");
					m_writer.WriteAttributeString("refID", r2.ID.ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				//tableInactiveRoundRef
				m_writer.WriteStartElement("ArrayOfInactiveReferee");
				foreach (Referee r2 in r.InactiveRoundRefs)
				{
					m_writer.WriteStartElement("InactiveReferee");
					m_writer.WriteAttributeString("refID", r2.ID.ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				//tableWDXComp
				m_writer.WriteStartElement("ArrayOfWDXCompetitor");
				// Each withdrawn competitor is written with the reason returned by GetWDXReason
				// for this round.
				foreach (Competitor c in r.WDXComps)
				{
					m_writer.WriteStartElement("WDXCompetitor");
					m_writer.WriteAttributeString("cid", c.ID.ToString());
					// The reason is written through ToString.
					m_writer.WriteAttributeString("reason", r.GetWDXReason(c).ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				//tableEliminations
				m_writer.WriteStartElement("ArrayOfElimination");
				foreach (Competitor c in r.Eliminations)
				{
					m_writer.WriteStartElement("Elimination");
					m_writer.WriteAttributeString("cid", c.ID.ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				// The casts assume RoundType matches the round's runtime class; a mismatch throws
				// InvalidCastException. Types not listed here get no extra element.
				switch (r.RoundType)
				{
					case RoundType.Results:
						WriteResultsRoundData((ResultsRound)r);
						break;
					case RoundType.Pool:
						WritePoolRoundData((PoolRound)r, bIncludePoolBoutSeqNums);
						break;
					case RoundType.Elimination:
						WriteElimRoundData((EliminationRound)r);
						break;
				}

				m_writer.WriteEndElement(); //</Round>

			}
			m_writer.WriteEndElement(); //</tableRound>
		}

		/// <summary>
		/// Writes data specific to a results round: its event class, earned ratings per Individual,
		/// qualifications per competitor, and manual exclusions.
		/// </summary>
		private void WriteResultsRoundData(ResultsRound rr)
		{
			m_writer.WriteStartElement("ResultsRound");
			//tableRoundData
			m_writer.WriteElementString("EventClass", rr.EventClassification);

			//tableEarnedRatings
			m_writer.WriteStartElement("ArrayOfEarnedRating");
			// Each key is looked up again in the dictionary, and its value becomes the element
			// text.
			foreach (Individual c in rr.AwardedRatings.Keys)
			{
				m_writer.WriteStartElement("EarnedRating");
				m_writer.WriteAttributeString("cid", c.ID.ToString());
				m_writer.WriteString(rr.AwardedRatings[c].ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();


			//tableQualification
			m_writer.WriteStartElement("ArrayOfQualification");
			// Qualifications use the same key-then-lookup pattern, keyed by competitor.
			foreach (Competitor c in rr.Qualifications.Keys)
			{
				m_writer.WriteStartElement("Qualification");
				m_writer.WriteAttributeString("cid", c.ID.ToString());
				m_writer.WriteString(rr.Qualifications[c].ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();


			//tableManualExclusion
			m_writer.WriteStartElement("ArrayOfManualExclusion");
			foreach (Competitor c in rr.ManualExclusions)
			{
				m_writer.WriteStartElement("ManualExclusion");
				m_writer.WriteAttributeString("cid", c.ID.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a pool round: its settings, then the layout data, then each pool with its
		/// positions, bouts and results.
		/// </summary>
		private void WritePoolRoundData(PoolRound pr, bool bIncludePoolBoutSeqNums)
		{
			m_writer.WriteStartElement("PoolRound");
			//tablePoolData
			m_writer.WriteElementString("MaxScore", pr.MaxPoolScore.ToString());
			m_writer.WriteElementString("NumSharkPools", pr.NumSharkPools.ToString());
			m_writer.WriteElementString("GroupedPools", pr.GroupedPools.ToString());
			m_writer.WriteElementString("NumToCombine", pr.NumToCombine.ToString());
			m_writer.WriteElementString("NumToPromote", pr.NumToPromote.ToString());
			m_writer.WriteElementString("IsLastRound", pr.IsLastRound.ToString());
			m_writer.WriteElementString("IsSetupMode", pr.IsSetupMode.ToString());
			m_writer.WriteElementString("TeammateType", pr.TeammateType.ToString());
			m_writer.WriteElementString("BarrageTies", pr.BarrageTies.ToString());

			// Layout data is written before the actual pools.
			WriteLayoutPoolData(pr);

			//tablePool
			m_writer.WriteStartElement("ArrayOfPool");
			// Each pool gets a number, a quick ID and a guid as attributes.
			foreach (PoolData pool in pr.Pools)
			{
				m_writer.WriteStartElement("Pool");
				m_writer.WriteAttributeString("num", pool.PoolNum.ToString());
				m_writer.WriteAttributeString("qid", pool.QuickID.ToString());
				m_writer.WriteAttributeString("guid", pool.Guid.ToString());
				m_writer.WriteElementString("PoolCompVer", pool.PoolCompVersion.ToString());
				m_writer.WriteElementString("BoutVer", pool.BoutVersion.ToString());
				m_writer.WriteElementString("Size", pool.PoolSize.ToString());
				m_writer.WriteElementString("Strip", pool.StripNum);
				m_writer.WriteElementString("Time",
						pool.ScheduledTime == null ? "" : pool.ScheduledTime.Value.ToString("s"));
				// BoutOrder is dereferenced, so each pool needs one; its ID names the bout order
				// used.
				m_writer.WriteElementString("BoutOrderID", pool.BoutOrder.ID.ToString());
				// Finished is taken from HasAllScores, not from a separate stored flag.
				m_writer.WriteElementString("Finished", pool.HasAllScores.ToString());
				m_writer.WriteElementString("ScoresVerified", pool.ScoresVerified.ToString());
				m_writer.WriteElementString("Printed", pool.IsPrinted.ToString());
				m_writer.WriteElementString("Referee1ID", pool.Referee1 == null ? "0" : pool.Referee1.ID.ToString());
				m_writer.WriteElementString("Referee2ID", pool.Referee2 == null ? "0" : pool.Referee2.ID.ToString());

				// positions
				m_writer.WriteStartElement("ArrayOfPosition");
				// ordered fixes the competitor order once. Both the positions and the sequence
				// numbers are derived from it.
				var ordered = pool.AllCompetitors.ToList();
				foreach (Competitor c in ordered)
				{
					m_writer.WriteStartElement("Position");
					m_writer.WriteAttributeString("cid", c.ID.ToString());
					// A position is the zero-based index in that list, so competitors A, B and C
					// get 0, 1 and 2. IndexOf returns the first match, so a competitor listed
					// twice would get the first index both times.
					m_writer.WriteString(ordered.IndexOf(c).ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				//tablePoolBout
				m_writer.WriteStartElement("ArrayOfPoolBout");
				// Copies the pool's bout order pairs into a list so that GetBoutSequenceNumber can
				// index it.
				var brOrder = pool.BoutOrder.Bouts.ToList();
				foreach (PoolBout pb in pool.Bouts)
				{
					m_writer.WriteStartElement("PoolBout");

					// The seq attribute is written before WriteBout, which adds the guid attribute
					// and then child elements; after those, no attribute could be added.
					if (bIncludePoolBoutSeqNums)
					{
						// When no pair in the bout order matches, -1 comes back and no seq
						// attribute is written.
						int seqNum = GetBoutSequenceNumber(pb, brOrder, ordered);
						if (seqNum != -1)
						{
							m_writer.WriteAttributeString("seq", seqNum.ToString());
						}
					}
					//tableBoutData
					WriteBout(pb);
					// Closes the PoolBout element that WriteBout filled.
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();

				//tablePoolResult
				m_writer.WriteStartElement("ArrayOfPoolResult");
				// Results are written in the same order as the positions, skipping competitors
				// whose GetResult returns null.
				foreach (Competitor c in ordered)
				{
					// pr2 is a separate name so it does not shadow the PoolRound parameter pr.
					PoolResult pr2 = pool.GetResult(c);
					if (pr2 != null)
					{
						m_writer.WriteStartElement("PoolResult");
						m_writer.WriteAttributeString("cid", c.ID.ToString());
						m_writer.WriteElementString("V", pr2.Victories.ToString());
						m_writer.WriteElementString("M", pr2.BoutsFenced.ToString());
						m_writer.WriteElementString("TS", pr2.TouchesScored.ToString());
						m_writer.WriteElementString("TR", pr2.TouchesReceived.ToString());
						m_writer.WriteElementString("Place", pr2.Place.ToString());
						m_writer.WriteEndElement();
					}
				}
				m_writer.WriteEndElement();

				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Finds where a pool bout sits in the bout order. Each competitor becomes its 1-based
		/// position in comps, and the first pair matching in either orientation gives the answer.
		/// For example, with comps A, B, C and D, bout C against A gives numbers 3 and 1; with
		/// pairs (1,2), (3,4) and (1,3), index 2 matches (1,3) reversed and 2 is returned.
		/// </summary>
		private int GetBoutSequenceNumber(PoolBout bout, List<PoolBoutPair> boutOrder, List<Competitor> comps)
		{
			// IndexOf returns -1 for a competitor not in the list, so such a competitor gets
			// number 0.
			int compNum1 = 1 + comps.IndexOf(bout.Competitor1);
			int compNum2 = 1 + comps.IndexOf(bout.Competitor2);

			// The returned index is zero-based, unlike the competitor numbers it compares.
			for (int i = 0; i < boutOrder.Count; i++)
			{
				// Both orientations are accepted because the pair may list either competitor
				// first.
				if ((boutOrder[i].CompetitorNum1 == compNum1
					  && boutOrder[i].CompetitorNum2 == compNum2)
					  || (boutOrder[i].CompetitorNum1 == compNum2
					  && boutOrder[i].CompetitorNum2 == compNum1))
				{

					return i;
				}
			}

			// -1 signals no matching pair; the caller then omits the seq attribute.
			return -1;
		}

		/// <summary>
		/// Writes the round's layout settings, its temporary pools with their positions, and the
		/// layout log encoded as Base64 of Encoding.Default bytes.
		/// </summary>
		private void WriteLayoutPoolData(PoolRound pr)
		{
			m_writer.WriteStartElement("LayoutData");
			m_writer.WriteElementString("MinPoolSize", pr.LayoutData.MinPoolSize.ToString());
			m_writer.WriteElementString("MaxPoolSize", pr.LayoutData.MaxPoolSize.ToString());
			m_writer.WriteElementString("UseClub2", pr.LayoutData.UseClub2.ToString());
			m_writer.WriteStartElement("ArrayOfTempPool");
			// Temporary pools use the same strip, time, referee and position layout as real pools,
			// plus UseTeammateOrder.
			foreach (TemporaryPool tempPool in pr.LayoutData.TempPools)
			{
				m_writer.WriteStartElement("TempPool");
				m_writer.WriteAttributeString("num", tempPool.PoolNum.ToString());
				m_writer.WriteElementString("UseTeammateOrder", tempPool.UseTeamOrder.ToString());
				m_writer.WriteElementString("Strip", tempPool.StripNum);
				m_writer.WriteElementString("Time", tempPool.ScheduledTime.HasValue ? tempPool.ScheduledTime.Value.ToString("s") : "");
				m_writer.WriteElementString("Referee1ID", tempPool.Referee1 == null ? "0" : tempPool.Referee1.ID.ToString());
				m_writer.WriteElementString("Referee2ID", tempPool.Referee2 == null ? "0" : tempPool.Referee2.ID.ToString());
				// positions
				m_writer.WriteStartElement("ArrayOfPosition");
				// Positions are zero-based indexes in AllCompetitors, as for real pools.
				var ordered = tempPool.AllCompetitors.ToList();
				foreach (Competitor c in ordered)
				{
					m_writer.WriteStartElement("Position");
					m_writer.WriteAttributeString("cid", c.ID.ToString());
					m_writer.WriteString(ordered.IndexOf(c).ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement(); //</ArrayOfPosition>

				m_writer.WriteEndElement();
			}

			m_writer.WriteEndElement();
			m_writer.WriteStartElement("LayoutLog");
			// The layout log is stored as Base64 element text, so its line breaks are kept.
			m_writer.WriteString(Convert.ToBase64String(Encoding.Default.GetBytes(pr.LayoutData.LayoutLog)));
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an elimination round: its settings, withdrawals, ties, swaps, the trees with
		/// their tables and bouts, and the referee draw actions when there are any.
		/// </summary>
		private void WriteElimRoundData(EliminationRound er)
		{
			m_writer.WriteStartElement("EliminationRound");
			//tableElimData
			m_writer.WriteAttributeString("type", er.ElimType.ToString());
			// The type attribute above is written before this first element, while the start tag
			// is still open.
			m_writer.WriteElementString("Editable", er.IsEditable.ToString());
			m_writer.WriteElementString("ScoresheetType", er.ScoreSheet.ToString());
			m_writer.WriteElementString("VideoFrom", er.VideoFrom.ToString());
			m_writer.WriteElementString("CallRoomFrom", er.CallRoomFrom.ToString());

			//tableElimWDX
			m_writer.WriteStartElement("ArrayOfWDX");
			// Each withdrawal records where it happened: tree, table and bout numbers, plus the
			// reason and the FIEForfeit flag.
			foreach (Competitor c in er.WithdrawInfo.Keys)
			{
				ElimWithdrawInfo elWDXinfo = er.WithdrawInfo[c];
				m_writer.WriteStartElement("WDX");
				m_writer.WriteAttributeString("cid", c.ID.ToString());
				m_writer.WriteElementString("TreeNum", elWDXinfo.TreeNum.ToString());
				m_writer.WriteElementString("TableNum", elWDXinfo.TableNum.ToString());
				m_writer.WriteElementString("BoutNum", elWDXinfo.BoutNum.ToString());
				m_writer.WriteElementString("Reason", elWDXinfo.Reason.ToString());
				m_writer.WriteElementString("FIEForfeit", elWDXinfo.FIEForfeit.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//tableElimTie
			m_writer.WriteStartElement("ArrayOfTie");
			// Tie log entries record the competitor, seed and position as attributes.
			foreach (ElimTieLog tl in er.Ties)
			{
				m_writer.WriteStartElement("Tie");
				m_writer.WriteAttributeString("cid", tl.Competitor.ID.ToString());
				m_writer.WriteAttributeString("seed", tl.Seed.ToString());
				m_writer.WriteAttributeString("pos", tl.Position.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//tableElimSwap
			m_writer.WriteStartElement("ArrayOfSwap");
			// Swap log entries record both competitors with the seed each had before the swap.
			foreach (ElimSwapLog sw in er.Swaps)
			{
				m_writer.WriteStartElement("Swap");
				m_writer.WriteAttributeString("cid1", sw.Competitor1.ID.ToString());
				m_writer.WriteAttributeString("seed1", sw.OldSeed1.ToString());
				m_writer.WriteAttributeString("cid2", sw.Competitor2.ID.ToString());
				m_writer.WriteAttributeString("seed2", sw.OldSeed2.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//elimTree
			m_writer.WriteStartElement("ArrayOfElimTree");
			// Trees hold tables and tables hold bouts; each level carries a guid and number
			// attributes.
			foreach (EliminationTree et in er.Trees)
			{
				m_writer.WriteStartElement("ElimTree");
				m_writer.WriteAttributeString("num", et.TreeNum.ToString());
				m_writer.WriteAttributeString("size", et.TreeSize.ToString());
				m_writer.WriteAttributeString("guid", et.Guid.ToString());
				m_writer.WriteElementString("NumTables", et.NumTables.ToString());
				m_writer.WriteElementString("Name", et.Name);

				//tableTable
				m_writer.WriteStartElement("ArrayOfTable");
				// All table settings are attributes. A missing start time gives "", and BoutStrips
				// and PartStrips are written as stored.
				foreach (TreeTable table in et.Tables)
				{
					m_writer.WriteStartElement("Table");
					m_writer.WriteAttributeString("guid", table.Guid.ToString());
					m_writer.WriteAttributeString("num", table.TableNum.ToString());
					m_writer.WriteAttributeString("size", table.TableSize.ToString());
					m_writer.WriteAttributeString("numParts", table.NumParts.ToString());
					m_writer.WriteAttributeString("ordering", table.Ordering.ToString());
					m_writer.WriteAttributeString("boutDelayMins", table.BoutDelayMins.ToString());
					m_writer.WriteAttributeString("startTime", table.StartTime.HasValue ? table.StartTime.Value.ToString("s") : "");
					m_writer.WriteAttributeString("cycleByStrip", table.CycleByStrip.ToString());
					m_writer.WriteAttributeString("boutStrips", table.BoutStrips);
					m_writer.WriteAttributeString("numPartsByBout", table.NumPartsByBout.ToString());
					m_writer.WriteAttributeString("numPartsByPart", table.NumPartsByPart.ToString());
					m_writer.WriteAttributeString("cascadeTo8", table.CascadeTo8.ToString());
					m_writer.WriteAttributeString("partStrips", table.PartStrips);
	


					//tableElimBout
					m_writer.WriteStartElement("ArrayOfElimBout");
					// Elimination bouts are written under their table, each with an index number
					// and a quick ID.
					foreach (EliminationBout bo in table.Bouts)
					{
						m_writer.WriteStartElement("ElimBout");
						// num and qid must precede WriteBout, which adds its guid attribute and
						// then starts the child elements.
						m_writer.WriteAttributeString("num", bo.BoutIndex.ToString());
						m_writer.WriteAttributeString("qid", bo.QuickID.ToString());


						//tableBoutData
						WriteBout(bo);

						// These elements follow WriteBout's output inside the same ElimBout
						// element.
						m_writer.WriteElementString("IsPrinted", bo.IsPrinted.ToString());

						m_writer.WriteElementString("ByeTop", bo.TopBye.ToString());
						m_writer.WriteElementString("ByeBot", bo.BottomBye.ToString());
						m_writer.WriteElementString("DoubleWDX", bo.DoubleWDX.ToString());
						m_writer.WriteElementString("InhSeedTop", bo.InherentSeedTop.ToString());
						m_writer.WriteElementString("InhSeedBot", bo.InherentSeedBottom.ToString());
						// Next-bout links use the target bout's QuickID, or "0" when there is
						// none, so readers connect bouts through the qid attributes.
						m_writer.WriteElementString("WinnerNextBoutQID",
								bo.WinnerNextBout == null ? "0" : bo.WinnerNextBout.QuickID.ToString());
						m_writer.WriteElementString("LoserNextBoutQID",
								bo.LoserNextBout == null ? "0" : bo.LoserNextBout.QuickID.ToString());

						// Per-bout score lists are written only for the Best2Of3 score sheet type.
						if (er.ScoreSheet == ScoreSheetType.Best2Of3)
						{
							//tableVDScore
							int i = 1;
							// Element names are numbered from 1, so two top scores become
							// TopScore1 and TopScore2. The bottom scores restart the count at 1.
							foreach (BoutScore vd in bo.TopScores)
							{
								m_writer.WriteElementString("TopScore" + i.ToString(), vd.VDScore);
								i++;
							}

							i = 1;
							foreach (BoutScore vd in bo.BottomScores)
							{
								m_writer.WriteElementString("BotScore" + i.ToString(), vd.VDScore);
								i++;
							}
						}
						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();

					m_writer.WriteEndElement();

				}
				m_writer.WriteEndElement();

				m_writer.WriteEndElement();

			}

			m_writer.WriteEndElement();

			// The whole ArrayOfElimRefDrawAction element is left out when there are no draw
			// actions.
			if (er.RefDrawActions.Any())
			{
				//tableElimRefDrawAction
				m_writer.WriteStartElement("ArrayOfElimRefDrawAction");
				// Each action stores its table name and hash, the draw flags, the A and B referee
				// candidate lists, and the groups of bouts with their referees.
				foreach (var action in er.RefDrawActions)
				{
					m_writer.WriteStartElement("ElimRefDrawAction");
					m_writer.WriteAttributeString("tableName", action.TableName);
					m_writer.WriteAttributeString("tableHash", action.TableHash);
					m_writer.WriteAttributeString("drawPrimary", action.DrawPrimary.ToString());
					m_writer.WriteAttributeString("drawVideo", action.DrawVideo.ToString());

					//tableElimRefAssignCandidate
					m_writer.WriteStartElement("ArrayOfAReferee");
					foreach (var refe in action.ARefs)
					{
						m_writer.WriteStartElement("AReferee");
						m_writer.WriteAttributeString("id", refe.ID.ToString());
						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();

					m_writer.WriteStartElement("ArrayOfBReferee");
					foreach (var refe in action.BRefs)
					{
						m_writer.WriteStartElement("BReferee");
						m_writer.WriteAttributeString("id", refe.ID.ToString());
						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();

					//tableElimRefDrawAssignTarget
					m_writer.WriteStartElement("ArrayOfElimRefDrawGroup");
					// Each group lists its bouts by quick ID with their two referee IDs, and then
					// the referees in the group.
					foreach (var group in action.Groups)
					{
						m_writer.WriteStartElement("ElimRefDrawGroup");
						m_writer.WriteAttributeString("groupNum", group.GroupNum.ToString());

						m_writer.WriteStartElement("ArrayOfEliminationBout");
						foreach (var bout in group.BoutsWithRefs)
						{
							m_writer.WriteStartElement("EliminationBout");
							m_writer.WriteAttributeString("qid", bout.QuickID.ToString());
							// A missing referee is written as "0".
							m_writer.WriteAttributeString("refID1", bout.Referee1 != null ? bout.Referee1.ID.ToString() : "0");
							m_writer.WriteAttributeString("refID2", bout.Referee2 != null ? bout.Referee2.ID.ToString() : "0");

							m_writer.WriteEndElement();
						}
						m_writer.WriteEndElement();

						m_writer.WriteStartElement("ArrayOfReferee");
						foreach (var refe in group.Referees)
						{
							m_writer.WriteStartElement("Referee");
							m_writer.WriteAttributeString("id", refe.ID.ToString());
							m_writer.WriteEndElement();
						}
						m_writer.WriteEndElement();

						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();

					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();
			}

			m_writer.WriteEndElement();
		}


		/// <summary>
		/// Writes the parts shared by every bout into the caller's open element. It starts with an
		/// attribute, so the caller must not have written a child element yet. Then come the IDs,
		/// scores, times, appeals, cards and actions, and then one element for each kind of team
		/// match the bout holds.
		/// </summary>
		private void WriteBout(Bout bout)
		{
			// The only attribute written here; everything after it is a child element.
			m_writer.WriteAttributeString("guid", bout.Guid.ToString());
			// Absent competitors and referees are written as "0".
			m_writer.WriteElementString("Comp1ID",
					bout.Competitor1 == null ? "0" : bout.Competitor1.ID.ToString());
			m_writer.WriteElementString("Comp2ID",
					bout.Competitor2 == null ? "0" : bout.Competitor2.ID.ToString());
			m_writer.WriteElementString("Ref1ID",
					bout.Referee1 == null ? "0" : bout.Referee1.ID.ToString());
			m_writer.WriteElementString("Ref2ID",
					bout.Referee2 == null ? "0" : bout.Referee2.ID.ToString());
			m_writer.WriteElementString("Ref3ID",
					bout.Referee3 == null ? "0" : bout.Referee3.ID.ToString());
			m_writer.WriteElementString("Ref4ID",
					bout.Referee4 == null ? "0" : bout.Referee4.ID.ToString());

			m_writer.WriteElementString("NoSig1", bout.NoSignature1.ToString());
			m_writer.WriteElementString("NoSig2", bout.NoSignature2.ToString());
			m_writer.WriteElementString("NoSig3", bout.NoSignature3.ToString());
			m_writer.WriteElementString("NoSig4", bout.NoSignature4.ToString());
			// Scores are written as their VDScore strings; Score1 and Score2 are dereferenced and
			// must be set.
			m_writer.WriteElementString("Score1", bout.Score1.VDScore);
			m_writer.WriteElementString("Score2", bout.Score2.VDScore);
			// Bout start and finish times are optional and become "" when null.
			m_writer.WriteElementString("StartTime", bout.StartTime == null ? "" : bout.StartTime.Value.ToString("s"));
			m_writer.WriteElementString("FinishTime", bout.FinishTime == null ? "" : bout.FinishTime.Value.ToString("s"));
			m_writer.WriteElementString("OnStrip", bout.OnStrip.ToString());
			m_writer.WriteElementString("StripNum", bout.StripNum);
			m_writer.WriteElementString("ScoresVerified", bout.ScoresVerified.ToString());

			//tableVideoAppeal
			m_writer.WriteStartElement("ArrayOfVideoAppeal");
			// Video appeals store their score and time strings, using "" for null, plus who
			// requested them and the three opinions.
			foreach (VideoAppeal av in bout.VideoAppeals)
			{
				m_writer.WriteStartElement("VideoAppeal");
				m_writer.WriteAttributeString("score", av.Score ?? "");
				m_writer.WriteAttributeString("time", av.Time ?? "");
				m_writer.WriteAttributeString("reqBy", av.RequestBy.ToString());
				m_writer.WriteAttributeString("ref", av.RefOpinion.ToString());
				m_writer.WriteAttributeString("video", av.VidOpinion.ToString());
				m_writer.WriteAttributeString("final", av.FinalDecision.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//tablePenaltyCard
			m_writer.WriteStartElement("ArrayOfPenaltyCard");
			// Penalty cards store the fencer's person ID and the referee ID, "0" if none. The
			// reason is written as stored.
			foreach (PenaltyCard pc in bout.Cards)
			{
				m_writer.WriteStartElement("PenaltyCard");
				m_writer.WriteAttributeString("fencerID", pc.Fencer.ID.ToString());
				m_writer.WriteAttributeString("refereeID",
						pc.Referee == null ? "0" : pc.Referee.ID.ToString());
				m_writer.WriteAttributeString("card", pc.Card.ToString());
				m_writer.WriteAttributeString("reason", pc.Reason);
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();

			//tableBoutAction
			m_writer.WriteStartElement("ArrayOfBoutAction");
			// Bout actions record competitors, clock, period, priority, the action text, running
			// scores and card counts as attributes.
			foreach (BoutAction ba in bout.BoutActions)
			{
				m_writer.WriteStartElement("BoutAction");
				m_writer.WriteAttributeString("index", ba.ActionIndex.ToString());
				m_writer.WriteAttributeString("comp1ID", ba.Competitor1.ID.ToString());
				m_writer.WriteAttributeString("comp2ID", ba.Competitor2.ID.ToString());
				m_writer.WriteAttributeString("secRemain", ba.SecondsRemaining.ToString());
				m_writer.WriteAttributeString("period", ba.Period.ToString());
				m_writer.WriteAttributeString("priority", ba.Priority.ToString());
				m_writer.WriteAttributeString("action", ba.Action);
				m_writer.WriteAttributeString("score1", ba.Score1.ToString());
				m_writer.WriteAttributeString("score2", ba.Score2.ToString());
				m_writer.WriteAttributeString("numY1", ba.NumYellow1.ToString());
				m_writer.WriteAttributeString("numY2", ba.NumYellow2.ToString());
				m_writer.WriteAttributeString("numR1", ba.NumRed1.ToString());
				m_writer.WriteAttributeString("numR2", ba.NumRed2.ToString());
				m_writer.WriteAttributeString("numP1", ba.NumPCards1.ToString());
				m_writer.WriteAttributeString("numP2", ba.NumPCards2.ToString());
				m_writer.WriteEndElement();
			}
			m_writer.WriteEndElement();



			//tableTeamMatch
			if (bout.TeamMatch != null)
			{
				// Each team-match kind is checked on its own, so a bout with several non-null
				// kinds writes one element per kind, in the order of this method.
				TeamMatch tm = bout.TeamMatch;
				m_writer.WriteStartElement("TeamMatch");
				m_writer.WriteElementString("EncVer", tm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", tm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", tm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", tm.QuickID.ToString());
				m_writer.WriteElementString("RightIs123", tm.RightIs123.ToString());
				m_writer.WriteElementString("DidSideDraw", tm.DidSideDraw.ToString());
				m_writer.WriteElementString("OrderReqLeft", tm.OrderRequestedLeft.ToString());
				m_writer.WriteElementString("OrderReqRight", tm.OrderRequestedRight.ToString());

				// Positions 1 to 3 are written next to AlternateRight and AlternateRight2, and
				// positions 4 to 6 next to AlternateLeft and AlternateLeft2; a missing fencer
				// gives "0".
				EventFencer ef = tm.GetTeamFencer(1);
				m_writer.WriteElementString("Fencer1ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.GetTeamFencer(2);
				m_writer.WriteElementString("Fencer2ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.GetTeamFencer(3);
				m_writer.WriteElementString("Fencer3ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				// Alternates are EventFencer references; their person ID is what gets written.
				ef = tm.AlternateRight;
				m_writer.WriteElementString("FencerAltRight1ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.AlternateRight2;
				m_writer.WriteElementString("FencerAltRight2ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				// Positions 4 to 6 are fetched after the right-hand alternates, matching the
				// element order of the file.
				ef = tm.GetTeamFencer(4);
				m_writer.WriteElementString("Fencer4ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.GetTeamFencer(5);
				m_writer.WriteElementString("Fencer5ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.GetTeamFencer(6);
				m_writer.WriteElementString("Fencer6ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.AlternateLeft;
				m_writer.WriteElementString("FencerAltLeft1ID", ef == null ? "0" : ef.Fencer.ID.ToString());

				ef = tm.AlternateLeft2;
				m_writer.WriteElementString("FencerAltLeft2ID", ef == null ? "0" : ef.Fencer.ID.ToString());


				//tableTeamEncouner
				m_writer.WriteStartElement("ArrayOfTeamEncounter");
				// Only this match kind nests penalty cards inside each encounter, in the same
				// format as bout-level cards.
				foreach (TeamEncounter te in tm.Encounters)
				{
					m_writer.WriteStartElement("TeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightNum", te.NumRight.ToString());
					m_writer.WriteElementString("LeftNum", te.NumLeft.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());

					//tablePenaltyCard
					m_writer.WriteStartElement("ArrayOfPenaltyCard");
					// Encounter cards refer to fencer and referee IDs, with "0" for a missing
					// referee.
					foreach (PenaltyCard pc in te.Cards)
					{
						m_writer.WriteStartElement("PenaltyCard");
						m_writer.WriteAttributeString("fencerID", pc.Fencer.ID.ToString());
						m_writer.WriteAttributeString("refereeID",
								pc.Referee == null ? "0" : pc.Referee.ID.ToString());
						m_writer.WriteAttributeString("card", pc.Card.ToString());
						m_writer.WriteAttributeString("reason", pc.Reason);
						m_writer.WriteEndElement();
					}
					m_writer.WriteEndElement();
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableMGTeamMatch
			if (bout.MixedGenderTeamMatch != null)
			{
				// Mixed-gender team matches name every slot explicitly, with "0" for an empty one.
				MixedGenderTeamMatch mtm = bout.MixedGenderTeamMatch;
				m_writer.WriteStartElement("MGTeamMatch");
				m_writer.WriteElementString("EncVer", mtm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", mtm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", mtm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", mtm.QuickID.ToString());
				m_writer.WriteElementString("RightIs1234", mtm.RightIs1234.ToString());
				m_writer.WriteElementString("DidSideDraw", mtm.DidSideDraw.ToString());
				// Slot order here is men 1 and 2, women 3 and 4, the two reserves, then the same
				// pattern for slots 5 to 8.
				m_writer.WriteElementString("FencerM1ID", mtm.FencerM1 == null ? "0" : mtm.FencerM1.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerM2ID", mtm.FencerM2 == null ? "0" : mtm.FencerM2.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerF3ID", mtm.FencerF3 == null ? "0" : mtm.FencerF3.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerF4ID", mtm.FencerF4 == null ? "0" : mtm.FencerF4.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerMRes12ID", mtm.FencerMRes12 == null ? "0" : mtm.FencerMRes12.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerFRes34ID", mtm.FencerFRes34 == null ? "0" : mtm.FencerFRes34.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerM5ID", mtm.FencerM5 == null ? "0" : mtm.FencerM5.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerM6ID", mtm.FencerM6 == null ? "0" : mtm.FencerM6.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerF7ID", mtm.FencerF7 == null ? "0" : mtm.FencerF7.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerF8ID", mtm.FencerF8 == null ? "0" : mtm.FencerF8.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerMRes56ID", mtm.FencerMRes56 == null ? "0" : mtm.FencerMRes56.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerFRes78ID", mtm.FencerFRes78 == null ? "0" : mtm.FencerFRes78.Fencer.ID.ToString());

				//tableMGTeamEncounter
				m_writer.WriteStartElement("ArrayOfMGTeamEncounter");
				foreach (MixedGenderTeamEncounter te in mtm.Encounters)
				{
					m_writer.WriteStartElement("MGTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightNum", te.NumRight.ToString());
					m_writer.WriteElementString("LeftNum", te.NumLeft.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableDBTeamMatch
			if (bout.DiscreteBoutTeamMatch != null)
			{
				// Discrete-bout team matches store six fencers and four reserves.
				DiscreteBoutTeamMatch tm = bout.DiscreteBoutTeamMatch;
				m_writer.WriteStartElement("DBTeamMatch");
				m_writer.WriteElementString("EncVer", tm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", tm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", tm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", tm.QuickID.ToString());
				m_writer.WriteElementString("RightIs123", tm.RightIs123.ToString());
				m_writer.WriteElementString("DidSideDraw", tm.DidSideDraw.ToString());
				m_writer.WriteElementString("Fencer1ID", tm.Fencer1 == null ? "0" : tm.Fencer1.Fencer.ID.ToString());
				m_writer.WriteElementString("Fencer2ID", tm.Fencer2 == null ? "0" : tm.Fencer2.Fencer.ID.ToString());
				m_writer.WriteElementString("Fencer3ID", tm.Fencer3 == null ? "0" : tm.Fencer3.Fencer.ID.ToString());
				m_writer.WriteElementString("Fencer4ID", tm.Fencer4 == null ? "0" : tm.Fencer4.Fencer.ID.ToString());
				m_writer.WriteElementString("Fencer5ID", tm.Fencer5 == null ? "0" : tm.Fencer5.Fencer.ID.ToString());
				m_writer.WriteElementString("Fencer6ID", tm.Fencer6 == null ? "0" : tm.Fencer6.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerRes123a", tm.FencerRes123a == null ? "0" : tm.FencerRes123a.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerRes123b", tm.FencerRes123b == null ? "0" : tm.FencerRes123b.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerRes456a", tm.FencerRes456a == null ? "0" : tm.FencerRes456a.Fencer.ID.ToString());
				m_writer.WriteElementString("FencerRes456b", tm.FencerRes456b == null ? "0" : tm.FencerRes456b.Fencer.ID.ToString());

				//tableDBTeamEncounter
				m_writer.WriteStartElement("ArrayOfDBTeamEncounter");
				foreach (DiscreteBoutTeamEncounter te in tm.Encounters)
				{
					m_writer.WriteStartElement("DBTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightNum", te.NumRight.ToString());
					m_writer.WriteElementString("LeftNum", te.NumLeft.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					// Discrete-bout encounters write VDScore strings where the other encounter
					// types write numeric scores.
					m_writer.WriteElementString("RightScore", te.BoutScoreRight.VDScore);
					m_writer.WriteElementString("LeftScore", te.BoutScoreLeft.VDScore);
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableSixWeaponTeamMatch
			if (bout.SixWeaponTeamMatch != null)
			{
				// Six-weapon matches store only the setup flag and their encounters, with no
				// fencer slots.
				SixWeaponTeamMatch stm = bout.SixWeaponTeamMatch;
				m_writer.WriteStartElement("SixWeaponTeamMatch");
				m_writer.WriteElementString("EncVer", stm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", stm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", stm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", stm.QuickID.ToString());
				// IsSetup is written through bool.ToString.
				m_writer.WriteElementString("IsSetup", stm.IsSetup.ToString());

				//tableSixWeaponTeamEncounter
				m_writer.WriteStartElement("ArrayOfSixWeaponTeamEncounter");
				foreach (SixWeaponTeamEncounter te in stm.Encounters)
				{
					m_writer.WriteStartElement("SixWeaponTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightNum", te.NumRight.ToString());
					m_writer.WriteElementString("LeftNum", te.NumLeft.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableVetMatch
			if (bout.VetTeamMatch != null)
			{
				// Veteran team matches store their age order and one reserve per age key and side.
				VetTeamMatch vtm = bout.VetTeamMatch;
				m_writer.WriteStartElement("VetTeamMatch");
				m_writer.WriteElementString("EncVer", vtm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", vtm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", vtm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", vtm.QuickID.ToString());
				m_writer.WriteElementString("AgeOrder", vtm.AgeOrder);

				// GetLeftReserve and GetRightReserve are each called twice per element, once for
				// the null test and once for the ID, with the literal keys "V50", "V60" and "V70".
				m_writer.WriteElementString("V50LeftResID", vtm.GetLeftReserve("V50") == null ? "0" : vtm.GetLeftReserve("V50").Fencer.ID.ToString());
				m_writer.WriteElementString("V60LeftResID", vtm.GetLeftReserve("V60") == null ? "0" : vtm.GetLeftReserve("V60").Fencer.ID.ToString());
				m_writer.WriteElementString("V70LeftResID", vtm.GetLeftReserve("V70") == null ? "0" : vtm.GetLeftReserve("V70").Fencer.ID.ToString());
				m_writer.WriteElementString("V50RightResID", vtm.GetRightReserve("V50") == null ? "0" : vtm.GetRightReserve("V50").Fencer.ID.ToString());
				m_writer.WriteElementString("V60RightResID", vtm.GetRightReserve("V60") == null ? "0" : vtm.GetRightReserve("V60").Fencer.ID.ToString());
				m_writer.WriteElementString("V70RightResID", vtm.GetRightReserve("V70") == null ? "0" : vtm.GetRightReserve("V70").Fencer.ID.ToString());

				//tableVetEncounter
				m_writer.WriteStartElement("ArrayOfVetTeamEncounter");
				foreach (VetTeamEncounter te in vtm.Encounters)
				{
					m_writer.WriteStartElement("VetTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					// Each veteran encounter carries its age category as an attribute.
					m_writer.WriteAttributeString("age", te.AgeCategory);
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableParaMixedMatch
			if (bout.ParaMixedTeamMatch != null)
			{
				// Para mixed team matches store their order string and their encounters.
				ParaMixedTeamMatch pmtm = bout.ParaMixedTeamMatch;
				m_writer.WriteStartElement("ParaMixedTeamMatch");
				m_writer.WriteElementString("EncVer", pmtm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", pmtm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", pmtm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", pmtm.QuickID.ToString());
				m_writer.WriteElementString("Order", pmtm.Order);

				//tableParaMixedTeamEncounter
				m_writer.WriteStartElement("ArrayOfParaMixedTeamEncounter");
				foreach (ParaMixedTeamEncounter te in pmtm.Encounters)
				{
					m_writer.WriteStartElement("ParaMixedTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableParaRelayMixedMatch
			if (bout.ParaRelayTeamMatch != null)
			{
				// Para relay matches store A1, A2, B and reserve fencers for each side.
				ParaRelayTeamMatch prtm = bout.ParaRelayTeamMatch;
				m_writer.WriteStartElement("ParaRelayTeamMatch");
				m_writer.WriteElementString("EncVer", prtm.EncounterVersion.ToString());
				m_writer.WriteElementString("TeamRightID", prtm.TeamRight.ID.ToString());
				m_writer.WriteElementString("TeamLeftID", prtm.TeamLeft.ID.ToString());
				m_writer.WriteElementString("QuickID", prtm.QuickID.ToString());
				// Missing fencers become "0".
				m_writer.WriteElementString("A1LeftID", prtm.FencerA1Left == null ? "0" : prtm.FencerA1Left.Fencer.ID.ToString());
				m_writer.WriteElementString("A2LeftID", prtm.FencerA2Left == null ? "0" : prtm.FencerA2Left.Fencer.ID.ToString());
				m_writer.WriteElementString("BLeftID", prtm.FencerBLeft == null ? "0" : prtm.FencerBLeft.Fencer.ID.ToString());
				m_writer.WriteElementString("ResLeftID", prtm.ReserveLeft == null ? "0" : prtm.ReserveLeft.Fencer.ID.ToString());
				m_writer.WriteElementString("A1RightID", prtm.FencerA1Right == null ? "0" : prtm.FencerA1Right.Fencer.ID.ToString());
				m_writer.WriteElementString("A2RightID", prtm.FencerA2Right == null ? "0" : prtm.FencerA2Right.Fencer.ID.ToString());
				m_writer.WriteElementString("BRightID", prtm.FencerBRight == null ? "0" : prtm.FencerBRight.Fencer.ID.ToString());
				m_writer.WriteElementString("ResRightID", prtm.ReserveRight == null ? "0" : prtm.ReserveRight.Fencer.ID.ToString());

				//tableParaRelayTeamEncounter
				m_writer.WriteStartElement("ArrayOfParaRelayTeamEncounter");
				foreach (ParaRelayTeamEncounter te in prtm.Encounters)
				{
					m_writer.WriteStartElement("ParaRelayTeamEncounter");
					m_writer.WriteAttributeString("guid", te.Guid.ToString());
					m_writer.WriteAttributeString("num", te.EncounterNum.ToString());
					m_writer.WriteElementString("RightFencerID",
							te.FencerRight == null ? "0" : te.FencerRight.Fencer.ID.ToString());
					m_writer.WriteElementString("LeftFencerID",
							te.FencerLeft == null ? "0" : te.FencerLeft.Fencer.ID.ToString());
					m_writer.WriteElementString("RightScore", te.ScoreRight.ToString());
					m_writer.WriteElementString("LeftScore", te.ScoreLeft.ToString());
					m_writer.WriteEndElement();
				}

				m_writer.WriteEndElement();
				m_writer.WriteEndElement();
			}

			//tableABCMatch
			if (bout.ABCTeamMatch != null)
			{
				// ABC matches hold three fencers per team with a score for each, plus not-fenced
				// flags for A, B and C.
				ABCTeamMatch abctm = bout.ABCTeamMatch;
				m_writer.WriteStartElement("ABCTeamMatch");
				m_writer.WriteElementString("Team1ID", abctm.Team1.ID.ToString());
				m_writer.WriteElementString("Team2ID", abctm.Team2.ID.ToString());
				m_writer.WriteElementString("QuickID", abctm.QuickID.ToString());
				m_writer.WriteElementString("Team1OnLeft", abctm.Team1OnLeft.ToString());
				// ?. yields null when the slot is empty, so the ?? writes "0".
				m_writer.WriteElementString("Fencer1AID", abctm.Fencer1A?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Fencer1BID", abctm.Fencer1B?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Fencer1CID", abctm.Fencer1C?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Fencer2AID", abctm.Fencer2A?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Fencer2BID", abctm.Fencer2B?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Fencer2CID", abctm.Fencer2C?.Fencer.ID.ToString() ?? "0");
				m_writer.WriteElementString("Score1A", abctm.Score1A.VDScore);
				m_writer.WriteElementString("Score1B", abctm.Score1B.VDScore);
				m_writer.WriteElementString("Score1C", abctm.Score1C.VDScore);
				m_writer.WriteElementString("Score2A", abctm.Score2A.VDScore);
				m_writer.WriteElementString("Score2B", abctm.Score2B.VDScore);
				m_writer.WriteElementString("Score2C", abctm.Score2C.VDScore);
				m_writer.WriteElementString("NotFencedA", abctm.NotFencedA.ToString());
				m_writer.WriteElementString("NotFencedB", abctm.NotFencedB.ToString());
				m_writer.WriteElementString("NotFencedC", abctm.NotFencedC.ToString());

				m_writer.WriteEndElement();
			}
		}


		/// <summary>
		/// Writes each live feed with its settings and the IDs of the events it covers.
		/// </summary>
		private void WriteFeeds(Tournament t)
		{
			m_writer.WriteStartElement("ArrayOfFeed");
			foreach (Feed feed in t.Feeds)
			{
				m_writer.WriteStartElement("Feed");
				m_writer.WriteElementString("Name", feed.Name);
				// These two enums are written as their integer values, not as names. For example,
				// a combination of flags worth 1 and 4 is written as "5".
				m_writer.WriteElementString("OmittedItems", ((int)feed.OmittedItems).ToString());
				m_writer.WriteElementString("DisplayOptions", ((int)feed.DisplayOptions).ToString());
				m_writer.WriteElementString("AnnouncementMessage", feed.AnnouncementMessage);
				m_writer.WriteElementString("AnnouncementPriority", feed.AnnouncementPriority.ToString());
				// The off time uses the "s" pattern and has no null check.
				m_writer.WriteElementString("AnnouncementOffTime", feed.AnnouncementOffTime.ToString("s"));

				m_writer.WriteStartElement("ArrayOfEvent");
				// Feed events are written by id only, referring to the full Event elements in
				// ArrayOfEvent.
				foreach (FencingEvent fe in feed.Events)
				{
					m_writer.WriteStartElement("Event");
					m_writer.WriteAttributeString("id", fe.ID.ToString());
					m_writer.WriteEndElement();
				}
				m_writer.WriteEndElement();

				m_writer.WriteEndElement();
			}

			m_writer.WriteEndElement();
		}

	}
}
