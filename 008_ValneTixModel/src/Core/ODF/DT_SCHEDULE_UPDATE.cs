/*
 * Builds a schedule-update message for one pool or one elimination bout. Each Create call runs the
 * base-class sequence BeginMessage, BeginCompetition, one Unit element, EndCompetition,
 * EndMessage, and the finished text is left in Xml. The pool and bout writers emit the same Unit
 * shape. They differ in how the unit number, code, status and optional Medal attribute are
 * derived.
 */
namespace ValneTix.Model.Core.ODF
{
	public class DT_SCHEDULE_UPDATE : ODFMessage
	{
		public DT_SCHEDULE_UPDATE(ODFSettings setttings) : base(setttings)
		{
		}

		public void Create(PoolData pool, bool bNew, bool bFinished)
		{
			// Without settings nothing is written, and Xml keeps whatever it held before, which is
			// null on a fresh instance.
			if (Settings == null)
				return;
			// With no event and phase None, the document code is the all-placeholder form: FEN
			// followed by 31 dashes. The Unit code written below carries the event and pool or
			// bout detail.
			string rsc = BuildRSC(null, ODFPhase.None, 0);
			BeginMessage(ODFMessageType.DT_SCHEDULE_UPDATE, rsc, pool.ParentRound.ParentEvent.DateAndTime);
			BeginCompetition();
			WritePoolSchedule(pool, bNew, bFinished);
			EndCompetition();
			EndMessage();
		}

		public void Create(EliminationBout bout, bool bNew)
		{
			if (Settings == null)
				return;
			string rsc = BuildRSC(null, ODFPhase.None, 0);
			BeginMessage(ODFMessageType.DT_SCHEDULE_UPDATE, rsc, bout.ParentRound.ParentEvent.DateAndTime);
			BeginCompetition();
			WriteElimSchedule(bout, bNew);
			EndCompetition();
			EndMessage();
		}

		private void WritePoolSchedule(PoolData pool, bool bNew, bool bFinished)
		{
			FencingEvent ev = pool.ParentRound.ParentEvent;
			// The pool number serves as the code's sequence number, the UnitNum and the Order, so
			// all three agree.
			string rsc = BuildRSC(ev, ODFPhase.Pools, pool.PoolNum);
			m_writer.WriteStartElement("Unit");
			m_writer.WriteAttributeString("Code", rsc);
			m_writer.WriteAttributeString("PhaseType", "3");
			m_writer.WriteAttributeString("UnitNum", pool.PoolNum.ToString());
			// Pools can be reported as FINISHED; bouts are always sent as SCHEDULED.
			m_writer.WriteAttributeString("ScheduleStatus", bFinished ? "FINISHED" : "SCHEDULED");
			// ScheduledTime is nullable; when it is unset, the event's date and time is used
			// instead, written in the round-trip O format.
			m_writer.WriteAttributeString("StartDate", pool.ScheduledTime?.ToString("O") ?? ev.DateAndTime.ToString("O"));
			m_writer.WriteAttributeString("HideStartDate", "N");
			m_writer.WriteAttributeString("ActualStartDate", pool.ScheduledTime?.ToString("O") ?? ev.DateAndTime.ToString("O"));
			m_writer.WriteAttributeString("Order", pool.PoolNum.ToString());

			m_writer.WriteAttributeString("Venue", Settings.VenueCode);
			m_writer.WriteAttributeString("Location", Settings.LocationCode);
			m_writer.WriteAttributeString("MediaAccess", "Open");
			m_writer.WriteAttributeString("ModificationIndicator", bNew ? "N" : "U");

			m_writer.WriteStartElement("ItemName");
			m_writer.WriteAttributeString("Language", "ENG");
			m_writer.WriteAttributeString("Value", BuildEventName(ev) + " Pool " + pool.PoolNum);
			m_writer.WriteEndElement();

			m_writer.WriteStartElement("VenueDescription");
			m_writer.WriteAttributeString("VenueName", Settings.VenueName);
			m_writer.WriteAttributeString("LocationName", Settings.LocationName);
			m_writer.WriteEndElement();

			m_writer.WriteEndElement();
		}

		private void WriteElimSchedule(EliminationBout bout, bool bNew)
		{
			FencingEvent ev = bout.ParentRound.ParentEvent;
			// BoutIndex is zero-based, so the first bout of a table gets unit number, order and
			// sequence number 1.
			int boutNum = bout.BoutIndex + 1;
			string rsc = BuildRSC(ev, GetElimPhase(bout), boutNum);
			m_writer.WriteStartElement("Unit");
			m_writer.WriteAttributeString("Code", rsc);
			m_writer.WriteAttributeString("PhaseType", "3");
			m_writer.WriteAttributeString("UnitNum", boutNum.ToString());
			m_writer.WriteAttributeString("ScheduleStatus", "SCHEDULED");
			m_writer.WriteAttributeString("StartDate", bout.StartTime?.ToString("O") ?? ev.DateAndTime.ToString("O"));
			m_writer.WriteAttributeString("HideStartDate", "N");
			m_writer.WriteAttributeString("ActualStartDate", bout.StartTime?.ToString("O") ?? ev.DateAndTime.ToString("O"));
			m_writer.WriteAttributeString("Order", boutNum.ToString());
			// Only the table of 4 and the table of 2 get a Medal attribute, with values 3 and 1;
			// other tables omit it.
			if (bout.ParentTable.TableSize == 4)
				m_writer.WriteAttributeString("Medal", "3");
			if (bout.ParentTable.TableSize == 2)
				m_writer.WriteAttributeString("Medal", "1");
			m_writer.WriteAttributeString("Venue", Settings.VenueCode);
			m_writer.WriteAttributeString("Location", Settings.LocationCode);
			m_writer.WriteAttributeString("MediaAccess", "Open");
			m_writer.WriteAttributeString("ModificationIndicator", bNew ? "N" : "U");

			m_writer.WriteStartElement("ItemName");
			m_writer.WriteAttributeString("Language", "ENG");
			// Example: the second bout of a table of 8 in a men's foil event gives "Men's Foil
			// Individual Quarterfinals Match #2 of 4", since a table of N has N/2 bouts.
			m_writer.WriteAttributeString("Value", $"{BuildEventName(ev)} {GetElimBoutName(bout)} Match #{boutNum} of {bout.ParentTable.TableSize / 2}");
			m_writer.WriteEndElement();

			m_writer.WriteStartElement("VenueDescription");
			m_writer.WriteAttributeString("VenueName", Settings.VenueName);
			m_writer.WriteAttributeString("LocationName", Settings.LocationName);
			m_writer.WriteEndElement();

			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Table sizes not listed give an empty label.
		/// </summary>
		private string GetElimBoutName(EliminationBout bout)
		{
			switch (bout.ParentTable.TableSize)
			{
				case 64: return "Table of 64";
				case 32: return "Table of 32";
				case 16: return "Table of 16";
				case 8: return "Quarterfinals";
				case 4: return "Semifinals";
				case 2: return "Finals";
			}
			return "";
		}
	}
}
