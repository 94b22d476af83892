/*
 * Converts a PenaltyCard into string IDs and card text for serialization. It works out which side
 * of the card's parent encounter or bout the carded fencer sits on. IDs are GUIDs formatted with
 * "N", which gives 32 hex digits with no hyphens.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "PenaltyCard", Namespace = "http://www.valnetix.com")]
    public class PenaltyCardDTO
    {
        [DataMember]
        public string FencerID { get; set; }
        [DataMember]
        public string RefereeID { get; set; }
        [DataMember]
        public string Card { get; set; }
        [DataMember]
        public string Reason { get; set; }

        [UsedImplicitly]
        public PenaltyCardDTO()
        // For serialization/deserialization
        {
        }

        /// <summary>
        /// Initializes a new PenaltyCardDTO from a PenaltyCard obj.
        /// </summary>
        /// <param name="card">The given penalty card.</param>
        public PenaltyCardDTO(PenaltyCard card)
        {
            // An encounter parent takes precedence; the bout is only consulted when there is no
            // encounter.
            if (card.ParentEncounter != null)
            {
                // can determine fencerID from encounter
                if (card.ParentEncounter.FencerLeft != null && card.ParentEncounter.FencerLeft.Fencer == card.Fencer)
                {
                    // The side is found by comparing the card's Fencer with each side's Fencer; if
                    // neither side matches, FencerID stays null.
                    FencerID = card.ParentEncounter.FencerLeft.Guid.ToString("N");
                }
                else if (card.ParentEncounter.FencerRight != null && card.ParentEncounter.FencerRight.Fencer == card.Fencer)
                {
                    FencerID = card.ParentEncounter.FencerRight.Guid.ToString("N");
                }
            }
            else
            {
                // can determine fencerID from Bout competitors
                Debug.Assert(card.ParentBout != null, "Card has no parents!");
                // For a bout, each competitor's fencer is its first EventFencer, so First() throws
                // if a competitor has none. The ID sent is the competitor's Guid, not the
                // fencer's.
                if (card.ParentBout.Competitor1 != null && card.ParentBout.Competitor1.EventFencers.First().Fencer == card.Fencer)
                {
                    FencerID = card.ParentBout.Competitor1.Guid.ToString("N");
                }
                else if (card.ParentBout.Competitor2 != null && card.ParentBout.Competitor2.EventFencers.First().Fencer == card.Fencer)
                {
                    FencerID = card.ParentBout.Competitor2.Guid.ToString("N");
                }
            }

            // A missing referee yields an empty string rather than null.
            RefereeID = card.Referee?.Guid.ToString("N") ?? ""; // Referee may not be assigned at this time
            // The card is sent as its ToString text.
            Card = card.Card.ToString();
            Reason = card.Reason;
        }
    }
}
