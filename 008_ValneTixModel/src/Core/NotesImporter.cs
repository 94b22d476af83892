/*
 * Reads a CSV of member numbers and notes and attaches each note to the matching person's
 * registration in the tournament. Import resets the count and the shared message list, lets
 * CsvFile call OnReadLine for each line, then appends a summary. It returns that same list
 * instance, which the next Import clears.
 */
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.CsvImport;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
  public class NotesImporter
  {
    private List<string> m_messages = new List<string>();

    public NotesImporter(Tournament t, IPersonRepository perRep, IUnitOfWork uow)
    {
      m_tourn = t;
      m_perRep = perRep;
      m_uow = uow;

      m_csv = new CsvFile();
    }

    public List<string> Import(string fname)
    {
      m_numImported = 0;

      m_messages.Clear();

      m_csv.Load(fname, new CsvFile.ReadCsvLineFunc(OnReadLine), ',');

      m_messages.Add(string.Format("Imported {0} notes.", m_numImported));

      return m_messages;
    }

    /// <summary>
    /// Returns true in every case, skipped lines included; problems only add a message.
    /// </summary>
    private bool OnReadLine(IList<string> fields, long linenum)
    {
      string memNum = fields.Count > 0 ? fields[0] : null;
      string note = fields.Count > 1 ? fields[1] : null;

      if (string.IsNullOrEmpty(memNum) || string.IsNullOrEmpty(note))
      {
        m_messages.Add(string.Format("Note on line {0} mising member number or note, skipping.", linenum));
        return true;
      }

      Person per = m_perRep.GetByMemberNum(m_uow, memNum);
      if (per == null)
      {
        m_messages.Add("Member number " + memNum + " not found in the database, skipping.");
        return true;
      }

      // The note is set once, at tournament level, as soon as any event contains the fencer; a
      // member listed on two lines is set and counted twice, and the later note is set last.
      foreach (FencingEvent e in m_tourn.Events)
      {
        if (e.IsFencerInEvent(per))
        {
          ++m_numImported;
          m_tourn.SetRegNotes(per, note);
          return true;
        }
      }

      m_messages.Add("Member number " + memNum + " not fencing in this tournament, skipping.");

      return true;
    }

    private Tournament m_tourn;
    private CsvFile m_csv;
    private IPersonRepository m_perRep;
    private int m_numImported;
    private IUnitOfWork m_uow;
  }
}
