namespace ValneTix.Api.v1
{
    /// <summary>
    /// Monitor configuration
    /// </summary>
    public class MonitorConfig
    {
        /// <summary>
        /// The feed wanted to be seen
        /// </summary>
        public long FeedID { get; set; }
        /// <summary>
        /// Country code language to be used
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// Size of font. 4, 4.5, 5, with no symbol for pixel
        /// </summary>
        public float FontSize { get; set; }
        /// <summary>
        /// How fast the pool should advance to the next page
        /// </summary>
        public int ScrollSpeed { get; set; }
        /// <summary>
        /// How many pixels it should jump
        /// </summary>
        public int PixelJump { get; set; }
        /// <summary>
        /// Multiplier for how long a pool stays on the screen
        /// </summary>
        public int PoolMultiplier { get; set; }
        /// <summary>
        /// Minimum time a page should stay on the screen in seconds
        /// </summary>
        public int MinPageSecs { get; set; }
        /// <summary>
        /// If needed, the pool number to watch
        /// </summary>
        public int PoolNum { get; set; }
        /// <summary>
        /// If needed, the part of the DE to watch (Round of 16 etc)
        /// </summary>
        public int PartNum { get; set; }
        /// <summary>
        /// If needed, the team match to watch
        /// </summary>
        public int TeamMatchID { get; set; }
        /// <summary>
        /// If needed, swap the sides
        /// </summary>
        public bool SwapTeamSides { get; set; }
        /// <summary>
        /// Background class "Monitor-gold Monitor-red", etc
        /// </summary>
        public string BackgroundClass { get; set; }
        /// <summary>
        /// Show Footer
        /// </summary>
        public bool ShowFooter { get; set; }
        /// <summary>
        /// Show URL
        /// </summary>
        public bool ShowUrl { get; set; }
        /// <summary>
        /// Show clock
        /// </summary>
        public bool ShowClock { get; set; }
    }
}
