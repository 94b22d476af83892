/*
 * Seats referees in assignment groups by scoring conflicts between each referee and a group's
 * competitors and, when asked, the group's other referees. AssignRefs first records how often each
 * referee is already used and who is busy at each scheduled time. It then adds at most one referee
 * per group entry that is below the per-group limit, taking from PickBestRef the lowest-scoring
 * free referee. Unless only a second referee is wanted, ResolveRemainingConflicts ranks groups by
 * total conflict and has ResolveConflicts move or swap conflicting referees among groups at the
 * same scheduled time. ComputeConflictScore is the shared measure, where bigger is worse.
 */
using ValneTix.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

namespace ValneTix.Model.Core
{
	public static class RefereeAssigner
	{
		/// <summary>
		/// These weights make clubs outweigh divisions and divisions outweigh countries. One
		/// competitor sharing the referee's club scores 2 × 100 = 200, one sharing the division
		/// scores 2 × 10 = 20, and one sharing the first country scores 2 × 1, doubled on return, =
		/// 4.
		/// </summary>
		private const int kClubConflictWeight = 100;
		private const int kDivisionConflictWeight = 10;
		private const int kCountryConflictWeight = 2;
		private const int kBRefConflictWeight = 1;

		/// <summary>
		/// refsByTime may be null; when given, the caller's dictionary is filled in place with the
		/// slots and busy referees added here. Keys are the time of day with seconds dropped, so
		/// groups at 10:00:15 and 10:00:40 share one slot, as do groups on different dates at the
		/// same clock time.
		/// </summary>
		public static void AssignRefs(
			List<RefAssignmentGroup> groupsToAssign,
			IEnumerable<Referee> allRefs,
			int maxPerGroup,
			int maxUsePerRef,
			Dictionary<TimeSpan, List<Referee>> refsByTime,
			bool bCheckClubs,
			bool bCheckDivs,
			bool bCheckCountries,
			bool bSecondRefOnly,
			bool bConflictWithOtherRefs,
			List<Referee> bRefs)
		{
			// scheduled ref times
			if (refsByTime == null)
			{
				refsByTime = new Dictionary<TimeSpan, List<Referee>>();
			}
			foreach (RefAssignmentGroup rag in groupsToAssign)
			{
				if (rag.ScheduledTime.HasValue && !refsByTime.ContainsKey(rag.ScheduledTime.Value.DropSeconds().TimeOfDay))
				{
					refsByTime.Add(rag.ScheduledTime.Value.DropSeconds().TimeOfDay, new List<Referee>());
				}
			}

			// Count current usages
			Dictionary<Referee, int> numberOfTimesRefUsed = new Dictionary<Referee, int>();
			// Every referee in allRefs starts at zero, so the use-count lookups in PickBestRef
			// always find an entry. Referees already seated but absent from allRefs get their own
			// entry below.
			foreach (Referee r in allRefs)
			{
				numberOfTimesRefUsed.Add(r, 0);
			}

			List<RefAssignmentGroup> doneGroups = new List<RefAssignmentGroup>();
			// doneGroups makes a group listed twice count its referees once here, while the
			// picking loop below still visits every entry.
			foreach (RefAssignmentGroup rag in groupsToAssign)
			{
				if (!doneGroups.Contains(rag))
				{
					doneGroups.Add(rag);

					foreach (Referee r in rag.AllReferees)
					{
						if (numberOfTimesRefUsed.ContainsKey(r))
						{
							numberOfTimesRefUsed[r] += 1;
						}
						else
						{
							numberOfTimesRefUsed.Add(r, 1);
						}

						// keep scheduled times
						if (rag.ScheduledTime.HasValue && !refsByTime[rag.ScheduledTime.Value.DropSeconds().TimeOfDay].Contains(r))
						{
							// Seated referees are marked busy in their group's slot; the slot was
							// created in the loop above, so the lookup cannot miss.
							refsByTime[rag.ScheduledTime.Value.DropSeconds().TimeOfDay].Add(r);
						}
					}
				}
			}


			// Find the best match for each group.
			foreach (RefAssignmentGroup rag in groupsToAssign)
			{
				// Each list entry adds at most one referee. A group that already seats maxPerGroup
				// or more is skipped.
				s_log.DebugFormat("Assign ref to group #{0} ({1}) on strip {2}", rag.GroupNum, rag.ScheduledTime, rag.StripNum);

				if (rag.AllReferees.Count() >= maxPerGroup)
				{
					s_log.Debug("---> At max refs, skipping");
					continue;
				}

				s_log.DebugFormat("Pick best ref for group {0} at {1}", rag.GroupNum, rag.ScheduledTime);
				// Untimed groups have no clash list, so any referee not already in the group may be picked for them.
				List<Referee> concurrentRefs = rag.ScheduledTime.HasValue ? refsByTime[rag.ScheduledTime.Value.DropSeconds().TimeOfDay] : null;
				Referee bestRef = PickBestRef(rag, groupsToAssign, concurrentRefs, allRefs, numberOfTimesRefUsed, maxUsePerRef, bCheckClubs, bCheckDivs, bCheckCountries, bConflictWithOtherRefs, bRefs);
				if (bestRef != null)
				{
					s_log.DebugFormat("---> Picked {0}", bestRef.Person.LastName);
					rag.AddReferee(bestRef);
					// The pick joins this slot's busy list at once, so a later group at the same
					// time cannot take the same referee, and its use count rises toward
					// maxUsePerRef.
					if (concurrentRefs != null)
					{
						concurrentRefs.Add(bestRef);
					}

					numberOfTimesRefUsed[bestRef] += 1;
				}
			}

			// Distinct stops a group listed more than once from being scored and rebalanced twice.
			if (!bSecondRefOnly)
			{
				// A few passes to find conflicts and resolve them
				ResolveRemainingConflicts(groupsToAssign.Distinct(), maxPerGroup, bConflictWithOtherRefs,
				                          bCheckClubs, bCheckDivs, bCheckCountries, bRefs);
			}
		}

