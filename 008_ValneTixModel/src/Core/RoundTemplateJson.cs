using System;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Base round template for an event. It is initialized with the number of byes given
    /// to the competitors in the first round they compete.
    /// </summary>
    public abstract class RoundTemplate
    {
        protected RoundTemplate(int numByes)
        {
            NumByes = numByes;
        }

        /// <summary>
        /// Get number of byes given to competitors in first round they complete.
        /// </summary>
        public int NumByes
        {
            get; private set;
        }
    }

    /// <summary>
    /// A pool round template. For each pool round after the first, some number of top competitors
    /// can be selected to recieve odd-numbered strip assignments, with other competitors recieving
    /// even-numbered strips.
    /// </summary>
    public class PoolRoundTemplate : RoundTemplate
    {
        public PoolRoundTemplate(int numByes, string subType) :
            base(numByes)
        {
            // The defaults of 0 rounds to combine and a 100 to 100 percent range hold whenever the
            // template has no Promote element.
            this.NumRoundsToCombineResults = 0;
            this.PromoteTopN = 0;
            this.PromotePercentFrom = 100;
            this.PromotePercentTo = 100;
            this.MinNeededForCut = 0;

            // The comparison is case-sensitive; EventTemplates lower-cases the subtype before it
            // gets here.
            Grouped = subType == "grouped";
        }

        /// <summary>
        /// Number of pool rounds to combine when computing who makes the cut. All rounds by default.
        /// </summary>
        public int NumRoundsToCombineResults
        {
            get;
            set;
        }

        /// <summary>
        /// Set the number of competitors selected to recieve low (odd) strip assignments.
        /// </summary>
        public int PromoteTopN
        {
            get;
            set;
        }

        /// <summary>
        /// Set the percent of competitors selected to recieve low (odd) strip assignments.
        /// </summary>
        public int PromotePercentFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Set the percent of competitors selected to recieve low (odd) strip assignments.
        /// </summary>
        public int PromotePercentTo
        {
            get;
            set;
        }

        /// <summary>
        /// Minimum number of needed to make a cut.
        /// </summary>
        public int MinNeededForCut
        {
            get;
            set;
        }

        public bool Grouped
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A direct elimination round template.
    /// </summary>
    public class DERoundTemplate : RoundTemplate
    {
        public DERoundTemplate(int numByes) :
            base(numByes)
        {
            RandomizeTopN = 0;
            // The default of 1 means the event is fenced down to first place.
            FenceDownTo = 1;
            FenceOffThird = false;
        }

        /// <summary>
        /// The number of competitors randomized in direct elimination rounds.
        /// </summary>
        public int RandomizeTopN
        {
            get;
            set;
        }

        /// <summary>
        /// The place to fence down to.
        /// </summary>
        public int FenceDownTo
        {
            get;
            set;
        }

        /// <summary>
        /// True of round containing third place match should be fenced off
        /// </summary>
        public bool FenceOffThird
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A repechage round template.
    /// </summary>
    public class RepRoundTemplate : RoundTemplate
    {
        public RepRoundTemplate(int numByes) :
            base(numByes)
        { }

        /// <summary>
        /// The size of the repechage round (16, 32 or 64)
        /// </summary>
        public int RepSize
        {
            // The template loader stores 0 when the size is not 16, 32 or 64, and 0 is also the
            // default when "from" is absent.
            get; set;
        }

        /// <summary>
        /// True of round containing third place match should be fenced off
        /// </summary>
        public bool FenceOffThird
        {
            get;
            set;
        }
    }

    /// <summary>
    /// An APF round template. Contains sizes of APF rounds up to 16, inclusive
    /// </summary>
    public class APFRoundTemplate : RoundTemplate
    {
        public APFRoundTemplate(int numByes, bool spf) :
            base(numByes)
        {
            // APF rounds fence off the third place bout unless the template sets "fo3" to false.
            FenceOffThird = true;
            PartialAPF = spf;
        }

        /// <summary>
        /// The size of the APF round (8 or 16)
        /// </summary>
        public int APFSize
        {
            // Holds 0 when the template gives no valid size.
            get;
            set;
        }

        public bool FenceOffThird
        {
            get;
            set;
        }

        /// <summary>
        /// True if an Stabilimento Pocesso Fioretto style round (aka Trieste), false
        /// if it is a full APF round.
        /// </summary>
        public bool PartialAPF
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Object which contains the specific times certain strips are used during an event. Typically
    /// there is one of these for each DE round.
    /// </summary>
    public class StripUse
    {
        /// <summary>
        /// The full name of the strip
        /// </summary>
        public string StripNum
        {
            get;
            set;
        }

        /// <summary>
        /// The time the strip is expected to be in use, null if not set
        /// </summary>
        public DateTime? AtTime
        {
            get;
            set;
        }

        /// <summary>
        /// The ID of the current running event for whom the strip is expected to be in use.
        /// </summary>
        public long EventID
        {
            get;
            set;
        }

        /// <summary>
        /// The ID of a pool having a match in this phase of competition on this strip.
        /// </summary>
        public long PoolID
        {
            get;
            set;
        }

        /// <summary>
        /// Pool number
        /// </summary>
        public int PoolNum
        {
            get;
            set;
        }

        /// <summary>
        /// True if all DE bouts will be run over this strip
        /// </summary>
        public bool AllDEBoutsOnStrip
        {
            get;
            set;
        }

        /// <summary>
        /// StripNum is not copied, so the target keeps its own strip identity.
        /// </summary>
        public void UpdateFrom(StripUse other)
        {
            this.AtTime = other.AtTime;
            this.EventID = other.EventID;
            this.PoolID = other.PoolID;
            this.PoolNum = other.PoolNum;
            this.AllDEBoutsOnStrip = other.AllDEBoutsOnStrip;
        }
    }

}
