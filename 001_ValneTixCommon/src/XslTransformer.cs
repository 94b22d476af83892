using System;
using log4net;
using System.Xml;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace ValneTix.Common
{
    /// <summary>
    /// A static class that performs xsl transformations and writes the results to a file.
    /// </summary>
    public static class XslTransformer
    {
        private static ILog s_log = LogManager.GetLogger(typeof(XslTransformer));

        /// <summary>
        /// Perform a transformation and write the transformed file.
        /// </summary>
        public static void Transform(string src, string dest, string xslFile)
        {
            Transform(src, dest, xslFile, null);
        }

        /// <summary>
        /// Perform a transformation and write the transformed file.
        /// </summary>
        public static void Transform(string src, string dest, string xslFile, Dictionary<String, String> xslArgs)
        {
            // For some reason the XslCompiledTransform & XslTransform expect a different relative path than what
            // we put into the config files, so just get the full path here.
            string styleSheet = PathManager.LocateTransformFile(xslFile);

            XmlTextWriter xtw = null;
            XmlReader xtr = null;
            try
            {
                // Enables the document() function but keeps embedded script off.
                XsltSettings settings = new XsltSettings(true, false);

                XslCompiledTransform xsl = new XslCompiledTransform();
                // The resolver lets the stylesheet load its includes and imports relative to its
                // full path.
                xsl.Load(styleSheet, settings, new XmlUrlResolver());

                // UTF-8 without a byte-order mark.
                UTF8Encoding enc = new UTF8Encoding(false);

                // We use XmlTextWriter - XmlWriter doesn't indent lines.
                xtw = new XmlTextWriter(dest, enc);

                // The declaration is written before Formatting is set; indentation then applies to
                // the output that follows.
                xtw.WriteStartDocument();
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 2;

                XsltArgumentList args = new XsltArgumentList();
                if (xslArgs != null)
                {
                    foreach (string key in xslArgs.Keys)
                    {
                        // Parameters are added with an empty namespace URI, so the stylesheet must
                        // declare them without a prefix.
                        args.AddParam(key, "", xslArgs[key]);
                    }
                }

                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // A null resolver lets the DTD be parsed without fetching any external file it
                // refers to.
                readerSettings.DtdProcessing = DtdProcessing.Parse; // We need access to the mixed-up text nodes in
                                                                    // the FTX files.
                readerSettings.XmlResolver = null;
                xtr = XmlReader.Create(src, readerSettings);

                xsl.Transform(xtr, args, xtw);
            }
            catch (Exception e)
            {
				// If some transforms fail, the resulting file could have some errors.
                // It will seem complete yet might throw a MemberGroup error every now then.
                // We get rid of the created file here to prevent that from happening so we
                // won't have extra files floating around later.
                if (xtw != null)
                {
                    try
                    {
                        xtw.Close();
                    }
                    catch
                    {
                    }
                    xtw = null;
                }
                if (File.Exists(dest))
                {
                    // The writer is closed above so that the file can be deleted.
                    try
                    {
                        File.Delete(dest);
                    }
                    catch
                    {
                        // this called possibly from a catch clause 
                        // so eat up exceptions.
                        // (errors in catch clause would ruin line nr reports)
                    }
                }
                String msg = e.Message;
                // The inner message is logged when present since it usually names the real cause;
                // the full exception is still passed on.
                if (e.InnerException != null)
                {
                    msg = e.InnerException.Message;
                }
                s_log.Error(msg);
                // ValneTix can't recover from this error.
                throw new FTException(FTErrorCode.Error_XslTransformFailed, e);
            }
            finally
            {
                if (xtw != null)
                {
                    // Runs on success and failure, so the output file and the source reader are
                    // always released.
                    xtw.Flush();
                    xtw.Close();
                }
                if (xtr != null)
                {
                    xtr.Close();
                }
            }
        }
    }
}
