using System;
using System.Linq;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO {
	/// <summary>
	/// Base DTO class for the <see cref="PoolBout"/> and <see cref="EliminationBout"/> classes.
	/// Used to transmit data in a Referee-Friendly format.
	/// </summary>
	public abstract class RefUseBout {

		/// <summary>
		/// <see cref="FTEntity.Guid"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ID { get; private set; }

		/// <summary>
		/// For display purposes and bout discrimination
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int BoutNum { get; private set; }

		/// <summary>
		/// <see cref="PoolData.StripNum"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Strip { get; private set; }

		/// <summary>
		/// Bout time,  expressed as a string in App form: hh:mm
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Time { get; private set; }

		/// <summary>
		/// <see cref="PoolData.AllCompetitors"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorRightID { get; private set; }

		/// <summary>
		/// As <see cref="RefUseCompetitor.Name"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorRightName { get; private set; }
		
		/// <summary>
		/// Abbreviation for country of competitor
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorRightCountry { get; private set; }

		/// <summary>
		/// <see cref="RefUseCompetitor.Notes"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public RefUseNote[] CompetitorRightNotes { get; private set; }

		/// <summary>
		/// Same semantics as <see cref="CompetitorRightID"/> but for a different competitor
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorLeftID { get; private set; }

		/// <summary>
		/// Same semantics as <see cref="CompetitorRightName"/>> but for a different competitor
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorLeftName { get; private set; }

		/// <summary>
		/// Abbreviation for country of competitor
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string CompetitorLeftCountry { get; private set; }

		/// <summary>
		/// <see cref="RefUseCompetitor.Notes"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public RefUseNote[] CompetitorLeftNotes { get; private set; }

		/// <summary>
		/// All video appeals associated with this bout
		/// </summary>
		[System.Runtime.Serialization.DataMember] public BoutVideoAppealDTO[] VideoAppeals { get; protected set; }

		/// <summary>
		/// All penalty cards associated with this bout
		/// </summary>
		[System.Runtime.Serialization.DataMember] public PenaltyCardDTO[] PenaltyCards { get; protected set; }

		/// <summary>
		/// Right-side arguments come before left-side ones throughout this signature. Derived
		/// constructors must keep that order, or the sides are swapped silently.
		/// </summary>
		protected RefUseBout(Bout bout, int boutNum, string strip, DateTime? time, string idRight, string idLeft, string nameRight, string nameLeft, string countryRight, string countryLeft, RefUseNote[] notesRight, RefUseNote[] notesLeft) {
			ID = bout.Guid.ToString("N");
			BoutNum = boutNum;
			Strip = strip;
			// Null when no time is given, not an empty string. "HH" is 24-hour, so 2:05 PM becomes
			// "14:05". The ':' takes the current culture's time separator.
			Time = time?.ToString("HH:mm");
			CompetitorRightID = idRight;
			CompetitorRightName = nameRight;
			CompetitorRightCountry = countryRight;
			CompetitorRightNotes = notesRight;
			CompetitorLeftID = idLeft;
			CompetitorLeftName = nameLeft;
			CompetitorLeftCountry = countryLeft;
			CompetitorLeftNotes = notesLeft;

			// VideoAppeals and Cards must be non-null, and an empty collection yields an empty
			// array. Both are snapshots taken at construction.
			VideoAppeals = bout.VideoAppeals.Select(b => new BoutVideoAppealDTO(b)).ToArray();
			PenaltyCards = bout.Cards.Select(c => new PenaltyCardDTO(c)).ToArray();
		}
	}
}
