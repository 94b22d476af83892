using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	public class EliminationBout : Bout, IEventVisitor, IEliminationBout, IPrintable
	{
		[UsedImplicitly]
		protected EliminationBout()
		{ }
		public EliminationBout(TreeTable parentTable, int boutNum, int quickID, int inhSeedTop, int inhSeedBot, Guid guid)
			: base(null, null, guid)
		{
			m_parentTable = parentTable;
			m_boutNum = boutNum;
			m_quickID = quickID;
			m_inherentSeedTop = inhSeedTop;
			m_inherentSeedBottom = inhSeedBot;
		}

		public override Round ParentRound => m_parentTable.ParentTree.ParentRound;

		public virtual TreeTable ParentTable => m_parentTable;

		public virtual EliminationRound ParentEliminationRound => m_parentTable.ParentITree.ParentRound;

		/** Returns the previous bout in the top bracket */
		public virtual EliminationBout PrevBoutTop
		{
			get
			{
				var tableIndex = m_parentTable.TableNum;
				// There is no previous table at TableNum - 1, so this is the first table or an
				// inserted special table. Only the all-places-fenced formats can map back to a
				// feeder bout; every other format returns null.
				if (m_parentTable.ParentITree.ITables.ElementAtOrDefault(tableIndex - 1) == null)
				{
					// This is a special case table we inserted (like a pressure boy table or a rounds of 6 or whatever).  Only about 2
					// fencers goes into its FIRST bout, and its "PrevBout" is not a set 2 fencers in the same table row like in a normal table
					if (m_parentTable.ParentTree.ParentRound.ElimType == EliminationType.APF16)
					{
						return AllPlacesFenced16.GetPrevBout(this, true);
					}
					else if (m_parentTable.ParentTree.ParentRound.ElimType == EliminationType.APF8)
					{
						return AllPlacesFenced8.GetPrevBout(this, true);
					}
					else
					{
						return null;
					}
				}
				else
				{
					// In a normal table, bout n here is fed by bouts 2n and 2n+1 of the previous
					// table. For example, bout 3 takes its top slot from bout 6 and its bottom
					// slot from bout 7.
					var boutIndex = m_boutNum * 2;
					return (EliminationBout)m_parentTable.ParentITree.ITables.ElementAt(tableIndex - 1).IBouts.ElementAtOrDefault(boutIndex);
				}
			}
		}

		/** Returns the previous bout in the bottom bracket */
		public virtual EliminationBout PrevBoutBottom
		{
			get
			{
				var tableIndex = m_parentTable.TableNum;
				if (m_parentTable.ParentITree.ITables.ElementAtOrDefault(tableIndex - 1) == null)
				{
					// This is a special case table we inserted (like a pressure boy table or a rounds of 6 or whatever).  Only about 2
					// fencers goes into its FIRST bout, and its "PrevBout" is not a set 2 fencers in the same table row like in a normal table
					if (m_parentTable.ParentTree.ParentRound.ElimType == EliminationType.APF16)
					{
						return AllPlacesFenced16.GetPrevBout(this, false);
					}
					else if (m_parentTable.ParentTree.ParentRound.ElimType == EliminationType.APF8)
					{
						return AllPlacesFenced8.GetPrevBout(this, false);
					}
					else
					{
						return null;
					}
				}
				else
				{
					// The bottom slot is fed by the odd bout 2n+1 of the previous table.
					var boutIndex = m_boutNum * 2 + 1;
					return (EliminationBout)m_parentTable.ParentITree.ITables.ElementAt(tableIndex - 1).IBouts.ElementAtOrDefault(boutIndex);
				}
			}
		}

		public virtual int BoutIndex => m_boutNum;

		/// <summary>
		/// Bouts are split evenly across the parts, and the part number is 1-based. For example, 32
		/// bouts in 4 parts gives 8 per part, so bout 17 is in part 17/8+1 = 3. If there are zero
		/// parts, or more parts than bouts, everything counts as part 1.
		/// </summary>
		public virtual int PartNum
		{
			get
			{
				if (m_parentTable.NumParts == 0)
					return 1;
				var boutsPerPart = m_parentTable.NumBouts / m_parentTable.NumParts;
				if (boutsPerPart == 0)
					return 1;
				else
					return m_boutNum / boutsPerPart + 1;
			}

			// This is in the interface so derived classes can implement more intelligently, so please do not implement it here yet.
			set
			{ }    // Do nothing here.  Derived classes can handle this if appropriate.
		}

		public virtual EliminationBout WinnerNextBout
		{
			get { return m_winnerNextBout; }
			set { m_winnerNextBout = value; }
		}

		public virtual EliminationBout LoserNextBout
		{
			get { return m_loserNextBout; }
			set { m_loserNextBout = value; }
		}

		/// <summary>
		/// Even bout numbers fill the top slot of the next bout and odd numbers fill the bottom
		/// slot. Winner and loser propagation both rely on this.
		/// </summary>
		public virtual bool IsTopBout => m_boutNum % 2 == 0;

		public virtual int QuickID => m_quickID;

		public virtual bool TopBye => m_byeTop;

		public virtual bool BottomBye => m_byeBottom;

		public virtual int InherentSeedTop => m_inherentSeedTop;

		public virtual int InherentSeedBottom => m_inherentSeedBottom;

		/// <summary>
		/// Both competitors have withdrawn. Completed then reads true and GetWinner and GetLoser
		/// both report a bye, so nothing but a bye moves forward from here.
		/// </summary>
		public virtual bool DoubleWDX
		{
			get
			{
				return m_bDoubleWDX;
			}
			set
			{
				m_bDoubleWDX = value;
			}
		}

		public override bool IsPrinted
		{
			get { return m_bPrinted; }
			set
			{
				if (m_bPrinted != value)
				{
					m_bPrinted = value;
					RecordChange(false);
				}
			}
		}

		public override DateTime? StartTime
		{
			get
			{
				return base.StartTime;
			}
			set
			{
				var saved = m_startTime;
				base.StartTime = value;
				// A change is reported only when the start time actually changes to a non-null
				// value. Clearing the time is not reported.
				if (saved != m_startTime && m_startTime != null)
				{
					ODFActionManager.AddChangedElimBout(this, true, false, false, false);
				}
			}
		}

		public override bool Completed
		{
			get
			{
				if (m_bDoubleWDX)
				{
					return true;
				}

				// Bye vs Bye results in Completed always true.  findWinners and the like need to remain robust to this condition
				if (m_byeTop && m_byeBottom)
				{
					return true;
				}

				// Top is a bye, and the bottom fencer is NOT null, so by definition the match moves forward
				if (m_byeTop && m_competitor2 != null)
				{
					return true;
				}

				// Bottom is a bye, and the top fencer is NOT null, so by definition the match moves forward
				if (m_byeBottom && m_competitor1 != null)
				{
					return true;
				}

				return base.Completed;
			}
		}

		// NOTE: Use this in queries to determine what needs printed (versus IsPrinted which only applies to single
		// bout printers).
		public virtual bool IsMedalBout => m_parentTable.ParentTree.ParentRound.Behavior.IsMedalBout(this);

		public virtual IEnumerable<BoutScore> TopScores
		{
			get
			{
				return new[] { m_score1 };
			}
		}

		public virtual IEnumerable<BoutScore> BottomScores
		{
			get
			{
				return new[] { m_score2 };
			}
		}

		public virtual void SetMatchScores(int boutNum, BoutScore topScore, BoutScore botScore)
		{
			if (boutNum == 0)
			{
				m_score1.Set(topScore);
				m_score2.Set(botScore);
			}
		}

		public virtual void SetMatchOrdering(MatchOrdering ordering)
		{
			if (Completed)
			{
				return;
			}
			// The order can be changed only before any fencers have been assigned to the
			// mixed-gender match.
			if (MixedGenderTeamMatch != null && !MixedGenderTeamMatch.AnyFencersSet)
			{
				MixedGenderTeamMatch.SetMatchOrder(ordering == MatchOrdering.OrderMF);
			}
		}

		public virtual bool IsActive
		{
			get
			{
				var bye = false;
				// GetWinner is called only when both slots are filled, so the bye flag can only
				// come from a double WDX here.
				return (m_competitor1 != null && m_competitor2 != null && GetWinner(out bye) == null && !bye);
			}
		}

		public virtual Seed TopSeed
		{
			get
			{
				// A bye or an empty slot falls back to the seed fixed by the bracket position.
				if (m_byeTop || m_competitor1 == null)
				{
					return new Seed(m_inherentSeedTop);
				}
				else
				{
					return m_parentTable.ParentTree.ParentRound.GetSeed(m_competitor1);
				}
			}
		}

		public virtual Seed BottomSeed
		{
			get
			{
				if (m_byeBottom || m_competitor2 == null)
				{
					return new Seed(m_inherentSeedBottom);
				}
				else
				{
					return m_parentTable.ParentTree.ParentRound.GetSeed(m_competitor2);
				}
			}
		}

		public Seed? WinnerSeed
		{
			get
			{
				bool b;
				var c = GetWinner(out b);
				// The seed follows whichever slot the winner occupies. If there is no winner,
				// including bye-only results, the result is null.
				return c == null ? (Seed?)null : (c == m_competitor1 ? TopSeed : BottomSeed);
			}
		}

		/// <summary>
		/// The order of checks matters. Two byes and a double WDX come first, so bWinnerIsBye is
		/// true only for those cases. A single bye hands the bout to the other side even when that
		/// side is still null. Otherwise the scores decide, and with no Victory flag the result is
		/// null.
		/// </summary>
		public virtual Competitor GetWinner(out bool bWinnerIsBye)
		{
			// First, check for two byes, in which case we return null and set bWinnerIsBye to true
			if (m_byeTop && m_byeBottom)
			{
				bWinnerIsBye = true;
				return null;
			}

			// Second, check for double WDX, in which case it is like two byes
			if (m_bDoubleWDX)
			{
				bWinnerIsBye = true;
				return null;
			}

			// Else init for futher checks
			bWinnerIsBye = false;

			// Third, check for one bye, in which case the other fencer is returned as the winner
			if (m_byeTop)
			{
				return m_competitor2;
			}
			else if (m_byeBottom)
			{
				return m_competitor1;
			}

			// Fourth, both fencers exist, so check the scores class to determine who won regardless of whether anything has been saved to ODF, etc.
			if (m_competitor1 == null || m_competitor2 == null)
			{
				return null;
			}
			else if (m_score1.Victory)
			{
				return m_competitor1;
			}
			else if (m_score2.Victory)
			{
				return m_competitor2;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Any bye, even a single one, makes the loser a bye, because nobody actually lost. With
		/// bWDXAsByes set, a loser who withdrew during this bout is also passed on as a bye. That
		/// depends on the round's live WDX state, so the result must not be cached.
		/// </summary>
		public virtual Competitor GetLoser(bool bWDXAsByes, out bool bLoserIsBye)
		{
			// First, check for one or two byes, in which case we return null and set bLoserIsBye to true
			if (m_byeTop || m_byeBottom)
			{
				bLoserIsBye = true;
				return null;
			}

			// Second, check for double WDX, in which case it is like two byes
			if (m_bDoubleWDX)
			{
				bLoserIsBye = true;
				return null;
			}

			// Else init for futher checks
			bLoserIsBye = false;

			// Fourth, both fencers exist, so check the scores class to determine who won regardless of whether anything has been saved to ODF, etc.
			var bWinnerIsBye = false;
			Competitor c = GetWinner(out bWinnerIsBye);
			if (c == null)
			{
				return null;
			}

			// Otherwise, c is the winner and l is the loser.
			var l = (c == m_competitor1 ? m_competitor2 : m_competitor1);

			// If we are not treating WDX's as if they had received a bye, then we are done.
			if (!bWDXAsByes)
			{
				return l;
			}

			// Otherwise check if the loser has been WDX'd and if the WDX coincides with this Bout, in which
			// case the loser is treated as the fencer to receive the bye.
			if (l != null)
			{
				var round = m_parentTable.ParentTree.ParentRound;
				if (round.WDXComps.Contains(l))
				{
					if (round.IsWDXInBout(this, l) != null)
					{
						bLoserIsBye = true;
						return null;
					}
				}
			}

			// Yep, still a fencer.  WDX'ing this fencer in a later bout might easily update the bLoserIsBye and
			// return null, so this value cannot be cached.
			return l;
		}

		/// <summary>
		/// The steps run in a fixed order. First any WDX recorded for the competitor being cleared
		/// is undone, then the slot is set, then the team match is rebuilt, and only then are
		/// results propagated. Propagation runs even when nothing changed, so downstream bouts are
		/// re-derived each time.
		/// </summary>
		public virtual void SetCompetitor(Competitor c, bool bTop)
		{
			bool changed = false;

			// Setting c to null means we need to check if a WDX has been assigned to what we're about to null.
			// In such a case we must unsure the competitor at the database level
			if (c == null)
			{
				// When a slot is cleared, a withdrawal booked in this bout or a later one would
				// otherwise be left pointing at a competitor who no longer reaches it.
				var toDelete = bTop ? m_competitor1 : m_competitor2;
				if (toDelete != null)
				{
					var round = ParentTable.ParentTree.ParentRound;
					if (round.IsWDXInThisOrLaterBout(this, toDelete))
					{
						round.UnwithdrawCompetitor(toDelete);
					}
				}
			}

			if (bTop)
			{
				// Setting the same competitor again still counts as a change if the slot was a
				// bye, because it replaces the bye.
				if (m_byeTop || m_competitor1 != c)
				{
					m_competitor1 = c;
					m_byeTop = false;
					changed = true;
				}
			}
			else
			{
				if (m_byeBottom || m_competitor2 != c)
				{
					m_competitor2 = c;
					m_byeBottom = false;
					changed = true;
				}
			}

			SetupTeamMatch();

			// A default start time 10 minutes ahead is set only when a new pairing is complete and
			// no time exists yet. Events run under FIE rules are excluded.
			if (changed && m_competitor1 != null && m_competitor2 != null && !m_startTime.HasValue && !m_parentTable.ParentTree.ParentRound.ParentEvent.Authority.UseFIERules)
			{
				m_startTime = DateTime.Now.AddMinutes(10);
			}

			PropigateWinnerAndLoser();
			RecordChange(changed);

			if (changed)
			{
				ODFActionManager.AddChangedElimBout(this, false, true, false, false);
			}
		}

		/// <summary>
		/// Making a slot a bye clears the bout's strip, start time, referees and signatures. The
		/// bye result is then pushed onward: if both slots are byes, the winner's next bout gets a
		/// bye; otherwise it gets the remaining competitor. The loser's next bout always gets a
		/// bye.
		/// </summary>
		public virtual void SetBye(bool bTop)
		{
			bool changed = false;
			if (bTop)
			{
				if (!m_byeTop || m_competitor1 != null)
				{
					m_byeTop = true;
					m_competitor1 = null;
					m_startTime = null;
					m_stripNum = "";
					m_referee1 = null;
					m_referee2 = null;
					m_referee3 = null;
					m_referee4 = null;
					m_bNoSig1 = false;
					m_bNoSig2 = false;
					m_bNoSig3 = false;
					m_bNoSig4 = false;
					changed = true;
				}
			}
			else
			{
				if (!m_byeBottom || m_competitor2 != null)
				{
					m_byeBottom = true;
					m_competitor2 = null;
					m_startTime = null;
					m_stripNum = "";
					m_referee1 = null;
					m_referee2 = null;
					m_referee3 = null;
					m_referee4 = null;
					m_bNoSig1 = false;
					m_bNoSig2 = false;
					m_bNoSig3 = false;
					m_bNoSig4 = false;
					changed = true;
				}
			}

			// If we have no winner next bout, then we have reached the end of the tree

			if (m_winnerNextBout != null)
			{
				// Get the comp who won because of the bye, which is either top or bottom
				bool bOtherByePresent = bTop ? m_byeBottom : m_byeTop;
				Competitor c = bTop ? m_competitor2 : m_competitor1;
				// If the other comp is a Bye, then our winner is Bye
				if (bOtherByePresent)
				{
					m_winnerNextBout.SetBye(IsTopBout);
				}
				else
				{
					m_winnerNextBout.SetCompetitor(c, IsTopBout);
				}
			}

			// Even though we are assigning a comp to top or bottom, we are putting comp2 to the
			// opposite to make the bout a bye because we effectively lost (who is not here)

			if (m_loserNextBout != null)
			{
				m_loserNextBout.SetBye(IsTopBout);
			}

			RecordChange(changed);
			if (changed)
			{
				ODFActionManager.AddChangedElimBout(this, false, true, false, false);
			}
		}

		/// <summary>
		/// Winner and loser go into the same slot, top or bottom, of their respective next bouts.
		/// Each call to SetCompetitor or SetBye there recurses further down the tree.
		/// </summary>
		private void PropigateWinnerAndLoser()
		{
			// This is how winners are propigated to the next round
			if (m_winnerNextBout != null)
			{
				bool bWinnerIsBye;
				Competitor winner;
				winner = GetWinner(out bWinnerIsBye);
				if (bWinnerIsBye)
				{
					m_winnerNextBout.SetBye(IsTopBout);
				}
				else
				{
					m_winnerNextBout.SetCompetitor(winner, IsTopBout);
				}
			}

			if (m_loserNextBout != null)
			{
				bool bLoserIsBye;
				Competitor loser;
				// WDX losers are passed on as byes, so the loser-side bout does not receive a
				// fencer who has withdrawn.
				loser = GetLoser(true, out bLoserIsBye);
				if (bLoserIsBye)
				{
					m_loserNextBout.SetBye(IsTopBout);
				}
				else
				{
					m_loserNextBout.SetCompetitor(loser, IsTopBout);
				}
			}
		}

		// Used primarily by ODFBoutAction's
		public void SetScores(BoutScore bs1, BoutScore bs2, ElimBoutChangeTracker ebcTracker)
		{
			if (bs1 != null)
			{
				m_score1.Set(bs1);
			}

			if (bs2 != null)
			{
				m_score2.Set(bs2);
			}

			if (TeamMatch != null)
			{
				if (bs1 != null)
				{
					TeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					TeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}
			else if (MixedGenderTeamMatch != null)
			{
				if (bs1 != null)
				{
					MixedGenderTeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					MixedGenderTeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}
			else if (SixWeaponTeamMatch != null)
			{
				if (bs1 != null)
				{
					SixWeaponTeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					SixWeaponTeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}
			else if (VetTeamMatch != null)
			{
				if (bs1 != null)
				{
					VetTeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					VetTeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}
			else if (ParaRelayTeamMatch != null)
			{
				if (bs1 != null)
				{
					ParaRelayTeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					ParaRelayTeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}
			else if (ParaMixedTeamMatch != null)
			{
				if (bs1 != null)
				{
					ParaMixedTeamMatch.SetMatchScore(m_competitor1, bs1.Score);
				}

				if (bs2 != null)
				{
					ParaMixedTeamMatch.SetMatchScore(m_competitor2, bs2.Score);
				}
			}

			PropigateWinnerAndLoser();

			m_finishTime = DateTime.Now;
			RecordChange(true);

			// If a tracker is supplied, the change is batched there instead of being reported
			// straight to ODFActionManager.
			if (ebcTracker != null)
			{
				ebcTracker.AddChange(this, false, false, true, true);
			}
			else
			{
				ODFActionManager.AddChangedElimBout(this, false, false, true, true);
			}
		}

		/// <summary>
		/// Clearing cascades down the tree. The next bouts are cleared recursively, and the
		/// competitors this bout had sent forward are removed, as are any withdrawals booked from
		/// here on. Referees are reset only for the USFA authority.
		/// </summary>
		public override void ClearScores()
		{
			m_score1.Clear();
			m_score2.Clear();
			VideoAppeals.Clear();
			Cards.Clear();

			if (m_parentTable.ParentTree.ParentRound.ParentEvent.Authority.Abbreviation == "USFA")
			{
				Referee1 = null;
				NoSignature1 = false;
				Referee2 = null;
				NoSignature2 = false;
				Referee3 = null;
				NoSignature3 = false;
				Referee4 = null;
				NoSignature4 = false;
			}

			if (TeamMatch != null)
			{
				TeamMatch.ClearMatchScores();
			}
			else if (MixedGenderTeamMatch != null)
			{
				MixedGenderTeamMatch.ClearMatchScores();
			}
			else if (DiscreteBoutTeamMatch != null)
			{
				DiscreteBoutTeamMatch.ClearMatchScores();
			}
			else if (SixWeaponTeamMatch != null)
			{
				SixWeaponTeamMatch.ClearMatchScores();
			}
			else if (VetTeamMatch != null)
			{
				VetTeamMatch.ClearMatchScores();
			}
			else if (ParaRelayTeamMatch != null)
			{
				ParaRelayTeamMatch.ClearMatchScores();
			}
			else if (ParaMixedTeamMatch != null)
			{
				ParaMixedTeamMatch.ClearMatchScores();
			}
			else if (ABCTeamMatch != null)
			{
				ABCTeamMatch.ClearMatchScores();
			}

			m_bPrinted = false;
			m_bOnStrip = false;
			m_bDoubleWDX = false;
			m_finishTime = null;

			// Descend subsequent bouts to make sure we clear any fencers present, either as real fencers or
			// by Bye because of the WDX.
			var round = ParentTable.ParentTree.ParentRound;
			if (round.IsWDXInThisOrLaterBout(this, m_competitor1))
			{
				round.UnwithdrawCompetitor(m_competitor1);
			}

			if (round.IsWDXInThisOrLaterBout(this, m_competitor2))
			{
				round.UnwithdrawCompetitor(m_competitor2);
			}

			// If we have no winner next bout, then we have reached the end of the tree
			if (m_winnerNextBout != null)
			{
				m_winnerNextBout.ClearScores();

				// The winner slot is emptied unless both slots here are byes. In that case the bye
				// that was propagated stays in place.
				if (!m_byeTop || !m_byeBottom)
				{
					m_winnerNextBout.SetCompetitor(null, IsTopBout);
				}
			}

			// Even though we are assigning a comp to top or bottom, we are putting comp2 to the
			// opposite to make the bout a bye because we effectively lost (who is not here)
			if (m_loserNextBout != null)
			{
				m_loserNextBout.ClearScores();
				// A loser only exists when both competitors were real, so otherwise the loser-side
				// slot keeps its bye.
				if (m_competitor1 != null && m_competitor2 != null)
				{
					m_loserNextBout.SetCompetitor(null, IsTopBout);
				}
			}

			RecordChange(true);
			ODFActionManager.AddChangedElimBout(this, false, false, true, false);
		}

		/// <summary>
		/// This runs only for team events. The match object is rebuilt through the visitor when it
		/// is missing or its teams no longer match both competitors. A half-empty pairing drops
		/// only the object set by SetTeamMatch.
		/// </summary>
		private void SetupTeamMatch()
		{
			var parentEvent = m_parentTable.ParentTree.ParentRound.ParentEvent;
			if (parentEvent.Type != EventType.Team)
			{
				return;
			}

			// We get this call when both a clearing of a competitor, but this also gets
			// hit on file load and other pertinent operations.
			if (m_competitor1 == null || m_competitor2 == null)
			{
				SetTeamMatch(null);
			}
			else if (parentEvent.TeamType == TeamType.Relay)
			{
				if (TeamMatch == null ||
					TeamMatch.TeamRight != m_competitor1 && TeamMatch.TeamRight != m_competitor2 ||
					TeamMatch.TeamLeft != m_competitor1 && TeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.MixedGender)
			{
				if (MixedGenderTeamMatch == null ||
					MixedGenderTeamMatch.TeamRight != m_competitor1 && MixedGenderTeamMatch.TeamRight != m_competitor2 ||
					MixedGenderTeamMatch.TeamLeft != m_competitor1 && MixedGenderTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.DiscreteBout)
			{
				if (DiscreteBoutTeamMatch == null ||
					DiscreteBoutTeamMatch.TeamRight != m_competitor1 && DiscreteBoutTeamMatch.TeamRight != m_competitor2 ||
					DiscreteBoutTeamMatch.TeamLeft != m_competitor1 && DiscreteBoutTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.SixWeapon)
			{
				if (SixWeaponTeamMatch == null ||
					SixWeaponTeamMatch.TeamRight != m_competitor1 && SixWeaponTeamMatch.TeamRight != m_competitor2 ||
					SixWeaponTeamMatch.TeamLeft != m_competitor1 && SixWeaponTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.ABC)
			{
				if (ABCTeamMatch == null ||
					ABCTeamMatch.TeamRight != m_competitor1 && ABCTeamMatch.TeamRight != m_competitor2 ||
					ABCTeamMatch.TeamLeft != m_competitor1 && ABCTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.VetWorlds)
			{
				if (VetTeamMatch == null ||
					VetTeamMatch.TeamRight != m_competitor1 && VetTeamMatch.TeamRight != m_competitor2 ||
					VetTeamMatch.TeamLeft != m_competitor1 && VetTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.ParaMixed)
			{
				if (ParaMixedTeamMatch == null ||
					ParaMixedTeamMatch.TeamRight != m_competitor1 && ParaMixedTeamMatch.TeamRight != m_competitor2 ||
					ParaMixedTeamMatch.TeamLeft != m_competitor1 && ParaMixedTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
			else if (parentEvent.TeamType == TeamType.ParaRelay)
			{
				if (ParaRelayTeamMatch == null ||
					ParaRelayTeamMatch.TeamRight != m_competitor1 && ParaRelayTeamMatch.TeamRight != m_competitor2 ||
					ParaRelayTeamMatch.TeamLeft != m_competitor1 && ParaRelayTeamMatch.TeamLeft != m_competitor2)
				{
					parentEvent.AcceptVisitor(this);
				}
			}
		}

		// IEventVisitor
		public virtual object VisitIndividualEvent(IndividualEvent ev, params object[] args)
		{
			return null;
		}

		/// <summary>
		/// Single throws unless exactly one team matches each competitor ID. This is called only
		/// after both competitors are known to be non-null.
		/// </summary>
		public virtual object VisitTeamEvent(TeamEvent ev, params object[] args)
		{
			var leftTeam = ev.AllTeams.Single(t => t.ID == m_competitor1.ID);
			var rightTeam = ev.AllTeams.Single(t => t.ID == m_competitor2.ID);

			if (ev.TeamType == TeamType.MixedGender)
			{
				var match = new MixedGenderTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(true);
				SetMixedGenderTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.DiscreteBout)
			{
				var match = new DiscreteBoutTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetDiscreteBoutTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.SixWeapon)
			{
				var match = new SixWeaponTeamMatch(leftTeam, rightTeam, this, m_quickID);
				// Men go first only when SixWeaponMenFirst is set and true; null counts as false.
				match.SetDefaults(ev.SixWeaponMenFirst.HasValue && ev.SixWeaponMenFirst.Value);
				SetSixWeaponTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.VetWorlds)
			{
				var match = new VetTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetVetTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.ParaRelay)
			{
				var match = new ParaRelayTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetParaRelayTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.ParaMixed)
			{
				var match = new ParaMixedTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetParaMixedTeamMatch(match);
			}
			else if (ev.TeamType == TeamType.ABC)
			{
				var match = new ABCTeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetABCTeamMatch(match);
			}
			else
			{
				// Relay, 9x9
				var match = new TeamMatch(leftTeam, rightTeam, this, m_quickID);
				match.SetDefaults(false);
				SetTeamMatch(match);
			}

			return null;
		}

		public override string ToString() => $"bout QID={m_quickID} [Tree={m_parentTable.ParentTree.Name}, table #{m_parentTable.TableNum}, bout #{m_boutNum}]";

		public override object AcceptVisitor(IBoutVisitor visitor, params object[] args)
		{
			return visitor.VisitEliminationBout(this, args);
		}

		#region Private Data
		private TreeTable m_parentTable;
		/// <summary>
		/// Zero-based across all parts of the table. Parity decides top or bottom, and the value is
		/// doubled to find the feeder bouts in the previous table.
		/// </summary>
		private int m_boutNum;            // Zero based bout number across all table parts
		private int m_quickID;
		private bool m_bPrinted;
		private bool m_byeTop;
		private bool m_byeBottom;
		private bool m_bDoubleWDX;
		private int m_inherentSeedTop;
		private int m_inherentSeedBottom;
		private EliminationBout m_winnerNextBout;
		private EliminationBout m_loserNextBout;
		#endregion
	}

	/// <summary>
	/// Holds three per-match score pairs. Completion and winner logic still come from the base
	/// m_score1 and m_score2.
	/// </summary>
	public class EliminationBoutBest2of3 : EliminationBout
	{
		[UsedImplicitlyAttribute]
		protected EliminationBoutBest2of3()
		{ }
		public EliminationBoutBest2of3(TreeTable parentTable, int boutNum, int quickID, int inhSeedTop, int inhSeedBot, Guid guid) : base(parentTable, boutNum, quickID, inhSeedTop, inhSeedBot, guid)
		{ }

		public override IEnumerable<BoutScore> TopScores
		{
			get
			{
				return new[] { m_topScore1, m_topScore2, m_topScore3 };
			}
		}

		public override IEnumerable<BoutScore> BottomScores
		{
			get
			{
				return new[] { m_botScore1, m_botScore2, m_botScore3 };
			}
		}

		public override void SetMatchScores(int boutNum, BoutScore topScore, BoutScore botScore)
		{
			if (boutNum == 0)
			{
				m_topScore1.Set(topScore);
				m_botScore1.Set(botScore);
			}
			else if (boutNum == 1)
			{
				m_topScore2.Set(topScore);
				m_botScore2.Set(botScore);
			}
			else
			{
				m_topScore3.Set(topScore);
				m_botScore3.Set(botScore);
			}
		}

		public override void ClearScores()
		{
			// The base clear runs first and cascades through later bouts before these per-match
			// scores are reset.
			base.ClearScores();

			m_topScore1.Clear();
			m_botScore1.Clear();
			m_topScore2.Clear();
			m_botScore2.Clear();
			m_topScore3.Clear();
			m_botScore3.Clear();
		}

		#region Private
		private BoutScore m_topScore1 = new BoutScore();
		private BoutScore m_botScore1 = new BoutScore();
		private BoutScore m_topScore2 = new BoutScore();
		private BoutScore m_botScore2 = new BoutScore();
		private BoutScore m_topScore3 = new BoutScore();
		private BoutScore m_botScore3 = new BoutScore();
		#endregion
	}
}
