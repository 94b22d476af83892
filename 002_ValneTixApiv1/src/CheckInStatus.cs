/*
 * Outcomes a check-in call can report, from success to specific refusals.
 */
namespace ValneTix.Api.v1
{
	public enum CheckInStatus
	{
		MemberNotFound,
		NoEventsToday,
		RegistrationClosed,
		CheckedIn,
		AlreadyCheckedIn,
		MembershipIssue,
		OtherIssue,
		BirthdateIssue,
		PaymentIssue
	}
}
