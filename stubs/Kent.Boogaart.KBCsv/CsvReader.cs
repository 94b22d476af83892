// Stand-in for Kent.Boogaart.KBCsv's CsvReader and HeaderRecord: reads delimited records with
// double-quoted values (doubled quotes inside, separators and line breaks allowed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Kent.Boogaart.KBCsv
{
  public class HeaderRecord
  {
    private readonly List<string> m_values;

    public HeaderRecord(IEnumerable<string> values)
    {
      m_values = new List<string>(values);
    }

    public IList<string> Values
    {
      get { return m_values.AsReadOnly(); }
    }

    public string GetValueOrNull(int index)
    {
      return index >= 0 && index < m_values.Count ? m_values[index] : null;
    }
  }

  public class CsvReader : IDisposable
  {
    private TextReader m_reader;

    public CsvReader(string path)
    {
      m_reader = new StreamReader(path, Encoding.UTF8, true);
      ValueSeparator = ',';
      // This stub keeps leading and trailing white space of unquoted values unless these are
      // cleared, whereas KBCsv's reader trims both by default.
      PreserveLeadingWhiteSpace = true;
      PreserveTrailingWhiteSpace = true;
    }

    public char ValueSeparator { get; set; }
    public bool PreserveLeadingWhiteSpace { get; set; }
    public bool PreserveTrailingWhiteSpace { get; set; }

    /// <summary>Number of data records read so far (the header record is not counted).</summary>
    public long RecordNumber { get; private set; }

    public HeaderRecord ReadHeaderRecord()
    {
      string[] values = ReadRecord();
      return values == null ? null : new HeaderRecord(values);
    }

    public string[] ReadDataRecordAsStrings()
    {
      string[] values = ReadRecord();
      if (values != null)
        RecordNumber++;
      return values;
    }

    private string[] ReadRecord()
    {
      if (m_reader.Peek() < 0)
        return null;

      var values = new List<string>();
      var cur = new StringBuilder();
      bool inQuotes = false, quoted = false;
      while (true)
      {
        int ch = m_reader.Read();
        if (inQuotes && ch >= 0)
        {
          if (ch == '"')
          {
            if (m_reader.Peek() == '"')
              cur.Append((char)m_reader.Read());
            else
              inQuotes = false;
          }
          else
            cur.Append((char)ch);
          continue;
        }
        if (ch < 0 || ch == '\n' || ch == '\r' || ch == ValueSeparator)
        {
          values.Add(Trim(cur.ToString(), quoted));
          cur.Length = 0;
          quoted = false;
          if (ch == ValueSeparator)
            continue;
          if (ch == '\r' && m_reader.Peek() == '\n')
            m_reader.Read();
          break;
        }
        if (ch == '"' && cur.ToString().Trim().Length == 0)
        {
          cur.Length = 0;
          inQuotes = quoted = true;
        }
        else
          cur.Append((char)ch);
      }
      return values.ToArray();
    }

    private string Trim(string value, bool quoted)
    {
      if (quoted)
        return value;
      if (!PreserveLeadingWhiteSpace)
        value = value.TrimStart(' ', '\t');
      if (!PreserveTrailingWhiteSpace)
        value = value.TrimEnd(' ', '\t');
      return value;
    }

    public void Close()
    {
      if (m_reader != null)
      {
        m_reader.Dispose();
        m_reader = null;
      }
    }

    public void Dispose()
    {
      Close();
    }
  }
}
