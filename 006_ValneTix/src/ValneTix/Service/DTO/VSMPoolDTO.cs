/*
 * Builds a serializable view of one pool. It takes header fields from the pool and event, lists
 * the fencers numbered by their position in ActiveCompetitors, adds the first referee if present,
 * and holds the bouts in the order GetOrderedBouts returns them.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "VSMPool", Namespace = "http://www.valnetix.example")]
    public class VSMPoolDTO
    {
        #region Data Members
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public int PoolNum { get; set; }
        [DataMember]
        public int Size { get; set; }
        [DataMember]
        public string StripNum { get; set; }
        [DataMember]
        public string PoolTime { get; set; }
        [DataMember]
        public string Weapon { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public VSMPoolFencerDTO[] Fencers { get; set; }
        [DataMember]
        public RefereeDTO Referee { get; set; }
        [DataMember]
        public VSMPoolBoutDTO[] Bouts { get; set; }
        #endregion

        [UsedImplicitly]
        public VSMPoolDTO(FencingEvent ev, PoolData pd)
        {
            ID = pd.ID;
            PoolNum = pd.PoolNum;
            Size = pd.PoolSize;
            StripNum = pd.StripNum;
            // Scheduled time in the current culture's short time format, or an empty string when
            // unscheduled.
            PoolTime = pd.ScheduledTime.HasValue ? pd.ScheduledTime.Value.ToShortTimeString() : "";
            Weapon = ev.Weapon.ToString();
            IsCompleted = pd.HasAllScores;
            // Position i + 1 matches the 1-based lookup VSMPoolBoutDTO makes into the same
            // ActiveCompetitors sequence, so fencer positions and bout positions name the same
            // fencers.
            Fencers = new VSMPoolFencerDTO[pd.ActiveCompetitors.Count()];
            for (var i = 0; i < pd.ActiveCompetitors.Count(); i++)
            {
                var c = pd.ActiveCompetitors.ElementAt(i);
                Fencers[i] = new VSMPoolFencerDTO(c, i + 1);
            }
            if (pd.Referee1 != null)
            {
                Referee = new RefereeDTO(pd.Referee1);
            }
            var orderedBouts = pd.GetOrderedBouts();
            Bouts = new VSMPoolBoutDTO[orderedBouts.Count];
            for (var i = 0; i < orderedBouts.Count; i++)
            {
                // Each tuple pairs a bout with its position pair, and sequence numbers start at 1.
                Bouts[i] = new VSMPoolBoutDTO(i + 1, orderedBouts[i].Item1, orderedBouts[i].Item2);
            }
        }
    }
}
