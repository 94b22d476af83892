/*
 * Converts a folder of FIE competition XML files into a single FTX4 file by running two XSLT
 * passes. ConvertFIEXmlToFtx4 checks that the folder exists, then asks LocateXmlFiles for the
 * files whose root element marks them as an individual or team competition. It writes their paths
 * into a small list document and combines them with CombineFIEFiles.xslt. It then turns the
 * combined file into FTX4 with ImportFIE.xslt, passing in values from the parameters. Errors come
 * out as FTException with FIE error codes, and details are written to the shared log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.IO;
using System.Xml;
using log4net;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Provides object-oriented methods for converting FIE standard files to XML
    /// </summary>
    public static class FIEFileConverter
    {
        /// <summary>
        /// Converts the xml files in a given folder to a FTX4 file and returns the name of the temporary file
        /// </summary>
        /// <param name="eventParams">Contains the tournament params as well as folder containing the FIE XML files</param>
        /// <returns>Resulting FTX4 file name</returns>
        public static string ConvertFIEXmlToFtx4(NewFIETournParams eventParams)
        {
            if (!Directory.Exists(eventParams.XmlDir))
            {
                throw new FTException(FTErrorCode.FIE_MissingFolder);
            }
            // An empty folder and a folder holding only unrelated or unparseable XML both end up
            // here as FIE_NoXmlFiles.
            IEnumerable<string> xmlFileFullPaths = LocateXmlFiles(eventParams.XmlDir);
            if (!xmlFileFullPaths.Any())
            {
                throw new FTException(FTErrorCode.FIE_NoXmlFiles);
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(@"<?xml version=""1.0"" encoding=""iso-8859-1""?>");
            sb.AppendLine("<Files>");
            foreach (string filePathName in xmlFileFullPaths)
            {
                // The path is escaped so that characters such as & or < in a folder or file name
                // still give well-formed XML for the list document.
                sb.AppendFormat("<File>{0}</File>", SecurityElement.Escape(filePathName));
                sb.AppendLine();
            }
            sb.AppendLine("</Files>");

            try
            {
                // Each stage writes to its own file from Path.GetTempFileName. None of them are
                // deleted here, and the returned output path is left for the caller to handle.
                string tempFileIn = Path.GetTempFileName();
                File.WriteAllText(tempFileIn, sb.ToString());

                string tempFileMid = Path.GetTempFileName();
                s_log.InfoFormat("Converting file list to {0}...", tempFileMid);
                XslTransformer.Transform(tempFileIn, tempFileMid, PathManager.LocateTransformFile("CombineFIEFiles.xslt"));

                string tempFileOut = Path.GetTempFileName();
                s_log.InfoFormat("Converting combined file {0} to FTX4 {1}...", tempFileMid, tempFileOut);
                Dictionary<string, string> args = new Dictionary<string, string>();
                // The enum's name, not its number, is passed to ImportFIE.xslt as the fieType
                // argument.
                args.Add("fieType", eventParams.EventType.ToString());
                args.Add("tournAuth", eventParams.AuthAbbr);
                args.Add("memAuth", eventParams.MemAuthAbbr);
                args.Add("rankAuth", eventParams.RanksAuthAbbr);
                XslTransformer.Transform(tempFileMid, tempFileOut, PathManager.LocateTransformFile("ImportFIE.xslt"), args);

                return tempFileOut;
            }
            catch (Exception e)
            {
                // Any write or transform failure is logged, then replaced by FIE_ImportError, so
                // the inner cause can only be found in the log.
                s_log.Error("Error transforming FIE files", e);
                throw new FTException(FTErrorCode.FIE_ImportError);
            }
        }

        private static IEnumerable<string> LocateXmlFiles(string xmlDir)
        {
            string[] filePaths;

            try
            {
                filePaths = Directory.GetFiles(xmlDir, "*.xml");
            }
            catch (Exception e)
            {
                s_log.Error("Unable to get list of XML files", e);
                // The existence check was already done, but listing errors are still reported as a
                // missing folder.
                throw new FTException(FTErrorCode.FIE_MissingFolder);
            }

            List<string> xmlFileFullPaths = new List<string>();
            foreach (string filePath in filePaths)
            {
                try
                {
                    // A file that throws while loading or querying is skipped by the empty catch
                    // below and never reaches the list.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(filePath);

                    XmlNode rootNode = doc.SelectSingleNode("/BaseCompetitionIndividuelle");
                    if (rootNode == null)
                    {
                        rootNode = doc.SelectSingleNode("/BaseCompetitionParEquipes");
                    }

                    if (rootNode != null)
                    {
                        xmlFileFullPaths.Add(filePath);
                    }
                }
                catch { }
            }

            return xmlFileFullPaths;
        }

        private static readonly log4net.ILog s_log = LogManager.GetLogger(typeof(FIEFileConverter));
    }
}
