using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;

using log4net;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// This class is the abstract class underlying the IPoolConflictResolver implementation.
	/// It's used to tell us which pools are "bad" and try to fix the badness.
	/// </summary>
	public abstract class PoolConflictResolverBase : IPoolConflictResolver
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="round">the round for which pools are being laid out</param>
		/// <param name="conflictMgrs">The conflict managers being used to manage pool conflicts</param>
		/// <param name="pools">the initial set of temporary pools being used for our layout algorithm.
		///     WARNING -- these are NOT the same as the final pools that may be created from the temporary pools.</param>
		/// <param name="layoutLog">The list to hold layout log strings</param>
		protected PoolConflictResolverBase(List<IConflictManager> conflictMgrs,
										   TemporaryPool[] pools,
										   PoolRound round,
										   List<string> layoutLog)
		{
			m_conflictMgrs = conflictMgrs;
			m_pools = pools;
			m_round = round;
			m_layoutLog = layoutLog;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Resolve pool conflicts
		/// </summary>
		/// <param name="bAnyProtected">Indicates whether a competitor is eligible to be swapped
		///     if he's in a protected position (first place in his pool)</param>
		/// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
		///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
		///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
		/// <returns>The count of swaps made to improve pool conflicts</returns>
		/// <remarks>
		/// The basic approach is:
		/// 
		///     Before calling this method:
		///     -- Assign competitors to pools.
		///     -- Assign an initial list of pool conflict managers.
		///        
		///     Once everyone is assigned:
		///     -- For each pool conflict manager (in reverse order):
		///        -- Repeat up to 2 * number of bad pools times, or until we can't improve scores, whichever comes first:
		///           -- Find the "bad" pools, i.e. those with a positive total of over and under scores
		///              across all conflict managers, sorted by decreasing total.
		///           -- For each bad pool, if its over score is at least its under score, try to eject
		///              the item which is most over the max constraint; otherwise try to add the item
		///              which is most under the min constraint. Fall back to the other case if no such item exists.
		///           -- To eject an item:
		///              -- Obtain the candidate pools which can take one more of this item without
		///                 exceeding the max, sorted by distance from the bad pool.
		///              -- For each competitor in the bad pool who has this item and isn't protected
		///                 (first place in the pool, or protected from pass 2 swaps), try to find
		///                 a swap into one of the candidate pools.
		///           -- To add an item:
		///              -- Obtain the donor pools which can give up one of this item without
		///                 falling under the min, sorted by distance from the bad pool.
		///              -- Collect the competitors in those pools who have this item and are not
		///                 in first place, sorted by reverse position in the pool and then by
		///                 distance from the bad pool, and try to find a swap into the bad pool.
		///           -- A swap is kept only if it improves the composite conflict score of the source
		///              pool without worsening that of the destination pool, across all conflict managers.
		///           -- After a swap is made, the bad pools are re-assessed.
		/// </remarks>
		public int ResolveConflicts(bool bAnyProtected,
									bool bCanSwapRanked)
		{
			// Apply all of the conflict managers in reverse order -- that is, the ones
			// all the way at the end of the chain are processed first, so the ones at the
			// start of the chain are applied last.
			List<IConflictManager> cmList = new List<IConflictManager>(m_conflictMgrs);
			// Reversing a copy leaves the caller's list in its original order, so the managers at
			// the start of the chain are handled last and their fixes are the least likely to be
			// undone by later passes.
			cmList.Reverse();

			// Process each conflict manager in order
			foreach (IConflictManager cm in cmList)
			{
				m_log.Debug("==================================================");
				m_log.DebugFormat("Resolving {0} conflicts:", cm.ItemName);

				// Find the bad pools according to all conflict managers
				List<Tuple<TemporaryPool, int, int>> srcPoolList = GetBadPools(cmList);

				// Repeat until there are no more bad pools, up to a limit
				int iMaxIter = srcPoolList.Count * 2;
				// The cap is fixed from the first bad-pool count for this manager and is not
				// recomputed when the list is refreshed. With 3 bad pools there are at most 6
				// passes, even if swaps keep uncovering new bad pools.
				while (srcPoolList.Any() && iMaxIter > 0)
				{
					// This pass checks whether a pool is successfully fixed
					bool bFixemade = false;

					// For each pool, try to fix it
					foreach (Tuple<TemporaryPool, int, int> pair in srcPoolList)
					{
						//
						// Try to fix this pool
						//
						{
							// Bad pools are scored against every manager in cmList, yet the fix
							// only targets cm's item. A pool that is bad solely because of another
							// manager returns false from FixPool and is passed over in this phase.
							bool bFix = FixPool(cm,
												pair.Item1,
												pair.Item2,
												pair.Item3,
												cmList,
												bAnyProtected,
												bCanSwapRanked);

							// After a swap the scores cached in srcPoolList are out of date, so
							// the loop stops at the first success and the bad pools are recomputed
							// before anything else is tried.
							if (bFix)
							{
								// Bust out of the loop -- the pool has changed so
								// our sorts are bad anyway
								bFixemade = true;
								break;
							}
						}
					}

					// A whole pass with no accepted swap ends this manager's phase early.
					// Recomputing the bad pools would give the same list and the same failures,
					// since nothing changed.
					if (!bFixemade)
					{
						// Call it a day if we couldn't fix anything in this pass
						break;
					}

					m_log.Debug("Made a change, must re-assess which pools are bad!");

					// Re-assess pool conficts
					srcPoolList = GetBadPools(cmList);

					// The cap only counts passes that made a swap. Failed passes already left the
					// loop through the break above.
					iMaxIter--;
				}
			}

			// Return count of swaps completed
			return m_numSwapsMade;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Get the list of currently "bad" pools. These are all pools whose total of over
		/// and under scores is positive.
		/// </summary>
		/// <returns></returns>
		private List<Tuple<TemporaryPool, int, int>> GetBadPools(List<IConflictManager> cmList)
		{
			var ret = new List<Tuple<TemporaryPool, int, int>>();

			// Iterate through each pool
			foreach (TemporaryPool pool in m_pools)
			{
				// Get scores from this pool using all conflict managers
				int iOverScore = cmList.Sum(cm => cm.GetPoolConflictScores(pool).Item1);
				// Over and under scores are summed separately across the managers and then added
				// together. A pool with over 2 and under 1 under one manager and over 0 and under
				// 3 under another totals 6.
				int iUnderScore = cmList.Sum(cm => cm.GetPoolConflictScores(pool).Item2);

				// Evaluate which pools are bad with respect to the conflict managers
				if (iOverScore + iUnderScore > 0)
				{
					// The raw over and under totals are kept alongside the pool. FixPool uses them
					// to decide whether to eject or add first, and AttemptSwap uses their sum as
					// the source pool's score before the swap.
					ret.Add(new Tuple<TemporaryPool, int, int>(pool,
															   iOverScore,
															   iUnderScore));
				}
			}

			// Sort by decreasing total deviation from constraints
			ret = ret.OrderByDescending(ps => ps.Item2 + ps.Item3).ToList();

			// Debug
			m_log.Debug("-- Bad pools with scores:");
			foreach (Tuple<TemporaryPool,int,int> pair in ret)
			{
				m_log.DebugFormat("----> Pool #{0}: overScore={1}, underScore={2}",
								  pair.Item1.PoolNum,
								  pair.Item2,
								  pair.Item3);
			}

			return ret;
		}

		/// <summary>
		/// Attempt to correct conflicts in this pool
		/// </summary>
		/// <param name="cm">the manager of pool conflicts</param>
		/// <param name="pool">the pool to check for conflict</param>
		/// <param name="iInitialOverScore">the initial over score from this bad pool</param>
		/// <param name="iInitialUnderScore">the initial under score from this bad pool</param>
		/// <param name="cmList">The list of conflict managers being used in this pass -- we must improve
		///     conflicts against all managers, not just this one, if we want to make a swap. In other
		///     words, we won't accept a swap if it improves pool conflicts in this pool for this
		///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param>
		/// <param name="bAnyProtected">Indicates whether a competitor in the top position of
		///     a pool is eligible to be swapped.</param>
		/// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
		///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
		///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
		/// <returns>true if was able to fix this pool successfully, false otherwise</returns>
		/// <remarks>
		/// Much more detail on the algorithm in the header to ResolveConflicts method, above.
		/// </remarks>
		private bool FixPool(IConflictManager cm,
							 TemporaryPool pool,
							 int iInitialOverScore,
							 int iInitialUnderScore,
							 List<IConflictManager> cmList,
							 bool bAnyProtected,
							 bool bCanSwapRanked)
		{
			m_log.DebugFormat("-- Attempting to fix pool #{0}",
							  pool.PoolNum);

			// Determine whether we should work first on overloads or underloads
			bool bOverloadFirst = false;
			IAffiliation item;
			// A tie between the over and under scores favours ejecting an overloaded item.
			if (iInitialOverScore >= iInitialUnderScore)
			{
				// Since there are more items over the max, try to find one
				item = cm.GetItemMostOverMax(pool.AllCompetitors);

				// If there's an overload, fix it
				if (item != null)
				{
					bOverloadFirst = true;
				}
				else
				{
					// Otherwise, try to find an underloaded item
					item = cm.GetItemMostUnderMin(pool.AllCompetitors);
				}
			}
			else
			{
				// There are more items under the min, so try to find one
				item = cm.GetItemMostUnderMin(pool.AllCompetitors);

				// If no item is under the min, this falls back to ejecting an overloaded item. If
				// none is found there either, item stays null and the method returns false below.
				if (item == null)
				{
					// Otherwise, find an overly loaded one
					item = cm.GetItemMostOverMax(pool.AllCompetitors);

					if (item != null)
					{
						bOverloadFirst = true;
					}
				}
			}

			// If no items, nothing to fix
			if (item == null)
			{
				// This is reached when cm sees no over or under item here, for example when the
				// pool's badness comes only from another manager.
				return false;
			}

			// Determine whether we're fixing an underload condition or an overload
			bool bRet;
			if (bOverloadFirst)
			{
				m_log.DebugFormat("---- Item most over max = {0}",
								  item.ShortName);

				bRet = MoveItemOutOfPool(cm,
										 pool,
										 item,
										 iInitialOverScore,
										 iInitialUnderScore,
										 cmList,
										 bAnyProtected,
										 bCanSwapRanked);
			}
			else
			{
				m_log.DebugFormat("---- Item most under min = {0}",
								  item.ShortName);

				bRet = MoveItemIntoPool(cm,
										pool,
										item,
										iInitialOverScore,
										iInitialUnderScore,
										cmList,
										bAnyProtected,
										bCanSwapRanked);
			}

			return bRet;
		}

		/// <summary>
		/// Try to move the given item out of the target pool
		/// </summary>
		/// <param name="cm">the conflict manager handling this item</param>
		/// <param name="srcPool">the source from which we'll attempt to move the item</param>
		/// <param name="item">the item to move out</param>
		/// <param name="origSrcPoolOverScore">the overall original over score, prior to swapping</param>
		/// <param name="origSrcPoolUnderScore">the overall original under score, prior to swapping</param>
		/// <param name="cmList">The list of conflict managers being used in this pass -- we must improve
		///     conflicts against all managers, not just this one, if we want to make a swap. In other
		///     words, we won't accept a swap if it improves pool conflicts in this pool for this
		///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param>
        /// <param name="bAnyProtected">Indicates whether a competitor is subject to being evaluated
        ///     for swapping if he's in a protected position (e.g. first place
        ///     in a pool).</param>
        /// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
        ///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
        ///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
        /// <returns>true if was able to move the item, false if no movements available</returns>
        private bool MoveItemOutOfPool(IConflictManager cm,
									   TemporaryPool srcPool,
									   IAffiliation item,
									   int origSrcPoolOverScore,
									   int origSrcPoolUnderScore,
									   List<IConflictManager> cmList,
									   bool bAnyProtected,
									   bool bCanSwapRanked)
		{
			// Get the one or more pools to which we'd have to swap out this item
			List<TemporaryPool> candidatePools = GetPossibleDestinationPools(cm, item, srcPool);
			m_log.DebugFormat("---- {0} possible destination pools for item {1}:",
							  candidatePools.Count,
							  item.ShortName);
			foreach (TemporaryPool pool in candidatePools)
			{
				m_log.DebugFormat("------> Pool #{0}",
								  pool.PoolNum);
			}

			// If no candidates, done
			if (!candidatePools.Any())
			{
				return false;
			}

			// Get competitors in source pool that have this item
			List<Competitor> competitors = cm.GetItemCompetitors(item, srcPool);

			// Debug
			m_log.Debug("---- Competitors with conflicting item in source pool:");
			foreach (Competitor comp in competitors)
			{
				m_log.Debug("------> " + comp);
			}

			// Iterate through each competitors with the item in source pool
			foreach (Competitor srcComp in competitors)
			{
				Seed seed = m_round.GetSeed(srcComp);
				m_log.DebugFormat("----- Considering ({0}){1} in source pool...",
								  seed,
								  srcComp);

				// A slot of 0 is the pool's top position, which is protected unless bAnyProtected
				// is set.
				int iPos = srcPool.GetSlot(srcComp);

				if (!bAnyProtected &&
					iPos == 0)
				{
					m_log.DebugFormat("--------> Top seed in pool, skipping");
					continue;
				}

				// Competitors flagged ProtectedFromPass2PoolSwaps are only swapped when
				// bCanSwapRanked is true.
				if (srcComp.ProtectedFromPass2PoolSwaps &&
					!bCanSwapRanked)
				{
					m_log.DebugFormat("--------> Protected, skipping");
					continue;
				}

				// Attempt to swap this guy
				bool bSwapOK = FindBestDestinationPool(candidatePools,
													   srcPool,
													   srcComp,
													   item,
													   origSrcPoolOverScore,
													   origSrcPoolUnderScore,
													   cm,
													   cmList,
													   bCanSwapRanked);

				// Only one swap is made per call. The caller then re-assesses every bad pool
				// before trying again.
				if (bSwapOK)
				{
					// We've now done a swap for this competitor
					return true;
				}
			}

			// If we got here, no joy
			return false;
		}

		/// <summary>
		/// Get a list of possible destination pools to which we could swap out this item
		/// </summary>
		/// <param name="cm">the pool conflict manager</param>
		/// <param name="item">the item to evaluate</param>
		/// <param name="srcPool">the source pool</param>
		/// <returns>list of possible destination pools to which we could swap this item</returns>
		private List<TemporaryPool> GetPossibleDestinationPools(IConflictManager cm,
																IAffiliation item,
																TemporaryPool srcPool)
		{
			var pools = new List<TemporaryPool>();

			// Get max per pool -- any pools already with this number we won't add
			int iMaxInPool = cm.GetItemStats(item).MaxPerPool;

			// Add to list if one more of the item still fits within the max in this pool
			foreach (TemporaryPool pool in m_pools)
			{
				// Only pools that stay at or under the max after receiving one more of the item
				// are kept. With MaxPerPool 2, a pool that already holds 2 is excluded.
				if (pool != srcPool &&
					cm.GetAffiliationCountInPool(item, pool) + 1 <= iMaxInPool)
				{
					pools.Add(pool);
				}
			}

			// Order the list by increasing distance from src pool (try to keep changes clumped)
			return pools.OrderBy(p => Math.Abs(p.PoolNum - srcPool.PoolNum)).ToList();
		}

		/// <summary>
		/// Attempt to find a best destination pool in which to swap-in a competitor without this item
		/// </summary>
		/// <param name="targetPools">the target pools to search</param>
		/// <param name="srcPool">the source pool our fencer is swapping out</param>
		/// <param name="srcComp">The competitor we're considering for swapping out</param>
		/// <param name="item">the item we're considering trying to move out</param>
		/// <param name="origSrcPoolOverScore">the overall original over score of the source pool</param>
		/// <param name="origSrcPoolUnderScore">the overall original under score of the source pool</param>
		/// <param name="cm">the conflict manager dealing with this competitor and item</param>
		/// <param name="conflictManagers">The list of conflict managers being used in this pass -- we must improve
		///     conflicts against all managers, not just this one, if we want to make a swap. In other
		///     words, we won't accept a swap if it improves pool conflicts in this pool for this
		///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param> 
		/// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
		///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
		///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
		/// <returns>true if was able to make a successful swap, false if not</returns> 
		protected abstract bool FindBestDestinationPool(IEnumerable<TemporaryPool> targetPools,
		                                                TemporaryPool srcPool,
		                                                Competitor srcComp,
		                                                IAffiliation item,
		                                                int origSrcPoolOverScore,
		                                                int origSrcPoolUnderScore,
		                                                IConflictManager cm,
		                                                List<IConflictManager> conflictManagers,
		                                                bool bCanSwapRanked);

		/// <summary>
		/// Attempt to correct an underload condition by moving an item into the pool.
		/// </summary>
		/// <param name="cm">the conflict manager dealing with this item or affiliation</param>
        /// <param name="badPool">the pool which we're fixing for conflicts</param>
		/// <param name="item">the item we're trying to add to the bad pool</param>
        /// <param name="badPoolOverScore">the original over score of the bad pool, prior to our swap evaluation</param>
        /// <param name="badPoolUnderScore">the original under score of the bad pool, prior to our swap evaluation</param>
        /// <param name="cmList">The list of conflict managers being used in this pass -- we must improve
        ///     conflicts against all managers, not just this one, if we want to make a swap. In other
        ///     words, we won't accept a swap if it improves pool conflicts in this pool for this
        ///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param>
        /// <param name="bAnyProtected">Indicates whether a competitor is subject to being evaluated
        ///     for swapping if he's in a protected position (e.g. first place
        ///     in a pool).</param>
        /// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
        ///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
        ///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
        /// <returns>true if was able to fix this conflict case, false otherwise</returns>
        private bool MoveItemIntoPool(IConflictManager cm,
									  TemporaryPool badPool,
									  IAffiliation item,
									  int badPoolOverScore,
									  int badPoolUnderScore,
									  List<IConflictManager> cmList,
									  bool bAnyProtected,
									  bool bCanSwapRanked)
		{
			// Get the one or more pools from which we would have to swap this item out
			List<TemporaryPool> candidatePools = GetPossibleDonorPools(cm, item, badPool);
			m_log.DebugFormat("---- {0} possible donor pools for item {1}:",
							  candidatePools.Count,
							  item.ShortName);
			foreach (TemporaryPool pool in candidatePools)
			{
				m_log.DebugFormat("------> Pool #{0}",
								  pool.PoolNum);
			}

			// If no candidates, done
			if (!candidatePools.Any())
			{
				return false;
			}

			// All the possible donor competitors with the item who are not in top position in the
			// donor pool, as a list of 3-tuples of (competitor, pool, donorPoolPos).
			var candidates = new List<Tuple<Competitor, TemporaryPool, int>>();

			// Find donor competitors having this item in the donor pools
			foreach (TemporaryPool pool in candidatePools)
			{
				// Get competitors having this item in this pool
				List<Competitor> donorComps = cm.GetItemCompetitors(item, pool);

				// Iterate through competitors looking for swap candidates
				foreach (Competitor comp in donorComps)
				{
					// Get the position of this competitor in the pool
					int iPos = pool.GetSlot(comp);

					// Don't consider any competitors in first position
					if (iPos > 0)
					{
						// Unlike the ejection path, first place in a donor pool is always excluded
						// here. bAnyProtected is only passed on to FindBestDonorPool.
						candidates.Add(new Tuple<Competitor, TemporaryPool, int>(comp,
																				 pool,
																				 iPos));
					}
				}
			}

			// Order candidates by ***reverse*** position in the pool and secondarily by distance from bad pool
			candidates = candidates.OrderByDescending(p => p.Item3)
								   .ThenBy(p => Math.Abs(p.Item2.PoolNum - badPool.PoolNum))
								   .ToList();

			m_log.Debug("---- Candidate competitors to move in:");

			// Attempt to find a best move
			return FindBestDonorPool(candidates,
									 badPool,
									 item,
									 bAnyProtected,
									 bCanSwapRanked,
									 badPoolOverScore,
									 badPoolUnderScore,
									 cm,
									 cmList);
		}

		/// <summary>
		/// Get a list of possible pools from which we could swap in this item.
		/// </summary>
		/// <param name="cm">the pool conflict manager</param>
		/// <param name="item">the item to evaluate</param>
		/// <param name="destPool">the target pool which we're fixing</param>
		/// <returns>list of possible donor pools from which we could swap out this item</returns>
		private List<TemporaryPool> GetPossibleDonorPools(IConflictManager cm,
														  IAffiliation item,
														  TemporaryPool destPool)
		{
			var pools = new List<TemporaryPool>();

			// Get min per pool -- any pools already at this number we won't add
			int iMinInPool = cm.GetItemStats(item).MinPerPool;

			// Add to list if the pool can give up one of the item and still meet the min
			foreach (TemporaryPool pool in m_pools)
			{
				// Only pools that stay at or above the min after giving one up are kept. With
				// MinPerPool 1, a pool holding exactly 1 cannot donate.
				if (pool != destPool &&
					cm.GetAffiliationCountInPool(item, pool) - 1 >= iMinInPool)
				{
					pools.Add(pool);
				}
			}

			// Order the list by increasing distance from the target pool (try to keep changes clumped)
			return pools.OrderBy(p => Math.Abs(p.PoolNum - destPool.PoolNum)).ToList();
		}

		/// <summary>
		/// Attempt to find a best donor pool from which to swap-out a competitor having the bad pool's
		/// under-min affiliation
		/// </summary>
		/// <param name="candidates">the list of evaluation triples, with (competitor, pool, donorPoolPos)</param>
		/// <param name="badPool">the bad pool we're fixing to make it meet the constraint</param>
		/// <param name="item">the item we're trying to add to the bad pool</param>
		/// <param name="bAnyProtected">Indicates whether a competitor is subject to being evaluated
		///   for swapping if he's in a protected position (e.g. first place
		///   in a pool).</param>
		/// <param name="bCanSwapRanked">If true, this parameter indicates that we can swap two ranked fencers
		///     between pools if this results in an overall pool conflict improvement. Otherwise we can't. Typically,
		///     this would be true except when trying to correct conflicts in the first pass in a pool round.</param>
		/// <param name="badPoolOverScore">the original overall over score, prior to swapping</param>
		/// <param name="badPoolUnderScore">the original overall under score, prior to swapping</param>
		/// <param name="conflictManager">the conflict manager involved in this swap</param>
		/// <param name="cmList">The list of conflict managers being used in this pass -- we must improve
		///     conflicts against all managers, not just this one, if we want to make a swap. In other
		///     words, we won't accept a swap if it improves pool conflicts in this pool for this
		///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param>
		/// <returns>true if have a successful swap, false if not</returns>
		protected abstract bool FindBestDonorPool(List<Tuple<Competitor, TemporaryPool, int>> candidates,
		                                          TemporaryPool badPool,
		                                          IAffiliation item,
		                                          bool bAnyProtected,
		                                          bool bCanSwapRanked,
		                                          int badPoolOverScore,
												  int badPoolUnderScore,
		                                          IConflictManager conflictManager,
		                                          List<IConflictManager> cmList);

		/// <summary>
		/// Attempt to swap two competitors
		/// </summary>
		/// <param name="cm">the conflict manager dealing with the conflict item</param>
		/// <param name="srcComp">the competitor who is to be swapped out of src pool</param>
		/// <param name="srcPool">the pool source</param>
		/// <param name="oldSrcPoolOverScore">the overall original src pool over score, prior to the swap</param>
		/// <param name="oldSrcPoolUnderScore">the overall original src pool under score, prior to the swap</param>
		/// <param name="destComp">the competitor who is to be swapped out of dest pool</param>
		/// <param name="destPool">the pool destination</param>
		/// <param name="item">the item being evaluated for swap</param>
		/// <param name="cmList">The list of conflict managers being used in this pass -- we must improve
		///     conflicts against all managers, not just this one, if we want to make a swap. In other
		///     words, we won't accept a swap if it improves pool conflicts in this pool for this
		///     manager, but spoils pool conflicts in another pool for this manager or any other one.</param>
		/// <returns>true if successful swap, false if not</returns>
		protected bool AttemptSwap(IConflictManager cm,
								   Competitor srcComp,
								   TemporaryPool srcPool,
								   int oldSrcPoolOverScore,
								   int oldSrcPoolUnderScore,
								   Competitor destComp,
								   TemporaryPool destPool,
								   IAffiliation item,
								   List<IConflictManager> cmList)
		{
			m_log.DebugFormat("--------> Attempting swap of ({0}){1} in pool #{2} with ({3}){4} in pool #{5}",
							  m_round.GetSeed(srcComp),
							  srcComp,
							  srcPool.PoolNum,
							  m_round.GetSeed(destComp),
							  destComp,
							  destPool.PoolNum);

			// Compute old scores from source pool (this is indicated in the parameters)
			int iOldSrcPool = oldSrcPoolOverScore + oldSrcPoolUnderScore;

			// Compute old scores from destination pool (these haven't yet been swapped)
			int iOldDest = GetCompositePoolConflictScores(cmList, destPool);

			// Generate test swap
			srcPool.SwapCompetitors(srcComp, destComp);
			// Each pool replaces its own member with the other's, so both calls are needed to make
			// the swap. Undoing it below reverses both.
			destPool.SwapCompetitors(destComp, srcComp);

			// Get scores again
			int iNewSrcPool = GetCompositePoolConflictScores(cmList, srcPool);
			// This rescoring sees the test swap, so both pools are scored as they would stand if
			// the swap is kept.
			int iNewDest = GetCompositePoolConflictScores(cmList, destPool);

			m_log.DebugFormat("--------> srcScores {0}->{1}, destScores {2}->{3}",
							  iOldSrcPool,
							  iNewSrcPool,
							  iOldDest,
							  iNewDest);

			// Keep the swap only if the source pool's score improved and the destination
			// pool's score didn't get worse.
			bool bReturn = true;
			// The source pool must strictly improve, while the destination pool may stay level.
			// Because a swap is kept only when the source strictly drops, the total can't cycle
			// back and forth between the same two states.
			if (iNewSrcPool < iOldSrcPool &&
				iNewDest <= iOldDest)
			{
				m_log.Debug("----------> Scores improved, swap made!");
				m_numSwapsMade++;

				// Add to pool footnotes
				m_layoutLog.Add(string.Format("  " + StringRepository.GetString(StringCode.PoolSwap),
											  m_round.GetSeed(srcComp),
											  srcComp,
											  srcPool.PoolNum,
											  m_round.GetSeed(destComp),
											  destComp,
											  destPool.PoolNum,
											  item.ShortName,
											  cm.ItemName));
			}
			else
			{
				// The swap is reversed in both pools so that a rejected attempt leaves the layout
				// exactly as it was.
				bReturn = false;

				// Restore
				srcPool.SwapCompetitors(destComp, srcComp);
				destPool.SwapCompetitors(srcComp, destComp);

				m_log.Debug("----------> Scores didn't improve, not swapping.");
			}

			return bReturn;
		}

		/// <summary>
		/// Get the over and under scores for pool conflicts from all conflict managers
		/// </summary>
		/// <param name="cmList">the list of conflict managers</param>
		/// <param name="pool">the pool</param>
		/// <returns>the total deviation score from all conflict mangers</returns>
		private int GetCompositePoolConflictScores(List<IConflictManager> cmList, TemporaryPool pool)
		{
			// Get scores using all conflict managers
			int iOverScore = cmList.Sum(cm => cm.GetPoolConflictScores(pool).Item1);
			int iUnderScore = cmList.Sum(cm => cm.GetPoolConflictScores(pool).Item2);

			return iOverScore + iUnderScore;
		}

		#endregion

		#region Member variables

		/// <summary>
		/// The round for which we're doing the work
		/// </summary>
		protected PoolRound m_round;

		/// <summary>
		/// The pools with which we're working
		/// </summary>
		private TemporaryPool[] m_pools;

		/// <summary>
		/// The list of conflict managers responsible for managing pool conflicts
		/// for certain criteria (affiliation, nation, ranking, etc.).
		/// </summary>
		private List<IConflictManager> m_conflictMgrs;

		/// <summary>
		/// The number of swaps we've already made due to over/under conflicts
		/// </summary>
		private int m_numSwapsMade;

		/// <summary>
		/// The layout log
		/// </summary>
		private List<string> m_layoutLog;

		/// <summary>
		/// The logger
		/// </summary>
		private static readonly ILog m_log = LogManager.GetLogger(typeof(PoolConflictResolverBase));

		#endregion
	}
}
