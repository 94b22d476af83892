/*
 * Scores a whole referee assignment, where a lower score means fewer problems. Elimination bouts
 * are read from an AssignElimRefsPresenter. That score adds fixed penalties for missing referees,
 * per-check conflicts between each referee and each competitor, and blade-pairing penalties. The
 * pool score adds 20 for each pool without referees, plus the RefereeAssigner score for each
 * referee in the other pools.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
	public class OverallConflictAssessor
	{
		/// <summary>
		/// Returns a score for total unavoidable conflicts.  The score is additive: 10 for each unassigned referee, 
		/// 1 for each conflict, 1 for each blade conflict.
		/// </summary>
		public int ComputeElimConflictScore(AssignElimRefsPresenter pres, bool bNeedRef2)
		{
			int score = 0;
			foreach(ElimRefAssignmentViewModel ra in pres.BoutAssignments)
			{
				if(ra.Referee1 == null)
					score += 10;

				if(bNeedRef2 && ra.Referee2 == null)
					score += 10;

				// Empty competitors can't have scheduling conflicts.  Mark the top and bottom competitors
				// as previous out bouts in this case.
				if(ra.TopCompetitor == null && ra.Bout.PrevBoutTop != null)
				{
					// When the top slot is empty, both competitors of the bout feeding it are
					// checked against both referees. That scores up to four pairs instead of two.
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.Bout.PrevBoutTop.Competitor1);
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.Bout.PrevBoutTop.Competitor2);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.Bout.PrevBoutTop.Competitor1);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.Bout.PrevBoutTop.Competitor2);
				}
				else
				{
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.TopCompetitor);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.TopCompetitor);
				}
				if(ra.BottomCompetitor == null && ra.Bout.PrevBoutBottom != null)
				{
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.Bout.PrevBoutBottom.Competitor1);
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.Bout.PrevBoutBottom.Competitor2);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.Bout.PrevBoutBottom.Competitor1);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.Bout.PrevBoutBottom.Competitor2);
				}
				else
				{
					score += GetNumConflictsForRef(pres, ra.Referee1, ra.BottomCompetitor);
					score += GetNumConflictsForRef(pres, ra.Referee2, ra.BottomCompetitor);
				}
			}

			// Compute blade conflicts - must only have one blade on each bout if possible.
			if(pres.BRefs != null && pres.BRefs.Any())
			{
				// both counts bouts where both referees are in BRefs. noBoth counts bouts with two
				// referees and neither in BRefs. oneBlade counts bouts with only a first referee
				// who is in BRefs.
				int both = 0, noBoth = 0, oneBlade = 0;
				foreach(ElimRefAssignmentViewModel ra in pres.BoutAssignments)
				{
					Referee r1 = ra.Referee1;
					Referee r2 = ra.Referee2;

					if(r1 == null && r2 == null)
						continue;

					if(r2 == null)
					{
						if(pres.BRefs.Contains(r1))
							++oneBlade;
						continue;
					}

					if(!pres.BRefs.Contains(r1) && !pres.BRefs.Contains(r2))
						++noBoth;
					else if(pres.BRefs.Contains(r1) && pres.BRefs.Contains(r2))
						++both;
				}

				score += both;

				// Count the number of bouts with zero blades.
				if(oneBlade > 0 && noBoth > 0)
				{
					// Only the smaller of oneBlade and noBoth is added. For example, oneBlade 3
					// and noBoth 1 adds 1, and nothing is added when either count is zero.
					if(oneBlade >= noBoth)
						score += noBoth;
					else
						score += oneBlade;
				}
			}
			return score;
		}

		public int ComputePoolConflictScore(List<RefAssignmentGroup> pools, bool bCheckClubs, bool bCheckDivs, bool bCheckCountries, bool bConflictRefs)
		{
			int score = 0;
			foreach(RefAssignmentGroup pool in pools)
			{
				if(!pool.AllReferees.Any())
				{
					// An empty pool costs 20, and the loop over its referees is skipped.
					score += 20;
					continue;
				}

				foreach(Referee r in pool.AllReferees)
				{
					score += RefereeAssigner.ComputeConflictScore(pool, r, bConflictRefs, bCheckClubs, bCheckDivs, bCheckCountries, null);
				}
			}
			return score;
		}

		private int GetNumConflictsForRef(AssignElimRefsPresenter pres, Referee r, Competitor c)
		{
			// A missing referee or competitor adds nothing, so empty slots and an unset Referee2
			// add no conflict here.
			if(r == null || c == null)
				return 0;

			// Adds one point for each enabled check that reports a conflict, so a single
			// referee-competitor pair adds 0 to 3.
			int score = 0;
			if(pres.MinimizeClubConflicts)
				score += (pres.IsClubConflict(c, r)) ? 1 : 0;

			if(pres.MinimizeDivisionConflicts)
				score += (pres.IsDivisionConflict(c, r)) ? 1 : 0;

			if(pres.MinimizeCountryConflicts)
				score += (pres.IsCountryConflict(c, r)) ? 1 : 0;

			return score;
		}
	}
}
