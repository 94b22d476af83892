/*
 * Enumerates seven card values: Yellow, Red, Black, their P-prefixed forms, and G3Red.
 */
namespace ValneTix.Model.Core
{
	public enum CardType
	{
		Yellow, Red, Black,
		PYellow, PRed, PBlack, G3Red
	}
}
