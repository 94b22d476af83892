using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Settings regarding ODF Posting stuff.
    /// </summary>
    public class ODFSettings : FTEntity
    {
        /// <summary>
        /// Per-tournament ODF sending settings, mapped by NHibernate through the protected
        /// constructor.
        /// </summary>
        private Tournament m_tournament;

        private bool m_bEnablePost;
        private string m_url = "";
        private string m_token = "";
        private string m_compCode = "";
        private string m_venueCode = "";
        private string m_venueName = "";
        /// <summary>
        /// SourceCode defaults to "OVR" until it is set, while the other codes default to empty.
        /// </summary>
        private string m_sourceCode = "OVR";
        private bool m_bTestMode;
        private string m_omitODF = "";
        private string m_branding = "";
        private int m_tzOffsetMins;

        public const string BrandingAtos = "Atos";
        public const string BrandingMicroplus = "Microplus";
        public const string BrandingBornan = "Bornan";

        /// <summary>
        /// Constructor required by NHibernate.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        protected ODFSettings() { }

        /// <summary>
        /// Creates and initializes a new instance of the ODFSettings class.
        /// </summary>
        /// <param name="t">The Tournament.</param>
        public ODFSettings(Tournament t)
        {
            m_tournament = t;
        }

        /// <summary>
        /// The Tournament.
        /// </summary>
        public virtual Tournament Tournament
        {
            get { return m_tournament; }
        }

        /// <summary>
        /// True if we are to generate and send ODF Messages.
        /// </summary>
        public virtual bool EnablePost
        {
            set { m_bEnablePost = value; }
            get { return m_bEnablePost; }
        }

        /// <summary>
        /// CRS Url.
        /// </summary>
        public virtual string CRSUrl
        {
            // Setters clamp text to column-sized limits, e.g. 2000 for the URL and 250 for codes;
            // assigning null here depends on ClampLength's null handling.
            set { m_url = value.ClampLength(2000); }
            get { return m_url; }
        }

        /// <summary>
        /// CRS Token.
        /// </summary>
        public virtual string Token
        {
            set { m_token = value.ClampLength(250); }
            get { return m_token; }
        }

        /// <summary>
        /// Competition Code.
        /// Id this Competition (Tournament).
        /// Assigned by ORIS.
        /// </summary>
        public virtual string CompCode
        {
            set { m_compCode = value.ClampLength(250); }
            get { return m_compCode; }
        }

        /// <summary>
        /// Usually unused by ORIS.
        /// Can be used to disambiguate which Competion venue is being used when more than one are possible.
        /// </summary>
        public virtual string VenueCode
        {
            set { m_venueCode = value.ClampLength(250); }
            get { return m_venueCode; }
        }

        /// <summary>
        /// Physical venue where the Tournament is being held.
        /// </summary>
        public virtual string VenueName
        {
            set { m_venueName = value.ClampLength(250); }
            get { return m_venueName; }
        }

        /// <summary>
        /// Some short identifier of this system for ORIS.
        /// Assigned by ORIS.
        /// </summary>
        public virtual string SourceCode
        {
            set { m_sourceCode = value.ClampLength(250); }
            get { return m_sourceCode; }
        }

        /// <summary>
        /// If true, immediately return without doing anything in the CRS calls.
        /// </summary>
        public virtual bool IsTestMode
        {
            set { m_bTestMode = value; }
            get { return m_bTestMode; }
        }

        /// <summary>
        /// Lets the Client-Server omit ODF Messages that would otherwise be automatically generated and sent.
        /// It's a comma-delimited string of document types (up to 1000 characters) set by the Client.
        /// </summary>
        public virtual string OmitODF
        {
            // ValidateSend splits this on commas, so a null value would throw there; the empty
            // default means nothing is omitted.
            set { m_omitODF = value.ClampLength(1000); }
            get { return m_omitODF; }
        }

        /// <summary>
        /// Either blank (for Atos) or a Branding e.g. Microplus.
        /// </summary>
        public virtual string Branding
        {
            // Branding, unlike the other strings, is neither clamped nor guarded against null.
            set { m_branding = value; }
            get { return m_branding; }
        }

        /// <summary>
        /// Time zone offset in minutes.
        /// </summary>
        public virtual int TZOffsetMins
        {
            get { return m_tzOffsetMins; }
            set { m_tzOffsetMins = value; }
        }
    }
}
