using ValneTix;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Structure containing all the parameters neeeded to perform an FIE XML export
    /// of tournament summary or round data.
    /// </summary>
    public class ExportFIETournParams
    {
        public string FTVersion
        {
            get; set;
        }

        public string XmlDir
        {
            get;
            set;
        }

        public XmlVersion XmlVersion
        {
            get;
            set;
        }

        public bool NewXmlVersion
        {
            // Any XmlVersion other than the enum's default value counts as the new format.
            get { return XmlVersion != default(XmlVersion); }
        }

        /// <summary>
        /// Indicates that video appeal data should be written to the XML
        /// </summary>
        public bool WriteVideoAppealsAndCards
        {
            // This depends on the enum values being declared in version order.
            get { return XmlVersion >= XmlVersion.Version2019; }
        }

        public string Season
        {
            get;
            set;
        }

        public string Domain
        {
            get;
            set;
        }

        public string HostCountryAbbr
        {
            get;
            set;
        }

        public string Organizer
        {
            get;
            set;
        }

        public string TournamentName
        {
            get;
            set;
        }

        public List<FencingEvent> Events
        {
            get;
            set;
        }

        /// <summary>
        /// Optional name used for the export file.
        /// </summary>
        public string FilenameOverride
        {
            get;
            set;
        }
    }
}
