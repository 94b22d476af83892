/*
 * Turns an elimination bout and its team match into referee-facing DTOs. RefUseElimBout hands the
 * shared bout fields to RefUseBout, then adds seeds from the current and first rounds, table data
 * and up to four referees. For team bouts it builds a RefUseTeamMatch, which in turn builds one
 * RefUseTeamMember per team member and one RefUseTeamEncounter per encounter. The one side flag
 * taken from the bout is handed to the match and to each encounter, so rosters and encounter
 * fencers are mirrored together. RefUseTeamEncounterPost is a separate settable shape that holds
 * only encounter number, fencer IDs and scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO {
	public class RefUseElimBout : RefUseBout {

		/// <summary>
		/// Competitor's position in ranking,  1-based index
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PositionSeedRight { get; private set; }

		/// <summary>
		/// Competitor's position in ranking,  1-based index
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PositionSeedLeft { get; private set; }

		/// <summary>
		/// Seeding for right fencer within elim table
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int CompetitorSeedRight { get; private set; }

		/// <summary>
		/// Seeding for left fencer within elim table
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int CompetitorSeedLeft { get; private set; }

		/// <summary>
		/// Initial seeding R,
		/// as <see cref="EliminationCompetitor.InitialSeed"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int InitialSeedRight { get; private set; }
		
		/// <summary>
		/// Initial seeding L,
		/// as <see cref="EliminationCompetitor.InitialSeed"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int InitialSeedLeft { get; private set; }

		/// <summary>
		/// One of f,p,s,t
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string TableName { get; private set; }

		/// <summary>
		/// Size of bracket, in competitors
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int TableSize { get; private set; }

		/// <summary>
		/// Max number of bouts resolvable in elim table even considering byes
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int NumBoutsInTable { get; private set; }

		/// <summary>
		/// <see cref="PoolData.Referee1"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string RefID { get; private set; }

		/// <summary>
		/// <see cref="PoolData.Referee1"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string RefName { get; private set; }

		/// <summary>
		/// Abbreviation for country of referee
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string RefCountry { get; private set; }

		[System.Runtime.Serialization.DataMember] public string VideoRefID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string VideoRefName { get; private set; }
		[System.Runtime.Serialization.DataMember] public string VideoRefCountry { get; private set; }

		[System.Runtime.Serialization.DataMember] public string AssistRef1ID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string AssistRef1Name { get; private set; }
		[System.Runtime.Serialization.DataMember] public string AssistRef1Country { get; private set; }

		[System.Runtime.Serialization.DataMember] public string AssistRef2ID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string AssistRef2Name { get; private set; }
		[System.Runtime.Serialization.DataMember] public string AssistRef2Country { get; private set; }

		[System.Runtime.Serialization.DataMember] public RefUseTeamMatch TeamMatch { get; private set; }

		/// <summary>
		/// Takes left before right, but the base constructor wants right-side values first, so
		/// every pair is reordered in the call. The 0-based BoutIndex becomes a 1-based bout
		/// number, so index 0 shows as bout 1. A competitor without a country passes a null
		/// abbreviation through.
		/// </summary>
		public RefUseElimBout(EliminationBout bout, Competitor left, Competitor right, bool leftyOnRight, string nameLeft, string nameRight, RefUseNote[] notesLeft, RefUseNote[] notesRight) :
			base(bout, bout.BoutIndex + 1, bout.StripNum, bout.StartTime, right.Guid.ToString("N"), left.Guid.ToString("N"), nameRight, nameLeft, right.Country?.Abbreviation, left.Country?.Abbreviation, notesRight, notesLeft) {

			// Position seeds come from the bout's own round and initial seeds from the event's
			// first round. Rounds.First() throws if the event has no rounds.
			Round round = bout.ParentRound;
			Round firstRound = round.ParentEvent.Rounds.First();
			PositionSeedRight = round.GetSeed(right).Value;
			PositionSeedLeft = round.GetSeed(left).Value;
			// A side gets InherentSeedTop only when it is the bout's Competitor1, otherwise
			// InherentSeedBottom. For example, with right == Competitor1, right gets the top seed
			// and left the bottom.
			CompetitorSeedRight = right == bout.Competitor1 ? bout.InherentSeedTop : bout.InherentSeedBottom;
			CompetitorSeedLeft = left == bout.Competitor1 ? bout.InherentSeedTop : bout.InherentSeedBottom;
			InitialSeedRight = firstRound.GetSeed(right).Value;
			InitialSeedLeft = firstRound.GetSeed(left).Value;

			// Table name, size and bout count are all read from the bout's parent table.
			TableName = TreeTableNameBuilder.GetShortTableName(bout.ParentTable);
			TableSize = bout.ParentTable.TableSize;
			NumBoutsInTable = bout.ParentTable.NumBouts;

			// Referee2 holds the video referee, Referee3 and Referee4 the assistants.
			if (bout.Referee1 != null) {
				// Each referee block is independent. A missing referee leaves its ID, name and
				// country null, and a referee without a country leaves only the country null.
				RefID = bout.Referee1.Guid.ToString("N");
				RefName = PersonNameBuilder.Build(bout.Referee1.Person);
				RefCountry = bout.Referee1.Country?.Abbreviation;
			}
			if (bout.Referee2 != null) {
				VideoRefID = bout.Referee2.Guid.ToString("N");
				VideoRefName = PersonNameBuilder.Build(bout.Referee2.Person);
				VideoRefCountry = bout.Referee2.Country?.Abbreviation;
			}
			if (bout.Referee3 != null) {
				AssistRef1ID = bout.Referee3.Guid.ToString("N");
				AssistRef1Name = PersonNameBuilder.Build(bout.Referee3.Person);
				AssistRef1Country = bout.Referee3.Country?.Abbreviation;
			}
			if (bout.Referee4 != null) {
				AssistRef2ID = bout.Referee4.Guid.ToString("N");
				AssistRef2Name = PersonNameBuilder.Build(bout.Referee4.Person);
				AssistRef2Country = bout.Referee4.Country?.Abbreviation;
			}

			// The match's left team is the bout's first competitor, so a lefty on the right swaps it.
			if (bout.ITeamMatch != null) {
				// TeamMatch stays null for bouts without a team match. leftyOnRight is forwarded
				// as the swap flag.
				TeamMatch = new RefUseTeamMatch(bout.ITeamMatch, leftyOnRight);
			}
		}
	}

	/// <summary>
	/// Lists both teams' members with their captains, and every encounter, mirrored left to right
	/// when the bout's sides were swapped.
	/// </summary>
	public class RefUseTeamMatch {

		[System.Runtime.Serialization.DataMember] public RefUseTeamMember[] LeftTeamMembers { get; private set; }
		[System.Runtime.Serialization.DataMember] public string LeftCaptain { get; private set; }

		[System.Runtime.Serialization.DataMember] public RefUseTeamMember[] RightTeamMembers { get; private set; }
		[System.Runtime.Serialization.DataMember] public string RightCaptain { get; private set; }

		[System.Runtime.Serialization.DataMember] public RefUseTeamEncounter[] Encounters { get; private set; }

		public RefUseTeamMatch(ITeamMatch match, bool bWasSwapped) {

			// When swapped, the match's TeamRight fills the Left fields and TeamLeft fills the
			// Right ones. A null captain becomes an empty string, and each member's position is
			// asked of the match, not of the team.
			if (bWasSwapped) {
				LeftCaptain = match.TeamRight.Captain ?? "";

				LeftTeamMembers = match.TeamRight.TeamMembers.Select(mem => 
					new RefUseTeamMember(mem, match.GetFencerPosition(mem))).ToArray();

				RightCaptain = match.TeamLeft.Captain ?? "";

				RightTeamMembers = match.TeamLeft.TeamMembers.Select(mem => 
					new RefUseTeamMember(mem, match.GetFencerPosition(mem))).ToArray();
			}
			else {
				LeftCaptain = match.TeamLeft.Captain ?? "";

				LeftTeamMembers = match.TeamLeft.TeamMembers.Select(mem =>
					new RefUseTeamMember(mem, match.GetFencerPosition(mem))).ToArray();

				RightCaptain = match.TeamRight.Captain ?? "";

				RightTeamMembers = match.TeamRight.TeamMembers.Select(mem =>
					new RefUseTeamMember(mem, match.GetFencerPosition(mem))).ToArray();
			}


			List<RefUseTeamEncounter> encounters = new List<RefUseTeamEncounter>();
			// Encounters are fetched by index from 0 to NumEncounters - 1 in order. Each is built
			// with the same flag, so its fencers sit on the same sides as the team rosters above.
			for (int i = 0; i < match.NumEncounters; i++) {
				encounters.Add(new RefUseTeamEncounter(match.GetEncounter(i), bWasSwapped));
			}
			Encounters = encounters.ToArray();

		}
	}

	/// <summary>
	/// One team member as the referee sees them: ID, full name, position label and athlete notes.
	/// </summary>
	public class RefUseTeamMember {
		[System.Runtime.Serialization.DataMember] public string ID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string Name { get; private set; }
		[System.Runtime.Serialization.DataMember] public string Position { get; private set; }
		[System.Runtime.Serialization.DataMember] public RefUseNote[] Notes { get; private set; }

		public RefUseTeamMember(EventFencer fen, int pos) {
			ID = fen.Guid.ToString("N");
			Name = PersonNameBuilder.Build(fen.Fencer);
			// Position 0 marks a reserve and is sent as "Res"; any other value is sent as its
			// number, so 3 becomes "3". Notes are looked up for this fencer on the event that owns
			// the fencer's competitor.
			Position = pos == 0 ? "Res" : pos.ToString();
			// ReSharper disable once PossibleNullReferenceException
			Notes = fen.ParentCompetitor.ParentBaseEvent.GetAthleteNotes(fen.Fencer).Select(n => new RefUseNote(n.Note, n.Type)).ToArray();
		}
	}

	/// <summary>
	/// One encounter of a team match, holding each displayed side's fencer, fencer number and
	/// score.
	/// </summary>
	public class RefUseTeamEncounter {

		[System.Runtime.Serialization.DataMember] public int EncounterNum { get; private set; }
		[System.Runtime.Serialization.DataMember] public string LeftFencerID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string LeftFencerName { get; private set; }
		[System.Runtime.Serialization.DataMember] public int LeftFencerNum { get; private set; }
		[System.Runtime.Serialization.DataMember] public int LeftFencerScore { get; private set; }
		[System.Runtime.Serialization.DataMember] public string RightFencerID { get; private set; }
		[System.Runtime.Serialization.DataMember] public string RightFencerName { get; private set; }
		[System.Runtime.Serialization.DataMember] public int RightFencerNum { get; private set; }
		[System.Runtime.Serialization.DataMember] public int RightFencerScore { get; private set; }
		
		[System.Runtime.Serialization.DataMember] public PenaltyCardDTO[] PenaltyCards { get; protected set; }

		public RefUseTeamEncounter(ITeamEncounter enc, bool bWasSwapped) {

			EncounterNum = enc.EncounterNum;
			// Cards are copied the same way in either orientation.
			PenaltyCards = enc.Cards.Select(c => new PenaltyCardDTO(c)).ToArray();

			// Swapped mirrors every field: the encounter's left fencer, number and score go to the
			// Right fields, so ScoreLeft 5 becomes RightFencerScore 5. An absent fencer leaves
			// that side's ID and name null, but its number and score are still copied.
			if (bWasSwapped) {
				if (enc.FencerLeft != null) {
					RightFencerID = enc.FencerLeft.Guid.ToString("N");
					RightFencerName = PersonNameBuilder.Build(enc.FencerLeft.Fencer);
				}
				RightFencerNum = enc.NumLeft;
				RightFencerScore = enc.ScoreLeft;
				if (enc.FencerRight != null) {
					LeftFencerID = enc.FencerRight.Guid.ToString("N");
					LeftFencerName = PersonNameBuilder.Build(enc.FencerRight.Fencer);
				}
				LeftFencerNum = enc.NumRight;
				LeftFencerScore = enc.ScoreRight;
			}
			else {
				if (enc.FencerLeft != null) {
					LeftFencerID = enc.FencerLeft.Guid.ToString("N");
					LeftFencerName = PersonNameBuilder.Build(enc.FencerLeft.Fencer);
				}
				LeftFencerNum = enc.NumLeft;
				LeftFencerScore = enc.ScoreLeft;
				if (enc.FencerRight != null) {
					RightFencerID = enc.FencerRight.Guid.ToString("N");
					RightFencerName = PersonNameBuilder.Build(enc.FencerRight.Fencer);
				}
				RightFencerNum = enc.NumRight;
				RightFencerScore = enc.ScoreRight;
			}
		}
	}
	/// <summary>
	/// Settable counterpart of RefUseTeamEncounter with only encounter number, fencer IDs and
	/// scores. It has no constructor, so it is filled property by property.
	/// </summary>
	public class RefUseTeamEncounterPost {
		[System.Runtime.Serialization.DataMember] public int EncounterNum { get; set; }
		[System.Runtime.Serialization.DataMember] public string LeftFencerID { get; set; }
		[System.Runtime.Serialization.DataMember] public int LeftFencerScore { get; set; }
		[System.Runtime.Serialization.DataMember] public string RightFencerID { get; set; }
		[System.Runtime.Serialization.DataMember] public int RightFencerScore { get; set; }
	}
}
