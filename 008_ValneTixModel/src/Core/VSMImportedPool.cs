using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using ValneTix.Common;


namespace ValneTix.Model.Core
{
	/// <summary>
	/// This class represents a bout extracted from an VSM XML import file
	/// </summary>
	public class VSMImportedBout
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public VSMImportedBout()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the fencer ID of the first competitor
		/// </summary>
		public long FencerID1
		{
			get { return m_fencerID1; }
		}

		/// <summary>
		/// Get the fencer ID of the second competitor
		/// </summary>
		public long FencerID2
		{
			get { return m_fencerID2; }
		}

		/// <summary>
		/// Get the score of the first competitor
		/// </summary>
		public int Score1
		{
			get { return m_score1; }
		}

		/// <summary>
		/// Get the score of competitor 2
		/// </summary>
		public int Score2
		{
			get { return m_score2; }
		}

		/// <summary>
		/// Get whether first fencer won
		/// </summary>
		public bool Victory1
		{
			get { return m_victory1; }
		}

		/// <summary>
		/// Get whether second fencer won
		/// </summary>
		public bool Victory2
		{
			get { return m_victory2; }
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Load the object from the given Xml element
		/// </summary>
		public void Load(XElement boutEl)
		{
			m_fencerID1 = XmlUtil.GetLong(boutEl, "FencerID1", false);
			m_fencerID2 = XmlUtil.GetLong(boutEl, "FencerID2", false);

			XElement scoreEl = XmlUtil.GetElement(boutEl, "Score1", false);

			m_score1 = XmlUtil.GetInt(scoreEl, "Score", false);
			m_victory1 = XmlUtil.GetBool(scoreEl, "Victory", false);

			scoreEl = XmlUtil.GetElement(boutEl, "Score2", false);

			m_score2 = XmlUtil.GetInt(scoreEl, "Score", false);
			m_victory2 = XmlUtil.GetBool(scoreEl, "Victory", false);
		}

		#endregion
        
		#region Member variables

		/// <summary>
		/// The identifier of the first fencer in this bout
		/// </summary>
		private long m_fencerID1;

		/// <summary>
		/// The identifier of the second fencer in this bout
		/// </summary>
		private long m_fencerID2;

		/// <summary>
		/// The score of competitor #1
		/// </summary>
		private int m_score1;

		/// <summary>
		/// The score of competitor #2
		/// </summary>
		private int m_score2;

		/// <summary>
		/// Indicates whether the first fencer won
		/// </summary>
		private bool m_victory1;

		/// <summary>
		/// Indicates whether the second fencer won
		/// </summary>
		private bool m_victory2;

		#endregion
	}

	/// <summary>
	/// This class represents an imported pool containing bout results, withdrawals
	/// and black cards.
	/// </summary>
    public class VSMImportedPool : IBreakTieResponder
	{
		#region Internal methods

		/// <summary>
		/// Load the object from the given VSM XML element
		/// </summary>
		/// <param name="root"></param>
		public void Load(XElement root)
		{
			// Get the pool
            XElement poolEl = XmlUtil.GetElement(root, "Pool", false);

            // Store the pool ID
            m_poolID = XmlUtil.GetLong(poolEl, "PoolID", false);

			// Create list of bouts
			m_bouts = new List<VSMImportedBout>();

			// Iterate through each set of bouts
			foreach (XElement boutEl in XmlUtil.GetElement(poolEl, "BoutResults", false).Elements())
			{
				VSMImportedBout bout = new VSMImportedBout();
				bout.Load(boutEl);

				m_bouts.Add(bout);
			}

			// Get the withdrawals
			m_withdrawals = new List<long>();

			foreach (XElement withdrawEl in XmlUtil.GetElement(poolEl, "Withdrawals", false).Elements())
			{
				// Each entry's text content is read as a fencer ID. The explicit XElement
				// conversion throws if the text is not a valid long.
				m_withdrawals.Add((long)withdrawEl);
			}

			// Get the black cards
			m_blackCards = new List<long>();

			foreach (XElement blackCardEl in XmlUtil.GetElement(poolEl, "BlackCards", false).Elements())
			{
				m_blackCards.Add((long)blackCardEl);
			}
		}

        /// <summary>
        /// Get the original pool ID
        /// </summary>
        public long PoolID
        {
            get { return m_poolID; }
        }

		/// <summary>
		/// Check whether the given competitors appear to fit this particular imported pool
		/// </summary>
		/// <remarks>
		/// Note that some of the fencers might be missing in the case of withdrawals or
		/// black cards.
		/// </remarks>
		public bool ValidateFencers(IEnumerable<Competitor> comps)
		{
			// Build list of fencers to check
			List<long> checkList = new List<long>();

			// For each bout, check fencer 1 and 2
			foreach (VSMImportedBout bout in m_bouts)
			{
				// IDs that match no competitor are collected first and then checked against the
				// withdrawals and black cards, so a missing fencer is tolerated only if he was
				// withdrawn or excluded.
				if (GetCompetitorThatContainsFencer(comps, bout.FencerID1) == null)
				{
					checkList.Add(bout.FencerID1);
				}

				if (GetCompetitorThatContainsFencer(comps, bout.FencerID2) == null)
				{
					checkList.Add(bout.FencerID2);
				}
			}

			// For each withdrawal, check fencer
			foreach (long fencerID in m_withdrawals)
			{
				if (GetCompetitorThatContainsFencer(comps, fencerID) == null)
				{
					checkList.Add(fencerID);
				}
			}

			// For each black card, check fencer
			foreach (long fencerID in m_blackCards)
			{
				if (GetCompetitorThatContainsFencer(comps, fencerID) == null)
				{
					checkList.Add(fencerID);
				}
			}

			// Check each fencer id to ensure they're either withdrawn or black carded
			foreach (long fid in checkList)
			{
				if (m_withdrawals.Contains(fid) ||
					m_blackCards.Contains(fid))
				{
					// Missing fencers are allowed if they were withdrawn or black carded
				}
				else
				{
					// A single unmatched fencer who was neither withdrawn nor black-carded rejects
					// the whole pool.
					return false;
				}
			}

			// NOTE that we don't check whether there are too many fencers; any extra
			// fencers are simply ignored.

			// Return true if we get through the whole thing
			return true;
		}

