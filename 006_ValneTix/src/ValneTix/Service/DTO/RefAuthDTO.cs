using System;
using ValneTix.Model.Core;
using System.Runtime.Serialization;
using System.Text;

namespace ValneTix.Service.DTO {
	
	/// <summary>
	/// Container for ref data that ValneTix will pass to a ref display device to verify that they are who they say they are
	/// and allow the ref app to associate web service queries with their data, via the Handshake
	/// </summary>
	[DataContract( Name="AuthenticatedReferee", Namespace="http://www.valnetix.com")]
	public class RefAuthDTO {

		/// <summary>
		/// Unique token to associate a ref display device with its user,  globally unique for all time
		/// <remarks>
		/// Built as: Tournament.GUID||Referee.GUID encoded in base64 using default codepage
		/// </remarks>
		/// </summary>
		[DataMember] public string AuthToken { get; private set; }

		/// <summary>
		/// <see cref="Tournament.Name"/>
		/// </summary>
		[DataMember] public string TournamentName { get; private set; } 

		/// <summary>
		/// <see cref="Tournament.City"/>
		/// </summary>
		[DataMember] public string City { get; private set; }

		/// <summary>
		/// <see cref="Tournament.State"/>
		/// </summary>
		[DataMember] public string State { get; private set; }
		
		/// <summary>
		/// Abbreviation of tournament's <see cref="Tournament.Country"/>
		/// </summary>
		[DataMember] public string Country { get; private set; }
		
		/// <summary>
		/// <see cref="Tournament.Venue"/>
		/// </summary>
		[DataMember] public string Venue { get; private set; }

		/// <summary>
		/// <see cref="Tournament.StartDate"/>
		/// </summary>
		[DataMember] public DateTime StartDate { get; private set; }

		/// <summary>
		/// <see cref="Tournament.EndDate"/>
		/// </summary>
		[DataMember] public DateTime EndDate { get; private set; }

		/// <summary>
		/// <see cref="Referee.Person"/>
		/// </summary>
		[DataMember] public string RefName { get; private set; }


		/// <summary>
		/// <see cref="Referee.Club1"/>
		/// </summary>
		[DataMember] public string RefClub { get; private set; }

		/// <summary>
		/// Abbreviation of referee's <see cref="Referee.Country"/>
		/// </summary>
		[DataMember] public string RefCountry { get; private set; }

		public RefAuthDTO(Tournament t, Referee r) {
			// The "N" format gives 32 hex digits with no hyphens, so this string is always 32 + 2
			// + 32 = 66 characters, all ASCII.
			string prevalConcat = t.Guid.ToString("N") + "||" + r.Guid.ToString("N");
			// Being ASCII, the 66 characters become 66 bytes in any ASCII-compatible default
			// encoding, and Base64 turns them into 4 × 22 = 88 characters. Changing the GUID
			// format or the separator changes every token issued.
			string authToken = Convert.ToBase64String(Encoding.Default.GetBytes(prevalConcat));
			AuthToken = authToken;

			TournamentName = t.Name;
			City = t.City;
			State = t.State;
			// A missing country, club or referee country becomes an empty string. Name, City,
			// State and Venue are copied as they are, null included.
			Country = t.Country != null ? t.Country.Abbreviation :  "";
			Venue = t.Venue;
			StartDate = t.StartDate;
			EndDate = t.EndDate;

			// Uses the full name builder, while pool competitor names use BuildShort.
			RefName = PersonNameBuilder.Build(r.Person);
			RefClub = r.Club1 != null ? r.Club1.Name : "";
			RefCountry = r.Country != null ? r.Country.Abbreviation : "";
		}
	}
}
