/*
 * Checks a railstation XML file against the RSImport.xsd schema and, only when that check collects
 * no errors, transforms the file with RSImport.xslt into a new temporary file whose path is
 * returned. Validation clears a shared static error list, which the event handler then fills.
 * ValidationErrors exposes that list, so after a null return it holds the messages from the most
 * recent validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml;
using log4net;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public static class RailstationFileConverter
    {
        public static IEnumerable<string> ValidationErrors { get { return s_xsdErrors; } }

        public static string ConvertRailstationToFtx4(string filename)
        {
            ValidateRailstationFile(filename);

            // A null return signals a schema failure, and callers read ValidationErrors for the
            // reasons.
            if (s_xsdErrors.Any())
            {
                return null;
            }

            // Path.GetTempFileName creates an empty file on disk, which the transform then fills.
            string tempFileName = Path.GetTempFileName();

            s_log.InfoFormat("Converting {0} to {1}...", filename, tempFileName);
            XslTransformer.Transform(filename, tempFileName, "RSImport.xslt");
            return tempFileName;
        }

        private static void ValidateRailstationFile(string fname)
        {
            s_log.InfoFormat("Validating {0}...", fname);

            // Set up the schema
            XmlSchema schema;
            using (XmlReader reader = XmlReader.Create(PathManager.LocateSchemaFile("RSImport.xsd")))
            {
                schema = XmlSchema.Read(reader, ValidationEventHandler);
            }

            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);

            // Set up the settings used to read the data
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemaSet;
            // Warnings are reported to the handler but are then discarded there, and identity
            // constraints make key and unique rules part of the check.
            settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings | XmlSchemaValidationFlags.ProcessIdentityConstraints;
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandler);

            // Actually do the read to kick off validation
            s_xsdErrors.Clear();
            using (XmlReader reader = XmlReader.Create(fname, settings))
            {
                // Reading to the end is what drives validation, and each problem goes to the
                // handler instead of throwing.
                while (reader.Read()) { }
            }
        }

        private static void ValidationEventHandler(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Error && args.Exception != null)
            {
                s_xsdErrors.Add(String.Format("Line {0}, pos {1}: {2}", args.Exception.LineNumber, args.Exception.LinePosition, args.Exception.Message));
            }
        }

        private static readonly List<string> s_xsdErrors = new List<string>();
        private static readonly ILog s_log = LogManager.GetLogger(typeof(RailstationFileConverter));
    }
}
