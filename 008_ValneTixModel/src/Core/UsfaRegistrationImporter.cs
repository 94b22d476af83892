using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using ValneTix.Model;
using ValneTix.Common;
using log4net;
using System.Linq;


namespace ValneTix.Model.Core
{
  public static class UsfaRegistrationImporter
  {
    public static IEnumerable<string> ValidationErrors
    {
      get { return s_xsdErrors; }
    }

    /// <summary>
    /// Throws Usfa_ImportError if the file is not loadable XML, and Usfa_InvalidPreregFile if the root is missing,
    /// has the wrong namespace, or is not FencingData.
    /// </summary>
    public static void VerifyCorrectFileType(string fname)
    {
      XmlDocument xdoc = new XmlDocument();
      try
      {
        xdoc.Load(fname);
      }
      catch (Exception exc)
      {
        s_log.Error("Error loading USFA file", exc);
        throw new FTException(FTErrorCode.Usfa_ImportError);
      }

      XmlNamespaceManager xnm = new XmlNamespaceManager(xdoc.NameTable);
      xnm.AddNamespace("usfa", "https://member.usafencing.org/");

      // Parse XML 
      XmlElement xroot = xdoc.DocumentElement;
      if (xroot == null)
        throw new FTException(FTErrorCode.Usfa_InvalidPreregFile);

      // Check that the file is a USFA file by looking at the
      // namespace and the root element <FencingData>.
      if (xroot.NamespaceURI != "https://member.usafencing.org/")
        throw new FTException(FTErrorCode.Usfa_InvalidPreregFile);

      if (xroot.Name != "FencingData")
        throw new FTException(FTErrorCode.Usfa_InvalidPreregFile);
    }

    // Convert the file from the original USFA format to the
    // tournament format.
    // Returns the file name of the converted file, or null if validation failed.
    public static string ConvertUsfaRegFileToFtx4(string filename)
    {
      ValidateFile(filename);

      // If we failed, cancel the load.
      if (s_xsdErrors.Any())
        return null;

      // The temp file belongs to the caller, and nothing here deletes it.
      string rv = Path.GetTempFileName();
      s_log.InfoFormat("Converting {0} to {1}...", filename, rv);

      // Do the conversion.
      XslTransformer.Transform(filename, rv, "USFAImport.xslt");

      return rv;
    }

    /// <summary>
    /// The handler is also given to XmlSchema.Read, so errors in the schema itself land in the same
    /// list. That list is cleared only afterwards, so such errors are wiped.
    /// </summary>
    private static void ValidateFile(string fname)
    {
      s_log.InfoFormat("Validating {0}...", fname);

      XmlSchema xsdSchema;
      // Create the XSD schema.
      using (XmlReader reader =
               XmlReader.Create(PathManager.LocateSchemaFile("UsfaImport.xsd")))
        xsdSchema = XmlSchema.Read(reader, ValidationEventHandler);

      // Configure validation only for the schema.
      XmlSchemaSet sxSet = new XmlSchemaSet();
      sxSet.Add(xsdSchema);
      XmlReaderSettings sxSettings = new XmlReaderSettings();
      sxSettings.ValidationType = ValidationType.Schema;
      sxSettings.Schemas = sxSet;
      sxSettings.ValidationFlags =
         XmlSchemaValidationFlags.ReportValidationWarnings |
         XmlSchemaValidationFlags.ProcessIdentityConstraints;
      // Register the XSD validator handler that collects XSD errors
      sxSettings.ValidationEventHandler += ValidationEventHandler;

      // Stream the file to the XML XSD validator.
      s_xsdErrors.Clear();
      // The loop body is empty because reading to the end is what makes the validator run over the
      // whole file.
      using (XmlReader reader = XmlReader.Create(fname, sxSettings))
      {
        do
        { } while (reader.Read());
      }
    }

    /// <summary>
    /// Warnings, and errors that carry no exception, are dropped, so only located errors can block
    /// a conversion.
    /// </summary>
    private static void ValidationEventHandler(object sender, ValidationEventArgs args)
    {
      if (args.Severity == XmlSeverityType.Error && args.Exception != null)
        s_xsdErrors.Add(string.Format("Line {0}, pos {1}: {2}",
           args.Exception.LineNumber, args.Exception.LinePosition, args.Exception.Message));
    }

    /// <summary>
    /// The list is static and shared, so overlapping imports on different threads would mix their
    /// errors.
    /// </summary>
    private static readonly List<string> s_xsdErrors = new List<string>();
    private static readonly ILog s_log = LogManager.GetLogger(typeof(UsfaRegistrationImporter));
  }
}
