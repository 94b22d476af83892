/*
 * Defines the outcomes a check-in request can report, serialized by data contract under the name
 * CheckInStatus; every value carries EnumMember, so each travels by its member name.
 */
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "CheckInStatus", Namespace = "http://www.valnetix.example")]
    public enum CheckInStatusDTO
    {
        [EnumMember]
        MemberNotFound,
        [EnumMember]
        NoEventsToday,
        [EnumMember]
        RegistrationClosed,
        [EnumMember]
        CheckedIn,
        [EnumMember]
        AlreadyCheckedIn,
        [EnumMember]
        MembershipIssue,
        [EnumMember]
        OtherIssue,
        [EnumMember]
        BirthdateIssue,
        [EnumMember]
        PaymenteIssue
    }
}
