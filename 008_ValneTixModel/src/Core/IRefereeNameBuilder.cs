namespace ValneTix.Model.Core
{
	/// <summary>
	/// Builds the names shown for referees; the companion of ICompetitorNameBuilder.
	/// </summary>
	public interface IRefereeNameBuilder
	{
		string BuildShort(Referee r);
	}
}
