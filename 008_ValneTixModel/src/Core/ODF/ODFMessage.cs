/*
 * Base machinery for ODF XML messages. A subclass opens a message with BeginMessage, brackets its
 * content with BeginCompetition and EndCompetition, and finishes with EndMessage, which closes the
 * OdfBody root and copies the text into Xml. The writer exists only between BeginMessage and
 * EndMessage, so every helper that writes must be called inside that window. Shared helpers build
 * event names, phase values and fixed-width resource codes. Virtual hooks let subclasses add
 * header, sport, extended-info and athlete data.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace ValneTix.Model.Core.ODF
{
	public enum ODFMessageType
	{
		DT_SCHEDULE,
		DT_SCHEDULE_UPDATE,
		DT_RESULT,
		DT_POOL_STANDING,
		DT_BRACKETS,
		DT_RANKING,
		DT_MEDALLISTS,
		DT_MEDALLISTS_DISCIPLINE
	}

	public enum ODFPhase
	{
		None,
		Pools,
		Table64,
		Table32,
		Table16,
		Table8,
		Semifinal,
		Final,
		Medals
	}

	/// <summary>
	/// Reports UTF-8 instead of StringWriter's default UTF-16, so the declaration written by
	/// WriteStartDocument names utf-8.
	/// </summary>
	public class Utf8StringWriter : StringWriter
	{
		public override Encoding Encoding
		{
			get
			{
				return Encoding.UTF8;
			}
		}
	}

	public abstract class ODFMessage
	{
		private StringWriter m_stringWriter;
		/// <summary>
		/// Null outside a BeginMessage/EndMessage pair; subclasses write through it directly.
		/// </summary>
		protected XmlTextWriter m_writer;

		protected ODFMessage(ODFSettings settings)
		{
			Settings = settings;
		}

		public string Xml { get; private set; }

		public ODFSettings Settings { get; private set; }

		protected void BeginMessage(ODFMessageType msgType, string rsc, DateTime evDate)
		{
			// Because of this reset, Xml holds the empty string rather than the earlier message
			// until EndMessage completes.
			Xml = "";
			m_stringWriter = new Utf8StringWriter();
			m_writer = new XmlTextWriter(m_stringWriter)
			{
				Formatting = Formatting.Indented,
				Indentation = 2,
				IndentChar = ' '
			};

			m_writer.WriteStartDocument();
			m_writer.WriteStartElement("OdfBody");
			m_writer.WriteAttributeString("CompetitionCode", Settings.CompCode);
			m_writer.WriteAttributeString("DocumentCode", rsc);
			m_writer.WriteAttributeString("DocumentType", msgType.ToString());
			m_writer.WriteAttributeString("Version", "1");
			m_writer.WriteAttributeString("FeedFlag", "P");
			// Date and Time come from the local clock at generation, while LogicalDate comes from
			// the event date passed in.
			m_writer.WriteAttributeString("Date", DateTime.Today.ToString("yyyy-MM-dd"));
			m_writer.WriteAttributeString("Time", DateTime.Now.ToString("HH:mm:ss"));
			m_writer.WriteAttributeString("LogicalDate", evDate.ToString("yyyy-MM-dd"));
			m_writer.WriteAttributeString("Source", "FEN_OVR");

			// The hook runs while OdfBody is still open and has no children yet, so it can still
			// add root attributes.
			WriteCustomHeaderData();
		}
				
		protected virtual void WriteCustomHeaderData()
		{
		}

		protected void EndMessage()
		{
			// Closes the OdfBody root. The writer is flushed before the string is read so that all
			// buffered output is included in Xml.
			m_writer.WriteEndElement();
			m_writer.Flush();
			m_writer.Close();
			m_writer = null;
			Xml = m_stringWriter.ToString();
			m_stringWriter.Flush();
			m_stringWriter.Close();
			m_stringWriter = null;
		}

		protected void BeginCompetition()
		{
			m_writer.WriteStartElement("Competition");
			m_writer.WriteAttributeString("Gen", "SOG-2020-GEN-1.8");
			m_writer.WriteAttributeString("Sport", "SOG-2020-FEN-2.4");
			m_writer.WriteAttributeString("Codes", "SOG-2020-7.0");
		}

		protected void EndCompetition()
		{
			m_writer.WriteEndElement();
		}

		protected void WriteExtendedInfos(FencingEvent ev, bool bSport, bool bVenue, bool bLocation)
		{
			m_writer.WriteStartElement("ExtendedInfos");
			if (bSport)
			{
				m_writer.WriteStartElement("SportDescription");
				m_writer.WriteAttributeString("DisciplineName", "Fencing");
				string evName = "";
				if (ev != null)
				{
					evName = BuildEventName(ev);
					m_writer.WriteAttributeString("EventName", evName);
					// Gender is the first letter of the enum name; for example, Mens becomes M.
					m_writer.WriteAttributeString("Gender", ev.GenderMix.ToString().Substring(0, 1));
				}
				// Called even when ev is null, in which case the hook receives an empty name.
				WriteCustomSportDescription(evName);
				m_writer.WriteEndElement();
			}
			if (bVenue)
			{
				m_writer.WriteStartElement("VenueDescription");
				m_writer.WriteAttributeString("Venue", Settings.VenueCode);
				m_writer.WriteAttributeString("VenueName", Settings.VenueName);
				// Location attributes are written only when the venue block is also requested.
				if (bLocation)
				{
					m_writer.WriteAttributeString("Location", Settings.LocationCode);
					m_writer.WriteAttributeString("LocationName", Settings.LocationName);
				}
				m_writer.WriteEndElement();
			}

			WriteCustomExtendedInfos();

			m_writer.WriteEndElement();
		}

		protected virtual void WriteCustomSportDescription(string evName)
		{
		}

		protected virtual void WriteCustomExtendedInfos()
		{
		}

		protected string BuildEventName(FencingEvent ev)
		{
			// Any GenderMix other than Mens is labelled Women's. Saber is spelled Sabre, and other
			// weapons use the enum name; for example, Womens with Epee gives "Women's Epee
			// Individual".
			string genderMix = ev.GenderMix == GenderMix.Mens ? "Men's" : "Women's";
			string weapon = ev.Weapon == Weapon.Saber ? "Sabre" : ev.Weapon.ToString();
			return genderMix + " " + weapon + " Individual";
		}

		protected void BeginCompetitor(Competitor comp)
		{
			// First() needs at least one event fencer and throws otherwise. Only that fencer's
			// membership number becomes the code, and it is empty when there is no membership for
			// the event's authority.
			string memberNum = comp.EventFencers.First().Fencer.GetMembership(comp.ParentBaseEvent.Authority)?.MemberNum ?? "";
			string country = comp.Country?.Abbreviation ?? "";
			m_writer.WriteStartElement("Competitor");
			m_writer.WriteAttributeString("Code", memberNum);
			m_writer.WriteAttributeString("Type", "A");
			m_writer.WriteAttributeString("Organisation", country);

			// Composition is closed inside this call, but Competitor stays open until
			// EndCompetitor, so callers can add further children in between.
			WriteCompetitorComposition(comp);
		}

		protected void WriteCompetitorComposition(Competitor comp)
		{
			Person fencer = comp.EventFencers.First().Fencer;
			string memberNum = fencer.GetMembership(comp.ParentBaseEvent.Authority)?.MemberNum ?? "";
			string country = comp.Country?.Abbreviation ?? "";
			m_writer.WriteStartElement("Composition");
			m_writer.WriteStartElement("Athlete");
			m_writer.WriteAttributeString("Code", memberNum);
			m_writer.WriteAttributeString("Order", "1");

			m_writer.WriteStartElement("Description");
			m_writer.WriteAttributeString("FamilyName", fencer.LastName);
			m_writer.WriteAttributeString("GivenName", fencer.FirstName);
			m_writer.WriteAttributeString("Gender", fencer.IsMale ? "M" : "F");
			m_writer.WriteAttributeString("Organisation", country);
			m_writer.WriteAttributeString("BirthDate", fencer.BirthDate?.ToString("yyyy-MM-dd") ?? "");
			m_writer.WriteEndElement();

			WriteCustomAthleteData(comp);

			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
		}

		protected virtual void WriteCustomAthleteData(Competitor comp)
		{
		}

		protected void EndCompetitor()
		{
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Sizes 64 through 4 map to their own phases; every other size, including 2, yields Final.
		/// </summary>
		protected ODFPhase GetElimPhase(EliminationBout bout)
		{
			switch (bout.ParentTable.TableSize)
			{
				case 64: return ODFPhase.Table64;
				case 32: return ODFPhase.Table32;
				case 16: return ODFPhase.Table16;
				case 8: return ODFPhase.Table8;
				case 4: return ODFPhase.Semifinal;
			}
			return ODFPhase.Final;
		}

		/// <summary>
		/// Concatenates fixed-width pieces: FEN, a gender character, an 18-character weapon-and-age
		/// field padded with dashes, a 4-character phase and an 8-character tail. The result is 34
		/// characters when the age abbreviation is at most three characters long.
		/// </summary>
		protected string BuildRSC(FencingEvent ev, ODFPhase phase, int seqNum, int poolBoutNum = 0)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("FEN");
			if (ev == null)
				sb.Append("-");
			else if (ev.GenderMix == GenderMix.Womens)
				sb.Append("W");
			else
				sb.Append("M");
			string age = "---";
			if (ev != null && ev.AgeLimit != null)
			{
				age = ev.AgeLimit.Abbreviation;
				// Short abbreviations are padded to three characters; longer ones are kept whole
				// and lengthen the code.
				while (age.Length < 3)
					age += "-";
			}
			if (ev == null)
				sb.Append("------------------");
			else if (ev.Weapon == Weapon.Epee)
				sb.AppendFormat("EPEE{0}-----------", age);
			else if (ev.Weapon == Weapon.Foil)
				sb.AppendFormat("FOIL{0}-----------", age);
			else
				sb.AppendFormat("SABRE{0}----------", age);
			switch (phase)
			{
				case ODFPhase.None:
					sb.Append("----");
					break;
				case ODFPhase.Pools:
					sb.Append("POOL");
					break;
				case ODFPhase.Table64:
					sb.Append("R64-");
					break;
				case ODFPhase.Table32:
					sb.Append("R32-");
					break;
				case ODFPhase.Table16:
					sb.Append("8FNL");
					break;
				case ODFPhase.Table8:
					sb.Append("QFNL");
					break;
				case ODFPhase.Semifinal:
					sb.Append("SFNL");
					break;
				case ODFPhase.Final:
					sb.Append("FNL-");
					break;
				case ODFPhase.Medals:
					sb.Append("VICT");
					break;                                    
			}

			// Sequence and pool-bout numbers are zero-padded to two digits. Example: pool 3 of a
			// women's foil event with age abbreviation AB gives FENWFOILAB, then 12 dashes, then
			// POOL000300--.
			if (ev == null || phase == ODFPhase.None)
				sb.Append("--------");
			else if (phase == ODFPhase.Medals)
				sb.Append("MEDAL---");
			else
				sb.AppendFormat($"00{seqNum:00}{poolBoutNum:00}--");

			return sb.ToString();
		}
	}
}
