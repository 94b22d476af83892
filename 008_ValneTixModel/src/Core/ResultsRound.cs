using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace ValneTix.Model.Core
{
  /// <summary>
  /// A final round which reports final places, ratings, age qualifications, etc.
  /// </summary>
  public class ResultsRound : Round
  {
    private string m_eventClass = String.Empty;

    // Store the awarded ratings for this event according to ROC 2012.1 Section X115 and 10.92;
    // empty until event is actually finished.
    private IDictionary<Individual, WeaponRating> m_awardedRatings =
      new Dictionary<Individual, WeaponRating>();

    // Store the divisional qualification results of this event according to ROC 2012.1 Section X115 and 10.95;
    // empty until event is actually finished.
    private IDictionary<Competitor, int> m_qualifications = new Dictionary<Competitor, int>();

    // Store the set of manually-excluded competitors.
    private readonly ISet<Competitor> m_manualExclusions = new HashSet<Competitor>();

    [UsedImplicitly]
    protected ResultsRound()
    {
    }

    public ResultsRound(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds)
      : base(ev, roundNum, seeds, Guid.NewGuid())
    {
      // A results round never reports itself finishable, so this flag stays false.
      m_bFinished = false;
    }

    public ResultsRound(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds, Guid guid)
      : base(ev, roundNum, seeds, guid)
    {
      m_bFinished = false;
    }

    public override object AcceptVisitor(IRoundVisitor visitor, params object[] args)
    {
      return visitor.VisitResultsRound(this, args);
    }

    public override bool IsLastRound
    {
      get
      {
        // Results is the closing stage, yet it reports false here, so whatever checks IsLastRound
        // does not treat it as last.
        return false;
      }
    }

    public override bool IsSetupMode
    {
      get
      {
        return false;
      }
    }

    public override bool CanBeFinished
    {
      get
      {
        return false;
      }
    }

    public override RoundType RoundType
    {
      get
      {
        return RoundType.Results;
      }
    }

    public override EliminationType? ElimRoundType
    {
      get
      {
        return null;
      }
    }

    public override bool HasScores
    {
      get
      {
        return false;
      }
    }

    public override bool HasStrips
    {
      get
      {
        return false;
      }
    }

    public override bool HasResultsSoFar
    {
      get
      {
        return false;
      }
    }

    public override bool IsRefInUse(Referee r)
    {
      return false;
    }

    public override IEnumerable<Referee> GetUsedReferees()
    {
      return new List<Referee>();
    }

    public override bool AnyBoutsFencedBy(Competitor c)
    {
      return false;
    }

    public override IEnumerable<ITeamMatch> GetMatchesForTeam(Team t)
    {
      return new List<ITeamMatch>();
    }

    public override Dictionary<Competitor, Tuple<String, DateTime?, int>> GetStripAssignments()
    {
      return new Dictionary<Competitor, Tuple<String, DateTime?, int>>();
    }

    public override IEnumerable<RefStripUseInfo> GetRefAssignments()
    {
      return null;
    }

    public override RefStripUseInfo GetRefCurrentUse(Referee r)
    {
      return null;
    }

    public override IEnumerable<StripUse> GetStripUsage()
    {
      return null;
    }

    public override List<EliminationBout> GetCallRoomData()
    {
      return null;
    }

    public override bool DidTeamFencerFence(EventFencer f)
    {
      return false;
    }

    public virtual string EventClassification
    {
      // The severity of the event's level of competition, according to the ratings sheet;
      // empty until event is actually finished.
      get
      {
        return m_eventClass;
      }
    }
    
    public virtual IDictionary<Individual, WeaponRating> AwardedRatings
    {
      get
      {
        return m_awardedRatings;
      }
    }

    public virtual IDictionary<Competitor, int> Qualifications
    {
      get
      {
        return m_qualifications;
      }
    }

    public virtual IEnumerable<Competitor> ManualExclusions
    {
      get
      {
        return m_manualExclusions;
      }
    }

    public override bool StartRound(NewRoundParams nrp, IEnumerable<Referee> prevRoundRefs, IChangeRoundResponder resp)
    {
      bool bInitial = (nrp.NewRoundNum == 1);
      RatingAwarder ra = null;
      QualificationAwarder qa = null;

      // Currently, only the USFA does ratings and age qualifications.
      if ((m_event.Authority.Abbreviation == "USFA") && (m_event.Type == EventType.Individual))
      {
        IEnumerable<Competitor> seededComps = SeededCompetitors;
        IEnumerable<Competitor> wdx = m_event.GetWDXCompetitorsBeforeRound(RoundNum, WDXReason.Exclude);

        // ROC's complicated rule for awarding medical withdrawals, per ROC 2012.1 X115 and USA Section 10.92
        Round round = m_event.Rounds.ElementAtOrDefault(1);
        // Medical withdrawals are counted only when the event's second round is a pool round.
        // Otherwise an empty list is passed to the classification and qualification steps.
        IEnumerable<Competitor> medWdx = (round == null || round.RoundType != RoundType.Pool) ?
          new List<Competitor>() :
          m_event.GetWDXCompetitorsBeforeRound(2, WDXReason.MedicalWithdraw);

        // For round 1 there are no seeded results to classify yet, so the event is treated as
        // "Unrated".
        string sFinalClass = (bInitial ? "Unrated" : EventClassificationChart.GetFinalClassification(
          seededComps, wdx, medWdx, m_event.AgeLimit, m_event.RatingLevel, false));

        // Award ratings.
        ra = new RatingAwarder(this, seededComps, wdx, sFinalClass);
        // Any responder refusal aborts StartRound before stored ratings, qualifications or
        // reseeding are touched. That keeps the round unchanged when the user cancels.
        if (!resp.OnAwardRatings(ra))
        {
          return false;
        }

        // Determine qualifications.
        if (m_event.IsQualifier)
        {
          qa = new QualificationAwarder(
            resp.UnitOfWork, this, seededComps.ToList(), wdx, medWdx, bInitial
          );
          if (!resp.OnDetermineQualifiers(qa))
          {
            return false;
          }
        }
      }

      // This confirmation is asked for every authority and event type, after the USFA-only rating
      // and qualification prompts.
      if (!resp.OnConfirmFinishEvent())
      {
        return false;
      }

      // Everything is OK to proceed clear cache
      m_awardedRatings.Clear();

      // Save ratings in log format.
      if (ra != null)
      {
        // Stored ratings are replaced, not merged, so finishing again never leaves entries from an
        // earlier run. Add throws if the awarder yields the same individual twice.
        foreach (KeyValuePair<Individual, WeaponRating> kvp in ra.GetProposedRatings(resp.UnitOfWork))
        {
          m_awardedRatings.Add(kvp);
        }
        m_eventClass = ra.EventClass;
      }

      // Save qualifications in log format.
      m_qualifications.Clear();
      if (qa != null)
      {
        int iWinningListSize;
        foreach (KeyValuePair<Competitor, int> kvp in qa.GetQualifierResults(out iWinningListSize))
        {
          m_qualifications.Add(kvp);
        }
      }


      // Update Team Seed Sheet if anyone has title-eligible team event and condition for re-seeding is met
      foreach (FencingEvent ev2 in m_event.ParentTournament.Events)
      {
        // Only other events that have not started are reseeded, so already-running events keep
        // their seeds.
        if (ev2 != m_event && !ev2.IsStarted)
        {
          // Seeding by Event
          if ((ev2.SeedStrategy.SeedFromEvent == m_event) ||
              (ev2.SeedStrategy.SeedFromEvent2 == m_event))
          {
            ReseedManager.Instance.AddEvent(ev2);
          }
          // Team Seeding by veteran
          else if (ev2.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge ||
                   ev2.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
          {
            // Veteran-based team seeding depends only on individual veteran events of the same
            // gender mix and weapon.
            bool isAgeEventWithVeterans = m_event.AgeLimit != null && m_event.AgeLimit.IsVeteran;

            // Only care about Individual, then select Gender & Weapon
            if (!m_event.IsTeam && m_event.GenderMix == ev2.GenderMix &&
                m_event.Weapon == ev2.Weapon && isAgeEventWithVeterans)
            {

              //CreateSnapshot of the previous competitors so they don't have a new seed applied
              foreach(Competitor competitor in ev2.AbsentAndCheckedInCompetitors){
                // Snapshot each entrant before queuing the reseed, so earlier competitors keep
                // their current seed and no new seed is applied.
                competitor.Snapshot(true);
              }


              ReseedManager.Instance.AddEvent(ev2);
            }
          }
        }
      }

      // If we changed any re-seeded events, we need to re-sort them
      IEnumerable<long> eventIdsToReseed = ReseedManager.Instance.GetEventsToReseed(m_event.ParentTournament);
      // Reseeding runs on every event queued in the manager for this tournament, including events
      // added outside this method.
      ReseedManager.Instance.ReseedEvents(m_event.ParentTournament, eventIdsToReseed);

      // Add any new referees.
      AddReferees(prevRoundRefs);

      // Update start/finish times.
      m_startTime = DateTime.Now;

      // The first finish time is kept if the event already has one, for example when results are
      // finalised again.
      if (!m_event.FinishTime.HasValue)
      {
        m_event.FinishTime = m_startTime;
      }

      RecordChange(true);
      m_event.ParentTournament.RecordChange(true);
      return true;
    }

    public override IDictionary<Competitor, Seed> FinishRound(IChangeRoundResponder responder)
    {
      return null;
    }

    public override void CleanupOnAbort()
    {
      // Aborting removes this round from the repository.
      IoC.Resolve<IResultsRoundRepository>().Remove(this);
    }

    /// <summary>
    /// Gets the individual results of the round.
    /// </summary>
    public IEnumerable<FinalResult> GetIndividualResults(GenderMix mix)
    {
      List<FinalResult> liResults = new List<FinalResult>();
      bool bReseed = false;

      // SeededCompetitors is expected to contain only Individuals here. A Team element would make
      // the cast throw.
      foreach (Individual ind in SeededCompetitors)
      {
        // If result isn't of the appropriate gender mix, skip it.
        if (mix == GenderMix.Mens && !ind.Fencer.IsMale)
        {
          // Dropping an entrant opens a gap in the places, so a reseed is requested.
          bReseed = true;
          continue;
        }

        if (mix == GenderMix.Womens && ind.Fencer.IsMale)
        {
          bReseed = true;
          continue;
        }

        // Fetch the relevant info about this individual.
        Seed seed = GetSeed(ind);
        // An entrant counts as excluded if either a WDX exclusion is recorded or it was excluded
        // by hand. Both are removed only when the event scratches excluded entrants. Otherwise
        // they stay in the list, flagged.
        bool bExcluded = (m_event.GetRoundOfWDX(ind, WDXReason.Exclude) != -1) || m_manualExclusions.Contains(ind);
        if (m_event.ScratchExcluded && bExcluded)
        {
          bReseed = true;
          continue;
        }

        int iRoundNoShow = m_event.GetRoundOfWDX(ind, WDXReason.ScratchNoShow);
        int iRoundMedWithdraw = m_event.GetRoundOfWDX(ind, WDXReason.MedicalWithdraw);
        // -1 means there is no such WDX. Taking the max means the fenced check covers every round
        // up to the latest withdrawal of either kind.
        int iMaxWdxRound = Math.Max(iRoundNoShow, iRoundMedWithdraw);

        if (iMaxWdxRound != -1)
        {
          bool bFenced = false;

          // Check all rounds up to the WDX round to see if this individual fenced in any of them.
          for (int i = 1; i <= iMaxWdxRound; i++)
          {
            // The loop starts at index 1, so the bouts in Rounds[0] are never checked.
            if (m_event.Rounds.ElementAt(i).AnyBoutsFencedBy(ind))
            {
              bFenced = true;
              break;
            }
          }

          // If the individual didn't fence, then they don't get put into the results list.
          if (!bFenced)
          {
            bReseed = true;
            continue;
          }
        }

        // Finally, get the qualifications and rating too.
        int iQual = 0;
        if (m_qualifications.ContainsKey(ind))
        {
          iQual = m_qualifications[ind];
        }

        WeaponRating rating = null;
        if (m_awardedRatings.ContainsKey(ind))
        {
          rating = m_awardedRatings[ind];
        }

        // The fencer is correct for the gender mix, and should actually be entered in the
        // final results, so add it.
        IndividualResult res = new IndividualResult(m_event, ind, seed, bExcluded, iRoundNoShow != -1, iQual, rating);
        liResults.Add(res);
      }

      if (bReseed)
      {
        ReseedFinalResults(liResults);
      }

      return liResults;
    }

    /// <summary>
    /// Gets the team results of the round.
    /// </summary>
    public IEnumerable<FinalResult> GetTeamResults()
    {
      List<FinalResult> liResults = new List<FinalResult>();
      bool bReseed = false;

      // SeededCompetitors is expected to contain only Teams here. An Individual element would make
      // the cast throw.
      foreach (Team t in SeededCompetitors)
      {
        // Fetch the relevant info about the team.
        Seed seed = GetSeed(t);
        bool bExcluded = (m_event.GetRoundOfWDX(t, WDXReason.Exclude) != -1 || m_manualExclusions.Contains(t));
        if (m_event.ScratchExcluded && bExcluded)
        {
          bReseed = true;
          continue;
        }

        int iRoundNoShow = m_event.GetRoundOfWDX(t, WDXReason.ScratchNoShow);
        int iRoundMedWithdraw = m_event.GetRoundOfWDX(t, WDXReason.MedicalWithdraw);
        int iMaxWdxRound = Math.Max(iRoundNoShow, iRoundMedWithdraw);

        if (iMaxWdxRound != -1)
        {
          bool bFenced = false;

          // Check all rounds up to the WDX round to see if this team fenced in any of them.
          for (int i = 1; i <= iMaxWdxRound; i++)
          {
            if (m_event.Rounds.ElementAt(i).AnyBoutsFencedBy(t))
            {
              bFenced = true;
              break;
            }
          }

          // If the team didn't fence, then it doesn't get put into the results list.
          if (!bFenced)
          {
            bReseed = true;
            continue;
          }
        }

        // The team should actually be entered in the final results, so add it.
        TeamResult res = new TeamResult(m_event, t, seed, bExcluded, iRoundNoShow != -1);
        liResults.Add(res);
      }

      if (bReseed)
      {
        ReseedFinalResults(liResults);
      }

      return liResults;
    }

    public virtual void SetManualExclusion(Competitor c, bool bExclude)
    {
      // Adding an entrant that is already excluded changes nothing. The change is still recorded
      // either way.
      if (bExclude && !m_manualExclusions.Contains(c))
      {
        m_manualExclusions.Add(c);
      }
      else if (!bExclude)
      {
        m_manualExclusions.Remove(c);
      }

      RecordChange(true);
    }

    public virtual List<ABCOverallOrdinalPlaceResult> GetABCOverallOrdinalPlaceResults(List<FencingEvent> events)
    {
      Dictionary<FencingClub, ABCOverallOrdinalPlaceResult> dClubToResultMap =
        new Dictionary<FencingClub, ABCOverallOrdinalPlaceResult>();

      foreach (FencingEvent ev in events)
      {
        foreach (FinalResult res in ev.GetFinalResults(m_event.GenderMix))
        {
          // OK - we do want to include fencers with incomplete rosters
          if (!res.BlackCarded && !res.FinalPlace.DidNotFinish && !(res.Club1 == null))
          {
            // Add the club to the ID map if it hasn't been added yet
            if (!dClubToResultMap.ContainsKey(res.Club1))
            {
              dClubToResultMap.Add(res.Club1, new ABCOverallOrdinalPlaceResult(res.Club1));
            }

            // Finally, put the result into the proper spot on the ABC result
            if (ev.Weapon == Weapon.Foil)
            {
              // If the list holds more than one event of the same weapon, a later event overwrites
              // the club's earlier place for that weapon.
              dClubToResultMap[res.Club1].FoilPlace = res.FinalPlace.Value;
            }
            else if (ev.Weapon == Weapon.Epee)
            {
              dClubToResultMap[res.Club1].EpeePlace = res.FinalPlace.Value;
            }
            else if (ev.Weapon == Weapon.Saber)
            {
              dClubToResultMap[res.Club1].SaberPlace = res.FinalPlace.Value;
            }
          }
        }
      }

      // Lower total place ranks first, and the best, second-best and third-best finishes break
      // ties in that order. A club with no place in a weapon leaves that place at whatever
      // ABCOverallOrdinalPlaceResult defaults to.
      List<ABCOverallOrdinalPlaceResult> results = (from kvp in dClubToResultMap
                                                    orderby kvp.Value.TotalPlace, kvp.Value.GetBestFinish(1),
                                                    kvp.Value.GetBestFinish(2), kvp.Value.GetBestFinish(3)
                                                    select kvp.Value).ToList();

      // Perform reseeding on the final places if necessary
      for (int i = 0; i < results.Count; i++)
      {
        ABCOverallOrdinalPlaceResult res = results[i];

        // Fix the seed to the list position because the final places are the same.
        res.FinalPlace = new Seed(i + 1);

        // For ties, we set the first occurrence with a zero seed and the 2nd and 3rd with the same
        // seed which is the same as the 1st with zero seed.
        if (i > 0)
        {
          ABCOverallOrdinalPlaceResult prevRes = results[i - 1];

          // Note the two are already sorted in order by the 3 levels, so chances are if the total
          // place is tied, the 2nd is tied.
          if (res.IsEqualTo(prevRes))
          {
            // Both neighbours take the earlier list position as a tied place. Three clubs tied
            // from position 4 all end up as 4T, because each later one copies the
            // already-rewritten previous value.
            prevRes.FinalPlace = new Seed(prevRes.FinalPlace.Value, true);
            res.FinalPlace = new Seed(prevRes.FinalPlace.Value, true);
          }
        }
      }

      return results;
    }

    public virtual List<TempPoolResult> GetABCOverallAggregateResults(List<FencingEvent> events)
    {
      Dictionary<FencingClub, WritableTuple<bool, bool, bool>> dClubToHaveRunWeapon =
        new Dictionary<FencingClub, WritableTuple<bool, bool, bool>>();

      Dictionary<FencingClub, TempPoolResult> dClubToResultMap =
        new Dictionary<FencingClub, TempPoolResult>();

      foreach (FencingEvent ev in events)
      {
        // Find the pools round. It might not be the first round for each event
        foreach (Round round in ev.Rounds)
        {
          IEnumerable<PoolResult> enPoolResults = round.GetPoolResults();
          if (enPoolResults != null)
          {
            // Compile the results.
            foreach (PoolResult res in enPoolResults)
            {
              // OK - we do want teams to unofficially include members with incomplete rosters
              if (res.Competitor.Club1 != null)
              {
                // Add the club to the ID map if it hasn't been added yet
                if (!dClubToResultMap.ContainsKey(res.Competitor.Club1))
                {
                  dClubToResultMap.Add(res.Competitor.Club1, new TempPoolResult(res.Competitor));
                }

                // Tally the results to the correct club
                dClubToResultMap[res.Competitor.Club1].Victories += res.Victories;
                dClubToResultMap[res.Competitor.Club1].BoutsFenced += res.BoutsFenced;
                dClubToResultMap[res.Competitor.Club1].TouchesScored += res.TouchesScored;
                dClubToResultMap[res.Competitor.Club1].TouchesReceived += res.TouchesReceived;

                // Record that this club has held each weapon
                if (!dClubToHaveRunWeapon.ContainsKey(res.Competitor.Club1))
                {
                  dClubToHaveRunWeapon.Add(res.Competitor.Club1,
                                           new WritableTuple<bool, bool, bool>(false, false, false));
                }

                if (ev.Weapon == Weapon.Foil)
                {
                  dClubToHaveRunWeapon[res.Competitor.Club1].Item1 = true;
                }
                else if (ev.Weapon == Weapon.Epee)
                {
                  dClubToHaveRunWeapon[res.Competitor.Club1].Item2 = true;
                }
                else
                {
                  // Any weapon other than foil or epee is counted as saber here.
                  dClubToHaveRunWeapon[res.Competitor.Club1].Item3 = true;
                }
              }
            }

            // Only the first round that returns pool results is counted per event. Rounds after it
            // are never read, even if they also return pool results.
            break;
          }
        }
      }

      // Remove the clubs that don't compete in all 3 weapons
      foreach (FencingClub club in dClubToHaveRunWeapon.Keys)
      {
        // A club is ranked only if it has pool results in foil, epee and saber. Clubs entered in
        // just one or two weapons are dropped from the ranking.
        if (!dClubToHaveRunWeapon[club].Item1 || !dClubToHaveRunWeapon[club].Item2
            || !dClubToHaveRunWeapon[club].Item3)
        {
          dClubToResultMap.Remove(club);
        }
      }

      List<TempPoolResult> results = (from kvp in dClubToResultMap
                                      orderby kvp.Value.Victories descending, kvp.Value.WinPercentage descending,
                                      kvp.Value.Indicator descending, kvp.Value.TouchesScored descending
                                      select kvp.Value).ToList();

      // Perform reseeding on the final places if necessary
      for (int p = 0; p < results.Count; p++)
      {
        // Positions are 1-based.
        results[p].SeedOut = new Seed(p + 1);

        // For ties, we set the first occurrence with a zero seed and the 2nd with the same
        // seed which is the same as the 1st with zero seed.
        if (p > 0)
        {
          int iPrevVic = results[p - 1].Victories;
          float prevWinPrct = results[p - 1].WinPercentage;
          int prevInd = results[p - 1].Indicator;
          int prevTS = results[p - 1].TouchesScored;

          int iVic = results[p].Victories;
          float winPrct = results[p].WinPercentage;
          int ind = results[p].Indicator;
          int tsShD = results[p].TouchesScored;

          // Win percentage is a float, so it is compared with a 0.01 tolerance rather than exact
          // equality. The other three keys must match exactly for a tie.
          if (iPrevVic == iVic && Math.Abs(prevWinPrct - winPrct) < 0.01f
              && prevInd == ind && prevTS == tsShD)
          {
            // Same tie scheme as the ordinal ranking: the earlier position's number is shared and
            // both entries are flagged as tied.
            results[p - 1].SeedOut = new Seed(results[p - 1].SeedOut.Value, true);
            results[p].SeedOut = new Seed(results[p - 1].SeedOut.Value, true);
          }
        }
      }

      return results;
    }

    private static void ReseedFinalResults(List<FinalResult> results)
    {
      // Rebuilds places from list order after entrants were dropped, so the kept results close up
      // with no gaps. An entrant that did not finish gets seed 0. Equal original places share the
      // earlier entrant's new place, and both are flagged as tied. Example: original places
      // 1,2,2,5 become 1,2T,2T,4.
      Seed[] seedings = new Seed[results.Count];
      for (int p = 0; p < results.Count; p++)
      {
        if (results[p].FinalPlace.DidNotFinish)
        {
          seedings[p] = new Seed(0);
        }
        else
        {
          // For ties, we set the first occurrence with a zero seed and the 2nd with the same
          // seed which is the same as the 1st with zero seed.
          if (p != 0 && results[p].FinalPlace.Value == results[p - 1].FinalPlace.Value)
          {
            // The tie takes the previous new place, not p+1, so a run of equal places all carry
            // the first one's number. Example: three entrants tied at original place 3 all become
            // 3T.
            seedings[p] = new Seed(seedings[p - 1].Value, true);
            // Rewrites the previous slot as a copy of the tied seed, so the first member of a tie
            // is flagged too.
            seedings[p - 1] = new Seed(seedings[p]);
          }
          else
          {
            seedings[p] = new Seed(p + 1, false);
          }
        }
      }

      for (int p = 0; p < results.Count; p++)
      {
        results[p].FinalPlace = seedings[p];
      }
    }
  }
}
