namespace ValneTix.Api.v1
{
    /// <summary>
    /// A person in charge of officiating
    /// </summary>
    public class Referee
    {
        /// <summary>
        /// The ID of the referee
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// The name of the referee
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The club abbreviation
        /// </summary>
        public string ClubAbbr { get; set; }
        /// <summary>
        /// The division abbreviation
        /// </summary>
        public string DivAbbr { get; set; }
        /// <summary>
        /// The country of the referee
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// The foil rating of the referee
        /// </summary>
        public string FoilRating { get; set; }
        /// <summary>
        /// The epee rating of the referee
        /// </summary>
        public string EpeeRating { get; set; }
        /// <summary>
        /// The saber rating of the referee
        /// </summary>
        public string SaberRating { get; set; }
    }
}
