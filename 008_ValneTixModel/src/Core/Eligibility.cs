/*
 * Lists Eligible plus nine ineligibility reasons covering gender, birthdate, age, rating, country
 * and division.
 */
namespace ValneTix.Model.Core
{
	public enum Eligibility
	{
		Eligible, WrongGender, BirthdateUnknown, TooYoung,
		TooOld, RatingTooHigh, RatingTooLow,
		InvalidRatingYear, Foreign, NoDivision
	}
}
