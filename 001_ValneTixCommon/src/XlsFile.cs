using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using NPOI.HPSF;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;

namespace ValneTix.Common
{
    /// <summary>
    /// This class is used to create XLS files. 
    /// </summary>
    public class XlsFile
    {
        //
        // Members
        //
        private readonly HSSFWorkbook m_workbook;
        /// <summary>
        /// Target sheet for the Set/Resize/Delete calls; while it is null those calls do nothing.
        /// </summary>
        private ISheet m_curSheet;

        /// <summary>
        /// Styles are cached by a key string so each combination is created in the workbook only
        /// once.
        /// </summary>
        private Dictionary<string, ICellStyle> m_styles = new Dictionary<string, ICellStyle>();

        /// <summary>
        /// Construct a blank sheet.
        /// </summary>
        public XlsFile()
        {
            m_workbook = new HSSFWorkbook();
        }

        protected XlsFile(string templateFile)
        {
            // The stream is not closed here; the workbook reads the template while it is built.
            FileStream file = new FileStream(templateFile, FileMode.Open, FileAccess.Read);
            m_workbook = new HSSFWorkbook(file);
        }

        /// <summary>
        /// Set the Company summary property.
        /// </summary>
        public string Company
        {
            get
            {
                return m_workbook.DocumentSummaryInformation.Company;
            }
            set
            {
                // A fresh property set replaces the whole summary block, so any other document
                // summary fields already present are dropped.
                DocumentSummaryInformation summaryInfo = PropertySetFactory.CreateDocumentSummaryInformation();
                summaryInfo.Company = value;
                m_workbook.DocumentSummaryInformation = summaryInfo;
            }
        }

        /// <summary>
        /// Set the subject summary property.
        /// </summary>
        public string Subject
        {
            get
            {
                return m_workbook.SummaryInformation.Subject;
            }
            set
            {
                // Likewise replaces the whole summary block, dropping any other fields it held.
                SummaryInformation summaryInfo = PropertySetFactory.CreateSummaryInformation();
                summaryInfo.Subject = value;
                m_workbook.SummaryInformation = summaryInfo;
            }
        }

        /// <summary>
        /// Create a worksheet with the specified name.
        /// </summary>
        /// <param name="bSetCurrent">If True, set the created worksheet as the default somewhat like
        /// a stream. Calls to WriteXXX will be performed on this sheet</param>
        public void CreateWorksheet(string name, bool bSetCurrent)
        {
            // Replace anything bad with a space. Also limit to 31 characters.
            ISheet sheet = m_workbook.CreateSheet(CreateSafeSheetName(name));
            if (bSetCurrent)
            {
                m_curSheet = sheet;
            }
        }

