using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Common;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	///<summary><c>Model</c> class for fencing individual events.</summary>
	///<remarks>
	/// <para>This class implements <see cref="FencingEvent"/> and adds the concept of a list of competitors.</para>
	///
	/// <para><see cref="Core.IndividualEvent"/> objects are always mapped to the "IndividualEvent" table.</para>
	///</remarks>
	///
	///<seealso cref="TeamEvent"/>
	public class IndividualEvent : FencingEvent
	{
		#region Fields
		/// <summary>
		/// An Individual appears at most once; AllCompetitors exposes this same set, scratched
		/// entries included.
		/// </summary>
		private ISet<Individual> m_individuals = new HashSet<Individual>();
		#endregion

		///<summary>Constructs a new individual event with default properties.</summary>
		///  
		///<remarks><para>This constructor is used by Nhibernate and shouldn't be used by anything else. Instead,
		///use the regular constructor.</para>
		///</remarks>
		///
		///<seealso cref="FencingEvent(Tournament, Authority, System.Guid)"/>
		[UsedImplicitly]
		public IndividualEvent()
		{
		}

		///<summary>Constructs a new individual event with default properties.</summary>
		///
		///<param name="t">The <see cref="Tournament"/> that owns the event.</param>
		///<param name="auth">The <see cref="Authority"/> defining the event.</param>
		///
		///<exception cref="ArgumentNullException">If <paramref name="t"/> is null.</exception>
		public IndividualEvent(Tournament t, Authority auth)
			: base(t, auth, Guid.NewGuid())
		{
		}

		///<overloads>Constructs a new individual event with default properties.</overloads>
		///
		///<param name="t">The <see cref="Tournament"/> that owns the event.</param>
		///<param name="auth">The <see cref="Authority"/> defining the event.</param>
		///<param name="guid">The identifier for the event</param>
		///
		///<exception cref="ArgumentNullException">If <paramref name="t"/> is null.</exception>
		public IndividualEvent(Tournament t, Authority auth, Guid guid)
			: base(t, auth, guid)
		{
		}

		///<summary>Visits this instance with the provided visitor.</summary>
		///<param name="visitor">The visitor.</param>
		///<param name="args">Additional arguments.</param>
		///<returns>Any value that <paramref name="visitor"/> returns.</returns>
		///<exception cref="ArgumentNullException"><paramref name="visitor"/> is null.</exception>
		public override object AcceptVisitor(IEventVisitor visitor, params object[] args)
		{
			return visitor.VisitIndividualEvent(this, args);
		}

		///<summary>
		///<para>Gets the type of an individual event.</para>
		///</summary>
		///<value>
		/// <para>Always <see cref="Model.Core.EventType.Individual"/>.</para>
		///</value>
		public override EventType Type
		{
			get
			{
				return EventType.Individual;
			}
		}

		///<summary>
		///<para>Gets the team type of an individual event.</para>
		///</summary>
		///<value>
		/// <para>Always <see cref="Model.Core.TeamType.None"/>.</para>
		///</value>
		public override TeamType TeamType
		{
			get
			{
				return Core.TeamType.None;
			}
		}

		///<summary>
		///<para>Gets the max score of individual pools.</para>
		///</summary>
		///<value>
		/// <para>Always 5.</para>
		///</value>
		public override int PoolMaxScore
		{
			get
			{
				return 5;
			}
		}

		///<summary>
		///<para>Gets the minimum size of pools.</para>
		///</summary>
		///<value>
		/// <para>Usually 3.</para>
		///</value>
		public override int PoolMinSize
		{
			get
			{
				return 3;
			}
		}

		///<summary>
		///<para>Gets or sets the wheather the sixth weapon comes first.</para>
		///</summary>
		///<value>
		/// <para>Always <c>null</c>.</para>
		///</value>
		public override bool? SixWeaponMenFirst
		{
			get
			{
				// The setter ignores its value, so reading always gives null for individual
				// events.
				return null;
			}
			set
			{
				// Do nothing.
			}
		}

		///<summary>Determines whether teams in this events are able to be setup by a mobile device.</summary>
		///<value><c>false</c></value>
		public override bool CanMobileSetupTeams
		{
			get
			{
				return false;
			}
		}

		///<summary>
		///<para>Gets the maximum amount of fencers that can be in a team, including reserves.</para>
		///</summary>
		///<value>
		/// <para>Always <c>0</c>.</para>
		///</value>
		public override int MaxTeamMembers
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Code is a prefix, then a gender letter, then a weapon letter, all uppercased; Div I,
		/// Mixed, Foil gives "DV1XF".
		/// </summary>
		public override string GetUsfaEventCode()
		{
			var sb = new StringBuilder();

			// Wheelchair events take CHR whatever the age limit or rating.
			if (Wheelchair != WheelchairCategory.None)
				sb.Append("CHR");
			else if (AgeLimit == null || AgeLimit.Abbreviation == "SR")
			{
				// With a senior or missing age limit the prefix comes from the rating level. A
				// senior event at another level falls back to SNR, while a missing age limit at
				// another level gets no prefix at all.
				if (RatingLevel == UsfaEventLevel.DivIA || RatingLevel == UsfaEventLevel.Open)
					sb.Append("D1A");
				else if (RatingLevel == UsfaEventLevel.DivI)
					sb.Append("DV1");
				else if (RatingLevel == UsfaEventLevel.DivII)
					sb.Append("DV2");
				else if (RatingLevel == UsfaEventLevel.DivIII)
					sb.Append("DV3");
				else if (AgeLimit != null && AgeLimit.Abbreviation == "SR")
					sb.Append("SNR");
			}
			else
			{
				// Junior and cadet map to U20 and U17; any other abbreviation is used as it
				// stands.
				switch (AgeLimit.Abbreviation)
				{
					case "JR":
						sb.Append("U20");
						break;
					case "CDT":
						sb.Append("U17");
						break;
					default:
						sb.Append(AgeLimit.Abbreviation);
						break;
				}
			}

			if (GenderMix == GenderMix.Mixed)
				sb.Append("X");
			else
				sb.Append(GenderMix.ToString()[0]);
			sb.Append((Weapon.ToString())[0]);

			return sb.ToString().ToUpper();
		}

		public override string GetAuthIndependentEventCode()
		{
			// Like GetUsfaEventCode, but the prefix is the raw age abbreviation, or nothing when
			// there is no age limit; Mixed Foil with no age limit gives "XF".
			var sb = new StringBuilder();

			if (Wheelchair != WheelchairCategory.None)
				sb.Append("CHR");
			else if(AgeLimit != null)
				sb.Append(AgeLimit.Abbreviation);

			if (GenderMix == GenderMix.Mixed)
				sb.Append("X");
			else
				sb.Append(GenderMix.ToString()[0]);
			sb.Append((Weapon.ToString())[0]);

			return sb.ToString().ToUpper();
		}

		///<overloads>
		///<para>Gets all the competitors (included those that have scratched).</para>
		///</overloads>
		///
		///<summary>
		///<para>Gets all the competitors (including those that have scratched).</para>
		///</summary>
		///<value>An enumeration of <see cref="Competitor"/>.</value>
		public override IEnumerable<Competitor> AllCompetitors
		{
			get
			{
				return m_individuals;
			}
		}

		#region Individual-specific Methods

		///<summary>Adds an individual competitor to the event.</summary>
		///<param name="f"><see cref="Person"/> that is competing.</param>
		///<param name="state"><see cref="Model.Core.CheckInState"/> to use for the newly added fencer.</param>
		///<returns>The newly constructed competitor.</returns>
		public virtual Individual AddFencer(Person f, CheckInState state)
		{
			Individual ind = null;
			// Re-adding a person who was scratched reuses the existing Individual instead of
			// building a second one for the same fencer.
			foreach (Individual i in ScratchedCompetitors)
			{
				if (i.Fencer == f)
				{
					ind = i;
					break;
				}
			}

			if (ind == null)
			{
				ind = new Individual(this, f);
				// Only a newly built Individual is snapshotted; a reused one keeps its earlier
				// snapshot.
				ind.Snapshot(false);
			}

			AddIndividual(ind, state);
			return ind;
		}

		///<summary>Adds an individual competitor to the event.</summary>
		///<param name="ind"><see cref="Individual"/> that is competing.</param>
		///<param name="state"><see cref="Model.Core.CheckInState"/> to use for the newly added fencer.</param>
		public virtual void AddIndividual(Individual ind, CheckInState state)
		{
			// An individual already present is not added twice, but its check-in state is still
			// overwritten and a change is still recorded.
			if (!m_individuals.Contains(ind))
				m_individuals.Add(ind);

			RecordChange();
			ind.CheckInState = state;

			// The post-start state is set only when the event allows post-start check-in and has
			// already started.
			if (PostStartCheckIn && IsStarted)
				ind.PostStartCheckInState = state;
		}

		///<summary>Removes an <see cref="Individual"/> from this instance.</summary>
		///<param name="c">Individual competitor to remove</param>
		///<remarks>If the competitor was scratched before the event started, the competitor is removed
		///from the database as well.</remarks>
		///
		///<exception cref="ArgumentNullException"><paramref name="c"/> is null.</exception>
		public virtual void RemoveCompetitor(Individual c)
		{
			// Only scratched competitors are removed; for any other state this does nothing, so
			// callers scratch first, as ReplaceFIECompetitors does.
			if (c.CheckInState == CheckInState.Scratched)
			{	
				m_individuals.Remove(c);

				// Seeds are cleared from every round so no round still refers to the removed
				// competitor.
				foreach (var r in Rounds)
					r.RemoveSeed(c);

				RecordChange();
				// The version bump plus a change mark on every remaining individual records the
				// roster change on all of them.
				++CompetitorVersion;
				foreach (var ivdl in m_individuals)
					ivdl.RecordChange();
				// The competitor is also deleted through the repository, not just detached from
				// the event.
				IoC.Resolve<ICompetitorRepository>().Remove(c);
			}
		}

		public override void ReplaceFIECompetitors(List<Person> newFencers, List<FIETeam> newTeams)
		{
			// Both lists are built before anything changes, because RemoveCompetitor and AddFencer
			// modify m_individuals, which must not change while it is being enumerated.
			var indToRemove = new List<Individual>();
			foreach (var ind in m_individuals)
			{
				if (!newFencers.Contains(ind.Fencer))
					indToRemove.Add(ind);
			}

			var newFencersToAdd = new List<Person>();
			foreach (var p in newFencers)
			{
				if (m_individuals.All(ind => ind.Fencer != p))
					newFencersToAdd.Add(p);
			}

			foreach (var ind in indToRemove)
			{
				// Forced to Scratched so that RemoveCompetitor actually removes it.
				ind.CheckInState = CheckInState.Scratched;
				RemoveCompetitor(ind);
			}

			foreach (var p in newFencersToAdd)
			{
				// Newly listed fencers arrive as Absent.
				AddFencer(p, CheckInState.Absent);
			}
		}

		///<summary>Get the fencers in the event.</summary>
		///<param name="state">The <see cref="Model.Core.CheckInState"/> of the individuals to return.</param>
		///<returns>An enumeration of <see cref="Person"/>.</returns>
		public virtual IEnumerable<Person> GetEventFencers(CheckInState state)
		{
			var fencers = new List<Person>();
			foreach (var ind in m_individuals.Where(c => c.CheckInState == state).ToList())
				fencers.Add(ind.Fencer);
			return fencers;
		}
		#endregion

		#region Overriden Methods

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
			// Scratched competitors don't count as being in the event.
			return AbsentAndCheckedInCompetitors.Cast<Individual>().Any(ind => ind.Fencer == f);
		}

		///<overloads>
		///<para>Find out if a fencer participated in a team event.</para>
		///</overloads>
		///
		///<summary>
		///<para>IndividualEvent does not have teams, so this always returns <c>false</c>.</para>
		///</summary>
		///<param name="fen">The <see cref="EventFencer"/> to check.</param>
		///<returns><c>false</c>, always.</returns>
		public override bool DidTeamFencerFence(EventFencer fen)
		{
			return false;
		}

		///<summary>
		///<para>Gets the final results of the event.</para>
		///</summary>
		///<param name="mix">The <see cref="GenderMix"/> results to return</param>
		///<returns>An enumeration of <see cref="FinalResult"/>.</returns>
		public override IEnumerable<FinalResult> GetFinalResults(GenderMix mix)
		{
			// Returns null, not an empty list, when the event is unfinished or its last round is
			// not a results round.
			if (!IsFinished) return null;
			Round lastRound = Rounds.Last();
			if (lastRound.RoundType != RoundType.Results) return null;
			return ((ResultsRound)lastRound).GetIndividualResults(mix);
		}
		#endregion

		///<summary>
		/// Gets the event classification of the event if finished, or the predicted classification if it's not finished retound.
		///</summary>
		///
		///<remarks>
		/// <para>This is an empty string for non-USFA events.</para>
		///
		/// <para>The predicted result uses the formula specified at <see href="http://www.usfencing.org/s_usfaConsti/Policies_27.asp#a1Z2" />
		/// USFA Event Classification Policy</see>, Section 4.2.a.)</para>
		///
		/// <para>This includes a prefix describing that this is a predicted result.</para>
		///</remarks>
		public override string EventClassification
		{
			get
			{
				// Only USFA events carry a classification; all others give an empty string.
				if (Authority.Abbreviation != "USFA")
					return String.Empty;

				if (!IsFinished)
				{
					// Withdrawn and excluded competitors up to and including the current round.
					IEnumerable<Competitor> comps = GetWDXCompetitorsBeforeRound(CurrentRound.RoundNum + 1, WDXReason.Exclude);
					Round r2 = Rounds.ElementAtOrDefault(1);
					// Medical withdrawals count only when the second round is a pool round, and
					// then only those before round 2.
					IEnumerable<Competitor> medWithdr = r2 != null && r2.RoundType == RoundType.Pool
															? GetWDXCompetitorsBeforeRound(2, WDXReason.MedicalWithdraw)
															: new List<Competitor>();
					var ret = EventClassificationChart.GetPredictedClassification(AbsentAndCheckedInCompetitors, comps, medWithdr, AgeLimit, RatingLevel, Wheelchair, false);
					// The "Possible " prefix marks the value as a prediction.
					return "Possible " + ret;
				}

				// A finished event takes the classification stored on its last round, which is
				// cast to ResultsRound.
				return ((ResultsRound)Rounds.Last()).EventClassification;
			}
		}
	}
}
