/*
 * Publishes one referee of a tournament, with the tournament as parent. It sends the tournament's
 * referee version, the name parts, per-weapon ratings, club, division, country and one membership
 * number. Each optional group is copied only when its source is set, so an absent rating, club,
 * division, country or membership leaves its properties null.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRRefereeDTO : HLRBaseDTO
    {
        //--- Construction ---
        public HLRRefereeDTO(Referee r, IAuthorityData authData)
            : base(HLR_DTOTypes.kReferee, r, r.ParentTournament)
        {
            // The version is the tournament's, shared by every referee it publishes.
            RefereeVersion = r.ParentTournament.RefereeVersion;
            LastName = r.Person.LastName;
            FirstName = r.Person.FirstName;
            MiddleName = r.Person.MiddleName;
            Suffix = r.Person.Suffix;
            NickName = r.Person.NickName;

            // Each rating is sent as its string form plus the abbreviation of the authority that
            // issued it; foil, epee and saber are checked separately.
            if (r.FoilRating != null)
            {
                FoilRating = r.FoilRating.ToString();
                FoilRatingAuth = r.FoilRating.Authority.Abbreviation;

            }
            if (r.EpeeRating != null)
            {
                EpeeRating = r.EpeeRating.ToString();
                EpeeRatingAuth = r.EpeeRating.Authority.Abbreviation;
            }
            if (r.SaberRating != null)
            {
                SaberRating = r.SaberRating.ToString();
                SaberRatingAuth = r.SaberRating.Authority.Abbreviation;
            }

            if (r.Club1 != null)
            {

                ClubName = r.Club1.Name;
                ClubAbbr = r.Club1.Abbreviation;
                ClubMemNum = r.Club1.MemberNum;
            }
            if (r.Division != null)
            {

                DivName = r.Division.Name;
                DivAuthAbbr = r.Division.AuthDivAbbr;
            }
            if (r.Country != null)
            {
                // Edit for special handling for AIN fencer as Country.
                Country = r.Country.Abbreviation;
                // When the country abbreviation is AIN and the person has a non-empty TrueCountry,
                // that value replaces it; an empty TrueCountry keeps AIN.
                if ((Country == "AIN") && (!string.IsNullOrEmpty(r.Person.TrueCountry)))
                {
                    Country = r.Person.TrueCountry;
                }
            }
            // The membership is looked up by the authority abbreviation from authData, so only
            // that authority's number is sent, together with the membership's own authority
            // abbreviation.
            Membership m = r.Person.GetMembership(authData.AuthAbbr);
            if (m != null)
            {
                MemberNum = m.MemberNum;
                MemberNumAuth = m.Authority.Abbreviation;
            }
        }

        #region Public properties (DTO fields)
        public int RefereeVersion { get; }

        // Person Related DTO fields
        public string LastName { get; }

        public string FirstName { get; }

        public string MiddleName { get; }

        public string Suffix { get; }

        public string NickName { get; }

        public string MemberNum { get; }

        public string MemberNumAuth { get; }

        // Rating Related DTO fields
        public string FoilRating { get; }

        public string FoilRatingAuth { get; }

        public string EpeeRating { get; }

        public string EpeeRatingAuth { get; }

        public string SaberRating { get; }

        public string SaberRatingAuth { get; }

        // FTEntity Related DTO fields
        public string ClubName { get; }

        public string ClubAbbr { get; }

        public string ClubMemNum { get; }

        public string DivName { get; }

        public string DivAuthAbbr { get; }

        public string Country { get; }
        #endregion
    }
}
