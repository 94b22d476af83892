using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class RemoteMonitorConfig : FTEntity
    {
        /// <summary>
        /// Parameterless constructor for the persistence layer; it leaves every property at its
        /// type default.
        /// </summary>
        [UsedImplicitly]
        protected RemoteMonitorConfig()
        { }

        public RemoteMonitorConfig(string id, string type)
        {
            Code = id;
            DeviceType = type;
            Description = "New monitor";
            FeedID = 0L;
            Language = "en-US";
            // FontSize is in vmax, so 1.25 is 1.25% of the larger viewport side.
            FontSize = (float)1.25;
            ScrollSpeed = 30;
            PixelJump = 1;
            // With a PixelJump of 1, each pool scroll step moves 25 × 1 = 25 pixels.
            PoolMultiplier = 25;
            MinPageSecs = 4;
            // Zero for PoolNum, PartNum and TeamMatchID means show all.
            PoolNum = 0;
            PartNum = 0;
            TeamMatchID = 0;
            SwapTeamSides = false;
            BackgroundClass = "";
            ShowFooter = false;
            ShowUrl = false;
            ShowClock = false;
        }

        /// <summary>
        /// This copies display settings only. Code, DeviceType, Description, PoolNum, PartNum,
        /// TeamMatchID and SwapTeamSides keep the target's own values.
        /// </summary>
        public virtual void CopyFrom(RemoteMonitorConfig src)
        {
            this.FeedID = src.FeedID;
            this.Language = src.Language;
            this.FontSize = src.FontSize;
            this.ScrollSpeed = src.ScrollSpeed;
            this.PixelJump = src.PixelJump;
            this.PoolMultiplier = src.PoolMultiplier;
            this.MinPageSecs = src.MinPageSecs;
            this.BackgroundClass = src.BackgroundClass;
            this.ShowFooter = src.ShowFooter;
            this.ShowUrl = src.ShowUrl;
            this.ShowClock = src.ShowClock;
        }

        /// <summary>
        /// ASCII character sequence which is unique for each monitor configuration and cannot be changed
        /// after the monitor is first configured. This code is recognized by the remote monitor application
        /// and used to generate the configuration web page for that monitor
        /// </summary>
        public virtual string Code
        {
            get;
            // The setter is protected so that Code stays fixed after construction, apart from
            // subclasses.
            protected set;
        }

        /// <summary>
        /// ASCII character sequence which identifies the type of device this monitor is running on (Desktop, iPhone, Android, RPI, Web).
        /// </summary>
        public virtual string DeviceType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Freeform text description of the monitor, placed in the order of play as the page header
        /// </summary>
        public virtual string Description
        {
            get;
            set;
        }

        /// <summary>
        /// ID of the feed to display.
        /// </summary>
        public virtual long FeedID
        {
            get;
            set;
        }

        /// <summary>
        /// BCP 47 language code for the language of the displayed content
        /// </summary>
        public virtual string Language
        {
            get;
            set;
        }

        /// <summary>
        /// Font size in vmax
        /// </summary>
        public virtual float FontSize
        {
            get;
            set;
        }

        /// <summary>
        /// Speed at which to scroll in pixels per second
        /// </summary>
        public virtual int ScrollSpeed
        {
            get;
            set;
        }

        /// <summary>
        /// How far to scroll during each jump
        /// </summary>
        public virtual int PixelJump
        {
            get;
            set;
        }

        /// <summary>
        /// When scrolling pools pages, an integer multiple of the pixel jump can be done per operation
        /// to reduce the flicker of the page while scrolling.
        /// </summary>
        public virtual int PoolMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// Minimum time to display each pool feed page in seconds.
        /// </summary>
        public virtual int MinPageSecs
        {
            get;
            set;
        }

        /// <summary>
        /// Pool number to display (0 = all)
        /// </summary>
        public virtual int PoolNum
        {
            get;
            set;
        }

        /// <summary>
        /// Round within the feed to display (0 = all)
        /// </summary>
        public virtual int PartNum
        {
            get;
            set;
        }

        /// <summary>
        /// Unique team match ID within the feed to display. (0 = all)
        /// </summary>
        public virtual int TeamMatchID
        {
            get;
            set;
        }

        /// <summary>
        /// If true, the right side team will be displayed on the left in team bouts.
        /// </summary>
        public virtual bool SwapTeamSides
        {
            get;
            set;
        }

        /// <summary>
        /// class of background color to use on the display. Can contain any of the colors
        /// defined in the remote monitor stylesheet.
        /// </summary>
        public virtual string BackgroundClass
        {
            get;
            set;
        }

        /// <summary>
        /// If true, a footer is displayed at the bottom of the display.
        /// </summary>
        public virtual bool ShowFooter
        {
            get;
            set;
        }

        /// <summary>
        /// If true, the URL of the current feed is displayed.
        /// </summary>
        public virtual bool ShowUrl
        {
            get;
            set;
        }

        /// <summary>
        /// If true, a clock is displayed.
        /// </summary>
        public virtual bool ShowClock
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Code + ": " + Description + " (" + DeviceType + ")";
        }
    }
}
