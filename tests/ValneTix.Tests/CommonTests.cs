/*
 * Checks small shared services one at a time, each test on its own Guid-named file or folder under
 * the temp path so runs never share state: preferences saved from attributed static fields and
 * read back, the licence manager with no licence file, the Excel writer read back through NPOI,
 * XmlUtil's required and optional readers, and the XSL transformer on good and bad input.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using ValneTix.Common;
using Xunit;

namespace ValneTix.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Preferences finds this static field through its FTPreference attribute; the test sets
        /// the field directly and expects Save and Load to carry its value.
        /// </summary>
        [FTPreference("TestCategory")]
        private static string s_testPref = "saved value";

        [Fact]
        public void PreferencesSaveAndLoadASetting()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
            // Loading an empty preferences document first gives Save a file to write. The final
            // assertion holds only if Save writes back to the file this Load read.
            Preferences.Load(WriteEmptyPrefs(file));
            s_testPref = "saved value";
            Preferences.Save();
            s_testPref = "changed";
            Preferences.Load(file);
            Assert.Equal("saved value", s_testPref);
        }

        private static string WriteEmptyPrefs(string file)
        {
            // A root in the program's namespace with no settings, so the test's own field is the
            // only value that comes back.
            File.WriteAllText(file, "<ValneTixPreferences xmlns=\"http://www.valnetix.com\" version=\"1.2\"/>");
            return file;
        }

        [Fact]
        public void LicenseIsNotFoundWithoutFileAndMalformedKeyIsRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            ClientLicenseManager.Initialize(dir, "5.1");
            ClientLicenseManager lic = ClientLicenseManager.Instance;
            Assert.False(lic.LicenseFound);
            Assert.False(lic.IsValid);
            // Two malformed keys are both refused. A refused key leaves the licence invalid and
            // writes no licence file into the folder.
            Assert.False(lic.ChangeLicense("no-separator-here"));
            Assert.False(lic.ChangeLicense("[AAAA|AAAA]"));
            Assert.False(lic.IsValidAndUnexpired);
            Assert.False(File.Exists(Path.Combine(dir, "FTLicense.xml")));
        }

        [Fact]
        public void XlsFileWritesAWorkbookNpoiReadsBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            XlsFile xls = new XlsFile();
            // Saving before any worksheet exists throws. Assert.Throws requires exactly Exception,
            // not a subclass.
            Assert.Throws<Exception>(() => xls.Save(file));
            xls.CreateWorksheet("Results: pools/DE", true);
            xls.SetCellValue(1, 1, "Name");
            // Cells are 1-based by column number or letter: (1, 1) is A1 and ("B", 2) is B2, which
            // NPOI reads back at 0-based row 1, cell 1.
            xls.SetCellValue("B", 2, 42);
            xls.Save(file);

            using (FileStream fs = File.OpenRead(file))
            {
                HSSFWorkbook wb = new HSSFWorkbook(fs);
                var sheet = wb.GetSheetAt(0);
                // The colon and the slash each become a space, so "Results: pools/DE" is saved as
                // "Results  pools DE" with two spaces.
                Assert.Equal("Results  pools DE", sheet.SheetName);
                Assert.Equal("Name", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal(42, sheet.GetRow(1).GetCell(1).NumericCellValue);
            }
        }

        private class LeftBorderXls : XlsFile
        {
            public void StyleLeftBorderOnly(int col, int row)
            {
                // Only the fifth flag is set, and the test expects it to give a thin left border
                // and no right one.
                SetCellStyle(col, row, CreateStyle(false, false, false, false, true, false, false));
            }
        }

        [Fact]
        public void XlsFileLeftBorderStyleLeavesTheRightSideBare()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            LeftBorderXls xls = new LeftBorderXls();
            xls.CreateWorksheet("Sheet", true);
            xls.SetCellValue(1, 1, "Name");
            xls.StyleLeftBorderOnly(1, 1);
            xls.Save(file);

            using (FileStream fs = File.OpenRead(file))
            {
                var style = new HSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0).CellStyle;
                Assert.Equal(NPOI.SS.UserModel.BorderStyle.Thin, style.BorderLeft);
                Assert.Equal(NPOI.SS.UserModel.BorderStyle.None, style.BorderRight);
            }
        }

        [Fact]
        public void XmlUtilReadsRequiredAndOptionalValues()
        {
            XNamespace ns = XmlUtil.FTNamespace;
            XElement e = new XElement(ns + "Event", new XAttribute("ID", "12"),
                new XElement(ns + "Name", "  Open Foil "), new XElement(ns + "Count", "x"));
            XDocument doc = new XDocument(e);

            Assert.Same(e, XmlUtil.GetElement(doc, "Event"));
            // GetString trims the padded text. GetOptionalInt falls back to 7 because "x" is not a
            // number. A missing optional value gives null, but a missing required string throws
            // FTX4Loader_MissingData.
            Assert.Equal(12, XmlUtil.GetInt(e, "ID", true));
            Assert.Equal("Open Foil", XmlUtil.GetString(e, "Name", false));
            Assert.Equal(7, XmlUtil.GetOptionalInt(e, "Count", 7, false));
            Assert.Null(XmlUtil.GetOptionalIntNullable(e, "Missing", false));
            FTException ex = Assert.Throws<FTException>(() => XmlUtil.GetString(e, "Missing", false));
            Assert.Equal(FTErrorCode.FTX4Loader_MissingData, ex.ErrorCode);
        }

        [Fact]
        public void XslTransformerWritesTheTransformAndDeletesOutputOnFailure()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "in.xml"), xsl = Path.Combine(dir, "t.xslt"), dest = Path.Combine(dir, "out.xml");
            File.WriteAllText(src, "<Tournament><Name>Spring Open</Name></Tournament>");
            File.WriteAllText(xsl, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:param name=\"title\"/><xsl:template match=\"/\"><Page title=\"{$title}\"><xsl:value-of select=\"Tournament/Name\"/></Page></xsl:template></xsl:stylesheet>");

            XslTransformer.Transform(src, dest, xsl, new Dictionary<string, string> { { "title", "Results" } });
            XElement page = XElement.Load(dest);
            Assert.Equal("Spring Open", page.Value);
            Assert.Equal("Results", (string)page.Attribute("title"));

            // An unclosed root makes the source unreadable. dest still holds the first run's
            // output, so its absence afterwards shows that a failed transform deletes it.
            File.WriteAllText(src, "<Tournament>");
            FTException ex = Assert.Throws<FTException>(() => XslTransformer.Transform(src, dest, xsl));
            Assert.Equal(FTErrorCode.Error_XslTransformFailed, ex.ErrorCode);
            Assert.False(File.Exists(dest));
        }
    }
}
