namespace ValneTix.Model.Core
{
    /// <summary>
    /// Parameters for creating a new FIE-based tournament, either through the GUI or API.  For API use, caller
    /// has to specify the following members:
    /// 
    /// XmlDir: the directory containing FIE's XML files
    /// TournamentName: name of tournament to display publicly
    /// 
    /// Otherwise, defaults represent likely values, but the caller can override values after construction
    /// </summary>
    public class NewFIETournParams
    {
        public NewFIETournParams(string newTournStr)
        {
            // XmlDir starts empty, so the converter rejects it until the caller sets it.
            XmlDir = string.Empty;
            TournamentName = newTournStr;
            Location = string.Empty;
            this.EventType = FIEEventType.WorldCup;
            // All three authority abbreviations default to the same value and are passed to the
            // import transform as parameters.
            AuthAbbr = "FIE";
            MemAuthAbbr = "FIE";
            RanksAuthAbbr = "FIE";
        }

        public string XmlDir { get; set; }
        public string TournamentName { get; set; }
        public string Location { get; set; }
        public FIEEventType EventType { get; set; }
        public string AuthAbbr { get; set; }
        public string MemAuthAbbr { get; set; }
        public string RanksAuthAbbr { get; set; }
    }
}
