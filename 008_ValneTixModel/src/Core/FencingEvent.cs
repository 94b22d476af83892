/*
 * Abstract base for one event in a tournament. It holds the event's settings as properties. Most
 * setters act only when the value changes, trim or clamp the input, and then call RecordChange. It
 * keeps the ordered list of rounds and moves the event from round to round. StartNextRound
 * finishes the current round, picks the next round's parameters from the event template or the
 * responder, breaks ties at the bye cut-off, and builds and starts the new round, undoing its
 * steps if any of them fail. AbortCurrentRound reverses that. Competitor queries filter
 * AllCompetitors by check-in state and subtract each round's eliminations and withdrawals, and
 * GetState folds the dates and the current round into a single EventState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ValneTix.Common;


namespace ValneTix.Model.Core
{
	/// <summary>
	/// Subclasses supply the team kind, competitor set, scoring limits, visitor dispatch and event
	/// codes. All the other members here build on those abstract members and on the shared m_rounds
	/// list.
	/// </summary>
	public abstract class FencingEvent : FTPublishableEntity
	{
		/// <summary>
		/// Sets neither tournament nor authority, so m_tourn and m_auth stay null here. Members
		/// that use them, such as SetSeedStrategy, IsRegionalEvent and AbortCurrentRound, need them
		/// assigned before they are called.
		/// </summary>
		[UsedImplicitly]
		protected FencingEvent()
		{
		}

		/// <summary>
		/// Passes the guid to the base entity and stores the owning tournament and authority. No
		/// round is added, so CurrentRound, DoInitialSeeding and the round-walking members need at
		/// least one AddRound call first.
		/// </summary>
		protected FencingEvent(Tournament t, Authority auth, Guid guid) : base(guid)
		{
			m_tourn = t;
			m_auth = auth;
		}

		#region implementation of FencingEvent

		/// <summary>
		/// Any team type other than None counts as a team event; GetPrelimSchedule uses this to
		/// choose its longer default.
		/// </summary>
		public virtual bool IsTeam { get { return TeamType != TeamType.None; } }

		public abstract object AcceptVisitor(IEventVisitor visitor, params object[] args);

		public abstract EventType Type { get; }

		public abstract TeamType TeamType { get; }

		public abstract bool? SixWeaponMenFirst { get; set; }

		public abstract int MaxTeamMembers { get; }

		public abstract bool CanMobileSetupTeams { get; }

		public abstract string EventClassification { get; }

		public abstract bool DidTeamFencerFence(EventFencer fen);

		public abstract IEnumerable<FinalResult> GetFinalResults(GenderMix mix);

		public abstract IEnumerable<Competitor> AllCompetitors { get; }

		public abstract int PoolMaxScore { get; }

		public abstract int PoolMinSize { get; }

		public virtual Tournament ParentTournament { get { return m_tourn; } }

		public virtual int DisplayIndex
		{
			get { return m_dispIndex; }
			// As in most setters here, the field is written and RecordChange called only when the
			// new value differs, so assigning the current value records nothing.
			set
			{
				if (value != m_dispIndex)
				{
					m_dispIndex = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool PostStartCheckIn
		{
			get { return m_bPostStartCheckIn; }
			set
			{
				// The flag is stored before RefreshPostStartCheckInCompetitorStates runs, because
				// that method returns at once while the flag is false. The next publish is also
				// forced. Turning the flag off leaves the competitors' PostStartCheckInState
				// values as they were.
				if (value != m_bPostStartCheckIn)
				{
					m_bPostStartCheckIn = value;
					m_bForcePublishNext = true;
					RefreshPostStartCheckInCompetitorStates();
					RecordChange(true);
				}
			}
		}

		public virtual bool PriorDayCheckIn
		{
			get { return m_bPriorDayCheckIn; }
			set
			{
				if (value != m_bPriorDayCheckIn)
				{
					m_bPriorDayCheckIn = value;
					RecordChange(false);
				}
			}
		}

		public virtual Authority Authority { get { return m_auth; } }
		public virtual Weapon Weapon
		{
			get { return m_weapon; }
			set
			{
				if (value != m_weapon)
				{
					m_weapon = value;
					RecordChange(true);
				}
			}
		}

		public virtual GenderMix GenderMix
		{
			get { return m_genderMix; }
			set
			{
				if (value != m_genderMix)
				{
					m_genderMix = value;
					RecordChange(true);
				}
			}
		}

		public virtual DateTime DateAndTime
		{
			get { return m_dateTime; }
			set
			{
				// The raw value is compared, but the clamped value is stored. A value that clamps
				// to the current one still counts as a change. This date drives
				// IsRegistrationClosed, IsRegistrationOpen, IsFencedToday, GetTimeUntilStart and
				// GetState.
				if (value != m_dateTime)
				{
					m_dateTime = DateTimeUtil.ClampDate(value);
					RecordChange(true);
				}
			}
		}

		public virtual DateTime? Day2DateAndTime
		{
			get { return m_day2DateTime; }
			set
			{
				if (value != m_day2DateTime)
				{
					// Null clears the second day; any other value is clamped like DateAndTime.
					if (value == null)
						m_day2DateTime = null;
					else
						m_day2DateTime = DateTimeUtil.ClampDate((DateTime)value);
					RecordChange(true);
				}
			}
		}

		/// <summary>
		/// This is the time the winner of the
		/// event finishes. We don't use RSF (results so far) so you can't get the end
		/// time based on when the gold medal competitor earns his gold medal.
		/// </summary>
		public virtual DateTime? FinishTime
		{
			get { return m_finishTime; }
			set
			{
				if (value != m_finishTime)
				{
					m_finishTime = DateTimeUtil.ClampDate(value);
					RecordChange(true);
				}
			}
		}

		public virtual int SeasonYearOffset
		{
			get { return m_seasonYearOffset; }
			set
			{
				if (value != m_seasonYearOffset)
				{
					m_seasonYearOffset = value;
					RecordChange(false);
				}
			}
		}

		/// <summary>
		/// Compares local time with the full start time, so registration closes at the start moment
		/// itself, not at the end of the day.
		/// </summary>
		public virtual bool IsRegistrationClosed { get { return DateTime.Now >= m_dateTime; } }

		public virtual bool IsRegistrationOpen 
		{ 
			get 
			{
				// && binds tighter than ||, so there are two windows. For a start at 9:00 on the
				// 10th, registration is open from midnight to 9:00 on the 10th. With prior-day
				// check-in it is also open for all of the 9th.
				DateTime dt = m_dateTime.Date.AddDays(-1);	// day prior
				return DateTime.Now.Date == m_dateTime.Date && DateTime.Now < m_dateTime  || (m_bPriorDayCheckIn && DateTime.Now.Date == dt.Date && DateTime.Now < m_dateTime); 
			} 
		}

		public virtual bool IsFencedToday
		{
			get
			{
				// True on the start date or on the optional second date, whatever the time of day.
				return (DateTime.Now.Date == m_dateTime.Date) || (m_day2DateTime != null && DateTime.Now.Date == ((DateTime)m_day2DateTime).Date);
			}
		}

		public virtual AgeLimit AgeLimit
		{
			get { return m_ageLimit; }
			set
			{
				if (value != m_ageLimit)
				{
					m_ageLimit = value;
					RecordChange(true);
				}
			}
		}

		public virtual float EntryFee
		{
			get { return m_entryFee; }
			set
			{
				// Values under 0.001, negatives included, become zero. Changes smaller than 0.001
				// are ignored, so moving 25.0 to 25.0005 records nothing.
				if (value < 0.001f) value = 0.0f;
				if (Math.Abs(value - m_entryFee) > 0.001f)
				{
					m_entryFee = value;
					RecordChange(false);
				}
			}
		}

		public virtual WheelchairCategory Wheelchair
		{
			get { return m_wheelchair; }
			set
			{
				if (value != m_wheelchair)
				{
					m_wheelchair = value;
					RecordChange(true);
				}
			}
		}

		public virtual string Notes
		{
			get { return m_notes; }
			set
			{
				if (value != m_notes)
				{
					// Stored through ClampLength with a 4000 limit. The comparison uses the
					// unclamped value, so a long value that clamps to the stored one is still
					// recorded.
					m_notes = value.ClampLength(4000);
					RecordChange(false);
				}
			}
		}

		public virtual string AltName
		{
			get { return m_altName; }
			set
			{
				if (value != m_altName)
				{
					m_altName = value.ClampLength(250);
					RecordChange(true);
				}
			}
		}

		public virtual string OperatorName
		{
			get { return m_operatorName; }
			set
			{
				if (value != m_operatorName)
				{
					m_operatorName = value.ClampLength(250);
					RecordChange(false);
				}
			}
		}

		public virtual string AssignerName
		{
			get { return m_assignerName;  }
			set
			{
				if (value != m_assignerName)
				{
					m_assignerName = value.ClampLength(250);
					RecordChange(false);
				}
			}
		}

		public virtual string FormatID
		{
			get { return m_formatID; }
			set
			{
				if (value != m_formatID)
				{
					// Clearing the format ID also turns AutoFormat off, but setting a non-empty ID
					// does not turn it back on. GetNextRoundParams looks up the event template by
					// this ID, and IsMarathon and IsMiniMarathon compare against it.
					if (string.IsNullOrEmpty(value))
						m_bAutoFormat = false;
					m_formatID = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool AutoFormat
		{
			get { return m_bAutoFormat; }
			set
			{
				// When true and the template gives a format for the next round, GetNextRoundParams
				// does not ask the responder to pick the round.
				if (value != m_bAutoFormat)
				{
					m_bAutoFormat = value;
					RecordChange(false);
				}
			}
		}

		public virtual string ExternalID
		{
			// The getter never returns null: an unset ID reads as an empty string.
			get { return m_externalID ?? ""; }
			set
			{
				string newVal = value;
				// Null and "0" both become an empty string before the comparison, so they are
				// treated as no external ID. The result is then stored through ClampLength with a
				// 64 limit.
				if (newVal == null || newVal == "0")
					newVal = "";
				if (newVal != m_externalID)
				{
					m_externalID = newVal.ClampLength(64);
					RecordChange(false);
				}
			}
		}

		public abstract string GetUsfaEventCode();

		public abstract string GetAuthIndependentEventCode();

		public virtual bool ScratchExcluded
		{
			get { return m_bScratchExcluded; }
			set
			{
				if (value != m_bScratchExcluded)
				{
					m_bScratchExcluded = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool UseAFLRules
		{
			get { return m_bAFLRules; }
			set
			{
				if (value != m_bAFLRules)
				{
					m_bAFLRules = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool Championship
		{
			get { return m_bChampionship; }
			set
			{
				if (value != m_bChampionship)
				{
					m_bChampionship = value;
					RecordChange(false);
				}
			}
		}

		public virtual FIEEventType FIEEventType
		{
			get { return m_fieEventType; }
			set
			{
				if (value != m_fieEventType)
				{
					m_fieEventType = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool BirthYearOnly
		{
			get { return m_bBirthYearOnly; }
			set
			{
				if (value != m_bBirthYearOnly)
				{
					m_bBirthYearOnly = value;
					RecordChange(false);
				}
			}
		}

		public virtual UsfaEventLevel RatingLevel
		{
			get { return m_level; }
			set
			{
				if (value != m_level)
				{
					m_level = value;
					RecordChange(true);
				}
			}
		}

		public virtual UsfaEventTier Tier
		{
			get { return m_tier; }
			set
			{
				if (value != m_tier)
				{
					m_tier = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool Sanctioned
		{
			get { return m_bSanctioned; }
			set
			{
				if (value != m_bSanctioned)
				{
					m_bSanctioned = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool DidManualSeedChange
		{
			get { return m_bManualSeedChange; }
			set
			{
				if (value != m_bManualSeedChange)
				{
					m_bManualSeedChange = value;
					RecordChange(false);
				}
			}
		}

		/// <summary>
		/// Any non-zero rule ID marks a qualifier, whether or not QualificationRules knows that
		/// rule.
		/// </summary>
		public virtual bool IsQualifier { get { return m_qualRuleID != 0; } }

		public virtual bool IsPointsQualifier
		{
			get
			{
				// An ID with no rule in QualificationRules gives false here and in
				// IsRegionalQualifier.
				var rule = QualificationRules.GetRule(m_qualRuleID);
				if (rule == null) return false;
				return rule.PointsPercent > 0;
			}
		}

		public virtual bool IsRegionalQualifier
		{
			get
			{
				var rule = QualificationRules.GetRule(m_qualRuleID);
				if (rule == null) return false;
				return rule.InRegionOnly;
			}
		}

		public virtual bool IsRegionalEvent
		{
			get
			{
				// True only when the authority's abbreviation is exactly "USFA" and the rule ID is
				// in this fixed list. Any other authority gives false whatever the ID. The
				// authority must be set, because m_auth is dereferenced.
				if (m_auth.Abbreviation == "USFA" && new[] {500, 501, 502, 503, 504, 505, 506, 507, 508, 509, 100, 201, 400}.Contains(m_qualRuleID))
					return true;	// they're Div II events
				return false;
			}
		}

		public virtual bool IsMarathon
		{
			// Exact, case-sensitive match against the three format IDs. The result also feeds
			// repechage sizing and the responder in GetNextRoundParams.
			get { return m_formatID == "MARATHON_U17MW_U14M" || m_formatID == "MARATHON_U14W" || m_formatID == "MARATHON_U17MW_U14M_NOTAB"; }
		}

		public virtual bool IsMiniMarathon
		{
			// Exact match against the two format IDs only; the marathon IDs do not count here.
			get { return m_formatID == "MINI_MARATHON" || m_formatID == "MINI_MARATHON2"; }
		}

		public virtual int QualRuleID
		{
			get { return m_qualRuleID; }
			set
			{
				if (value != m_qualRuleID)
				{
					m_qualRuleID = value;
					RecordChange(false);
				}
			}
		}

		/// <summary>
		/// Only the ABC team type counts. GetNextRoundParams also offers no default next round for
		/// ABC events after a non-pool round.
		/// </summary>
		public virtual bool IsNonRelayTeamEvent { get { return TeamType == TeamType.ABC; } }

		public virtual int Region
		{
			get { return m_region; }
			set
			{
				if (value != m_region)
				{
					m_region = value;
					RecordChange(false);
				}
			}
		}

		public virtual Division Division
		{
			get { return m_division; }
			set
			{
				if (value != m_division)
				{
					m_division = value;
					RecordChange(false);
				}
			}
		}

		public virtual bool PBlackUsePoolResults
		{
			get { return m_bPBlackUsePoolResults; }
			set
			{
				if (value != m_bPBlackUsePoolResults)
				{
					m_bPBlackUsePoolResults = value;
					RecordChange(true);
				}
			}
		}

		/// <summary>
		/// Same change-only pattern as the longer setters above, written on one line.
		/// </summary>
		public virtual bool PublishOnLiveResults { get { return m_bPublishOnLR; } set { if (value != m_bPublishOnLR) { m_bPublishOnLR = value; RecordChange(true); } } }

		public virtual bool ForcePublishNext { get { return m_bForcePublishNext; } set { if (value != m_bForcePublishNext) { m_bForcePublishNext = value; RecordChange(false); } } }

		public virtual bool PausePublish { get { return m_bPausePublish; } set { if (value != m_bPausePublish) { m_bPausePublish = value; RecordChange(false); } } }

		public virtual IEnumerable<AthleteNote> AthleteNotes { get { return m_athleteNotes; } }

		#region Prelim Schedule

		/// <summary>
		/// Each item's ToString is joined with '|', the separator GetPrelimSchedule splits on, and
		/// the change is recorded even if the text is the same. An empty list gives an empty
		/// string, which GetPrelimSchedule turns into its default.
		/// </summary>
		public virtual void SetPrelimSchedule(List<PrelimScheduleItem> items)
		{
			m_prelimSchedule = string.Join("|", from i in items select i.ToString());
			RecordChange(false);
		}

		public virtual List<PrelimScheduleItem> GetPrelimSchedule()
		{
			// An empty schedule is replaced by a default of "^" tokens, one more for team events
			// than for individual ones. The default is written into the field without
			// RecordChange.
			if (string.IsNullOrEmpty(m_prelimSchedule))
			{
				if (IsTeam)
					m_prelimSchedule = "^|^|^|^|^|^|^|^|^|^|^|^|^";
				else
					m_prelimSchedule = "^|^|^|^|^|^|^|^|^|^|^|^";
			}
			// Every token becomes one PrelimScheduleItem, empty tokens included, so the list
			// length always equals the separator count plus one.
			string[] tokens = m_prelimSchedule.Split(new char[] {'|'});
			var items = new List<PrelimScheduleItem>();
			foreach (string token in tokens)
			{
				var psi = new PrelimScheduleItem(token);
				items.Add(psi);
			}
			return items;
		}

		public virtual string PrelimScheduleStr
		{
			get { return m_prelimSchedule; }
			set
			{
				// Raw setter: no parsing or checks, unlike SetPrelimSchedule.
				if (value != m_prelimSchedule)
				{
					m_prelimSchedule = value;
					RecordChange(false);
				}
			}
		}

		#endregion

		public virtual TimeSpan GetTimeUntilStart()
		{
			// Seconds and milliseconds are removed from the current time so that only whole
			// minutes of "now" count.
			DateTime now = DateTime.Now;
			now = now.AddMilliseconds(now.Millisecond*-1);
			now = now.AddSeconds(now.Second*-1);
			// For a start at 9:00:30 with now at 8:30:20, now becomes 8:30:00. The difference is
			// 30:30, which RoundTime turns into 31 minutes. Once the start has passed, the span is
			// negative.
			return RoundTime(m_dateTime - now);
		}

		/// <summary>
		/// Rounds any part of a minute up to the next minute. A negative span has negative seconds,
		/// so it is only truncated, never rounded up.
		/// </summary>
		private static TimeSpan RoundTime(TimeSpan time)
		{
			// round the time

			int addMinute = (time.Seconds > 0 || time.Milliseconds > 0) ? 1 : 0;
			// If the minute count reaches 60, the TimeSpan constructor carries it into hours, so
			// 0h59m plus one minute becomes 1h00m.
			return new TimeSpan(time.Days, time.Hours, time.Minutes + addMinute, 0, 0); // lose the seconds
		}

		public virtual SeedStrategy SeedStrategy { get { return m_seedStrat; } }

		public virtual void SetSeedStrategy(SeedStrategy ss)
		{
			// Besides storing the strategy, both of its point lists are registered with the owning
			// tournament, so the tournament must be set.
			m_seedStrat = ss;
			m_tourn.AddPointList(ss.PrimaryPointList);
			m_tourn.AddPointList(ss.SecondaryPointList);
			RecordChange(false);
		}

		public abstract void ReplaceFIECompetitors(List<Person> newFencers, List<FIETeam> newTeams);

		/// <summary>
		/// The first round is cast to RegRound. This fails if the list is empty or if its first
		/// round is of another type.
		/// </summary>
		public virtual void DoInitialSeeding(bool bSaveRatings, bool bRandomize)
		{
			((RegRound)m_rounds[0]).DoInitialSeeding(bSaveRatings, bRandomize);
			RecordChange(false);
		}

		/// <summary>
		/// Depends on CurrentRound, so at least one round must exist.
		/// </summary>
		public virtual bool CanEventBeFinished { get { return CurrentRound.IsLastRound; } }

		public virtual bool IsStarted	// has at least one round finished
		{
			// Round 0 is present from the start, so a second round means the event has moved past
			// it.
			get { return m_rounds.Count > 1; }
		}

		public virtual bool IsFinished 
		{
			// An event with no rounds is not finished; otherwise only a Results last round counts
			// as finished.
			get { return m_rounds.Count == 0 ? false : m_rounds.Last().RoundType == RoundType.Results; }
		}

		public virtual IEnumerable<TimeMark> TimeMarks { get { return m_timeMarks; } }

		public virtual bool AutoTimeMark 
		{ 
			get { return m_bAutoTimeMark;  }
			set
			{
				if (m_bAutoTimeMark != value)
				{
					m_bAutoTimeMark = value;
					RecordChange(false);
				}
			}
		}

		public virtual void AddTimeMark(bool bUserMark, string desc)
		{
			// Marks the user asks for are always added; automatic marks are added only while
			// AutoTimeMark is on.
			if (bUserMark || m_bAutoTimeMark)
			{
				m_timeMarks.Add(new TimeMark(this, desc));
				RecordChange(false);
			}
		}

		public virtual void RemoveTimeMark(TimeMark tm)
		{
			// The change is recorded only when the mark was in the set.
			if (m_timeMarks.Contains(tm))
			{
				m_timeMarks.Remove(tm);
				RecordChange(false);
			}
		}

		public virtual AthleteNote AddAthleteNote(Person fen, string noteText, NoteType type)
		{
			// The note is created for this event, person and type, then given its text, and added
			// to a hash set.
			var note = new AthleteNote(this, fen, type);
			note.Note = noteText;
			m_athleteNotes.Add(note);
			RecordChange(false);
			return note;
		}

		/// <summary>
		/// Builds a new list on each call, matching notes by their Fencer against the given person.
		/// </summary>
		public virtual List<AthleteNote> GetAthleteNotes(Person fen)
		{
			var res = new List<AthleteNote>();
			foreach (AthleteNote an in m_athleteNotes)
			{
				if (an.Fencer == fen)
					res.Add(an);
			}
			return res;
		}

		public virtual void UpdateAthleteNote(AthleteNote anote, string note, NoteType type)
		{
			// A null note is ignored. The note is not checked against this event's set before it
			// is changed.
			if (anote != null)
			{
				anote.Note = note;
				anote.Type = type;
				RecordChange(false);
			}
		}

		public virtual void RemoveAthleteNote(AthleteNote note)
		{
			// A null note is ignored. For any other note RecordChange runs even if the note was
			// not in the set.
			if (note != null)
			{
				m_athleteNotes.Remove(note);
				RecordChange(false);
			}
		}

		public virtual IEnumerable<FIEChange> FIEChanges { get { return m_fieChanges; } }

		public virtual void AddFIEChange(DTChangeType type, string[] changes, string[] reason)
		{
			// Adds an entry only when changes has at least one item and reason is non-null and
			// non-empty; a null changes array makes Any throw. The entry is stamped with UTC time.
			if (changes.Any() && reason != null && reason.Length > 0)
			{
				m_fieChanges.Add(new FIEChange(this, DateTime.UtcNow, type, changes, reason));
				RecordChange(false);
			}
		}

		/// <summary>
		/// This enumerates the competitors who registered than checked out - i.e. scratches
		/// </summary>
		public virtual IEnumerable<Competitor> AbsentCompetitors { get { return AllCompetitors.Where(c => c.CheckInState == CheckInState.Absent).ToList(); } }
		/// <summary>
		/// Each of these properties filters AllCompetitors into a new list, so enumerating the
		/// result twice does not filter again.
		/// </summary>
		public virtual IEnumerable<Competitor> CheckedInCompetitors { get { return AllCompetitors.Where(c => c.CheckInState == CheckInState.CheckedIn).ToList(); } }
		/// <summary>
		/// Every state except Scratched is kept, not only Absent and CheckedIn.
		/// </summary>
		public virtual IEnumerable<Competitor> AbsentAndCheckedInCompetitors { get { return AllCompetitors.Where(c => c.CheckInState != CheckInState.Scratched).ToList(); } }
		public virtual IEnumerable<Competitor> ScratchedCompetitors { get { return AllCompetitors.Where(c => c.CheckInState == CheckInState.Scratched).ToList(); } }

		/// <summary>
		/// Returns the competitors who are still fencing as of a round number. Results will run from Round0 through Round(roundNum-1)"
		/// </summary>
		public virtual IEnumerable<Competitor> GetActiveCompetitors(int roundNum, bool bSeeded)
		{
			// Starts from the checked-in competitors and removes each round's eliminations and
			// withdrawals for list indices 0 to roundNum-1. For roundNum 2, rounds 0 and 1 are
			// subtracted.
			IEnumerable<Competitor> comps = CheckedInCompetitors;

			for (int i = 0; i < roundNum && i < m_rounds.Count; ++i)
			{
				Round round = m_rounds[i];
				comps = comps.Except(round.Eliminations).Except(round.WDXComps).ToList();
			}
			if (bSeeded)
			{
				// The round used for seeding is the one whose RoundNum equals roundNum;
				// SingleOrDefault throws if two rounds share that number. If no such round exists,
				// the unseeded set is returned.
				Round lastRd = m_rounds.SingleOrDefault(rr => rr.RoundNum == roundNum);
				if (lastRd != null)
					comps = lastRd.SeedCompetitors(comps);
			}
			return comps;
		}

		/// <summary>
		/// Returns the competitors who are not fencing as of a round number. Results will run from Round1 through Round(roundNum-1), but excludes byes
		/// </summary>
		public virtual IEnumerable<Competitor> GetEliminatedCompetitors(int roundNum, bool bSeeded)
		{
			// Unlike GetActiveCompetitors, this starts at index 1, so round 0 is skipped.
			// Withdrawn competitors are added only if not already listed.
			var comps = new List<Competitor>();
			for (int i=1; i < roundNum && i < m_rounds.Count; ++i)
			{
				Round round = m_rounds[i];
				comps.AddRange(round.Eliminations);
				foreach (Competitor wdx in round.WDXComps)
				{
					if (!comps.Contains(wdx))
						comps.Add(wdx);
				}
			}

			if (bSeeded)
			{
				Round round = m_rounds.SingleOrDefault(rr => rr.RoundNum == roundNum);
				if (round != null)
					return round.SeedCompetitors(comps);
			}
			return comps;
		}

		public virtual int GetRoundOfElimination(Competitor c)
		{
			// Returns the number of the first round whose eliminations contain the competitor, or
			// -1 if none does.
			foreach (Round rd in m_rounds)
			{
				if (rd.Eliminations.Contains(c))
					return rd.RoundNum;
			}
			return -1;
		}

		public virtual IEnumerable<Competitor> GetWDXCompetitorsBeforeRound(int roundNum, WDXReason reason)
		{
			var res = new List<Competitor>();
			// Covers indices 1 to roundNum-1, keeping only withdrawals whose recorded reason
			// matches.
			for (int i = 1; i < roundNum && i < m_rounds.Count; ++i)
			{
				Round round = m_rounds[i];
				res.AddRange(round.WDXComps.Where(c => round.GetWDXReason(c) == reason).ToList());
			}
			return res.ToList();
		}

		public virtual IEnumerable<Competitor> GetAllWDXCompetitors(WDXReason reason)
		{
			var res = new List<Competitor>();
			// Same filter as GetWDXCompetitorsBeforeRound but over every round after index 0.
			for (int i = 1; i < m_rounds.Count; ++i)
			{
				Round round = m_rounds[i];
				res.AddRange(round.WDXComps.Where(c => round.GetWDXReason(c) == reason).ToList());
			}
			return res.ToList();
		}

		public virtual int GetRoundOfWDX(Competitor c, WDXReason reason)
		{
			// Unlike the two methods above, this also checks round 0. It returns the first
			// matching round's number, or -1.
			foreach (Round rd in m_rounds)
			{
				WDXReason? why = rd.GetWDXReason(c);
				if (why != null && why == reason)
					return rd.RoundNum;
			}
			return -1;
		}

		public virtual WDXReason? GetWDXReasonInAnyRound(Competitor c)
		{
			// Returns the reason from the first round, in list order, that has one for the
			// competitor.
			foreach (Round rd in m_rounds)
			{
				WDXReason? why = rd.GetWDXReason(c);
				if (why != null)
					return why;
			}
			return null;
		}

		/// <summary>
		/// This sets the given competitor's state in the event. Returns false if the person is not found
		/// </summary>
		public virtual bool SetCheckInState(Person p, CheckInState state)
		{
			foreach (Competitor c in AllCompetitors)
			{
				// A competitor matches if any of its event fencers is the person, so one member
				// finds a whole team. Only the first matching competitor is changed.
				if (c.EventFencers.Select(ef => ef.Fencer).Contains(p))
				{
					// CheckedIn is always applied. Any other requested state, Scratched included,
					// becomes Absent, and an already scratched competitor stays Scratched.
					if (state == CheckInState.CheckedIn)
						c.CheckInState = CheckInState.CheckedIn;
					else
					{
						if (c.CheckInState != CheckInState.Scratched)
							c.CheckInState = CheckInState.Absent;
					}
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Collects people with missing memberships for the event.
		/// </summary>
		/// <param name="people"></param>
		public virtual void CollectPeopleMissingLicenses(List<Person> people)
		{
			// collect fencers with missing licenses
			foreach (Competitor c in CheckedInCompetitors)
			{
				// Results are appended to the caller's list, skipping people already in it. Only
				// checked-in competitors count, plus referees used in any round.
				foreach (var ef in c.EventFencers)
				{
					Person per = ef.Fencer;
					if (per.GetMembership(m_auth) == null && !people.Contains(per))
						people.Add(per);
				}
			}

			// collect refs with missing licenses
			foreach (Referee r in GetUsedReferees())
			{
				Person per = r.Person;
				if (per.GetMembership(m_auth) == null && !people.Contains(per))
					people.Add(per);
			}
		}

		public abstract bool IsFencerInEvent(Person per);

		public virtual void RefreshPostStartCheckInCompetitorStates()
		{
			// While the flag is off, nothing is changed. While it is on, each competitor's
			// PostStartCheckInState is set to Scratched if the competitor is scratched, and a
			// leftover Scratched value on a competitor who is no longer scratched is reset to
			// Absent.
			if (m_bPostStartCheckIn == false)
				return;

			if (m_bPostStartCheckIn)
			{
				// sets all scratched comps to PostStartCheckInState = Scratched, all non-scratched that
				// are currently scratched to Absent
				foreach (Competitor c in AllCompetitors)
				{
					if (c.CheckInState == CheckInState.Scratched)
						c.PostStartCheckInState = CheckInState.Scratched;
					else if (c.PostStartCheckInState == CheckInState.Scratched)
						c.PostStartCheckInState = CheckInState.Absent;
				}
			}
		}

		public virtual IEnumerable<Round> Rounds { get { return m_rounds; } }

		/// <summary>
		/// Last throws on an empty list, so every member going through CurrentRound needs at least
		/// one round.
		/// </summary>
		public virtual Round CurrentRound { get { return m_rounds.Last(); } }

		public virtual int GetNumConsecutivePoolRounds(int priorToRoundNum)
		{
			int num = 0;
			// Walks back from index priorToRoundNum-1 toward index 1, counting pool rounds without
			// byes, and stops at the first other round. For rounds [0, pool, pool with byes, pool]
			// and priorToRoundNum 4, index 3 counts, index 2 stops, and the result is 1.
			for (int i = priorToRoundNum - 1; i > 0; --i)
			{
				if (m_rounds[i].RoundType != RoundType.Pool || ((PoolRound)m_rounds[i]).NumByes != 0)
					break;
				++num;
			}
			return num;
		}

		public virtual List<EliminationBout> GetCallRoomData() { return CurrentRound.GetCallRoomData(); }

		public virtual IEnumerable<Referee> GetUsedReferees()
		{
			// Each referee appears once even if several rounds used it.
			var refs = new List<Referee>();
			foreach (Round round in m_rounds)
			{
				foreach (Referee r in round.GetUsedReferees())
				{
					if (!refs.Contains(r))
						refs.Add(r);
				}
			}
			return refs;
		}

		public virtual bool IsRefInUse(Referee r)
		{
			foreach (Round round in m_rounds)
			{
				if (round.IsRefInUse(r))
					return true;
			}
			return false;
		}

		public virtual void RemoveReferee(Referee r)
		{
			// A referee still in use in any round is not removed from any round; otherwise it is
			// removed from all of them.
			if (IsRefInUse(r))
				return;
			foreach (Round round in m_rounds)
			{
				round.RemoveReferee(r);
			}
		}

		public virtual IEnumerable<RefStripUseInfo> GetRefAssignments()
		{
			return CurrentRound.GetRefAssignments();
		}

		/// <summary>
		/// Gets the current assignment for the ref
		/// </summary>
		/// <param name="r"></param>
		/// <returns>null if not assigned</returns>
		public virtual RefStripUseInfo GetRefCurrentUse(Referee r)
		{
			return CurrentRound.GetRefCurrentUse(r);
		}

		public virtual void AddRound(Round r)
		{
			// The round is appended and becomes CurrentRound at once.
			m_rounds.Add(r);
			RecordChange(true);
		}

	    public virtual Round StartNextRound(IChangeRoundResponder resp)
		{
			// Locks the rounds list, which AbortCurrentRound also locks, so a start and an abort
			// cannot interleave.
			lock (m_rounds)
			{
				Round currRound = CurrentRound;
				// The result maps each competitor to a seed for the next round; null means the
				// round could not be finished, and nothing else is changed.
				var ratings = currRound.FinishRound(resp);
				if (ratings == null)
					return null;

			    NewRoundParams newRoundParams;
				// Counts the competitors still in the event for the round after this one.
				IEnumerable<Competitor> activeFencers = GetActiveCompetitors(currRound.RoundNum + 1, false);
				int numActive = activeFencers.Count();
				// With the last round reached or at most one competitor left, parameters of type
				// None are built, which later leads to a ResultsRound.
				if (currRound.IsLastRound || numActive <= 1)
					newRoundParams = new NewRoundParams(NewRoundType.None, 0, currRound.RoundNum + 1);
				else
				{
					newRoundParams = GetNextRoundParams(currRound, numActive, resp);
					if (newRoundParams == null)
					{
						// Cancelled parameter selection undoes the finish so the current round
						// stays active.
						currRound.UnfinishRound();
						return null;
					}
				}
				newRoundParams.LastRoundType = currRound.RoundType;

				// check for byes
				if (newRoundParams.NumByesToNextRound > 0 && ratings.Count > 1 && newRoundParams.NumByesToNextRound < ratings.Count)
				{
					var sorted = new List<Competitor>(ratings.Keys);
					sorted.Sort(new CompetitorSeedComparer(ratings));
					// After sorting by seed, index NumByes-1 holds the last competitor to get a
					// bye and index NumByes holds the first who does not. With 4 byes these are
					// the fourth and fifth seeds.
					Competitor bye1arm = sorted.ElementAt(newRoundParams.NumByesToNextRound-1);
					Seed bye1 = ratings[bye1arm];
					Competitor bye1next = sorted.ElementAt(newRoundParams.NumByesToNextRound);	// using bye index as top seed for "next" round
					Seed bye2 = ratings[bye1next]; // since seed is 1-based, this indexes the next element
					if (bye1.Value == bye2.Value)
					{
						// tie break bye
						var tie = new List<Competitor>();
						// Gathers everyone who shares the seed value at the cut-off, not just the
						// two compared.
						foreach (Competitor c in ratings.Keys)
						{
							if (ratings[c].Value == bye1.Value)
								tie.Add(c);
						}
						if (tie.Count > 1)
						{
							// For 4 byes and seeds 1, 2, 3, 3, 3, the shared value is 3 and 4+1-3
							// gives 2 byes among the three tied competitors.
							int numByes = (newRoundParams.NumByesToNextRound + 1) - bye1.Value;	// if numNeeded = 3 and we see 2,0,0, we have 1 tie break for 2 spots
							List<Competitor> byes = new List<Competitor>();

							// randomize only for initial seed round. Subsequent rounds with ties tie break by other parameters
							bool bResults = currRound.RoundNum > 0;
							// A random draw is prepared only after round 0; for later rounds the
							// byes list is passed to the responder empty.
							if (!bResults)
							{
								tie.RandomizeRange(0, tie.Count);
								byes = tie.Take(numByes).ToList();
								byes.RandomizeRange(0, byes.Count);
							}
							// Without a responder, or when it declines, the current round is
							// unfinished and no new round is made.
							if (resp == null || !resp.BreakTieAtTopNByes(tie, byes, newRoundParams.NumByesToNextRound, numByes, bResults, currRound))
							{
								currRound.UnfinishRound();
								return null;
							}
							if (byes.Count == 1)
							{
								Competitor oneByeTie = byes.First();
								// A single winner of the tie-break is marked as no longer tied.
								ratings[oneByeTie] = new Seed(ratings[oneByeTie].Value, false);	// non tie
							}

							IEnumerable<Competitor> notByes = tie.Except(byes);
							foreach (Competitor notBye in notByes)
							{
								// Every tied competitor left out gets the seed just below the
								// byes, tied only if more than one is left. In the example above,
								// the remaining competitor gets seed 5, untied.
								ratings[notBye] = new Seed(newRoundParams.NumByesToNextRound + 1, notByes.Count() > 1);
							}
						}
					}
				}

				Round newRound;
				if (newRoundParams.RoundType == NewRoundType.Pool)
				{
					newRound = new PoolRound(this, currRound.RoundNum + 1, ratings);
					// Each fencing round takes over the strip set chosen for it on the current
					// round.
					newRound.NextRoundStrips = currRound.NextRoundStrips;
				}
				else if (newRoundParams.RoundType == NewRoundType.SingleElim)
				{
					newRound = new EliminationRound(EliminationType.SingleElim, this, currRound.RoundNum + 1, ratings);
					newRound.NextRoundStrips = currRound.NextRoundStrips;
				}
				else if (newRoundParams.RoundType == NewRoundType.Repechage)
				{
					// Repechage size 16 or 32 picks that format; any other size falls to Rep64.
					if (newRoundParams.RepApfSize == 16)
						newRound = new EliminationRound(EliminationType.Rep16, this, currRound.RoundNum + 1, ratings);
					else if (newRoundParams.RepApfSize == 32)
						newRound = new EliminationRound(EliminationType.Rep32, this, currRound.RoundNum + 1, ratings);
					else newRound = new EliminationRound(EliminationType.Rep64, this, currRound.RoundNum + 1, ratings);
					newRound.NextRoundStrips = currRound.NextRoundStrips;
				}
				else if (newRoundParams.RoundType == NewRoundType.AllPlacesFenced)
				{
					// Size 16 picks APF16 and any other size APF8.
					if (newRoundParams.RepApfSize == 16)
						newRound = new EliminationRound(EliminationType.APF16, this, currRound.RoundNum + 1, ratings);
					else newRound = new EliminationRound(EliminationType.APF8, this, currRound.RoundNum + 1, ratings);
					newRound.NextRoundStrips = currRound.NextRoundStrips;
				}
				else
				{
					// Going from round 0 straight to results replaces the ratings with a "DNF"
					// seed for every active competitor.
					if (currRound.RoundNum == 0)
					{
						ratings.Clear();
						foreach (Competitor c in activeFencers)
						{
							ratings.Add(c, new Seed("DNF"));
						}
					}
					newRound = new ResultsRound(this, currRound.RoundNum + 1, ratings);
				}

				if (resp != null)
					resp.RefreshTournament(m_tourn);

				// The round is added before StartRound runs. If starting fails, it is taken out
				// again and the previous round is unfinished, leaving the list as it was.
				AddRound(newRound);
				if (!newRound.StartRound(newRoundParams, currRound.ActiveRoundRefs, resp))
				{
					m_rounds.Remove(newRound);
					currRound.UnfinishRound();
					return null;
				}

				return newRound;
			}
		}

		public virtual void AbortCurrentRound()
		{
			lock (m_rounds)
			{
				Round currRound = CurrentRound;
				// With fewer than two rounds nothing happens, so round 0 is never removed.
				if (currRound == null || m_rounds.Count < 2)
					return;

				// The round is removed first, so the following CurrentRound is the previous round,
				// which is then unfinished.
				m_rounds.Remove(currRound);							// delete the round
				currRound.CleanupOnAbort();							// tell everyone
				CurrentRound.UnfinishRound();						// and finished (results) the prior one probably

				// Aborting results also reseeds the tournament's other events that seed from this
				// one.
				if (currRound.RoundType == RoundType.Results)
				{
					// if we aborted results, we need to redo seeds that we've reseeded already
					foreach (var evt in m_tourn.Events)
					{
						if (evt != this && (evt.SeedStrategy.SeedFromEvent == this || evt.SeedStrategy.SeedFromEvent2 == this))
						{
							ReseedManager.Instance.AddEvent(evt);
						}
					}
					var ids = ReseedManager.Instance.GetEventsToReseed(m_tourn);
					ReseedManager.Instance.ReseedEvents(m_tourn, ids);
				}

				// Raises RoundVersion and records every remaining round again, so later saves see
				// the rounds as changed.
				m_roundVersion++;
				foreach (var rd in m_rounds)	// we have update the round in sync table AFTER we have deleted it so we have to touch the already persisted rounds
					rd.RecordChange(true);
				RecordChange(true);
			}
		}

		private NewRoundParams GetNextRoundParams(Round curRound, int numActive, IChangeRoundResponder responder)
		{
		    NewRoundType nrt = NewRoundType.None;
			int numRounds = m_rounds.Count, numByes = 0, numDETable = 1, randomizeEndSeed = 0;
			bool fenceOff = false;
            int repApfSize = 0;
		    bool bGroupedPools = false;
			bool partialApf = false;

			RoundFormat nextRoundFormat = null;
			// The template is found by format ID. The entry at numRounds-1 describes the round to
			// create; with rounds 0 and 1 present, the second entry is used.
			var eventTemplate = EventTemplates.GetEventTemplate(m_formatID);
			if (eventTemplate != null)
				nextRoundFormat = eventTemplate.ApplyToEvent(this, curRound.ParentEvent.IsStarted).ElementAtOrDefault(numRounds - 1);

			if (nextRoundFormat != null)
			{
				bool finishEvent = false;
				numByes = nextRoundFormat.NumByes;

				if (nextRoundFormat is PoolRoundFormat)
				{
					PoolRoundFormat prf = (PoolRoundFormat)nextRoundFormat;
					nrt = NewRoundType.Pool;
					bGroupedPools = prf.Grouped;

					// Only on the first step of the IWAS_SR_WC template under a WPF or IWAS
					// authority. Byes follow this table, for example 40 active gives 12; below 16
					// active, the template's own bye count stays.
					if (numRounds == 1 && AuthDataFactory.IsWPForIWAS(curRound.ParentEvent.Authority.Abbreviation) && eventTemplate.ID == "IWAS_SR_WC")
					{
						// set byes for next round from the number of active fencers
						if (numActive >= 52)
							numByes = 16;
						else if (numActive >= 46)
							numByes = 14;
						else if (numActive >= 40)
							numByes = 12;
						else if (numActive >= 34)
							numByes = 10;
						else if (numActive >= 28)
							numByes = 8;
						else if (numActive >= 22)
							numByes = 6;
						else if (numActive >= 16)
							numByes = 4;
					}

					// A pool round with fewer than two active competitors ends the event instead.
					if (numActive < 2)
						finishEvent = true;
				}
				else if (nextRoundFormat is ElimRoundFormat)
				{
					nrt = NewRoundType.SingleElim;
					ElimRoundFormat erf = (ElimRoundFormat)nextRoundFormat;
					numDETable = erf.DETo;
					fenceOff = erf.FenceOff;
					randomizeEndSeed = erf.RandTopN;

					// A direct elimination table at or above the active count ends the event; for
					// example, DETo 8 with 8 active.
					if (erf.DETo >= numActive)
						finishEvent = true;
				}
				else if (nextRoundFormat is RepRoundFormat)
				{
					nrt = NewRoundType.Repechage;
					// The available repechage size is capped by the format's size when both are
					// non-zero and the format's is smaller.
					repApfSize = SelectNextRoundHelper.GetRepechageNumAvailable(numActive, IsMarathon);
					RepRoundFormat rrf = (RepRoundFormat)nextRoundFormat;
					if (repApfSize != 0 && rrf.RepSize != 0 && rrf.RepSize < repApfSize)
						repApfSize = rrf.RepSize;
					fenceOff = rrf.FenceOff;

					if (repApfSize == 0)
						finishEvent = true;
				}
				else if (nextRoundFormat is APFRoundFormat)
				{
					nrt = NewRoundType.AllPlacesFenced;
					repApfSize = SelectNextRoundHelper.GetAPFNumAvailable(numActive);
					var apfrf = (APFRoundFormat)nextRoundFormat;
					if (repApfSize != 0 && apfrf.APFSize != 0 && apfrf.APFSize < repApfSize)
						repApfSize = apfrf.APFSize;
					fenceOff = apfrf.FenceOff;
					partialApf = apfrf.PartialAPF;

					if (repApfSize == 0)
						finishEvent = true;
				}

				// Ending the event resets every parameter and drops the format, so the responder
				// is asked below even when AutoFormat is on.
				if (finishEvent)
				{
					nrt = NewRoundType.None;
					numDETable = 1;
					fenceOff = false;
					repApfSize = 0;
					numByes = 0;
					randomizeEndSeed = 0;
					nextRoundFormat = null;
                    bGroupedPools = false;
				}
			}

			// Fallback: after a pool round another pool is proposed, ABC team events get none, and
			// the rest get single elimination.
			if (nrt == NewRoundType.None)	// i.e. unknown or on auto format and the event is over
			{
				if (curRound.RoundType == RoundType.Pool)
					nrt = NewRoundType.Pool;
				else if (TeamType == TeamType.ABC)
					nrt = NewRoundType.None;
				else nrt = NewRoundType.SingleElim;
			}

			var p = new NewRoundParams(nrt, numDETable, numRounds);
		    p.GroupedPools = bGroupedPools;
			p.RepApfSize = repApfSize;
			p.NumByesToNextRound = numByes;
			p.FenceOffForThird = fenceOff;
			p.RandomizeEndSeed = randomizeEndSeed;
			p.PartialAPF = partialApf;
			// A random end seed also sets the start seed to 1.
			if (p.RandomizeEndSeed > 0)
				p.RandomizeStartSeed = 1;	// seed 1 always plays in same funnel half as seed 2

            if (responder != null)
            {
                // The responder chooses the round when no template format applies or AutoFormat is
                // off; its refusal returns null, which cancels the start.
                if (nextRoundFormat == null || !m_bAutoFormat)
                {
                    if (!responder.OnSelectNextRound(p, numActive, TeamType, IsMarathon))
                        return null;
                }
            }

            // override parameters
			if (p.RoundType == NewRoundType.AllPlacesFenced)
			{
				p.EndDETable = 1;
				if (nextRoundFormat == null)
					p.FenceOffForThird = true;
			}

            if (p.RoundType == NewRoundType.Repechage)
                p.EndDETable = 1;

			// All-places-fenced with five or fewer competitors becomes single elimination, keeping
			// fence-off only at 4 or 5; with 3 active it is dropped.
			if (p.RoundType == NewRoundType.AllPlacesFenced && numActive <= 5)
			{
				p.RoundType = NewRoundType.SingleElim;
				p.EndDETable = 1;
				p.FenceOffForThird = p.FenceOffForThird && (numActive == 4 || numActive == 5);
			}
			return p;
		}

		public virtual EventState GetState()
		{
			// The checks run in order: finished first, then the pre-start date states, then the
			// current round. An unstarted event that matches none of the date states falls through
			// to the round checks.
			if (IsFinished)
				return EventState.Finished;

			if (!IsStarted)
			{
				if (IsRegistrationOpen)
					return EventState.RegistrationOpen;
				if (!IsFencedToday)
					return EventState.NotFencedToday;
				if (IsRegistrationClosed)
				{
					if (AbsentCompetitors.Any())
						return EventState.RegistrationClosed;
					return EventState.RegistrationClosedNoneAbsent;
				}
			}
			if (CurrentRound.RoundType == RoundType.Pool)
			{
				if (CurrentRound.IsSetupMode)
					return EventState.SetupPools;
				if (!CurrentRound.HasScores)
					return EventState.PoolsNoScores;
				return EventState.PoolsWithScores;
			}
			if (CurrentRound.RoundType == RoundType.Elimination)
			{
				DateTime holdUntil = CurrentRound.HoldUntil;
				// While paused, the hold is extended by the pause so far. For a hold until 10:00,
				// paused at 9:50 and checked at 9:55, the hold runs to 10:05. These checks use
				// UTC, while registration uses local time.
				if (CurrentRound.HoldPauseTime != null)
					holdUntil = holdUntil + (DateTime.UtcNow - CurrentRound.HoldPauseTime.Value);
				if (DateTime.UtcNow < holdUntil)
					return EventState.EliminationHeld;

				// Setup mode is reported as held as well.
				if (CurrentRound.IsSetupMode)
					return EventState.EliminationHeld;

				bool bRsf = CurrentRound.HasResultsSoFar;
				if (CurrentRound.HasScores)
				{
					if (bRsf)
						return EventState.EliminationWithScoresWithRSF;
					return EventState.EliminationWithScoresNoRSF;
				}
				if (!CurrentRound.HasStrips)
				{
					if (!bRsf)
						return EventState.EliminationNoStripsNoRSF;
					return EventState.EliminationNoStripsWithRSF;
				}
				if (!bRsf)
					return EventState.EliminationNoScoresNoRSF;
				return EventState.EliminationNoScoresWithRSF;
			}
			return EventState.Unknown;
		}

		public override DateTime LastChangeForSave
		{
			get
			{
				// Takes the latest of the event's own stamp, every round's and every competitor's;
				// a null stamp never compares greater, so it is skipped.
				DateTime lastChange = base.LastChangeForSave;
				foreach (Round rd in m_rounds)
				{
					DateTime? rdChange = rd.LastChangeForSave;
					if (rdChange > lastChange)
						lastChange = (DateTime)rdChange;
				}
				foreach (Competitor c in AllCompetitors)
				{
					DateTime? cChange = c.LastChangeForSave;
					if (cChange > lastChange)
						lastChange = (DateTime)cChange;
				}
				return lastChange;
			}
		}

		/// <summary>
		/// Recorded only when the value changes.
		/// </summary>
		public virtual int CompetitorVersion { get { return m_compVersion; } set { if (m_compVersion != value) { m_compVersion = value; RecordChange(true); } } }

		/// <summary>
		/// Read-only: only AbortCurrentRound raises it.
		/// </summary>
		public virtual int RoundVersion { get { return m_roundVersion; } }

		#endregion

		private Tournament m_tourn;
		/// <summary>
		/// Defaults to 9:00 local time on the day the object is created.
		/// </summary>
		private DateTime m_dateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
		private int m_dispIndex;
		private DateTime? m_day2DateTime;
		private DateTime? m_finishTime;
		private int m_seasonYearOffset;
		/// <summary>
		/// A new event starts with this format ID and AutoFormat on, so the template drives round
		/// selection.
		/// </summary>
		private string m_formatID = "POOL_DE";
		private bool m_bAutoFormat = true;
		private float m_entryFee;
		private bool m_bPostStartCheckIn;
		private bool m_bPriorDayCheckIn;
		private Weapon m_weapon;
		private GenderMix m_genderMix;
		private WheelchairCategory m_wheelchair;
		private AgeLimit m_ageLimit;
		private bool m_bBirthYearOnly;
		private string m_notes = string.Empty;
		private string m_altName = string.Empty;
		private string m_operatorName = "";
		private string m_assignerName = "";
		private bool m_bScratchExcluded;
		private bool m_bAFLRules;
		private bool m_bChampionship;
		private FIEEventType m_fieEventType;
		/// <summary>
		/// New events start as sanctioned.
		/// </summary>
		private bool m_bSanctioned = true;
		private string m_externalID;
		private Authority m_auth;
		private UsfaEventLevel m_level;
		private UsfaEventTier m_tier;
		private int m_qualRuleID;
		private SeedStrategy m_seedStrat;
		private bool m_bPBlackUsePoolResults;
		private bool m_bManualSeedChange;
		private string m_prelimSchedule = "";
		private int m_region;
		private Division m_division;

		private bool m_bForcePublishNext;
		private bool m_bPausePublish;

		/// <summary>
		/// Index 0 is round 0, which DoInitialSeeding treats as a RegRound. The list is also the
		/// lock object for starting and aborting rounds.
		/// </summary>
		private IList<Round> m_rounds = new List<Round>();
		/// <summary>
		/// Hash sets, so adding an equal mark, change or note a second time is ignored.
		/// </summary>
		private ISet<TimeMark> m_timeMarks = new HashSet<TimeMark>();
		private bool m_bAutoTimeMark = true;

		private ISet<FIEChange> m_fieChanges = new HashSet<FIEChange>();

		private ISet<AthleteNote> m_athleteNotes = new HashSet<AthleteNote>();

		private bool m_bPublishOnLR = true;

		private int m_compVersion;
		private int m_roundVersion;		// incrementing this indicates to the UI layer that the rounds should be loaded again (that it has changed) this is much cheaper than having the UI load all the rounds each time
	}
}
