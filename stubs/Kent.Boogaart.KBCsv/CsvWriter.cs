// Stand-in for Kent.Boogaart.KBCsv's CsvWriter: writes comma-separated records, quoting values
// that hold a separator, a quote or a line break.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Kent.Boogaart.KBCsv
{
  public class CsvWriter : IDisposable
  {
    private TextWriter m_writer;

    public CsvWriter(string path)
    {
      m_writer = new StreamWriter(path, false, Encoding.UTF8);
    }

    public void WriteHeaderRecord(string[] values)
    {
      WriteDataRecord(values);
    }

    public void WriteDataRecord(string[] values)
    {
      m_writer.WriteLine(string.Join(",", values.Select(Escape)));
    }

    private static string Escape(string value)
    {
      if (value == null)
        return string.Empty;
      if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
        return value;
      return "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    public void Close()
    {
      if (m_writer != null)
      {
        m_writer.Dispose();
        m_writer = null;
      }
    }

    public void Dispose()
    {
      Close();
    }
  }
}