		/// <summary>
		/// Scores every referee in allRefs against every group in allGroups, then drops those busy
		/// at this time, already seated in rag, or at exactly maxUses uses. It keeps those tied at
		/// the lowest score for rag. selectedIndex is the first position of rag, so a repeated
		/// group reads the scores of its first entry.
		/// </summary>
		private static Referee PickBestRef(RefAssignmentGroup rag, List<RefAssignmentGroup> allGroups, List<Referee> refsAtThisTime, IEnumerable<Referee> allRefs, Dictionary<Referee, int> useCount, int maxUses, bool bCheckClubs, bool bCheckDivs, bool bCheckCountries, bool bConflictWithOtherRefs, List<Referee> bRefs)
		{
			// maintain cached conflict scores
			int minScore = Int32.MaxValue;
			List<Referee> candidateRefs = new List<Referee>();
			Dictionary<Referee, int[]> allConflictScores = new Dictionary<Referee, int[]>();
			int selectedIndex = allGroups.IndexOf(rag);

			// for each referee in the pool... 
			foreach (Referee r in allRefs)
			{
				// get conflict scores for every position
				List<int> confScores = new List<int>();
				foreach (RefAssignmentGroup group in allGroups)
				{
					int score = ComputeConflictScore(group, r, bConflictWithOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);
					confScores.Add(score);
				}
				allConflictScores.Add(r, confScores.ToArray());

				// eliminate invalid referees at this time
				if (refsAtThisTime != null && refsAtThisTime.Contains(r))
				{
					s_log.DebugFormat("{0}, {1} ({2}): already in use at this time", r.Person.LastName, r.Person.FirstName, GetRefCountryList(r));
					continue;
				}

				// eliminate refs already seated in this group
				if (rag.AllReferees.Contains(r))
				{
					continue;
				}

				// eliminate refs who have been used too often
				if (useCount[r] == maxUses)
				{
					s_log.DebugFormat("{0}, {1} ({2}): already used {3} times", r.Person.LastName, r.Person.FirstName, GetRefCountryList(r), maxUses);
					continue;
				}

				// store conflict scores
				int conflictScore = allConflictScores[r][selectedIndex];

				// keep best scores
				if (conflictScore <= minScore)
				{
					// Ties accumulate and a strictly lower score restarts the list. Example:
					// scores 40, 0, 0 leave minScore 0 with the last two referees as candidates.
					if (conflictScore < minScore)
					{
						minScore = conflictScore;
						candidateRefs.Clear();
					}
					candidateRefs.Add(r);
				}
			}

			if (!candidateRefs.Any())
			{
				s_log.DebugFormat("No candidates, give up!");
				return null;
			}

			// sum confscores for all positions at the candidate location/time
			Dictionary<Referee, int> confSums = new Dictionary<Referee, int>();
			foreach (Referee r in candidateRefs)
			{
				// The sum covers every group except this one, so a candidate who would clash more
				// elsewhere has a larger sum. Example: sums of 200 and 0 rank the first candidate
				// higher, using up the referee who is harder to place in other groups.
				int refSum = allConflictScores[r].Sum() - allConflictScores[r][selectedIndex];

				confSums.Add(r, refSum);
				s_log.DebugFormat("{0}, {1} ({2}): Candidate conflict sum = {3}", r.Person.LastName, r.Person.FirstName, GetRefCountryList(r), refSum);
			}

			// Always prefer non-B refs (since these are very limited in amount)
			Referee bestRef = null;
			// When a B list is given, any non-B candidate wins over every B candidate whatever
			// their sums. B candidates are used only when no other candidate is left.
			if ((bRefs != null) && bRefs.Any())
			{
				List<Referee> aCandidateRefs = new List<Referee>();
				List<Referee> bCandidateRefs = new List<Referee>();
				foreach (Referee r in candidateRefs)
				{
					if (bRefs.Contains(r))
					{
						bCandidateRefs.Add(r);
					}
					else
					{
						aCandidateRefs.Add(r);
					}
				}

				if (aCandidateRefs.Any())
				{
					// Shuffled first, then sorted by the larger conflict sum and then by fewer
					// uses. LINQ ordering is stable, so the shuffle only decides among candidates
					// equal on both keys.
					aCandidateRefs = aCandidateRefs.Randomize().OrderByDescending(c => confSums[c]).ThenBy(c => useCount[c]).ToList();
					bestRef = aCandidateRefs.First();
				}
				else if (bCandidateRefs.Any())
				{
					bCandidateRefs = bCandidateRefs.Randomize().OrderByDescending(c => confSums[c]).ThenBy(c => useCount[c]).ToList();
					bestRef = bCandidateRefs.First();
				}
			}
			else
			{
				candidateRefs = candidateRefs.Randomize().OrderByDescending(c => confSums[c]).ThenBy(c => useCount[c]).ToList();
				bestRef = candidateRefs.First();
			}

			s_log.DebugFormat("Candidates (conf score = {0}):", minScore);
			// When a B list was given, this logs all tied candidates, not only the subset the pick
			// came from. bestRef is non-null here because the candidate list is not empty and each
			// candidate falls into one of the two subsets.
			candidateRefs.ForEach(c => s_log.DebugFormat("  {0}, {1} ({2}) - uses = {3}", c.Person.LastName, c.Person.FirstName, GetRefCountryList(c), useCount[c]));

			s_log.DebugFormat("Selected: {0}, {1} ({2})", bestRef.Person.LastName, bestRef.Person.FirstName, GetRefCountryList(bestRef));
			s_log.Debug("--------------");

			return bestRef;
		}

