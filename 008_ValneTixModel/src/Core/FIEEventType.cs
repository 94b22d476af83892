namespace ValneTix.Model.Core
{
	/// <summary>
	/// Synced to ResultValidation.FIE_Event_Type in the ORIS database
	/// </summary>
	public enum FIEEventType
	{
		/// <summary>
		/// None marks an event with no FIE classification.
		/// </summary>
		None,
		WorldCup,
		Satellite,
		GrandPrix,
		WorldChampionships,
		ZonalChampionships,
		OlympicGames,
		EuropeanCadetCircuit,
		EuropeanU23Circuit,
		AsianCadetCircuit,
		EuropeanU14Circuit,
		Youth,
		U17Worlds
	}
}
