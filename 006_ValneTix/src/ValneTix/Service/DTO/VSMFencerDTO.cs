/*
 * Builds a serializable fencer record from a competitor by visiting it. An individual fills every
 * field from the fencer, membership, first club and country, while a team fills nothing.
 * VSMPoolFencerDTO extends it with a pool position.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "VSMFencerDTO", Namespace = "http://www.valnetix.example")]
    public class VSMFencerDTO : ICompetitorVisitor
    {
        #region Data Members
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public string MemberNum { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string ClubMemberNum { get; set; }
        [DataMember]
        public string ClubName { get; set; }
        [DataMember]
        public string ClubAbbr { get; set; }
        [DataMember]
        public string CountryAbbr { get; set; }
        [DataMember]
        public string WDXStatus { get; set; }
        [DataMember]
        public bool IsLeftHanded { get; set; }
        #endregion

        /// <summary>
        /// Parameterless form, which VSMPoolFencerDTO's own parameterless constructor chains to.
        /// </summary>
        [UsedImplicitly]
        public VSMFencerDTO()
        {
        }

        /// <summary>
        /// Fields are set only inside the visit callback. VisitTeam sets nothing, so a team leaves
        /// every property at its default: null strings and false.
        /// </summary>
        public VSMFencerDTO(Competitor c)
        {
            c.AcceptVisitor(this);
        }

        #region Visitor implementation
        public object VisitIndividual(Individual ind, params object[] args)
        {
            ID = ind.ID;
            FirstName = ind.Fencer.FirstName;
            MiddleName = ind.Fencer.MiddleName;
            LastName = ind.Fencer.LastName;
            // Always empty here, because no competitor data feeds it.
            WDXStatus = "";
            IsLeftHanded = ind.Fencer.IsLeftHanded;
            // A missing membership, club or country gives empty strings, not nulls, in the
            // matching fields.
            if (ind.Membership != null)
            {
                MemberNum = ind.Membership.MemberNum;
            }
            else
            {
                MemberNum = "";
            }
            // Only Club1 is read, and its name, short name and member number fill the three club
            // fields together.
            if (ind.Club1 != null)
            {
                ClubName = ind.Club1.Name;
                ClubAbbr = ind.Club1.ShortName;
                ClubMemberNum = ind.Club1.MemberNum;
            }
            else
            {
                ClubName = "";
                ClubAbbr = "";
                ClubMemberNum = "";
            }
            CountryAbbr = ind.Country != null ? ind.Country.Abbreviation : "";
            return null;
        }

        public object VisitTeam(Team t, params object[] args)
        {
            return null;
        }

        #endregion
    }
}