		/// <summary>
		/// Scores each group as the sum of its seated referees' own conflict scores, then passes
		/// groups scoring above zero to ResolveConflicts, worst first. Scores are taken once before
		/// any change, so the order and the badScore passed on reflect the state before earlier
		/// moves.
		/// </summary>
		private static void ResolveRemainingConflicts(IEnumerable<RefAssignmentGroup> groups, int maxRefsPerGroup, bool bCheckOtherRefs, bool bCheckClubs, bool bCheckDivs, bool bCheckCountries, List<Referee> bRefs)
		{
			// Detect conflicts.
			Dictionary<RefAssignmentGroup, int> groupConflictScore = new Dictionary<RefAssignmentGroup, int>();
			foreach (RefAssignmentGroup rag in groups)
			{
				int refConflictScore = 0;
				foreach (Referee rag_r in rag.AllReferees)
				{
					refConflictScore += ComputeConflictScore(rag, rag_r, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);
				}

				groupConflictScore.Add(rag, refConflictScore);
				s_log.DebugFormat("Group {0} conflict score = {1}", rag.GroupNum, refConflictScore);
			}
			foreach (RefAssignmentGroup badGroup in groupConflictScore.Where(g => g.Value > 0).OrderByDescending(g => g.Value).Select(g => g.Key).ToList())
			{
				s_log.DebugFormat("Bad group {0} conflict score = {1}", badGroup.GroupNum, groupConflictScore[badGroup]);
				// Only groups whose scheduled time matches with seconds dropped are offered as
				// destinations, and unlike the slot keys in AssignRefs the date is part of this
				// comparison. Two untimed groups compare equal because both sides are null, so
				// untimed groups are rebalanced among themselves.
				ResolveConflicts(badGroup, groupConflictScore[badGroup], groups.Where(g => g.ScheduledTime?.DropSeconds() == badGroup.ScheduledTime?.DropSeconds()).ToList(), maxRefsPerGroup, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);
			}
		}