		/// <summary>
		/// Withdraw any fencers required
		/// </summary>
		/// <param name="pool">the pool in which the fencing takes place</param>
		public void WithdrawFencers(PoolData pool)
		{
			// Process withdrawals
			foreach (long fencerID in m_withdrawals)
			{
				// Find competitor that contains this fencer
				Competitor comp = GetCompetitorThatContainsFencer(pool.ActiveCompetitors, fencerID);

				// Withdraw this competitor
				if (comp != null)
				{
					// Imported withdrawals are always recorded as medical withdrawals, and black
					// cards as exclusions.
					WithdrawParams wp = new WithdrawParams(comp,
														   WDXReason.MedicalWithdraw,
														   true);
					pool.WithdrawCompetitor(wp);
				}
			}

			// Process black cards
			foreach (long fencerID in m_blackCards)
			{
				// Find competitor that contains this fencer
				Competitor comp = GetCompetitorThatContainsFencer(pool.ActiveCompetitors, fencerID);

				// Exclude this competitor
				if (comp != null)
				{
					WithdrawParams wp = new WithdrawParams(comp,
														   WDXReason.Exclude,
														   true);
					pool.WithdrawCompetitor(wp);
				}
			}
		}

		/// <summary>
		/// Update scores in the given pool, from the imported bouts
		/// </summary>
		/// <param name="pool">the pool whose scores must be updated</param>
		/// <remarks>
		/// Win/loss is stored in the import file, but the pool computes win/loss from the
		/// score and tiebreakers. So we implement IBreakTieResponder to place a win/loss
		/// as required when scores are tied.
		/// </remarks>
		public void UpdateScores(PoolData pool)
		{
			// Clear all scores
			pool.ClearAllScores();

			foreach (VSMImportedBout bout in m_bouts)
			{
				// Get competitor 1 who contains fencer #1
				Competitor comp1 = GetCompetitorThatContainsFencer(pool.ActiveCompetitors, bout.FencerID1);

				// Get competitor 2 who contains fencer #2
				Competitor comp2 = GetCompetitorThatContainsFencer(pool.ActiveCompetitors, bout.FencerID2);

				// Create scores
				BoutScore boutScore1 = new BoutScore(bout.Score1, bout.Victory1);
				BoutScore boutScore2 = new BoutScore(bout.Score2, bout.Victory2);

				// Bouts whose fencers aren't both active in the pool are skipped. This includes
				// fencers withdrawn by WithdrawFencers, so that should run before this method.
				if (comp1 != null &&
					comp2 != null)
				{
					// Indicate our bias for tiebreaks
					m_tieBreakComp1 = comp1;
					// This state is read by OnTieScore during the SetScore calls that follow, so
					// it must be set for each bout before they run.
					m_tieBreakVictory1 = bout.Victory1;

					pool.SetScore(comp1.ID, comp2.ID, boutScore1, this);
					pool.SetScore(comp2.ID, comp1.ID, boutScore2, this);
				}
			}
		}

		/// <summary>
		/// Implement IBreakTieResponder -- here we use our knowledge of the victory settings for comp #1 to set
		/// the victor
		/// </summary>
		public bool OnTieScore(Competitor c1, Competitor c2, int score, out bool bCancel)
		{
			// Never cancel
			bCancel = false;

			// Indicate tie victor
			if (m_tieBreakComp1 == c1)
			{
				return m_tieBreakVictory1;
			}

			// For a tied score, whoever is not comp1 gets the opposite of comp1's imported victory
			// flag.
			return !m_tieBreakVictory1;
		}

		/// <summary>
		/// Implement IBreakTieResponder -- invalid saber scores are ignored
		/// </summary>
		public void OnInvalidSaberScore(int score)
		{
			// Ignore
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Get the competitor which contains the given fencer ID
		/// </summary>
		private static Competitor GetCompetitorThatContainsFencer(IEnumerable<Competitor> comps, long fencerID)
		{
			// Only the first event fencer of each competitor is matched. SingleOrDefault throws if
			// two competitors match the same fencer ID, and First throws for a competitor with no
			// event fencers.
			return comps.SingleOrDefault(c => (c.EventFencers.First()).Fencer.ID == fencerID);
		}

		/// <summary>
		/// Bouts list
		/// </summary>
		private List<VSMImportedBout> m_bouts = new List<VSMImportedBout>();

		/// <summary>
		/// Withdrawal list
		/// </summary>
		private List<long> m_withdrawals = new List<long>();

		/// <summary>
		/// Black card list
		/// </summary>
		private List<long> m_blackCards = new List<long>();

		/// <summary>
		/// The ID of the original pool from which this pool was exported
		/// </summary>
		private long m_poolID;

		/// <summary>
		/// Indicates whether fencer 1 is to win the tie if a tie is detected
		/// </summary>
		private bool m_tieBreakVictory1;

		/// <summary>
		/// The competitor whose tiebreak outcome is given by m_tieBreakVictory1
		/// </summary>
		private Competitor m_tieBreakComp1;

		#endregion
	}
}
