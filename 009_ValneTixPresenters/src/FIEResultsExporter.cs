using System.Collections.Generic;
using System.IO;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Writes the results of the chosen events of a tournament as FIE XML files, one per event,
    /// into the export folder.
    /// </summary>
    public static class FIEResultsExporter
    {
        /// <summary>
        /// Returns the paths of the files written. A validation problem of an event is thrown by
        /// FIEXmlExporter and stops the export.
        /// </summary>
        public static IEnumerable<string> ExportResults(Tournament t, ExportFIETournParams exParams, IExportFIEResultsResponder responder)
        {
            List<string> files = new List<string>();
            foreach (FencingEvent ev in exParams.Events)
            {
                // The override names the file of a single event; otherwise the event's FIE ID
                // names it, or its own ID when it has none.
                string name;
                if (!string.IsNullOrEmpty(exParams.FilenameOverride) && exParams.Events.Count == 1)
                    name = exParams.FilenameOverride;
                else
                    name = string.IsNullOrEmpty(ev.ExternalID) ? ev.ID.ToString() : ev.ExternalID;
                if (!name.EndsWith(".xml", System.StringComparison.OrdinalIgnoreCase))
                    name += ".xml";

                string path = Path.Combine(exParams.XmlDir, name);
                new FIEXmlExporter().Export(ev, exParams, path);
                files.Add(path);
            }
            return files;
        }
    }
}
