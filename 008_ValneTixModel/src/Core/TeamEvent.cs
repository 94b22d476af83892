using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Common;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	///<summary><c>Model</c> class for fencing team events.</summary>
	///<remarks>
	/// <para>This class implements <see cref="FencingEvent"/> and adds the concept of a list of competitors.</para>
	///
	/// <para><see cref="Core.TeamEvent"/> objects are always mapped to the "TeamEvent" table.</para>
	///</remarks>
	///
	///<seealso cref="IndividualEvent"/>
	public class TeamEvent : FencingEvent
	{
		#region Fields
		private ISet<Team> m_teams = new HashSet<Team>();
		/// <summary>
		/// Relay is the default, and it stays so when the parameterless constructor is used.
		/// </summary>
		private TeamType m_teamType = Core.TeamType.Relay;
		private bool? m_b6WeaponMenFirst;
		#endregion

		#region Constructors

		///<summary>Constructs a new team event with default properties.</summary>
		///  
		///<remarks><para>This constructor is used by Nhibernate and shouldn't be used by anything else. Instead,
		///use the regular constructor.</para>
		///</remarks>
		///
		///<seealso cref="TeamEvent(Tournament, Authority, TeamType, System.Guid)"/>
		[UsedImplicitly]
		protected TeamEvent()
		{
		}

		///<summary>Constructs a new team event with default properties.</summary>
		///
		///<param name="t">The <see cref="Tournament"/> that owns the event.</param>
		///<param name="auth">The <see cref="Authority"/> defining the event.</param>
		///<param name="tt">The type of team event. <see cref="Model.Core.TeamType.None"/> is not allowed.</param>
		///
		///<exception cref="ArgumentNullException">If <paramref name="t"/> is null.</exception>
		public TeamEvent(Tournament t, Authority auth, TeamType tt) : base(t, auth, Guid.NewGuid())
		{
			m_teamType = tt;
		}

		///<overloads>Constructs a new team event with default properties.</overloads>
		///
		///<param name="t">The <see cref="Tournament"/> that owns the event.</param>
		///<param name="auth">The <see cref="Authority"/> defining the event.</param>
		///<param name="tt">The type of team event. <see cref="Model.Core.TeamType.None"/> is not allowed.</param>
		///<param name="guid">The identifier for the event</param>
		///
		///<exception cref="ArgumentNullException">If <paramref name="t"/> is null.</exception>
		public TeamEvent(Tournament t, Authority auth, TeamType tt, Guid guid) : base(t, auth, guid)
		{
			m_teamType = tt;
		}
		#endregion

		///<summary>Visits this instance with the provided visitor.</summary>
		///<param name="visitor">The visitor.</param>
		///<param name="args">Additional arguments.</param>
		///<returns>Any value that <paramref name="visitor"/> returns.</returns>
		///<exception cref="ArgumentNullException"><paramref name="visitor"/> is null.</exception>
		public override object AcceptVisitor(IEventVisitor visitor, params object[] args)
		{
			return visitor.VisitTeamEvent(this, args);
		}

		///<summary>
		///<para>Gets the type of a team event.</para>
		///</summary>
		///<value>
		/// <para>Always <see cref="Model.Core.EventType.Team"/>.</para>
		///</value>
		public override EventType Type
		{
			get
			{
				return EventType.Team;
			}
		}

		///<summary>
		///<para>Gets the type of team for this event.</para>
		///</summary>
		///<value>
		/// <para>Default value is <see cref="Model.Core.TeamType.Relay"/>.</para>
		///</value>
		public override TeamType TeamType
		{
			get
			{
				return m_teamType;
			}
		}

		///<overloads>
		///<para>Gets all the competitors (included those that have scratched).</para>
		///</overloads>
		///
		///<summary>
		///<para>Gets all the competitors (including those that have scratched).</para>
		///</summary>
		///<value>An enumeration of <see cref="Team"/>.</value>
		public override IEnumerable<Competitor> AllCompetitors
		{
			get
			{
				return m_teams;
			}
		}

		public virtual IEnumerable<Team> AllTeams
		{
			get
			{
				return m_teams;
			}
		}

		///<summary>Determines wheather or not the sixth weapon fencers are bumped to the front of the round.</summary>
		public override bool? SixWeaponMenFirst
		{
			get
			{
				return m_b6WeaponMenFirst;
			}
			set
			{
				// Nullable comparison, so a change between null and a value also counts.
				bool? b = m_b6WeaponMenFirst;
				if(b != value)
				{
					m_b6WeaponMenFirst = value;
					RecordChange(false);
				}
			}
		}

		#region Team-specific Methods
		///<summary>Adds a team to the event.</summary>
		///<param name="t"><see cref="Team"/> to add.</param>
		///<param name="state">Check-in state of the team.</param>
		///<param name="bSnapshot">If <c>true</c>, take a snapshot of the team.</param>
		public virtual void AddTeam(Team t, CheckInState state, bool bSnapshot)
		{
			// The team is added only once, but its check-in state is set and a change is recorded
			// even when it was already present.
			if (!m_teams.Contains(t))
				m_teams.Add(t);

			t.CheckInState = state;
			RecordChange();
			if (bSnapshot)
				t.Snapshot(false);
		}

		///<summary>
		///<para>Removes a <see cref="Team"/> from the event.</para>
		///</summary>
		///<param name="t">Team to remove.</param>
		///
		///<exception cref="ArgumentNullException"><paramref name="t"/> is null.</exception>
		public virtual void RemoveCompetitor(Team t)
		{
			// Only scratched teams are removed; any other state makes this a no-op.
			if (t.CheckInState == CheckInState.Scratched)
			{
				m_teams.Remove(t);
				foreach (var r in Rounds)
					r.RemoveSeed(t);

				RecordChange();
				++CompetitorVersion;
				foreach (var team in m_teams)
					team.RecordChange();
				IoC.Resolve<ICompetitorRepository>().Remove(t);
			}
		}


		public override void ReplaceFIECompetitors(List<Person> newFencers, List<FIETeam> newTeams)
		{
			//scrap all the old teams. 
			
			foreach (var t in new List<Team>(m_teams))
			{
				t.CheckInState = CheckInState.Scratched;
				RemoveCompetitor(t);
			}

			foreach (var FTeam in newTeams)
			{
				//create a new team for this team in the database
				var li = new Team(this);
				// Falls back to the FIE ID when the team has no name.
				li.Name = String.IsNullOrEmpty(FTeam.Name) ? FTeam.ID : FTeam.Name;
				li.TeamRank = FTeam.Rank;
				li.SetCountry(FTeam.Country);
				li.TrueCountry = FTeam.TrueCountry;

				//there must be a better way of doing this, but what is it? this seems cumbersome, but there doesn't seem any way around it.
				foreach (var fid in FTeam.MemberNums)
				{
					// With null newFencers, the teams are created with no members.
					if (newFencers != null)
					{
						foreach (var per in newFencers)
						{
							foreach (var mem in per.Memberships)
							{
								// A person matches by membership number under this event's
								// authority.
								if (mem.Authority == Authority && mem.MemberNum == fid)
								{
									//if this person isn't already a fencer in this team member list, then add the fencer.
									if (li.TeamMembers.All(ef => ef.Fencer != per))
										li.AddFencer(per);

									//set the weapon of the team member if it was found
									var ef = li.FindTeamMember(per);
									if (ef == null)
										break;

									ef.WeaponOrReserve = FTeam.GetMemberWeapon(fid);
									// This break leaves only the membership loop, so the remaining
									// persons are still scanned for the same number.
									break;
								}
							}
						}
					}
				}
				// Every rebuilt team starts Absent and is snapshotted.
				AddTeam(li, CheckInState.Absent, true);
			}


		}
		#endregion

		#region Overridden Methods
		///<overloads>
		///<para>Finds out whether or not a person is in the event.</para>
		///</overloads>
		///
		///<summary>
		///<para>Tells whether or not a person is involved in the event. For IndividualEvent,
		///this returns the same result as PersonInEvent(), for TeamEvents, any team
		///that the fencer is on.</para>
		///</summary>
		///<param name="f">The Person object.</param>
		///<returns>Whether or not the person is in the event.</returns>
		public override bool IsFencerInEvent(Person f)
		{
			// Scratched teams are skipped.
			foreach (Team t in AbsentAndCheckedInCompetitors)
			{
				if (t.FindTeamMember(f) != null)
					return true;
			}

			return false;
		}

		///<overloads>
		///<para>Find out if a fencer participated in a team event.</para>
		///</overloads>
		///
		///<summary>
		///<para>Find out if a fencer participated in a team event.</para>
		///</summary>
		///<param name="f">The fencer to check.</param>
		///<returns>Whether or not the fencer participated in the event.</returns>
		public override bool DidTeamFencerFence(EventFencer f)
		{
			foreach (Round r in Rounds)
			{
				if (r.DidTeamFencerFence(f))
					return true;
			}

			return false;
		}

		///<summary>
		///<para>Gets the final results of the event.</para>
		///</summary>
		///<param name="mix">The <see cref="GenderMix"/> results to return</param>
		///<returns>An enumeration of <see cref="FinalResult"/>.</returns>
		public override IEnumerable<FinalResult> GetFinalResults(GenderMix mix)
		{
			if (!IsFinished) return null;
			Round last_round = Rounds.Last();
			if (last_round.RoundType != RoundType.Results) return null;
			return ((ResultsRound)last_round).GetTeamResults();
		}

		
		
		///<summary>The classification of the event, for people holding classification.</summary>
		public override string EventClassification { get { return String.Empty; } }

		///<summary>The minimum size for a pool.</summary>
		public override int PoolMinSize 
		{
			get
			{
				return 2;
			}
		}
		///<summary>The maximum score for pools.</summary>
		public override int PoolMaxScore
		{
			get
			{
				return 45;
			}
		}

		public override bool CanMobileSetupTeams
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the maximum amount of fencers that can be in a team, including reserves.
		/// </summary>
		public override int MaxTeamMembers
		{
			get
			{
				// Authority-specific limits are checked before the team-type table.
				if (ParentTournament.Authority.Abbreviation == "EVFC" && m_teamType == Core.TeamType.Relay)
					return 5;

				if (ParentTournament.Authority.Abbreviation == "FIE" && FIEEventType == Core.FIEEventType.WorldChampionships && AgeLimit != null)
				{
					if (AgeLimit.Abbreviation == "VETRN" || AgeLimit.Abbreviation == "GRVET")
						return 5;
				}

				switch (m_teamType)
				{
					case Core.TeamType.ABC:
						return 100;
					case Core.TeamType.MixedGender:
						return 6;
					case Core.TeamType.DiscreteBout:
						return 5;
					case Core.TeamType.VetWorlds:
						return 6;
					case Core.TeamType.SixWeapon:
						return 8;
				}

				// Relay and any type not listed fall through to 4.
				return 4;
			}
		}
		#endregion

		public override string GetUsfaEventCode()
		{
			var sb = new StringBuilder();

			// Any abbreviation not listed returns an empty string rather than a partial code; Y14,
			// Mixed, Foil gives "14TMXF".
			if(AgeLimit == null || AgeLimit.Abbreviation == "SR")
				sb.Append("STM");
			else if (AgeLimit.Abbreviation == "CDT" || AgeLimit.Abbreviation == "U16")
				sb.Append("CTM");
			else if (AgeLimit.Abbreviation == "JR" || AgeLimit.Abbreviation == "U19")
				sb.Append("JTM");
			else if (AgeLimit.Abbreviation.StartsWith("V", StringComparison.Ordinal))
				sb.Append("VTM");
			else if (AgeLimit.Abbreviation == "Y14")
				sb.Append("14TM");
			else if (AgeLimit.Abbreviation == "Y10")
				sb.Append("10TM");
			else
				return string.Empty;


			if (GenderMix == GenderMix.Mixed)
				sb.Append("X");
			else
				sb.Append(GenderMix.ToString()[0]);
			sb.Append((Weapon.ToString())[0]);

			return sb.ToString().ToUpper();
		}

		public override string GetAuthIndependentEventCode()
		{
			return GetUsfaEventCode(); // Should be the same.
		}

		public override void SetSeedStrategy(SeedStrategy ss)
		{
			base.SetSeedStrategy(ss);

			// Points and rank are zeroed before the snapshot, so values derived under the old
			// strategy are not carried over.
			foreach (Team t in m_teams)
			{
				// Require re-snapshot of this team.
				t.TeamPoints = 0.0f;
				t.TeamRank = 0.0f;
				t.Snapshot(false);
			}
		}
	}
}
