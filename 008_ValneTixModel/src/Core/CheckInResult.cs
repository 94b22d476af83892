namespace ValneTix.Model.Core
{
	/// <summary>
	/// Check-in outcomes reported to users; MemberNotFound is the first value.
	/// </summary>
	public enum CheckInResult
	{
		// see CheckInHelper.GetEligibleEventsAndCheckInState for descriptions
		// look at UserControlFastCheckIn and FastCheckInViewModel for how
		// these status values are reported to users
		MemberNotFound,
		NoEventsToday,
		RegistrationClosed,
		CheckedIn,
		AlreadyCheckedIn,
		MembershipIssue,
		NotePresent,
		Scratched,
		BirthdateIssue,
		PaymentIssue
	}
}