		/// <summary>
		/// Each referee with a positive score in badGroup first gets a plain move, and failing that
		/// a swap. Either one goes only into a group from the offered list where that referee would
		/// score lower than where it sits now.
		/// </summary>
		private static void ResolveConflicts(RefAssignmentGroup badGroup, int badScore, IEnumerable<RefAssignmentGroup> groups, int maxRefsPerGroup, bool bCheckOtherRefs, bool bCheckClubs, bool bCheckDivs, bool bCheckCountries, List<Referee> bRefs)
		{
			// Find refs which are conflicting
			List<Referee> confRefs = new List<Referee>();
			foreach (Referee r in badGroup.AllReferees)
			{
				int conflictScore = ComputeConflictScore(badGroup, r, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);
				if (conflictScore > 0)
				{
					confRefs.Add(r);
				}
			}


			// Move a ref into a better position
			foreach (Referee confRef in confRefs)
			{
				int confRefScore = ComputeConflictScore(badGroup, confRef, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);

				// Evaluate other groups
				ValueSortedDictionary<RefAssignmentGroup, int> betterGroups = new ValueSortedDictionary<RefAssignmentGroup, int>();
				// badGroup never qualifies here, since its score for confRef equals confRefScore
				// rather than being lower.
				foreach (RefAssignmentGroup rightGroup in groups)
				{
					int rightGroupScore = ComputeConflictScore(rightGroup, confRef, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);

					// Compared with the referee's own score where he sits now.
					if (rightGroupScore < confRefScore)
					{
						betterGroups.Add(rightGroup, rightGroupScore);
					}
				}

				// Look for an exact swap
				bool bMovedRef = false;
				foreach (RefAssignmentGroup rightGroup in betterGroups.Keys)
				{
					// A move needs room in the target and must leave badGroup with at least one
					// referee. The first qualifying group in the dictionary's key order wins.
					if (rightGroup != badGroup && rightGroup.AllReferees.Count() < maxRefsPerGroup && badGroup.AllReferees.Count() > 1)
					{
						badGroup.RemoveReferee(confRef);
						rightGroup.AddReferee(confRef);

						s_log.DebugFormat("Move ref {0},{1} ({2}) in group {3} to group {4}", confRef.Person.LastName, confRef.Person.FirstName, GetRefCountryList(confRef), badGroup.GroupNum, rightGroup.GroupNum);

						bMovedRef = true;
						break;
					}
				}

				// Couldn't just move it - try to swap a ref otherwise
				if (!bMovedRef)
				{
					// The swap bar starts at the whole group's score, not the referee's. A partner
					// qualifies only if it would score below the bar in badGroup and is itself in
					// conflict where it sits. Example: with badScore 200, a partner scoring 0 in
					// badGroup and 20 at home is chosen over one scoring 4 in badGroup.
					int swapScore = badScore;
					Referee swapRef = null;
					RefAssignmentGroup swapGroup = null;
					foreach (RefAssignmentGroup rightGroup in betterGroups.Keys)
					{
						foreach (Referee rightRef in rightGroup.AllReferees)
						{
							int rightConflictScore = ComputeConflictScore(badGroup, rightRef, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs);

							// see if this is better than our best swap and also shouldn't remain in the bad group
							if (rightConflictScore < swapScore && ComputeConflictScore(rightGroup, rightRef, bCheckOtherRefs, bCheckClubs, bCheckDivs, bCheckCountries, bRefs) > 0)
							{
								swapRef = rightRef;
								swapScore = rightConflictScore;
								swapGroup = rightGroup;
							}
						}
					}

					if ((swapRef != null) && (badGroup != swapGroup))
					{
						s_log.DebugFormat("Swap ref {0},{1} ({2}) in group {3} with {4},{5} ({6}) in group {7}", confRef.Person.LastName, confRef.Person.FirstName, GetRefCountryList(confRef), badGroup.GroupNum, swapRef.Person.LastName, swapRef.Person.FirstName, GetRefCountryList(swapRef), swapGroup.GroupNum);
						// The two replacements together exchange confRef and swapRef between
						// badGroup and swapGroup.
						badGroup.ReplaceReferee(confRef, swapRef);
						swapGroup.ReplaceReferee(swapRef, confRef);
					}
				}
			}
		}

