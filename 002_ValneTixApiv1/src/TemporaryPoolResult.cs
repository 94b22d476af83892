using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Will hold the pool results
    /// </summary>
    public class TemporaryPoolResult
    {
        /// <summary>
        /// FT generated ID of the fencer
        /// </summary>
        public long FencerID { get; set; }
        /// <summary>
        /// FT generated ID of the team the fencer is on
        /// </summary>
        public long TeamID { get; set; }
        /// <summary>
        /// The place the fencer is in order in the pool
        /// </summary>
        public string Place { get; set; }
        /// <summary>
        /// The name of the fencer
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The name of the primary club abbreviation
        /// </summary>
        public string PrimaryClubAbbr { get; set; }
        /// <summary>
        /// id of primary club
        /// </summary>
        public long PrimaryClubID { get; set; }
        /// <summary>
        /// The name of the secondary club abbreviation
        /// </summary>
        public string SecondaryClubAbbr { get; set; }
        /// <summary>
        /// id of secondary club
        /// </summary>
        public long SecondaryClubID { get; set; }
        /// <summary>
        /// Division the fencer belongs to
        /// </summary>
        public string DivisionAbbr { get; set; }
        /// <summary>
        /// id of division
        /// </summary>
        public long DivisionID { get; set; }
        /// <summary>
        /// Country of the fencer
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// id of country
        /// </summary>
        public long CountryID { get; set; }
        /// <summary>
        /// number of bouts won
        /// </summary>
        public int Victories { get; set; }
        /// <summary>
        /// total bouts fenced
        /// </summary>
        public int BoutsFenced { get; set; }
        /// <summary>
        /// % of won bouts (rounded to ##.#%)
        /// </summary>
        public float WinPercentage { get; set; }
        /// <summary>
        /// the touches scored from the fencer (level two tiebreaker)
        /// </summary>
        public int TouchesScored { get; set; }
        /// <summary>
        /// the touches received from the fencer (level two tiebreaker)
        /// </summary>        
        public int TouchesReceived { get; set; }
        /// <summary>
        /// indicator the fencer got  (level one tiebreaker)
        /// </summary>
        public int Indicator { get; set; }
        /// <summary>
        /// shows what the predictions for the fencer are (Q, E, W)
        /// </summary>
        public string Prediction { get; set; }
        /// <summary>
        /// blank if not WDX, else the reason the fencer was WDX'ed (No Show, Excluded, Did not fence)
        /// </summary>
        public string WDXReason { get; set; }
    }
}
