/*
 * Flattens a Competitor into the per-side fencer details a bout view needs: both IDs, a short
 * name, and club, division and country abbreviations, where a missing club, division or country
 * gives an empty string.
 */
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "BoutFencer", Namespace = "http://www.valnetix.com")]
    public class BoutFencerDTO
    {
        [DataMember]
        public long CompetitorID { get; set; }
        [DataMember]
        public long CompetitorFIEID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ClubAbbr { get; set; }
        [DataMember]
        public string DivAbbr { get; set; }
        [DataMember]
        public string CountryAbbr { get; set; }

        public BoutFencerDTO(Competitor c)
        {
            // Only the first EventFencers entry supplies the fencer; First throws when the
            // collection is empty.
            var ef = c.EventFencers.First();
            CompetitorID = c.ID;
            CompetitorFIEID = ef.Fencer.FIEID;
            Name = PersonNameBuilder.BuildShort(ef.Fencer);
            ClubAbbr = c.Club1 == null ? "" : c.Club1.Abbreviation;
            DivAbbr = c.Division == null ? "" : c.Division.Abbreviation;
            // When the event's authority abbreviation is NCAA, the club abbreviation is moved into
            // CountryAbbr and ClubAbbr is cleared.
            if (c.ParentBaseEvent.Authority.Abbreviation == "NCAA")
            {
                CountryAbbr = ClubAbbr;
                ClubAbbr = "";
            }
            else
                CountryAbbr = c.Country == null ? "" : c.Country.Abbreviation;
        }
    }
}