		/// <summary>
		/// Adds the enabled club, division and country scores to the B-referee penalty, which is
		/// always applied. With bConflictRefs, fellow referees seated with r also count. r itself
		/// is always excluded, so the score is the same whether or not r is seated in grp yet.
		/// </summary>
		public static int ComputeConflictScore(RefAssignmentGroup grp, Referee r, bool bConflictRefs, bool bCheckClubs, bool bCheckDivs, bool bCheckCountries, List<Referee> bRefs)
		{
			// bigger is worse
			int clubConflictScore = bCheckClubs ? GetClubConflictScore(r, grp, bConflictRefs) : 0;
			int divConflictScore = bCheckDivs ? GetDivisionConflictScore(r, grp, bConflictRefs) : 0;
			int countryConflictScore = bCheckCountries ? GetCountryConflictScore(r, grp, bConflictRefs) : 0;
			int bRefConflictScore = GetBRefsConflictScore(r, grp, bRefs);

			return clubConflictScore + divConflictScore + countryConflictScore + bRefConflictScore;
		}

		/// <summary>
		/// Country slots are compared pairwise, each referee's second country only with the other's
		/// second, and so on. Each matching competitor adds 2 and each fellow referee adds 1 before
		/// the total doubles: one competitor and one referee sharing the first country give (2 + 1)
		/// × 2 = 6.
		/// </summary>
		private static int GetCountryConflictScore(Referee r, RefAssignmentGroup rag, bool bConflictRefs)
		{
			// 2 for direct conflict
			int cCountCount = kCountryConflictWeight*CompetitorListUtil.GetCountryCount(rag.Competitors, r.Country);
			int cCountCount2 = kCountryConflictWeight*CompetitorListUtil.GetCountryCount(rag.Competitors, r.Country2);
			int cCountCount3 = kCountryConflictWeight*CompetitorListUtil.GetCountryCount(rag.Competitors, r.Country3);
			int cCountCount4 = kCountryConflictWeight*CompetitorListUtil.GetCountryCount(rag.Competitors, r.Country4);

			if (bConflictRefs)
			{
				// 1 for ref in group
				foreach (Referee u in rag.AllReferees)
				{
					if (u != r)
					{
						if ((u.Country != null) && (u.Country == r.Country))
						{
							cCountCount++;
						}
						if ((u.Country2 != null) && (u.Country2 == r.Country2))
						{
							cCountCount2++;
						}
						if ((u.Country3 != null) && (u.Country3 == r.Country3))
						{
							cCountCount3++;
						}
						if ((u.Country4 != null) && (u.Country4 == r.Country4))
						{
							cCountCount4++;
						}
					}
				}
			}
			
			return (cCountCount + cCountCount2 + cCountCount3 + cCountCount4) * 2;
		}

