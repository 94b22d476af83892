/*
 * Writes the XML that file-based live results are built from, one file per call, into the given
 * folder. SerializeIndex lists each published event with its status, the page it links to and when
 * it was last published. SerializeEvent writes, in order, the tournament, the event's header, the
 * final results for a finished event, every pool round with its pools and fencers, and the
 * check-in list. Both share the tournament element, the status text and the file naming. The page
 * named in the index is EventFileName plus ".htm", matching the ".xml" file SerializeEvent writes.
 * The posting members throw, because this serializer only writes files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

using ValneTix.Model.Core;
using ValneTix.Model.LiveResults;
using ValneTix.UI.Properties;

namespace ValneTix.UI.LiveResults
{
	/// <summary>
	/// Writes the live-result pages' data for FTP and file-share publishing: index.xml with the
	/// tournament's published events, and one XML file per event with its check-in list, pools and
	/// final results. The publisher thread turns each into HTML with LiveResultsIndex.xslt and
	/// LiveResultsEvent.xslt; an event's page is named after its GUID.
	/// </summary>
	internal class LiveResultDataSerializer : ILiveResultDataSerializer
	{
		public bool Hosted
		{
			get { return false; }
		}

		public string PostHLRData(string urlPath, IHLR_DTO[] objList, DateTime pubTime, Guid pubGuid, out HttpStatusCode errCode)
		{
			throw new NotSupportedException("HTML live results are files, not posts.");
		}

		public string SerializeObjectList(IHLR_DTO[] objList, bool bIndented)
		{
			throw new NotSupportedException("HTML live results are files, not posts.");
		}

		/// <summary>
		/// "N" formats the GUID as 32 hex digits with no hyphens, so a name is "ev_" plus those
		/// digits; it depends only on the event's GUID and stays the same between publishes.
		/// </summary>
		public static string EventFileName(FencingEvent ev)
		{
			return "ev_" + ev.Guid.ToString("N");
		}

		public string SerializeIndex(Tournament t, IEnumerable<FencingEvent> events, Dictionary<long, DateTime> lastPublished, string path, Version ftVer)
		{
			string file = Path.Combine(path, "index.xml");
			using (XmlWriter w = CreateWriter(file))
			{
				w.WriteStartElement("LiveResultsIndex");
				WriteTournament(w, t, ftVer);
				foreach (FencingEvent ev in events)
				{
					DateTime pub;
					// lastPublished is keyed by event ID; a stored time is shown in local time in
					// the short "g" format, and an event with no entry gets an empty
					// LastPublished.
					WriteIndexEvent(w, ev, EventNameBuilder.Build(ev), ev.DateAndTime,
						lastPublished.TryGetValue(ev.ID, out pub) ? pub.ToLocalTime().ToString("g") : "");
					// An event fenced over two days is listed again on its second day.
					if (ev.Day2DateAndTime.HasValue)
						WriteIndexEvent(w, ev, EventNameBuilder.Build(ev) + " " + Strings.LiveResultDataSerializer__Day_2_,
							ev.Day2DateAndTime.Value, "");
				}
				w.WriteEndElement();
			}
			return file;
		}

		public string SerializeEvent(FencingEvent ev, string path, Version ftVer, bool bShowClubs, bool bShowDivs, bool bShowCountry, bool bShowStrips, bool bShowTimes, bool bIncludeTempPoolResults)
		{
			// Rewritten on each call; CreateWriter opens the path and replaces any earlier file.
			string file = Path.Combine(path, EventFileName(ev) + ".xml");
			using (XmlWriter w = CreateWriter(file))
			{
				w.WriteStartElement("LiveResultsEvent");
				WriteTournament(w, ev.ParentTournament, ftVer);
				w.WriteStartElement("Event");
				w.WriteAttributeString("Name", EventNameBuilder.Build(ev));
				w.WriteAttributeString("DateAndTime", ev.DateAndTime.ToString("g"));
				w.WriteAttributeString("Status", EventStatus(ev));
				w.WriteAttributeString("ShowClubs", bShowClubs ? "true" : "false");
				w.WriteAttributeString("ShowDivisions", bShowDivs ? "true" : "false");
				w.WriteAttributeString("ShowCountries", bShowCountry ? "true" : "false");
				w.WriteEndElement();

				// Only a finished event gets FinalResults; hidden results are left out, as on the
				// printed ranking.
				if (ev.IsFinished)
				{
					w.WriteStartElement("FinalResults");
					foreach (FinalResult r in ev.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide))
					{
						w.WriteStartElement("Result");
						w.WriteAttributeString("Place", r.FinalPlace.ToString());
						WriteCompetitor(w, r.Competitor, bShowClubs, bShowDivs, bShowCountry);
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}

				foreach (PoolRound pr in ev.Rounds.OfType<PoolRound>())
				{
					w.WriteStartElement("PoolRound");
					w.WriteAttributeString("Number", pr.RoundNum.ToString());
					foreach (PoolData pool in pr.Pools)
					{
						w.WriteStartElement("Pool");
						w.WriteAttributeString("Number", pool.PoolNum.ToString());
						// The flags only add attributes. With bShowStrips off a pool has no Strip
						// attribute, while a pool without a strip gets Strip="".
						if (bShowStrips)
							w.WriteAttributeString("Strip", pool.StripNum ?? "");
						// Time is written only when asked for and when the pool has a scheduled
						// time.
						if (bShowTimes && pool.ScheduledTime.HasValue)
							w.WriteAttributeString("Time", pool.ScheduledTime.Value.ToShortTimeString());
						foreach (Competitor c in pool.AllCompetitors)
						{
							w.WriteStartElement("Fencer");
							WriteCompetitor(w, c, bShowClubs, bShowDivs, bShowCountry);
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}

				w.WriteStartElement("CheckIn");
				// Check-in is sorted by long name, so fencers appear in the same order as the
				// names shown elsewhere in the program.
				foreach (Competitor c in ev.AllCompetitors.OrderBy(c => NameBuilder.BuildName(c, true)))
				{
					w.WriteStartElement("Fencer");
					w.WriteAttributeString("Status", c.CheckInState.ToString());
					WriteCompetitor(w, c, bShowClubs, bShowDivs, bShowCountry);
					w.WriteEndElement();
				}
				w.WriteEndElement();

				w.WriteEndElement();
			}
			return file;
		}

		/// <summary>
		/// UTF-8 without a byte order mark, indented for reading; the XML declaration names the
		/// encoding.
		/// </summary>
		private static XmlWriter CreateWriter(string file)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;
			return XmlWriter.Create(file, settings);
		}

		private static void WriteTournament(XmlWriter w, Tournament t, Version ftVer)
		{
			w.WriteStartElement("Tournament");
			w.WriteAttributeString("Name", t.Name ?? "");
			// Joins only non-empty parts, e.g. "Springfield, IL", "Springfield" or "".
			w.WriteAttributeString("Location", string.Join(", ", new[] { t.City, t.State }.Where(s => !string.IsNullOrEmpty(s))));
			// A tournament that starts and ends on the same day shows one date; otherwise the
			// dates appear as "start - end".
			w.WriteAttributeString("Dates", t.StartDate.Date == t.EndDate.Date ? t.StartDate.ToShortDateString()
				: t.StartDate.ToShortDateString() + " - " + t.EndDate.ToShortDateString());
			// An absent version is written as an empty attribute rather than left out.
			w.WriteAttributeString("FTVersion", ftVer == null ? "" : ftVer.ToString());
			w.WriteEndElement();
		}

		private static void WriteIndexEvent(XmlWriter w, FencingEvent ev, string name, DateTime when, string lastPublished)
		{
			w.WriteStartElement("Event");
			w.WriteAttributeString("Name", name);
			w.WriteAttributeString("DateAndTime", when.ToString("g"));
			w.WriteAttributeString("Status", EventStatus(ev));
			w.WriteAttributeString("Page", EventFileName(ev) + ".htm");
			w.WriteAttributeString("LastPublished", lastPublished);
			w.WriteEndElement();
		}

		/// <summary>
		/// Finished wins over started; an event that has not started gets an empty status.
		/// </summary>
		private static string EventStatus(FencingEvent ev)
		{
			if (ev.IsFinished)
				return Strings.OrganizeEventListForm_Finished;
			return ev.IsStarted ? Strings.OrganizeEventListForm_InProgress : "";
		}

		/// <summary>
		/// Club uses the full name of Club1 only, while Division and Country use abbreviations;
		/// each is written only when its flag is set.
		/// </summary>
		private static void WriteCompetitor(XmlWriter w, Competitor c, bool bShowClubs, bool bShowDivs, bool bShowCountry)
		{
			w.WriteAttributeString("Name", NameBuilder.BuildName(c, true));
			if (bShowClubs)
				w.WriteAttributeString("Club", c.Club1 == null ? "" : c.Club1.Name);
			if (bShowDivs)
				w.WriteAttributeString("Division", c.Division == null ? "" : c.Division.Abbreviation);
			if (bShowCountry)
				w.WriteAttributeString("Country", c.Country == null ? "" : c.Country.Abbreviation);
		}
	}
}