        /// <summary>
        /// Sheet names are limited to 31 characters and may not contain certain characters; both
        /// are enforced here. Null and empty input get fixed names so a sheet is always created.
        /// </summary>
        private String CreateSafeSheetName(string nameProposal)
        {
            if (nameProposal == null) return "null";
            if (nameProposal.Length < 1) return "empty";
            int length = Math.Min(31, nameProposal.Length);

            StringBuilder result = new StringBuilder(nameProposal.Substring(0, length));
            for (int i = 0; i < length; i++)
            {
                switch (result[i])
                {
                    case '\0':
                    case (char)0x03:
                    case ':':
                    case '/':
                    case '\\':
                    case '?':
                    case '*':
                    case ']':
                    case '[': result[i] = ' '; continue;
                    case '\'':
                        // An apostrophe may stay inside a name but not at either end, so only
                        // those two positions are blanked.
                        if (i == 0 || i == length - 1) result[i] = ' ';
                        continue;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Set a worksheet as a current one (somewhat like a stream as described for CreateWorksheet above).
        /// </summary>
        protected void SetCurrentSheet(string name)
        {
            m_curSheet = m_workbook.GetSheet(name);
        }

        /// <summary>
        /// Save as the specified file.
        /// </summary>
        public void Save(string fname)
        {
            // The file format needs at least one sheet, so an empty workbook is rejected before
            // the file is created.
            if (m_workbook.NumberOfSheets == 0)
            {
                throw new Exception("Spreadsheet must have one or more sheets in it.");
            }
            // FileMode.Create overwrites any existing file of that name.
            FileStream file = new FileStream(fname, FileMode.Create);
            m_workbook.Write(file);
            file.Close();
        }

        /// <summary>
        /// Establish a string value for the given coordinates
        /// </summary>
        public void SetCellValue(int colNum, int rowNum, string val)
        {
            ICell c = GetCell(colNum, rowNum);
            if (c != null)
            {
                c.SetCellValue(val);
            }
        }

        /// <summary>
        /// Establish a string value for the given coordinates
        /// </summary>
        protected void SetCellValue(string colNumStr, int rowNum, string val)
        {
            SetCellValue(ColumnLetterToNumber(colNumStr), rowNum, val);
        }

        /// <summary>
        /// Establish an integer value for the given coordinates
        /// </summary>
        protected void SetCellValue(int colNum, int rowNum, int val)
        {
            ICell c = GetCell(colNum, rowNum);
            if (c != null)
            {
                c.SetCellValue(val);
            }
        }

        /// <summary>
        /// Establish an integer value for the given coordinates
        /// </summary>
        public void SetCellValue(string colNumStr, int rowNum, int val)
        {
            SetCellValue(ColumnLetterToNumber(colNumStr), rowNum, val);
        }

        /// <summary>
        /// Establish a float value for the given coordinates
        /// </summary>
        protected void SetCellValue(int colNum, int rowNum, float val)
        {
            ICell c = GetCell(colNum, rowNum);
            if (c != null)
            {
                c.SetCellValue(val);
            }
        }

        /// <summary>
        /// Establish a float value for the given coordinates
        /// </summary>
        public void SetCellValue(string colNumStr, int rowNum, float val)
        {
            SetCellValue(ColumnLetterToNumber(colNumStr), rowNum, val);
        }

        /// <summary>
        /// Establish an uint value for the given coordinates
        /// </summary>
        protected void SetCellValue(int colNum, int rowNum, uint val)
        {
            ICell c = GetCell(colNum, rowNum);
            if (c != null)
            {
                c.SetCellValue(val);
            }
        }

        /// <summary>
        /// Establish an uint value for the given coordinates
        /// </summary>
        public void SetCellValue(string colNumStr, int rowNum, uint val)
        {
            SetCellValue(ColumnLetterToNumber(colNumStr), rowNum, val);
        }

        /// <summary>
        /// Create a cell style
        /// </summary>
        protected string CreateStyle(bool bBold, bool bCenter, bool bTopBorder, bool bBottomBorder, bool bLeftBorder, bool bRightBorder, bool bFillBlack)
        {
            // Seven-letter key, one letter per flag, e.g. bold, centered, all borders and no fill
            // gives "BCbbbbe".
            string key = string.Format("{0}{1}{2}{3}{4}{5}{6}", 
                bBold? "B" : "N", 
                bCenter? "C" : "L", 
                bTopBorder? "b" : "x", 
                bBottomBorder? "b" : "x", 
                bLeftBorder? "b" : "x", 
                bRightBorder? "b" : "x",
                bFillBlack? "F" : "e");

            // The same key returns the cached style, so calling this repeatedly adds no new styles
            // to the workbook.
            if (!m_styles.ContainsKey(key))
            {
                ICellStyle style = m_workbook.CreateCellStyle();
                if (bCenter)
                {
                    style.Alignment = HorizontalAlignment.Center;
                }
                if (bTopBorder)
                {
                    style.BorderTop = BorderStyle.Thin;
                }
                if (bBottomBorder)
                {
                    style.BorderBottom = BorderStyle.Thin;
                }
                if (bLeftBorder)
                {
                    style.BorderLeft = BorderStyle.Thin;
                }
                if (bRightBorder)
                {
                    style.BorderRight = BorderStyle.Thin;
                }
                if (bBold)
                {
                    IFont font = m_workbook.CreateFont();
                    font.Boldweight = (short)FontBoldWeight.Bold;
                    style.SetFont(font);
                }
                if (bFillBlack)
                {
                    style.FillPattern = FillPattern.SolidForeground;
                    // Solid fill uses the foreground colour; only the background colour is set to
                    // black here.
                    style.FillBackgroundColor = HSSFColor.Black.Index;
                }
                m_styles.Add(key, style);
            }

            return key;
        }

        /// <summary>
        /// Establish the style for the given coordinates
        /// </summary>
        protected void SetCellStyle(int colNum, int rowNum, string styleKey)
        {
            ICell c = GetCell(colNum, rowNum);
            // An unknown style key is ignored, leaving the cell style as it was.
            if ((c != null) && m_styles.ContainsKey(styleKey))
            {
                c.CellStyle = m_styles[styleKey];
            }
        }
        /// <summary>
        /// Establish the style for the given coordinates
        /// </summary>
        protected void SetCellStyle(string colNumStr, int rowNum, string styleKey)
        {
            SetCellStyle(ColumnLetterToNumber(colNumStr), rowNum, styleKey);
        }

        /// <summary>
        /// Fit this column number to its contents
        /// </summary>
        public void ResizeColumn(int colNum)
        {
            if (m_curSheet != null)
            {
                // Column numbers here are 1-based; the sheet API is 0-based.
                m_curSheet.AutoSizeColumn(colNum - 1);
            }
        }

        /// <summary>
        /// Delete rows starting at the given number for the given amount.
        /// </summary>
        public void DeleteRows(int startRowNum, int numRows)
        {
            if (m_curSheet != null)
            {
                int lastRowNumber = m_curSheet.LastRowNum;
                // Moves every row below the deleted block up by numRows; rows are 1-based for
                // callers and 0-based for the sheet.
                m_curSheet.ShiftRows(startRowNum - 1 + numRows, lastRowNumber, -numRows);
                // The shift leaves the last numRows rows duplicated at the bottom, so they are
                // removed afterwards.
                for (int r = lastRowNumber; r > lastRowNumber - numRows; r--)
                {
                    // Get the row and remove it manually after the shift.
                    // (per http://stackoverflow.com/questions/11989156/phasing-out-row-shift-when-deleting-a-row-in-apache-poi)
                    IRow rowToRemove = m_curSheet.GetRow(r);
                    if (rowToRemove != null)
                    {
                        m_curSheet.RemoveRow(rowToRemove);
                    }
                }
            }
        }

        /// <summary>
        /// Rows and columns are 1-based; missing rows and cells are created so a write always has a
        /// target. Returns null only when no sheet is current.
        /// </summary>
        private ICell GetCell(int colNum, int rowNum)
        {
            if (m_curSheet == null)
            {
                return null;
            }
            IRow row = m_curSheet.GetRow(rowNum - 1);
            if (row == null)
            {
                row = m_curSheet.CreateRow(rowNum - 1);
            }
            ICell cell = row.GetCell(colNum - 1);
            if (cell == null)
            {
                cell = row.CreateCell(colNum - 1);
            }

            return cell;
        }

        private static int ColumnLetterToNumber(string colStr)
        {
            // Letters are read from the right, so the units place comes first: "A" is 1, "Z" is
            // 26, "AA" is 27 (26*1 + 1).
            IEnumerable<char> chars = colStr.ToUpper().Reverse();

            int sum = 0;
            int i = 0;

            foreach (var charValue in chars)
            {
                // A character that is not a letter counts as 0, so it yields a wrong column rather
                // than an error.
                int numberValue = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(charValue) + 1;
                sum += (int)Math.Pow(26, i) * numberValue;
                i++;
            }

            return sum;
        }
    }
}
