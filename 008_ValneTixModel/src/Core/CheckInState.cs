/*
 * Declares the three check-in states: Absent, CheckedIn and Scratched.
 */
namespace ValneTix.Model.Core
{
	public enum CheckInState { Absent, CheckedIn, Scratched }
}
