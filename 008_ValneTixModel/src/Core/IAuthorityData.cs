/*
 * Read-only authority settings: abbreviations, the referee and weapon rating factories, and
 * switches for divisions, AskFred and FIE rules.
 */
namespace ValneTix.Model.Core
{
	public interface IAuthorityData
	{
		string AuthAbbr { get; }
		IRefRatingFactory RefRatingFactory { get; }
		IWeaponRatingFactory WeaponRatingFactory { get; }
		string DefaultAgeAbbr { get; }
		bool HasDivisions { get; }
		bool ShowAskFred { get; }
		bool UseFIERules { get; }
	}
}
