using ValneTix;
using ValneTix.Common;
using ValneTix.Model.Repository;
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// Template class for ODF messages, keeps track of the metadata
	/// </summary>
	public abstract class ODFMessage : ICompetitorVisitor
	{
		// for building the XML doc
		private StringWriter m_stringWriter;
		protected XmlTextWriter m_writer;
		private IUnitOfWork m_uow;
		private string m_timeStr;
		private string m_resultStatus;
		protected int m_version;

		[FTPreference("ODF")]
		public static bool LogODFXml = false;

		/// <summary>
		/// Constructor
		/// Parameters: a Tournament object for the export event
		/// </summary>
		protected ODFMessage(IUnitOfWork uow, Tournament t)
		{
			m_uow = uow;
			Tournament = t;
		}

		// Tournament being referenced
		public Tournament Tournament { get; }

		/// <summary>
		/// The Document body of the resulting ODF XML message.  This is stored when Send() is called
		/// </summary>
		public string Xml { get; private set; }
		/// <summary>
		/// Document type (i.e., message type)
		/// </summary>
		public ODFDocumentType DocumentType { get; private set; }
		/// <summary>
		/// Document subtype: optional meta key to be used for generic document subtype keys
		/// </summary>
		public string DocumentSubtype { get; private set; }
		/// <summary>
		/// Resource Specific Code: optional key that is linked to a specific event, e.g. "MS1-AB" for Men's Foil event "A" individual 1st table
		/// </summary>
		public string RSC { get; private set; }

		/// <summary>
		/// Publish the data to main webservice server & log the xml in appdata
		/// </summary>
		public void Send(bool bForceLog = false, string appDataPath = null)
		{
			// Only keep-alive (DT_KA) messages are never logged to disk; every other type is
			// logged when the preference is set or the caller forces it.
			if ((LogODFXml || bForceLog) && (DocumentType != ODFDocumentType.DT_KA))
			{ // write out the Xml to a file in appdata
				// Any failure while writing the local copy is swallowed so that the post below
				// still happens.
				try
				{ // just report the error to the debugger if it fails, we don't want to halt the posting process
					if (String.IsNullOrEmpty(appDataPath))
					{
						// An empty path falls back to the application data folder; if that is
						// empty too, nothing is written.
						appDataPath = PathManager.AppDataPath;
					}

					if (!String.IsNullOrEmpty(appDataPath))
					{ // if users don't have the proper appdata permission, this will fail silently
						string dir = Path.Combine(appDataPath, "ODFXml");
						if (!Directory.Exists(dir))
						{
							Directory.CreateDirectory(dir);
						}

						DateTime now = DateTime.Now;
						// The ticks value makes each file name unique even when several messages
						// of the same type and code are written within one day.
						string filename = $"{now:yyyyMMdd}.{DateTime.Now.Ticks}_{DocumentType}_{RSC}{m_resultStatus ?? ""}.xml";
						File.WriteAllText(Path.Combine(dir, filename), Xml, System.Text.Encoding.UTF8);
					}
				}
				catch
				{
				}
			}

			// Post the document to the given URI(s) in the TO's preferences
			ODFWebClient.PostData(this);
		}

		/// <summary>
		/// Begin the message, write metadata for all messages
		/// parameter(s): Document Type & Document Subtype
		/// </summary>
		protected void BeginMessage(ODFDocumentType docType, string rsc, DateTime? evDate = null, string docSubtype = "")
		{
			// capture the Xml & Document type
			Xml = "";
			// Send and the file name read these values, so they must be set before the version
			// lookup and before any XML is written.
			DocumentType = docType;
			DocumentSubtype = docSubtype;
			RSC = rsc;

			var now = DateTime.Now;
			m_timeStr = now.ToString("HHmmssfff");

			// retrieve the version from the Event
			var roMsgVersion = IoC.Resolve<IODFMessageVersionRepository>();
			// The version lookup receives this message after DocumentType, DocumentSubtype and RSC
			// are set, so any of them can affect the number it returns.
			m_version = roMsgVersion.GetVersionNum(m_uow, this);

			// start	xml doc
			m_stringWriter = new Utf8StringWriter();
			// Utf8StringWriter makes the XML declaration say UTF-8 rather than the UTF-16 that a
			// plain StringWriter reports.
			m_writer = new XmlTextWriter(m_stringWriter);
			m_writer.Formatting = Formatting.Indented;
			m_writer.Indentation = 2;
			m_writer.IndentChar = ' ';
			m_writer.WriteStartDocument();

			//        <OdfBody CompetitionCode = "2017SML" DocumentCode="FENWSABRFNL-00010100--" DocumentType="ME" DocumentSubtype="" Version="1" FeedFlag="T" Date="2018-07-03" Time="1657" LogicalDate="2018-07-03" Source="SER">
			m_writer.WriteStartElement("OdfBody");
			m_writer.WriteAttributeString("CompetitionCode", Tournament.ODFSettings.CompCode);
			m_writer.WriteAttributeString("DocumentCode", rsc);
			m_writer.WriteAttributeString("DocumentType", docType.ToString());
			m_writer.WriteAttributeString("DocumentSubtype", docSubtype);
			m_writer.WriteAttributeString("Version", m_version.ToString());
			m_writer.WriteAttributeString("FeedFlag", Tournament.ODFSettings.IsTestMode ? "T" : "P");
			// Date is always today, while LogicalDate below uses the event date when one is given.
			m_writer.WriteAttributeString("Date", DateTime.Today.ToString("yyyy-MM-dd"));
			m_writer.WriteAttributeString("Time", m_timeStr);
			m_writer.WriteAttributeString("LogicalDate", (evDate ?? DateTime.Today).ToString("yyyy-MM-dd"));
			m_writer.WriteAttributeString("Source", Tournament.ODFSettings.SourceCode);
			// The result is cached because Send also adds it to the local file name.
			m_resultStatus = GetResultStatus();
			if (!String.IsNullOrEmpty(m_resultStatus))
			{
				// The attribute is left out entirely when the status is null or empty.
				m_writer.WriteAttributeString("ResultStatus", m_resultStatus);
			}
		}

		/// <summary>
		/// Gets the OdfBody@ResultStatus attribute
		/// </summary>
		protected virtual string GetResultStatus()
		{
			return null;
		}

		/// <summary>
		/// Ends the message, completes the Xml doc and generates the Xml string
		/// </summary>
		protected void EndMessage()
		{
			m_writer.WriteEndElement();                       // </OdfBody>
			m_writer.Flush();
			// Xml is read only after the writer is flushed and closed, so every pending end tag is
			// present in the string.
			m_writer.Close();
			// The writers are cleared, so a derived class must call BeginMessage again before it
			// writes another message.
			m_writer = null;
			Xml = m_stringWriter.ToString();
			m_stringWriter.Flush();
			m_stringWriter.Close();
			m_stringWriter = null;
		}

		/// <summary>
		/// Begins writing <Competition>
		/// </summary>
		protected void BeginCompetition()
		{
			m_writer.WriteStartElement("Competition");
		}

		/// <summary>
		/// Ends <Competition>
		/// </summary>
		protected void EndCompetition()
		{
			m_writer.WriteEndElement();          // </Competition>
		}

		/// <summary>
		/// Writes the <ExtendedInfos> within a competition.  We always write at least the SportDescription.
		/// </summary>
		protected void WriteExtendedInfos(FencingEvent ev, string stripNum = null)
		{
			// start Competition ExtendedInfos section
			//                <ExtendedInfos>
			m_writer.WriteStartElement("ExtendedInfos");
			// Custom infos are written before SportDescription, so they come first inside
			// ExtendedInfos.
			WriteCustomExtendedInfos();

			//                    <SportDescription DisciplineName="Fencing" EventName="Men's Foil Individual" Gender="M" />
			const int eventNameLimit = 40;
			m_writer.WriteStartElement("SportDescription");
			m_writer.WriteAttributeString("DisciplineName", "Fencing");
			if (ev != null)
			{
				string eventName = BuildEventName(ev);
				// The event name is cut to 40 characters; the longest built name, "Women's Sabre
				// Individual", fits.
				m_writer.WriteAttributeString("EventName", eventName.ClampLength(eventNameLimit));
				// Gender is the first letter of the GenderMix enum name.
				m_writer.WriteAttributeString("Gender", ev.GenderMix.ToString().Substring(0, 1));
			}
			// Derived classes can add attributes here because SportDescription is still open.
			WriteCustomSportDescription();
			m_writer.WriteEndElement();

			//                    <VenueDescription Venue="FEN" VenueName="Fencing" Location="F06" LocationName="Strip 6" />
			m_writer.WriteStartElement("VenueDescription");
			m_writer.WriteAttributeString("Venue", Tournament.ODFSettings.VenueCode);
			const int venueNameLimit = 25;
			// The venue name is cut to 25 characters.
			m_writer.WriteAttributeString("VenueName", Tournament.ODFSettings.VenueName.ClampLength(venueNameLimit));
			if (!String.IsNullOrEmpty(stripNum))
			{
				// Location and LocationName are written only when a strip is given. An
				// unrecognised strip yields empty values.
				m_writer.WriteAttributeString("Location", StripToLocationCode(stripNum));
				m_writer.WriteAttributeString("LocationName", StripToLocationName(stripNum));
			}
			m_writer.WriteEndElement();

			// finish Competition ExtendedInfos section
			//                </ExtendedInfos>
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// NOOP to be overridden by derived classes as necessary
		/// </summary>
		protected virtual void WriteCustomSportDescription()
		{ }

		/// <summary>
		/// NOOP to be overridden by derived classes as necessary
		/// </summary>
		protected virtual void WriteCustomExtendedInfos()
		{ }

		/// <summary>
		/// Writes the <Competitor> block.  For elim bouts, whether we have a competitor listed in the bout
		/// is controllable by the user, i.e., we don't know by looking at Competitor if the bout is actually seeded or not - the pool/seed is
		/// known by evFen.Seed
		/// </summary>
		protected void WriteCompetitor(Competitor comp, bool bBye, FencingEvent ev, Seed? seed = null, int? order = null)
		{
			m_writer.WriteStartElement("Competitor");
			if (comp == null)
			{
				// A missing competitor is written as NOCOMP for a bye and TBD otherwise, and the
				// Type comes from the event instead.
				m_writer.WriteAttributeString("Code", bBye ? "NOCOMP" : "TBD");
				m_writer.WriteAttributeString("Type", ev.IsTeam ? "T" : "A");
			}
			else
			{
				m_writer.WriteAttributeString("Code", GetParticipantID(comp));
				m_writer.WriteAttributeString("Type", comp.IsTeam ? "T" : "A");
				if (seed.HasValue)
				{
					// Seed is a struct wrapping its number, so the inner Value holds the number
					// that is written.
					m_writer.WriteAttributeString("Seed", seed.Value.Value.ToString());
				}
				if (order.HasValue)
				{
					m_writer.WriteAttributeString("Order", order.Value.ToString());
				}
				m_writer.WriteAttributeString("Organisation", GetOrganisation(comp));

				if (comp.IsTeam)
				{
					m_writer.WriteStartElement("Description");
					m_writer.WriteAttributeString("TeamName", comp.ToString());
					m_writer.WriteEndElement();
				}

				// additional comp elements
				WriteCompetitiorEventUnitEntry(comp);

				// write the competitior composition
				WriteCompetitorComposition(comp);
				WriteCustomCompetitorData(comp);
			}

			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a team Competitor whose Composition holds only this one fencer, always with Order
		/// 1.
		/// </summary>
		protected void WriteTeamActionCompetitor(EventFencer fen)
		{
			var parentComp = fen.ParentCompetitor;

			m_writer.WriteStartElement("Competitor");
			m_writer.WriteAttributeString("Code", GetParticipantID(parentComp));
			m_writer.WriteAttributeString("Type", "T");
			m_writer.WriteAttributeString("Organisation", GetOrganisation(parentComp));

			// give them a single athlete Composition
			m_writer.WriteStartElement("Composition");
			m_writer.WriteStartElement("Athlete");

			WriteAthleteDescription(fen, 1);

			//	end Athlete
			m_writer.WriteEndElement();
			// end Competitor Composition
			m_writer.WriteEndElement();

			// end Competitor
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the Competitor Composition
		/// </summary>
		protected void WriteCompetitorComposition(Competitor comp)
		{
			if (comp.IsTeam)
			{
				WriteTeamComposition(comp);
			}
			else
			{
				WriteIndividualComposition(comp);
			}
		}

		/// <summary>
		/// Starts the Composition block for an individual
		/// </summary>
		private void WriteIndividualComposition(Competitor comp)
		{
			m_writer.WriteStartElement("Composition");         //   <Competitor...>
			m_writer.WriteStartElement("Athlete");                   //      <Composition>
			// An individual must have at least one event fencer, or First() throws. Only the first
			// one is written.
			var firstEvFencer = comp.EventFencers.First();
			WriteAthleteDescription(firstEvFencer, 1);
			WriteAthleteEventUnitEntry(firstEvFencer);
			WriteAthleteExtendedResults(firstEvFencer);

			//	end Athlete
			m_writer.WriteEndElement();
			// end Competitor Composition
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the Competitor Composition for a team
		/// </summary>
		private void WriteTeamComposition(Competitor comp)
		{
			m_writer.WriteStartElement("Composition");            //  <Competitor...>
			// Order starts at 1 and follows the enumeration order of EventFencers.
			int order = 1;
			foreach (var ef in comp.EventFencers)
			{
				m_writer.WriteStartElement("Athlete");               //     <Composition>
				WriteAthleteDescription(ef, order);
				WriteAthleteEventUnitEntry(ef);
				WriteAthleteExtendedResults(ef);

				//	end Athlete
				m_writer.WriteEndElement();

				++order;
			}

			// end Competitor Composition
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the Athlete composition desctiptor
		/// </summary>
		private void WriteAthleteDescription(EventFencer ef, int order)
		{
			var parentComp = ef.ParentCompetitor;
			var fencingEvent = parentComp.ParentBaseEvent;
			var fen = ef.Fencer;

			// <Athlete Code = "IFDUM19530801" Order="1">
			m_writer.WriteAttributeString("Code", GetParticipantID(fen));
			m_writer.WriteAttributeString("Order", order.ToString());

			// begin description
			m_writer.WriteStartElement("Description");

			// <Description GivenName = "Dumbelly" FamilyName="Fooman" Gender="M" Organisation="LTU" BirthDate="1953-08-01&#xD;&#xA;" IFId="IFDUM19530801"/>
			m_writer.WriteAttributeString("GivenName", fen.FirstName.ClampLength(25));
			m_writer.WriteAttributeString("FamilyName", fen.LastName.ClampLength(25));
			m_writer.WriteAttributeString("Gender", fen.IsMale ? "M" : "F");
			m_writer.WriteAttributeString("Organisation", GetOrganisation(parentComp));

			if (fen.BirthDate.HasValue)
			{
				// BirthDate is written only when it is known.
				m_writer.WriteAttributeString("BirthDate", ((DateTime)fen.BirthDate).ToString("yyyy-MM-dd"));
			}

			// grab IFID if they have one
			var membership = fen.GetMembership(fencingEvent.Authority);
			if (membership != null)
			{
				// IFId is written only for a membership with the event's authority and a non-empty
				// number.
				if (!string.IsNullOrEmpty(membership.MemberNum))
				{
					m_writer.WriteAttributeString("IFId", membership.MemberNum);
				}
			}

			const string classA = "A";
			const string classB = "B";
			// The Class attribute is written only for wheelchair categories A and B.
			if (fencingEvent.Wheelchair == WheelchairCategory.A)
			{
				m_writer.WriteAttributeString("Class", classA);
			}
			else if (fencingEvent.Wheelchair == WheelchairCategory.B)
			{
				m_writer.WriteAttributeString("Class", classB);
			}

			//end description
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// NOOP to be overridden by derived class if they have any extra data to write for the Competitor node
		/// </summary>
		protected virtual void WriteCustomCompetitorData(Competitor comp)
		{ }

		/// <summary>
		/// NOOP to be overridden by derived class if they write an <EventUnitEntry> under the <Competitor> node
		/// </summary>
		protected virtual void WriteCompetitiorEventUnitEntry(Competitor comp)
		{ }

		/// <summary>
		/// NOOP to be overridden by the derived class if they write an <EventUnitEntry> under the <Athlete> node
		/// </summary>
		protected virtual void WriteAthleteEventUnitEntry(EventFencer fen)
		{ }

		/// <summary>
		/// NOOP to be overridden by the derived class if they write an <ExtendedResults> under the <Athlete><Description> node
		/// </summary>
		protected virtual void WriteAthleteExtendedResults(EventFencer fen)
		{ }

		/// <summary>
		/// Returns the organization for the given competitor
		/// </summary>
		protected string GetOrganisation(Competitor comp)
		{
			var fencingEvent = comp.ParentBaseEvent;
			var authority = fencingEvent.Authority;
			// The competitor's country abbreviation is used, falling back to the event authority's
			// abbreviation when no country is set.
			return (comp.Country == null) ? authority.Abbreviation : comp.Country.Abbreviation;
		}

		protected string GetOrganisation(Referee r)
		{
			var authority = r.ParentTournament.Authority;
			// Same rule as for competitors, but the fallback is the tournament authority.
			return r.Country == null ? authority.Abbreviation : r.Country.Abbreviation;
		}

		/// <summary>
		/// Builds a well-formed event name consisting of a Gender, Weapon and Indiviudal / Team suffix
		/// </summary>
		protected string BuildEventName(FencingEvent ev)
		{
			// Any GenderMix other than Mens, including mixed, is named "Women's".
			string sGender = ev.GenderMix == GenderMix.Mens ? "Men's" : "Women's";
			// Saber is spelled "Sabre"; other weapons use their enum names.
			string sWeapon = ev.Weapon == Weapon.Saber ? "Sabre" : ev.Weapon.ToString();
			string sTeam = ev.IsTeam ? "Team" : "Individual";
			return sGender + ' ' + sWeapon + ' ' + sTeam;
		}

		/// <summary>
		/// FIE Start time can only have hours and minutes, no seconds.  XSD Time 
		/// </summary>
		protected DateTime? GetStartTimeLogical(DateTime? startTime, DateTime evDate)
		{
			if (!startTime.HasValue)
			{
				return null;
			}
			else
			{
				// Combines the event's calendar date with the start time's hour and minute;
				// seconds and milliseconds are dropped. For example, a 14:37:52 start on an event
				// dated 2018-07-03 gives 2018-07-03 14:37:00.
				DateTime startTimeFIESafe = new DateTime(evDate.Year, evDate.Month, evDate.Day, startTime.Value.Hour, startTime.Value.Minute, 0);
				return startTimeFIESafe;
			}
		}

		/// <summary>
		/// Gets the Participant ID for a competitor (team or individual</summary>
		/// <param name="comp"></param>
		/// <returns></returns>
		protected string GetParticipantID(Competitor comp)
		{
			if (comp == null)
			{
				return "";
			}
			else
			{
				// Dispatches through the visitor, so individuals resolve to a fencer ID and teams
				// to the built team ID.
				string id = (string)comp.AcceptVisitor(this, "GetParticipantID");
				return id;
			}
		}

		/// <summary>
		/// Get member or inline membership id.
		/// </summary>
		/// <param name="per"></param>
		/// <returns></returns>
		protected string GetParticipantID(Person per)
		{
			// The person's own ODF ID wins. The membership number is used only when that is null
			// or empty.
			string id = per.ODFID;
			if (String.IsNullOrEmpty(id))
	        {
		        // If user has no ODF ID then try to use an ODF provided Membership ID
	        	Membership membership = per.GetMembership(Tournament.Authority);
		        if (membership != null)
		        {
			        id = membership.MemberNum;
			        // An 11-character FIE number is reduced to 7 characters: positions 0-3, 6-7
			        // and 10. For example, "ABCDEFGHIJK" becomes "ABCDGHK".
			        if (membership.Authority.Abbreviation == "FIE" && membership.MemberNum.Length == 11)
			        {
				        id = membership.MemberNum.Substring(0, 4)
				             + membership.MemberNum.Substring(6, 2)
				             + membership.MemberNum.Substring(10, 1);
			        }
				}
	        }

	        return id;
        }

		/// <summary>
		/// Create an 18 char ID for a virtual team comp
		/// </summary>
		protected string GetParticipantID(Team t)
		{
			var ev = t.ParentBaseEvent;
			var org = GetOrganisation(t);
			var gender = ev.GenderMix == GenderMix.Mens ? "M" : "W";
			var weapon = ev.Weapon == Weapon.Epee ? "EPEE" : ev.Weapon == Weapon.Foil ? "FOIL" : "SABR";
			// The result is 18 characters only when the organisation abbreviation is 3 characters:
			// 3 + 1 + 4 + 4 + 3 + 3 + 2. For example, a men's foil team for XYZ gives
			// "FENMTEAMFOIL---XYZ01".
			return $"FEN{gender}TEAM{weapon}---{org}01";
		}

		/// <summary>
		/// Converts the strip number the FIE location code
		/// </summary>
		protected string StripToLocationCode(string strip)
		{
			if (String.IsNullOrEmpty(strip))
			{
				return "";
			}

			// Named pistes are matched case-insensitively, while numbers are parsed from the
			// original text.
			string stripFixed = strip.ToUpper();
			switch (stripFixed)
			{
				case "PODIUM":
					return "FEA";
				case "BLUE":
					return "FEB";
				case "RED":
					return "FER";
				case "GREEN":
					return "FEG";
				case "YELLOW":
					return "FEY";
				default:
					{
						if (Int32.TryParse(strip, out int pisteNum))
						{
							// Numbers are padded to two digits, so "6" gives "F06". Anything that
							// is neither a named piste nor a number gives an empty string.
							return $"F{pisteNum:00}";
						}

						break;
					}
			}

			return "";
		}

		/// <summary>
		/// Converts the strip number the FIE location code
		/// </summary>
		protected string StripToLocationName(string strip)
		{
			if (String.IsNullOrEmpty(strip))
			{
				return "";
			}

			string stripFixed = strip.ToUpper();
			switch (stripFixed)
			{
				case "PODIUM":
					return "Podium Piste";
				case "BLUE":
					return "Blue Piste";
				case "RED":
					return "Red Piste";
				case "GREEN":
					return "Green Piste";
				case "YELLOW":
					return "Yellow Piste";
				default:
					{
						if (Int32.TryParse(strip, out int pisteNum))
						{
							// Here the number is not padded, so "06" gives "Piste 6".
							return $"Piste {pisteNum}";
						}

						break;
					}
			}

			return "";
		}

		/// <summary>
		/// Convert Internal table size to ODF enum
		/// </summary>
		public static ODFPhase TableSizeToPhase(int tableSize)
		{
			// Only powers of two from 2 to 256 are mapped; any other size returns None.
			switch (tableSize)
			{
				case 256:
					return ODFPhase.Table256;
				case 128:
					return ODFPhase.Table128;
				case 64:
					return ODFPhase.Table64;
				case 32:
					return ODFPhase.Table32;
				case 16:
					return ODFPhase.Table16;
				case 8:
					return ODFPhase.Table8;
				case 4:
					return ODFPhase.Semifinal;
				case 2:
					return ODFPhase.Final;
				default:
					return ODFPhase.None;
			}
		}

		/// <summary>
		/// Infer an ODF phase from an elimination round type and bout type
		/// </summary>
		public static ODFPhase GetElimPhase(EliminationBout bout)
		{
			int tableSize = bout.ParentTable.TableSize;
			string treeName = bout.ParentTable.ParentTree.Name;
			// Tables of 16 and larger map straight to their phase whatever the elimination type.
			// Smaller tables depend on the type and the tree name.
			switch (tableSize)
			{
				case 256:
					return ODFPhase.Table256;
				case 128:
					return ODFPhase.Table128;
				case 64:
					return ODFPhase.Table64;
				case 32:
					return ODFPhase.Table32;
				case 16:
					return ODFPhase.Table16;
			}

			// ODF Phases
			// Double Elim
			if (bout.ParentEliminationRound.ElimType == EliminationType.DoubleElimination)
			{
				if (tableSize == 8)
				{
					return ODFPhase.Table8;
				}
				if (tableSize == 4)
				{
					return ODFPhase.Semifinal;
				}

				// In double elimination, any table smaller than 4 is treated as the final.
				return ODFPhase.Final;
			}
			// AP16
			if (bout.ParentEliminationRound.ElimType == EliminationType.APF16)
			{
				if (treeName == "ABCD")
				{
					if (tableSize == 8)
					{
						return ODFPhase.Table8;
					}
					if (tableSize == 4)
					{
						return ODFPhase.Semifinal;
					}
					return ODFPhase.Final;
				}
				if (treeName == "H")
				{
					return ODFPhase.Final;
				}
				if (treeName == "IJ")
				{
					if (tableSize == 4)
					{
						return ODFPhase.Table5to8;
					}
					return ODFPhase.Final;
				}
				// K
				if (treeName == "K")
				{
					return ODFPhase.Final;
				}
				if (treeName == "EFG")
				{
					if (tableSize == 8)
					{
						return ODFPhase.Table9to16;
					}
					if (tableSize == 4)
					{
						return ODFPhase.Table9to12;
					}
					return ODFPhase.Final;
				}
				// L
				if (treeName == "L")
				{
					return ODFPhase.Final;
				}
				if (treeName == "MN")
				{
					if (tableSize == 4)
					{
						return ODFPhase.Table13to16;
					}
					return ODFPhase.Final;
				}
				// O
				if (treeName == "O")
				{
					return ODFPhase.Final;
				}
			}
			// AP8
			if (bout.ParentEliminationRound.ElimType == EliminationType.APF8)
			{
				if (treeName == "ABC")
				{
					if (tableSize == 8)
					{
						return ODFPhase.Table8;
					}
					if (tableSize == 4)
					{
						return ODFPhase.Semifinal;
					}
					return ODFPhase.Final;
				}
				if (treeName == "DE")
				{
					if (tableSize == 4)
					{
						return ODFPhase.Table5to8;
					}
					return ODFPhase.Final;
				}
				if (treeName == "F")
				{
					return ODFPhase.Final;
				}
				if (treeName == "G")
				{
					return ODFPhase.Final;
				}
			}

			// Reached for unknown trees and elimination types, and for tables of 8 or smaller in
			// any other elimination type.
			return ODFPhase.None;
		}

		/// <summary>
		/// Get the logical ODF sequence number for a given elimination bout
		/// </summary>
		public static int GetElimBoutSequenceNum(EliminationBout bout)
		{
			var tree = bout.ParentTable.ParentTree;
			int tableSize = bout.ParentTable.TableSize;
			// BoutIndex is zero-based, so the first bout in a table is number 1.
			int boutSeqNum = bout.BoutIndex + 1;

			// DE
			if (bout.ParentEliminationRound.ElimType == EliminationType.DoubleElimination)
			{
				return boutSeqNum;
			}
			// AB16
			if (bout.ParentEliminationRound.ElimType == EliminationType.APF16)
			{
				switch (tree.Name)
				{
					case "ABCD":
						{
							return boutSeqNum;
						}
					case "H":
						{
							// Each placement bout gets a fixed number, placing it after the
							// main-bracket numbering for the same phase.
							return 2;
						}
					case "IJ":
						{
							if (tableSize == 4)
							{
								return boutSeqNum;
							}
							return 3;
						}
					case "K":
						{
							return 4;
						}
					case "EFG":
						{
							// The EFG tree keeps the in-table number for its tables of 8 and 4;
							// only its final gets the fixed number 5.
							if (tableSize > 2)
							{
								return boutSeqNum;
							}
							return 5;
						}
					case "L":
						{
							return 6;
						}
					case "MN":
						{
							if (tableSize == 4)
							{
								return boutSeqNum;
							}
							return 7;
						}
					case "O":
						{
							return 8;
						}
				}
			}
			// AB8
			if (bout.ParentEliminationRound.ElimType == EliminationType.APF8)
			{
				switch (tree.Name)
				{
					case "ABC":
						{
							return boutSeqNum;
						}
					case "F":
						{
							return 2;
						}
					case "DE":
						{
							if (tableSize == 4)
							{
								return boutSeqNum;
							}
							return 3;
						}
					case "G":
						{
							return 4;
						}
				}
			}

			// Zero makes RSCBuilder write dashes in place of a bout number.
			return 0;
		}

		protected string TableSizeToBracketItem(int size)
		{
			switch (size)
			{
				case 2:
					return "FNL-";
				case 4:
					return "SFNL";
				case 8:
					return "QFNL";
				case 16:
					return "8FNL";
				case 32:
					return "R32-";
				case 64:
					return "R64-";
			}

			// Sizes not listed, such as 128, become "R" plus the number, for example "R128".
			return "R" + size;
		}

		/// <summary>
		/// Get ODF-style human-readable name for the elimination bout
		/// </summary>
		public static string GetElimBoutName(EliminationBout bout)
		{
			var tree = bout.ParentTable.ParentTree;
			// DE
			if ((tree.ParentRound.ElimType == EliminationType.DoubleElimination && tree.Name == "DE")
				|| (tree.ParentRound.ElimType == EliminationType.APF16 && tree.Name == "ABCD")
				|| (tree.ParentRound.ElimType == EliminationType.APF8 && tree.Name == "ABC"))
			{
				// Main-bracket trees are named by table size, with semifinals numbered from 1 and
				// the 2-table as the gold medal match.
				if (bout.ParentTable.TableSize > 4)
				{
					return "Table of " + bout.ParentTable.TableSize;
				}
				if (bout.ParentTable.TableSize == 4)
				{
					return "Semifinal " + (bout.BoutIndex + 1);
				}
				return "Gold Medal Match";
			}
			// FO
			if ((tree.ParentRound.ElimType == EliminationType.DoubleElimination && tree.Name == "FO")
				|| (tree.ParentRound.ElimType == EliminationType.APF16 && tree.Name == "H")
				|| (tree.ParentRound.ElimType == EliminationType.APF8 && tree.Name == "F"))
			{
				return "Bronze Medal Match";
			}

			if (tree.ParentRound.ElimType == EliminationType.APF16)
			{
				// IJ
				if (tree.Name == "IJ")
				{
					if (bout.ParentTable.TableSize == 4)
					{
						return "Classifications 5-8";
					}
					return "Placement 5-6";
				}

				// K
				if (tree.Name == "K")
				{
					return "Placement 7-8";
				}

				if (tree.Name == "EFG")
				{
					if (bout.ParentTable.TableSize == 8)
					{
						return "Classifications 9-16";
					}
					if (bout.ParentTable.TableSize == 4)
					{
						return "Classifications 9-12";
					}
					return "Placement 9-10";
				}

				if (tree.Name == "L")
				{
					return "Placement 11-12";
				}

				if (tree.Name == "MN")
				{
					if (bout.ParentTable.TableSize == 4)
					{
						return "Classifications 13-16";
					}
					return "Placement 13-14";
				}

				if (tree.Name == "O")
				{
					return "Placement 15-16";
				}
			}
			// AB8
			if (tree.ParentRound.ElimType == EliminationType.APF8)
			{
				if (tree.Name == "DE")
				{
					if (bout.ParentTable.TableSize == 4)
					{
						return "Classifications 5-8";
					}
					return "Placement 5-6";
				}
				if (tree.Name == "G")
				{
					return "Placement 7-8";
				}
			}

			// Unrecognised combinations get an empty name.
			return "";
		}

		public virtual object VisitIndividual(Individual ind, params object[] args)
		{
			// args[0] must be the operation name; any other operation returns null.
			if ((string)args[0] == "GetParticipantID")
			{
				// Uses the first event fencer, so an individual with no event fencers throws here.
				return GetParticipantID(ind.EventFencers.First().Fencer);
			}

			return null;
		}

		public virtual object VisitTeam(Team t, params object[] args)
		{
			if ((string)args[0] == "GetParticipantID")
			{
				return GetParticipantID(t);
			}

			return null;
		}

	}

	// Utility: needed to set encoding to UTF-8 in the xml file
	public class Utf8StringWriter : StringWriter
	{
		public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
	}
}
