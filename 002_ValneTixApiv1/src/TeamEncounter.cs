using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Team Encounter info
    /// </summary>
    public class TeamEncounter
    {
        /// <summary>
        /// The encounter number in the event
        /// </summary>
        public int EncounterNum { get; set; }
        /// <summary>
        /// The right team position
        /// </summary>
        public string PositionRight { get; set; }
        /// <summary>
        /// ID of the right team member
        /// </summary>
        public long FencerIDRight { get; set; }
        /// <summary>
        /// FIE ID of the right team member
        /// </summary>
        public long FencerFIEIDRight { get; set; }
        /// <summary>
        /// The name of the fencer on the right team 
        /// </summary>
        public string FencerNameRight { get; set; }
        /// <summary>
        /// The country of the fencer on the right team
        /// </summary>
        public string CountryRight { get; set; }
        /// <summary>
        /// The score the fencer got in the fights
        /// </summary>
        public int ScoreRight { get; set; }
        /// <summary>
        /// The left team position
        /// </summary>
        public string PositionLeft { get; set; }
        /// <summary>
        /// Fencer ID of the left team
        /// </summary>
        public long FencerIDLeft { get; set; }
        /// <summary>
        /// FIE ID of the left team
        /// </summary>
        public long FencerFIEIDLeft { get; set; }
        /// <summary>
        /// Name of the fencer on the left team
        /// </summary>
        public string FencerNameLeft { get; set; }
        /// <summary>
        /// Country of the left team fencer
        /// </summary>
        public string CountryLeft { get; set; }
        /// <summary>
        /// The score posted by the fencer from the left team
        /// </summary>
        public int ScoreLeft { get; set; }
    }
}
