using ValneTix.Model.Core;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// This should basically match up with the PoolData structure in ValneTix
    /// </summary>
    public class HLRPoolDTO : HLRBaseDTO
    {
        public HLRPoolDTO(PoolData pd)
            : base(HLR_DTOTypes.kPool, pd, pd.ParentRound)
        {
            PoolCompVersion = pd.PoolCompVersion;
            PoolBoutVersion = pd.BoutVersion;

            PoolNum = pd.PoolNum;
            Size = pd.PoolSize;
            IsFinished = pd.HasAllScores;
            StripNum = pd.StripNum;
            StartTime = (pd.ScheduledTime.HasValue) ? (pd.ScheduledTime.Value.ToString("s")) : null;
            QuickID = pd.QuickID;
            // Only wheelchair events may run a pool on several strips; a list of more than one
            // strip is rejoined with commas and sent with the bout indexes where strips 2 and 3
            // begin.
            if (pd.ParentRound.ParentEvent.Wheelchair != WheelchairCategory.None)
            {
                //check for 2 sided table
                var strips = PoolStripNumParser.ParseStripNums(pd.StripNum).ToArray();
                if (strips.Length > 1) //2 sided, wheelchair table
                {
                    StripNum = string.Join(",", strips);
                    IndexStrip2 = pd.BoutOrder.IndexStartStrip2;
                    IndexStrip3 = pd.BoutOrder.IndexStartStrip3;
                }
            }

            // Referees are sent only once every score is in; until then both are null.
            if (pd.HasAllScores)
            {
                Referee1Guid = (pd.Referee1 == null) ? (null) : (pd.Referee1.Guid.ToString("N").ToUpper());
                Referee2Guid = (pd.Referee2 == null) ? (null) : (pd.Referee2.Guid.ToString("N").ToUpper());
            }
            else
            {
                Referee1Guid = null;
                Referee2Guid = null;
            }

            // Send each competitor of the pool with its position in the pool and,
            // for withdrawn competitors, the WDX reason ('null' if none).
            List<HLRPoolCompetitor> competitors = new List<HLRPoolCompetitor>();
            // Order follows AllCompetitors; each entry repeats the pool's competitor version.
            foreach (Competitor comp in pd.AllCompetitors)
            {
                HLRPoolCompetitor pc = new HLRPoolCompetitor();
                pc.CompetitorGuid = comp.Guid.ToString("N").ToUpper();
                pc.PoolCompVersion = pd.PoolCompVersion;
                pc.PoolPosition = pd.GetCompetitorPosition(comp);
                // A withdrawn competitor with no recorded reason is sent with a null WDXReason.
                if (pd.WDXCompetitors.Contains(comp))
                {
                    WDXReason? wdxReason = pd.ParentRound.GetWDXReason(comp);
                    if (wdxReason != null) { pc.WDXReason = wdxReason.Value.ToString(); }
                }
                competitors.Add(pc);
            }
            Competitors = competitors.ToArray();
        }

        #region public properties
        #region DTO fields
        public int PoolCompVersion { get; }

        public int PoolBoutVersion { get; }

        public int PoolNum { get; }

        public int Size { get; }

        public bool IsFinished { get; }

        public string StripNum { get; }

        public string StartTime { get; }

        public string Referee1Guid { get; }

        public string Referee2Guid { get; }

        public int QuickID { get; }

        /// <summary>
        /// Start index of the second strip for wheelchair pools run on more than one strip.
        /// Zero when not present.
        /// </summary>
        public int IndexStrip2 { get; }

        /// <summary>
        /// Start index of the third strip for wheelchair pools run on more than one strip.
        /// Zero when not present.
        /// </summary>
        public int IndexStrip3 { get; }

        /// <summary>
        /// The list of competitors seeded in this pool, including their fencer attributes
        /// </summary>
        public HLRPoolCompetitor[] Competitors { get; }
        #endregion
        #endregion
    }
}
