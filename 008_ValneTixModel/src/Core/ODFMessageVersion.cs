/*
 * Records a message version number for one combination of tournament, competition code, RSC,
 * document type, subtype and source. Only the version can change after construction; every other
 * value stays fixed.
 */
namespace ValneTix.Model.Core
{
    public class ODFMessageVersion : FTEntity
    {
        private Tournament m_tourn;
        private string m_compCode;
        private string m_rsc;
        private ODFDocumentType m_docType;
        private string m_docSubtype;
        private string m_source;
        private int m_msgVersion;

        /// <summary>
        /// Parameterless constructor for code that builds instances without arguments; the
        /// annotation stops tooling from reporting it as unused.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitlyAttribute]
        protected ODFMessageVersion()
        {}

        /// <summary>
        /// Copies the competition and source codes from the tournament's ODF settings, so later
        /// edits to those settings leave this record unchanged. The message, its Tournament and the
        /// ODFSettings must all be non-null.
        /// </summary>
        public ODFMessageVersion(ODFMessage msg)
        {
            m_tourn = msg.Tournament;
            m_compCode = msg.Tournament.ODFSettings.CompCode;            
            m_rsc = msg.RSC;
            m_docType = msg.DocumentType;
            m_docSubtype = msg.DocumentSubtype;
            m_source = msg.Tournament.ODFSettings.SourceCode;
            m_msgVersion = 1;
        }

        /// <summary>
        /// Builds a record from explicit values, including a starting version other than 1; no
        /// argument is checked.
        /// </summary>
        public ODFMessageVersion(Tournament t, string compCode, string rsc, ODFDocumentType docType, string docSubtype, string source, int ver)
        {
            m_tourn = t;
            m_compCode = compCode;
            m_rsc = rsc;
            m_docType = docType;
            m_docSubtype = docSubtype;
            m_source = source;
            m_msgVersion = ver;
        }

        public virtual Tournament Tournament
        {
            get { return m_tourn; }
        }

        public virtual string CompetitionCode
        {
            get { return m_compCode; }
        }

        public virtual string RSC
        {
            get { return m_rsc; }
        }

        public virtual ODFDocumentType DocumentType
        {
            get { return m_docType; }
        }

        public virtual string DocumentSubtype
        {
            get { return m_docSubtype; }
        }

        public virtual string Source
        {
            get { return m_source; }
        }

        /// <summary>
        /// The setter does no range check, so zero or negative versions are stored as given.
        /// </summary>
        public virtual int MessageVer
        {
            get {return m_msgVersion; }
            set { m_msgVersion = value; }
        }
    }
}
