namespace ValneTix.Common
{
	/// <summary>
	/// Supplies display text for a string code.
	/// </summary>
	public interface IStringProvider
	{
		/// <summary>
		/// Nothing here defines the result for a code that has no text.
		/// </summary>
		string GetString(StringCode code);
	}
}
