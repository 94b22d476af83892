/*
 * Reads and writes delimited text files through the KBCsv reader and writer. Load opens a file and
 * can check its header row against expected column titles. It then passes each data record and a
 * line number to a callback, until the callback returns false or the records run out.
 * GetColumnHeaders reads only the first record. Saving keeps state: BeginSave stores a writer in a
 * field, WriteHeader and WriteRow use it, and Dispose closes and clears it. BeginSave must
 * therefore run before any write.
 */
using System;
using System.Collections.Generic;
using ValneTix.Common;
using Kent.Boogaart.KBCsv;

namespace ValneTix.Model.CsvImport
{
  public class CsvFile : ISpreadsheet, IDisposable
  {
    private CsvWriter m_writer;

    public void Dispose()
    {
      if (m_writer != null)
      {
        m_writer.Close();
        m_writer = null;
      }
    }
    public delegate bool ReadCsvLineFunc(IList<string> fields, long lineNum);
    public void Load(string path, ReadCsvLineFunc readLineFunc, char fieldSep, Dictionary<int, string> expectedHeader = null)
    {

#pragma warning disable
      using (CsvReader reader = new CsvReader(path))
#pragma warning restore
      {
        reader.ValueSeparator = fieldSep;
        reader.PreserveLeadingWhiteSpace = false;
        reader.PreserveTrailingWhiteSpace = false;

        HeaderRecord header = reader.ReadHeaderRecord();
        if (expectedHeader != null)
        {
          if (header == null)
          {
            throw new Exception(StringRepository.GetString(StringCode.CsvHeaderMissing));
          }
          // The check covers the wider of the real header and the highest expected index. An
          // expected column past the file's last header cell is therefore compared with null and
          // reported as empty, not skipped. For example, a 3-column header with an expected key 4
          // gives columnCount 5.
          int columnCount = header.Values.Count;
          foreach (int key in expectedHeader.Keys)
            columnCount = Math.Max(columnCount, key + 1);
          for (int i = 0; i < columnCount; i++)
          {
            if (expectedHeader.ContainsKey(i))
            {
              string expected = expectedHeader[i];
              // An expected entry that is null or empty disables the check for that column.
              if (!String.IsNullOrEmpty(expected))
              {
                string actual = header.GetValueOrNull(i);

                if (String.Compare(expected, actual, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                  throw new Exception(string.Format(StringRepository.GetString(StringCode.CsvHeaderError), i + 1, expected, actual ?? StringRepository.GetString(StringCode.Empty)));

                }
              }
            }
          }
        }

        string[] fields;

        for (fields = reader.ReadDataRecordAsStrings(); fields != null; fields = reader.ReadDataRecordAsStrings())
        {

          // Passes the reader's record number plus one as the line number. A false return from the
          // callback stops reading early.
          if (!readLineFunc(fields, reader.RecordNumber + 1))
            break;

        }


      }
    }

    public string[] GetColumnHeaders(string path, char fieldSep)
    {
#pragma warning disable
      using (CsvReader reader = new CsvReader(path))
#pragma warning restore
      {
        reader.ValueSeparator = fieldSep;
        reader.PreserveLeadingWhiteSpace = false;
        reader.PreserveTrailingWhiteSpace = false;

        // Reads the first record as an ordinary data record, so a null is returned when the file
        // has no records.
        var headerFields = reader.ReadDataRecordAsStrings();
        return headerFields;
      }

    }
    public void BeginSave(string path)
    {
      m_writer = new CsvWriter(path);
    }
    public void WriteHeader(string[] cells)
    {
      m_writer.WriteHeaderRecord(cells);
    }
    public void WriteRow(string[] cells)
    {
      m_writer.WriteDataRecord(cells);
    }
  }
}
