/*
 * Builds the live-results snapshot of one fencing event from a FencingEvent. The constructor
 * passes the event and its parent tournament to the base, then copies the version counters, event
 * settings, competitor counts, timing and seeding details. It also chooses which round to report
 * as current, and only for an active pool round does it count pools and finished pools. Enum
 * values are sent as their names, and dates use the sortable "s" format (for example
 * 2024-03-09T08:30:00). All properties are read-only once built.
 */
using ValneTix.Model.Core;
using System;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    public class HLREventDTO : HLRBaseDTO
    {
        public HLREventDTO(FencingEvent ev)
            : base(HLR_DTOTypes.kEvent, ev, ev.ParentTournament)
        {
            // The flag is the inverse of the event's publish setting, so an unpublished event is
            // still sent but marked hidden.
            IsHidden = !ev.PublishOnLiveResults;
            EventVersion = ev.ParentTournament.EventVersion;
            CompVersion = ev.CompetitorVersion;
            RoundVersion = ev.RoundVersion;
            Authority = ev.Authority.Abbreviation;
            TeamType = ev.TeamType.ToString();
            StartAt = ev.DateAndTime.ToString("s");
            // The second-day start is null when the event has no second day, rather than an empty
            // string.
            Day2Start = ev.Day2DateAndTime.HasValue ? ev.Day2DateAndTime.Value.ToString("s") : null;
            Weapon = ev.Weapon.ToString();
            GenderMix = ev.GenderMix.ToString();
            AgeLimit = ev.AgeLimit != null ? ev.AgeLimit.ShortName : "";
            // A rating level is only reported for events whose authority abbreviation is exactly
            // "USFA"; every other authority gets an empty string.
            Level = ev.Authority.Abbreviation == "USFA" ? ev.RatingLevel.ToString() : "";
            ChairCategory = ev.Wheelchair.ToString();
            AltName = ev.AltName;
            IsQualifier = ev.IsQualifier;
            PBlackUsePoolResults = ev.PBlackUsePoolResults;
            IsStarted = ev.IsStarted;
            IsFinished = ev.IsFinished;
            EventClass = ev.EventClassification;
            // The total counts absent and checked-in competitors together, while the next line
            // counts only those checked in.
            NumCompetitors = ev.AbsentAndCheckedInCompetitors.Count();
            NumCheckedIn = ev.CheckedInCompetitors.Count();
            OtherID = ev.ExternalID;

            if(ev.IsFinished)
            {
                // A finished event with no recorded finish time falls back to the start time of
                // its last round. That fallback expects at least one round, since Last throws on
                // an empty sequence.
                if(ev.FinishTime.HasValue)
                    FinishedAt = ev.FinishTime.Value.ToString("s");
                else
                    FinishedAt = ev.Rounds.Last().StartTime.ToString("s");
            }
            else
            {
                FinishedAt = null;
            }

            SeedStrategy = ev.SeedStrategy.SeedStratType.ToString();
            if(ev.SeedStrategy.PrimaryPointList != null)
            {
                PointListName = ev.SeedStrategy.PrimaryPointList.Name;
            }

            // Get CurRoundType
            Round curRound = ev.CurrentRound;
            // A held elimination round has not begun, so the round before it, if there is one, is
            // reported instead.
            if(curRound.RoundType == RoundType.Elimination && curRound.IsHeld)
            {
                // For elim rounds, the CurrentRound will be the elimination round before its even
                //  been completed. So we want to show the previous pool round as current info.
                var rList = ev.Rounds.ToList();
                // IndexOf returns 0 for the first round, and -1 if the round is not in the list.
                // The idx > 0 test keeps the held round in both cases. Example: with rounds [Reg,
                // Pool, Elim] and a held Elim at index 2, the Pool at index 1 is reported.
                var idx = rList.IndexOf(curRound);
                if(idx > 0)
                    curRound = rList.ElementAt(idx - 1);
            }

            // A pool round still in setup mode, and any round that is not a pool round, leave
            // NumPools and NumPoolsFinished at their default of 0.
            if(curRound.RoundType == RoundType.Pool && !curRound.IsSetupMode)
            {
                // if the current round is a pool round, get the number of pools and the
                //  number of pools finished.
                PoolRound pr = curRound as PoolRound;
                // The cast is checked because only a real PoolRound exposes the pool list.
                if(pr != null)
                {
                    NumPools = pr.NumPools;
                    NumPoolsFinished = pr.Pools.Count(p => p.HasAllScores);
                }
            }

            // report the current round type
            CurRoundType = curRound.RoundType.ToString();
        }

        public bool IsHidden { get; }
        public int EventVersion { get; }
        public int CompVersion { get; }
        public int RoundVersion { get; }

        public string Authority { get; }
        public string TeamType { get; }
        public string StartAt { get; }
        public string Day2Start { get; }
        public string FinishedAt { get; }
        public string Weapon { get; }
        public string GenderMix { get; }
        public string AgeLimit { get; }
        public string Level { get; }
        public string ChairCategory { get; }

        public string AltName { get; }
        public bool IsQualifier { get; }
        public bool IsStarted { get; }
        public bool IsFinished { get; }
        public string CurRoundType { get; }
        public int NumCompetitors { get; }
        public int NumCheckedIn { get; }
        public int NumPools { get; }
        public int NumPoolsFinished { get; }

        public string SeedStrategy { get; }
        public string PointListName { get; }
        public string EventClass { get; }
        public bool PBlackUsePoolResults { get; }
        public string OtherID { get; }
    }
}
