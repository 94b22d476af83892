using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO {
	
	/// <summary>
	/// Built in two steps. The constructor fills the side-neutral fields, then AcceptVisitor fills
	/// Name, Notes and, for teams, Captain. Until a visit, Name is null.
	/// </summary>
	public class RefUseCompetitor : ICompetitorVisitor {
		/// <summary>
		/// <see cref="FTEntity.Guid"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ID { get; private set; }

		/// <summary>
		/// Individuals: first initial for first name + last name, with accent marks; teams: <see cref="Team.Name"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Name { get; private set; }

		/// <summary>
		/// For display purposes only -- the ref app doesn't care about this
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int Position { get; private set; }

		/// <summary>
		/// For display purposes only -- the ref app doesn't care about this
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ClubName { get; private set; }

		/// <summary>
		/// For display purposes only -- the ref app doesn't care about this
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Country { get; private set; }

		/// <summary>
		/// Ignored for individuals;
		/// name of team captain in LastName,FirstName format for teams
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Captain { get; private set; }

		/// <summary>
		/// Null for teams, and for individuals whose event returns no notes list.
		/// </summary>
		[System.Runtime.Serialization.DataMember] public RefUseNote[] Notes { get; private set; }

		/// <summary>
		/// pos is taken as given. RefUsePool passes a 1-based count of active competitors.
		/// </summary>
		public RefUseCompetitor(Competitor c, int pos) {
			ID = c.Guid.ToString("N");
			
			Position = pos;
			ClubName = c.Club1?.Name ?? "";
			Country = c.Country?.Abbreviation ?? "";
		}

		/// <summary>
		/// The return value carries nothing, since results are written to this object. Captain
		/// stays null for individuals.
		/// </summary>
		public object VisitIndividual(Individual ind, params object[] args) {
			Name = PersonNameBuilder.BuildShort(ind.Fencer);
			List<AthleteNote> notes = ind.ParentBaseEvent.GetAthleteNotes(ind.Fencer);
			// A null list leaves Notes null rather than an empty array.
			if (notes != null) {
				Notes = notes.Select(n => new RefUseNote(n.Note, n.Type)).ToArray();
			}
			return null;
		}

		public object VisitTeam(Team t,params object[] args) {
			Name = t.Name;
			Captain = t.Captain ?? "";
			return null;
		}
	}
}
