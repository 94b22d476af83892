/*
 * Carries a check-in request body for data-contract deserialization: a member number, a source
 * name, and three switches for the birthdate check, the payment check and inverse payment.
 */
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "CheckInRequest", Namespace = "http://www.valnetix.com")]
    public class CheckInRequestDTO
    {
        [DataMember] public string MemberNum { get; set; }
        [DataMember] public string SourceName { get; set; }
        [DataMember] public bool SkipBirthdateCheck { get; set; }
        [DataMember] public bool DoPaymentCheck { get; set; }
        [DataMember] public bool InversePayment { get; set; }
    }
}
