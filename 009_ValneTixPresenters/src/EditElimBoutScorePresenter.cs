namespace ValneTix.Presenters
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using ValneTix.Model;
  using ValneTix.Model.Core;
  using ValneTix.Model.Repository;

  /// <summary>
  /// Contains UI agnostic logic for setting bout scores in elimination rounds.
  /// Called from the edit elimination bout score view.
  /// </summary>
  public class EditElimBoutScorePresenter : UowPresenter
  {
    private IEditElimBoutView m_view;
		private Tournament m_tourn;

		private EliminationBout m_curBout;
    private EliminationRound m_round;


    /// <summary>
    /// Basic constructor.
    /// </summary>
    /// <param name="view">A reference to the view being presented.</param>
    /// <param name="t">A reference to the tournament that owns the bout.</param>
    public EditElimBoutScorePresenter(IEditElimBoutView view, Tournament t, IUnitOfWork existingUOW)
      :base(existingUOW)
    {
      this.m_view = view;
			m_tourn = t;

      // Changes queued before this presenter existed are dropped, so PersistChanges sends only
      // edits made here.
      ODFActionManager.ClearChangedElimBouts();
    }


    public EliminationBout CurBout
    {
      get { return this.m_curBout; }
    }

    public Round Round
    {
      get { return this.m_round; }
    }

    public bool CurBoutIs2of3
    {
      get { return this.m_round.ScoreSheet == ScoreSheetType.Best2Of3; }
    }

    public WDXReason? IsWDXInBout(Competitor c)
    {
      return this.m_round.IsWDXInBout(m_curBout, c);
    }

    public bool UseFIERules
    {
      get { return this.m_round.ParentEvent.Authority.UseFIERules; }
    }


    /// <summary>
    /// Provides the maximum score for any bout in the round.
    /// </summary>
    public int MaxScore
    {
      get { return m_round.MaxBoutScore; }
    }


    /// <summary>
    /// Accessor for setting up fencer option
    /// </summary>
    public bool EnableScratchNoShow
    {
      get { return true; }
    }


    /// <summary>
    /// A public command used to initiate the selection of a bout based on a passed bout ID.
    /// </summary>
    /// <param name="boutID">The ID of the bout to select.</param>
    /// <remarks>
    /// If boutID passed is 0, the current edit is canceled and no bout is selected.
    /// </remarks>
    public void SelectBoutByIDCommand(long boutID)
    {
      // Selecting the bout that is already current does nothing and leaves the view untouched.
      if (this.m_curBout != null && boutID == m_curBout.ID)
        return;
      else if (boutID == 0)
      {
        this.m_view.ClearCurrentBout();
        this.m_curBout = null;
      }
      else
      {
        IElimBoutRepository boutRepo = GetRepository<IElimBoutRepository>();

        this.m_curBout = boutRepo.GetByID(this.UnitOfWork, boutID);
        // The round is taken from the bout's tree so that later score and WDX commands use this
        // bout's rules.
        this.m_round = m_curBout.ParentTable.ParentTree.ParentRound;

        m_view.SelectCurrentBout();
      }
    }


		/// <summary>
		/// A public command used to initiate the selection of a bout based on a passed quick ID.
		/// </summary>
		/// <param name="qidStr">The quick ID of the bout to select as a string.</param>
		/// <remarks>
		/// Selects the bout specified by the passed ID.
		/// Pass an empty string to clear previous selections.
		/// </remarks>
		public void SelectBoutByQuickIDCommand(string qidStr)
		{
			if (string.IsNullOrEmpty(qidStr))
			{
				m_view.ClearCurrentBout();
				m_curBout = null;
			}
			else
			{
				int qid;
				// A failed parse leaves qid at 0, which SelectBout rejects as an invalid quick ID.
				int.TryParse(qidStr, out qid);
				SelectBout(qid);
			}
		}


    /// <summary>
    /// A public command used to add or edit a set of bout scores.
    /// </summary>
    /// <returns>True if scores were set, false otherwise.</returns>
    public bool SetBoutScoresCommand()
    {
      if (this.m_curBout == null)
        return false;
      if (!this.m_round.IsEditable)
        return false;

      //
      // Get the scores, refresh the following bouts, and then set the scores.
      //
      IEnumerable<BoutScore> scores = this.m_view.GetScores();
      if (scores == null)
        return false;
			if (this.m_curBout != null)
			{
				// The following bouts are reloaded before the scores are set, so the winner and
				// loser are moved into fresh copies of those bouts.
				IElimBoutRepository rep = GetRepository<IElimBoutRepository>();

				if (m_curBout.WinnerNextBout != null)
					rep.Refresh(UnitOfWork, m_curBout.WinnerNextBout);
				if (m_curBout.LoserNextBout != null)
					rep.Refresh(UnitOfWork, m_curBout.LoserNextBout);
			}

			// Exactly two scores mean a single bout. Any other count is read as three matches of
			// two scores each, so the view has to supply six.
			bool bSetScores = scores.Count() == 2
                        ? SetSingleBoutScores(scores.ElementAt(0), scores.ElementAt(1))
                        : Set2of3BoutScores(scores);
      if (!bSetScores)
        return false;

			// The bout is marked verified only after the round has accepted the scores.
			if (this.m_curBout != null)
				this.m_curBout.ScoresVerified = true;
			PersistChanges();

      // Check to see if we should print Ready Bouts as indicated by the view.
      PrintReadyBouts();

			return true;
    }

    /// <summary>
    /// A public command used to clear a set of bout scores.
    /// </summary>
    /// <returns></returns>
    public bool ClearBoutScoreCommand(IChangeElimBoutScoreResponder resp)
    {
      if (this.m_curBout == null)
        return false;
      if (!this.m_round.IsEditable)
        return false;

      // Now bout scores.
      if (!this.m_round.ClearScore(m_curBout, resp))
        return false;

      PersistChanges();
      // The bout is deselected after a clear, so any later command has to select a bout again.
      m_curBout = null;

      return true;
    }


    /// <summary>
    /// Command to set a WDX in a bout.
    /// </summary>
    /// <returns></returns>
    public bool SetBoutWDXCommand()
    {
      if (this.m_curBout == null)
        return false;
      if (!this.m_round.IsEditable)
        return false;

      WDXReason? wdxTop = this.IsWDXInBout(m_curBout.Competitor1);
      WDXReason? wdxBot = this.IsWDXInBout(m_curBout.Competitor2);
      // A bout that already has a WDX on either competitor cannot take another one; clear it
      // first.
      if (wdxTop != null || wdxBot != null)
        return false;

      bool? waiverTop = null;
      bool? waiverBot = null;
      WDXReason? wdxTopNew = null;

      // Handle top.
      if (this.m_view.TopWithdrawn)
      {
        // On a lefty-swapped bout the top side of the view shows Competitor2, so that fencer is
        // the one checked for earlier bouts.
        Competitor wf = m_curBout.LeftySwapped ? m_curBout.Competitor2 : m_curBout.Competitor1;
        wdxTopNew = WDXReason.MedicalWithdraw;

        bool bFencedAlready = false;
        foreach (var rnd in m_curBout.ParentRound.ParentEvent.Rounds)
        {
          // The current round is skipped only when this bout sits in table 0 of tree 0; a bout
          // fenced in any other round or table counts.
          if (!(m_curBout.ParentRound == rnd &&
            m_curBout.ParentTable.TableNum == 0 && m_curBout.ParentTable.ParentITree.TreeNum == 0))
          {
            if (rnd.AnyBoutsFencedBy(wf))
            {
              bFencedAlready = true;
              break;
            }
          }
        }

        // If the fencer has fenced any bouts, medical is out of the question
        if (!bFencedAlready)
        {
          bool? bMedical = this.m_view.AskIfMedicalDuringBout(wf);
          if (!bMedical.HasValue)
            return false;
          // A fencer who fenced nothing and did not withdraw for a medical reason is stored as a
          // scratch; a true answer keeps the medical withdrawal.
          if (!bMedical.Value)
            wdxTopNew = WDXReason.ScratchNoShow;
        }
      }
      else if (this.m_view.TopBlackCard)
        wdxTopNew = WDXReason.Exclude;
      else if (this.m_view.TopNoShow)
        wdxTopNew = WDXReason.ScratchNoShow;

      // Handle Bottom
      WDXReason? wdxBotOld = null;
      if (this.m_view.BotWithdrawn)
      {
        // On a lefty-swapped bout the bottom side shows Competitor1.
        Competitor wf = m_curBout.LeftySwapped ? m_curBout.Competitor1 : m_curBout.Competitor2;
        wdxBotOld = WDXReason.MedicalWithdraw;

        bool bFencedAlready = false;
        foreach (var rnd in m_curBout.ParentRound.ParentEvent.Rounds)
        {
          if (!(m_curBout.ParentRound == rnd &&
            m_curBout.ParentTable.TableNum == 0 && m_curBout.ParentTable.ParentITree.TreeNum == 0))
          {
            if (rnd.AnyBoutsFencedBy(wf))
            {
              bFencedAlready = true;
              break;
            }
          }
        }

        if (!bFencedAlready)
        {
          bool? bMedical = m_view.AskIfMedicalDuringBout(wf);
          if (!bMedical.HasValue)
            return false;
          if (!bMedical.Value)
            wdxBotOld = WDXReason.ScratchNoShow;
        }
      }
      else if (this.m_view.BotBlackCard)
        wdxBotOld = WDXReason.Exclude;
      else if (this.m_view.BotNoShow)
        wdxBotOld = WDXReason.ScratchNoShow;

      // Under FIE or confederation authority a lefty-swapped bout has its two WDX reasons and
      // waivers passed in swapped order, so each value follows the competitor it was chosen for.
      if (this.m_curBout.ParentRound.ParentEvent.Authority.IsFIEOrConfederation && this.m_curBout.LeftySwapped)
        m_round.SetBoutWDX(m_curBout, wdxBotOld, wdxTopNew, waiverBot, waiverTop);
      else
        m_round.SetBoutWDX(m_curBout, wdxTopNew, wdxBotOld, waiverTop, waiverBot);

      PersistChanges();

      // Check to see if we should print Ready Bouts as indicated by the view.
      PrintReadyBouts();

      return true;
    }

    public bool OnChangeReferee(long refID, bool bNewRef, bool bNoSig)
    {
			if (bNoSig)
			{
				m_curBout.NoSignature1 = true;
			}
			else
			{
				// An ID with no match among the round's referees gives null, and null is stored as
				// the referee.
				Referee newRef = m_round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);
				if (!ShowRefChangeReport(m_curBout.Referee1, newRef,false))
					return false;
				
				m_curBout.Referee1 = newRef;
	
				m_curBout.NoSignature1 = false;
      
				if (bNewRef)
					this.m_view.UpdateReferees(m_curBout.Referee1, m_curBout.NoSignature1, m_curBout.Referee2, m_curBout.NoSignature2);
			}
			return true;
    }

		
		public bool OnChangeReferee2(long refID, bool bNewRef, bool bNoSig)
		{
			if (bNoSig)
			{
				m_curBout.NoSignature2 = true;
			}
			else
			{
				Referee newRef = m_round.RoundRefs.SingleOrDefault(rr => rr.ID == refID);
				if (!ShowRefChangeReport(m_curBout.Referee2, newRef, true))
					return false;

				m_curBout.Referee2 = newRef;

				m_curBout.NoSignature2 = false;

				if (bNewRef)
					this.m_view.UpdateReferees(m_curBout.Referee1, m_curBout.NoSignature1, m_curBout.Referee2, m_curBout.NoSignature2);
			}
			return true;
		}
		

		/// <summary>
		/// if the rules require an explanation of a referee change, show the report and return the report result
		/// </summary>
		/// <param name="oldRef"></param>
		/// <param name="newRef"></param>
		/// <returns></returns>
		bool ShowRefChangeReport(Referee oldRef, Referee newRef, bool bVideo)
		{
			// A change report is needed only under FIE rules and only when the referee actually
			// changes; if the report returns false the change is dropped.
			if( !m_curBout.ParentRound.ParentEvent.Authority.UseFIERules )
				return true;

			if (oldRef == newRef )
				return true;
			else
			{
				return m_view.ShowRefChangeReport(oldRef, newRef,bVideo );
			}
		}


    /// <summary>
    /// A command used to add a referee or locate an existing referee.
    /// </summary>
    public long OnNewReferee()
    {
      long newRefID = 0;

      //
      // Ask the view to give us a person record based on a search string.
      //
			IEnumerable<Person> p = this.m_view.GetNewReferes(this.UnitOfWork, m_tourn);
      if (p == null || !p.Any())
        return 0;

      //
      // Check if that person is already a referee in the tournament. If not,
      // add them.
      //
      Referee r = null;
      foreach (Person newPerson in p)
      {
        // Anyone who is already a tournament referee is reused instead of being added twice; every
        // person is added to the round.
        r = m_tourn.Referees.SingleOrDefault(rr => rr.Person == newPerson);
        if (r == null)
          r = m_tourn.AddReferee(newPerson);

        m_round.AddReferee(r);
      }

      ITournamentRepository rep = GetRepository<ITournamentRepository>();
      // All new referees are saved together by persisting the whole tournament in one transaction.
      this.UnitOfWork.BeginTransaction();
      rep.Persist(this.UnitOfWork, m_tourn);
      this.UnitOfWork.EndTransaction();

      // An ID is returned only when exactly one person was picked; several picks return 0.
      if (p.Count() == 1 && r != null)
        newRefID = r.ID;

      return newRefID;
    }


    /// <summary>
    /// Selects a bout based on the passed quick ID and sets the m_curBout variable.
    /// </summary>
    /// <param name="quickID">The quick ID of the bout to select.</param>
    /// <remarks>
    /// This method may show errors or other alerts to the user as well.
    /// </remarks>
    private void SelectBout(int quickID)
    {
      if (m_curBout != null && quickID == m_curBout.QuickID)
        return;

      // Quick IDs run from 100 to 99999. An unparsable string was read as 0, so it lands here too.
      if (quickID < Tournament.kMinQuickID || quickID > Tournament.kMaxQuickID)
      {
        this.m_view.ShowQuickIDError();
        m_view.ClearCurrentBout();
        this.m_curBout = null;
        return;
      }

      IElimBoutRepository boutRepo = GetRepository<IElimBoutRepository>();

      EliminationBout bout = boutRepo.GetByQuickID(this.UnitOfWork, m_tourn.ID, quickID);
      if (bout == null)
      {
        // It wasn't an elimination bout. Try pools.
        IPoolRepository poolRepo = GetRepository<IPoolRepository>();
        PoolData pool = poolRepo.GetByQuickID(UnitOfWork, m_tourn.ID, quickID);
        if (pool != null)
        {
          // Don't let them edit pools from here so show the pool to the user.
          this.m_view.ShowPoolFromQuickID(UnitOfWork, pool);
          // A matching pool is shown but not selected, so the current bout selection stays as it
          // was.
          return;
        }

        this.m_view.ShowQuickIDNotFound();
        m_view.ClearCurrentBout();
        this.m_curBout = null;
      }
      else
      {
        Round round = bout.ParentTable.ParentTree.ParentRound;
        FencingEvent evt = round.ParentEvent;

        // if the event is finished or not this tree head or one of the fencers is missing edit only score
        if (evt.IsFinished || round != evt.CurrentRound 
          || bout.Competitor1 == null || bout.Competitor2 == null )
        {
          if (this.m_view.EditBoutOptions(UnitOfWork, bout) == true)
          {
            this.m_curBout = bout;
            PersistChanges();
          }

          m_view.ClearCurrentBout();
          this.m_curBout = null;
        }
        else
        {
          // validate team match data in team events only
          if (evt.Type == EventType.Team)
          {
            bool bError = false;
            if (!bout.HasTeamMatch)
              bError = true;
            else if (!bout.ITeamMatch.AnyFencersSet)
            {
              m_view.ShowNoTeamFencersSetError();
              bError = true;
            }

            if (bError)
            {
              m_view.ClearCurrentBout();
              m_curBout = null;
              return;
            }
          }

          // activate the requested bout
          this.m_curBout = bout;
          this.m_round = bout.ParentTable.ParentTree.ParentRound;
          m_view.SelectCurrentBout();
        }
      }
    }


    /// <summary>
    /// Sets a single bout's scores. At this point the bout has been selected
    /// and validated, and the scores are collected and validated against the bout's
    /// individual rules.
    /// </summary>
    /// <param name="bs1">The first score to set.</param>
    /// <param name="bs2">The second score to set.</param>
    /// <returns>True if the set operation was successful, false otherwise.</returns>
    private bool SetSingleBoutScores(BoutScore bs1, BoutScore bs2)
    {
			// determine which score corresponds to a left-handed fencer
			bool bIsLefty = m_curBout.ParentRound.ParentEvent.Authority.IsFIEOrConfederation
											&& m_curBout.LeftySwapped;

			// If both fencers are defeated, decide who gets VPct first in case
			// they tie. In this case, create new scores.
			if (bs1.Defeat && bs2.Defeat)
			{
        // When both scores carry a defeat, the higher score is given the victory. Equal scores
        // need the official to pick a side, and cancelling that choice cancels the save.
        if (bs1.Score > bs2.Score)
          bs1 = new BoutScore(bs1.Score, true);
        else if (bs2.Score > bs1.Score)
          bs2 = new BoutScore(bs2.Score, true);
        else
        {
          bool bBreakTie;
          bool bUseLeft;

					// BreakTie is called with the competitors in swapped order for a lefty bout of
					// an individual event, so the left competitor matches bs1 and bUseLeft still
					// points at bs1.
					if (bIsLefty && !this.m_round.ParentEvent.IsTeam)
						bUseLeft = m_view.BreakTie(m_curBout.Competitor2, m_curBout.Competitor1, bs1.Score,
																			out bBreakTie);
					else
						bUseLeft = m_view.BreakTie(m_curBout.Competitor1, m_curBout.Competitor2, bs1.Score, 
																		out bBreakTie);
          if (bBreakTie)
            return false;

          if (bUseLeft)
            bs1 = new BoutScore(bs1.Score, true);
          else
            bs2 = new BoutScore(bs2.Score, true);
        }
			}

			bool bRet = false;
			// Team events never swap the scores for lefties; individual events do when bIsLefty is
			// set.
			if (this.m_round.ParentEvent.IsTeam)
				bRet = m_round.SetBoutScores(m_curBout, bs1, bs2, this.m_view, null);
			else
			{
				if (bIsLefty)
					bRet = m_round.SetBoutScores(m_curBout, bs2, bs1, this.m_view, null);
				else
					bRet = m_round.SetBoutScores(m_curBout, bs1, bs2, this.m_view, null);
			}
			return bRet;
    }


    /// <summary>
    /// Sets a two of three bout's scores. At this point the bout has been selected
    /// and validated, and the scores are collected and validated against the bout's
    /// individual rules.
    /// </summary>
    /// <param name="scores">The match scores to set.</param>
    /// <returns>True if the set operation was successful, false otherwise.</returns>
    private bool Set2of3BoutScores(IEnumerable<BoutScore> scores)
    {
			// determine which matches have been fenched and count the victories
			int iVictoriesFirst = 0;
			int iVictoriesSecond = 0;
			int iFencedCount = 0;
		
			// Only matches where both scores are determined are stored, packed from slot 0 up, so
			// a skipped match moves the later ones down one slot.
			for( int i = 0; i < 3; i++ )
			{
				BoutScore bs1 = scores.ElementAt(i * 2);
				BoutScore bs2 = scores.ElementAt(i * 2 + 1);

				// if one of the fencers is undetermined (not valid) both cannot be undetermined so skip
        if (!bs1.Undetermined && !bs2.Undetermined)
        {
          m_curBout.SetMatchScores(iFencedCount, bs1, bs2);
          iFencedCount++;

          if (bs1.Victory)
            iVictoriesFirst++;
          else if (bs2.Victory)
            iVictoriesSecond++;
        }
			}

			// make sure there are exactly 3 matches recorded by backfilling the unfenced entries
			// the original code (first version) left the borrow annunciator on unfenced winning matches
			// but this caused numerous problems and it was decided that it was best to clear all unused matches
			for( int i = iFencedCount; i < 3; i++ )
				m_curBout.SetMatchScores(i, new BoutScore(), new BoutScore());

			// then convert the victories into a 5 point victory bout score lets see who wins
			BoutScore bsFirst = new BoutScore(iVictoriesFirst, iVictoriesFirst > iVictoriesSecond);
			BoutScore bsSecond = new BoutScore(iVictoriesSecond, iVictoriesSecond > iVictoriesFirst);

			return m_round.SetBoutScores(m_curBout, bsFirst, bsSecond, this.m_view, null);
    }


    /// <summary>
    /// Refreshes the specified bout from the repository.
    /// </summary>
    public void RefreshBout(EliminationBout b)
    {
      if (b == null)
        b = this.m_curBout;

      if (b != null)
      {
        IElimBoutRepository boutRepo = GetRepository<IElimBoutRepository>();
        boutRepo.Refresh(this.UnitOfWork, b);
      }
    }


    /// <summary>
    /// Persists any changes to the current bout only.
    /// </summary>
    public void PersistChanges()
    {
      if (m_curBout != null)
      {
        IElimBoutRepository boutRepo = GetRepository<IElimBoutRepository>();
        
        this.UnitOfWork.BeginTransaction();
        boutRepo.Persist(this.UnitOfWork, m_curBout);
        this.UnitOfWork.EndTransaction();
      }

      // Send Elim Bout Changes to Odf
			if (m_round != null && !m_round.IsSetupMode && !m_round.IsHeld)
        ODFActionManager.ProcessElimBoutChanges(this.UnitOfWork, null);
    }


    /// <summary>
    /// More UI agnostic inner logic for the updating of pairings screen.
    /// </summary>
    private void PrintReadyBouts()
    {
      if (m_curBout == null)
        return;

      // Team events never print ready bouts from here.
      if (m_curBout.ParentRound.ParentEvent.IsTeam)
        return;

      // Check to see if we should print Ready Bouts as indicated by the view.
      if (this.m_view.GetElimBoutPrintReady() == false)
        return;

      var readyList = new List<EliminationBout>();
      // A following bout is printed only if it is active and not printed yet.
      if (m_curBout.WinnerNextBout != null && m_curBout.WinnerNextBout.IsActive && m_curBout.WinnerNextBout.IsPrinted == false)
        readyList.Add(m_curBout.WinnerNextBout);
      if (m_curBout.LoserNextBout != null && m_curBout.LoserNextBout.IsActive && m_curBout.LoserNextBout.IsPrinted == false)
        readyList.Add(m_curBout.LoserNextBout);

      if (readyList.Any() == false)
        return;
      else if (m_view.PrintReadyBouts(readyList) == true)
      {
        //
        // Save the printed flag on the bouts.
        //
        IElimBoutRepository rep = GetRepository<IElimBoutRepository>();
        // Each bout is persisted in its own transaction so the printed flag is saved for every
        // bout.
        foreach (EliminationBout b in readyList)
        {
          this.UnitOfWork.BeginTransaction();
          rep.Persist(this.UnitOfWork, b);
          this.UnitOfWork.EndTransaction();
        }
      }
    }
  }
}