		private static int GetDivisionConflictScore(Referee r, RefAssignmentGroup rag, bool bConflictRefs)
		{
			// A referee without a division, or whose authority and division abbreviations match
			// the exempt pair tested below, scores 0. Otherwise two competitors in the division
			// plus one fellow referee give (2 × 2 + 1) × 10 = 50.
			if (r.Division == null)
			{
				return 0;
			}

			// USFA NATIONAL
			if ((r.ParentTournament.Authority.Abbreviation == "USFA") && (r.Division.Abbreviation == "National"))
			{
				return 0;
			}

			// 2 for direct conflict
			int nCount = 2 * CompetitorListUtil.GetDivisionCount(rag.Competitors, r.Division);

			if (bConflictRefs)
			{
				// 1 for ref in group
				foreach (Referee u in rag.AllReferees)
				{
					if ((u != r) && (u.Division != null) && (u.Division == r.Division))
					{
						nCount += 1;
					}
				}
			}

			return nCount * kDivisionConflictWeight;
		}

		/// <summary>
		/// Only Club1 is checked, for the referee and for fellow referees. One competitor in that
		/// club gives 2 × 100 = 200, and each fellow referee in it adds another 100.
		/// </summary>
		private static int GetClubConflictScore(Referee r, RefAssignmentGroup rag, bool bConflictRefs)
		{
			if (r.Club1 == null)
			{
				return 0;
			}

			// 2 for direct conflict
			int nCount = 2 * CompetitorListUtil.GetClubCount(rag.Competitors, r.Club1, false);

			if (bConflictRefs)
			{
				// 1 for ref in group
				foreach (Referee u in rag.AllReferees)
				{
					if ((u != r) && (u.Club1 == r.Club1))
					{
						nCount += 1;
					}
				}
			}

			return nCount * kClubConflictWeight;
		}

		/// <summary>
		/// Scores 0 unless a B list is given, r is on it and every referee seated in the group is
		/// on it too; then each other seated B referee counts 1. Example: a B candidate for a group
		/// of two B referees scores 2, while one non-B referee in the group, or an empty group,
		/// gives 0.
		/// </summary>
		private static int GetBRefsConflictScore(Referee r, RefAssignmentGroup rag, List<Referee> bRefs)
		{
			if ((bRefs == null) || !bRefs.Any())
			{
				return 0;
			}

			// Get penalty if this ref is a B
			if (!bRefs.Contains(r))
			{
				return 0;
			}

			// Get penalty if this group is full of b refs
			foreach (Referee groupRef in rag.AllReferees)
			{
				if (!bRefs.Contains(groupRef))
				{
					return 0;
				}
			}

			// Return a penalty based on how many b refs are already in the group
			int conflictScore = 0;
			foreach (Referee groupRef in rag.AllReferees)
			{
				if (groupRef != r && bRefs.Contains(groupRef))
				{
					conflictScore++;
				}
			}
			return conflictScore;
		}

		/// <summary>
		/// Joins the referee's country abbreviations with plus signs for log lines, such as "X+Y".
		/// A referee with no countries gives an empty string.
		/// </summary>
		private static string GetRefCountryList(Referee r)
		{
			StringBuilder retVal = new StringBuilder();
			foreach (Country refc in r.AllCountries)
			{
				if (retVal.Length > 0)
				{
					retVal.Append("+");
				}

				retVal.Append(refc.Abbreviation);
			}

			return retVal.ToString();
		}

		/// <summary>
		/// One log4net logger is shared by all methods here, and the candidate messages are written
		/// at debug level.
		/// </summary>
		private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(RefereeAssigner));
	}
}
