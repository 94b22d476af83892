/*
 * A serializable feed entry carrying an item type, a priority, and the IDs of the tournament,
 * event and round it concerns, plus a set of display flags. The constructor fixes the identifying
 * values. The Show flags start false and are set afterwards by whoever builds the item.
 */
using ValneTix.Model.Core;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "FeedItem", Namespace = "http://www.valnetix.com")]
    public class FeedItemDTO
    {
        public FeedItemDTO(FeedItemType type, int pri, Tournament t, FencingEvent ev, Round r)
        {
            ItemType = type;
            Priority = pri;
            // A null argument stores ID 0, so 0 marks an item that refers to no tournament, event
            // or round.
            TournamentID = (t != null) ? t.ID : 0;
            EventID = (ev != null) ? ev.ID : 0;
            RoundID = (r != null) ? r.ID : 0;
        }

        [DataMember]
        public FeedItemType ItemType { get; private set; }
        [DataMember]
        public int Priority { get; private set; }
        [DataMember]
        public long TournamentID { get; private set; }
        [DataMember]
        public long EventID { get; private set; }
        [DataMember]
        public long RoundID { get; private set; }
        /// <summary>
        /// These flags have public setters and stay false unless set after construction.
        /// </summary>
        [DataMember]
        public bool ShowStrips { get; set; }
        [DataMember]
        public bool ShowRefs { get; set; }
        [DataMember]
        public bool ShowClubs { get; set; }
        [DataMember]
        public bool ShowDivs { get; set; }
        [DataMember]
        public bool ShowCountries { get; set; }
        [DataMember]
        public bool ShowRatings { get; set; }
        [DataMember]
        public bool ShowEntireTableau { get; set; }
        [DataMember]
        public bool ShowTimes { get; set; }
    }
}
