/*
 * Loads one tournament by ID into this presenter's unit of work and keeps it for its lifetime. It
 * hands out the tournament's events sorted by DisplayIndex. Event reordering and CSV time imports
 * both change that same tournament object and then persist it between BeginTransaction and
 * EndTransaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.CsvImport;

namespace ValneTix.Presenters
{
	public class OrganizeEventListPresenter : UowPresenter
	{
		private Tournament m_tournament;

		public OrganizeEventListPresenter(long tournID)
		{
			ITournamentRepository tournRepo = ViewModelBase.GetRepository<ITournamentRepository>();
			m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
		}

		public IEnumerable<FencingEvent> Events
		{
            // Sorted ascending by DisplayIndex and copied with ToList, so later reordering does
            // not change a list already handed out.
            get { return m_tournament.Events.OrderBy(ev => ev.DisplayIndex).ToList(); }
		}

		public Tournament Tournament
		{
			get { return m_tournament; }
		}
		
		public void UpdateEventList(List<long> eventIDs)
		{
			ITournamentRepository tournRepo = ViewModelBase.GetRepository<ITournamentRepository>();
			UnitOfWork.BeginTransaction();
			m_tournament.ReorderEvents(eventIDs);
			tournRepo.Persist(UnitOfWork, m_tournament);
			UnitOfWork.EndTransaction();
		}

        // Matching events have their time components updated from the CSV file, and the
        // updated tournament is persisted to the database.
		public void ImportTimes(string fname)
		{
			// Column indices 1 and 8 must match the indices read in OnReadLine.
			var fieldTypeMap = new Dictionary<int, string>();
			fieldTypeMap.Add(1, "Scheduled Time");
			fieldTypeMap.Add(8, "Event Code");
			var csvFile = new CsvFile();
			csvFile.Load(fname, OnReadLine, ',', fieldTypeMap);

			ITournamentRepository tournRepo = ViewModelBase.GetRepository<ITournamentRepository>();
			UnitOfWork.BeginTransaction();
			tournRepo.Persist(UnitOfWork, m_tournament);
			UnitOfWork.EndTransaction();
		}
		private bool OnReadLine(IList<string> fields, long lineNum)
		{
			string time = fields[1].Trim();
			string eventCode = fields[8].Trim().ToUpper();
			// Codes are compared after trimming and upper-casing, and lines with no matching event
			// are skipped. SingleOrDefault throws if two events share a code.
			FencingEvent evt = m_tournament.Events.SingleOrDefault(e => e.GetUsfaEventCode() == eventCode);
			if (evt != null)
			{
				DateTime csvTime = DateTime.Parse(time);
				// Keeps the event's date and takes only hour and minute from the CSV, with seconds
				// set to zero. For example, an event at 08:00 with a CSV value of "1:30 PM"
				// becomes 13:30:00 on the same day.
				evt.DateAndTime = new DateTime(evt.DateAndTime.Year, evt.DateAndTime.Month, evt.DateAndTime.Day,
					csvTime.Hour, csvTime.Minute, 0);
			}
			// Returns true for every line, matched or not.
			return true;
		}
	}
}
