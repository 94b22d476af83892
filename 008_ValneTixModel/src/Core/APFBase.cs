using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// An intermediate class that implements those functions that are shared across all APF trees.
	/// Do not instantiate this, it's all abstract, but these class role is to provide a single
	/// point to get behavior in common for APFs while reducing clutter in the concete implementations
	/// detail classes.
	/// </summary>
	public abstract class APFBase : EliminationBehavior
	{
		/// <summary>
		/// default constructor
		/// </summary>
		protected APFBase() { }

		/// <summary>
		/// Construct an APF type elim
		/// </summary>
		/// <param name="parentRound">parent round the APF belongs to</param>
		protected APFBase(EliminationRound parentRound) : base(parentRound)
		{
		}

		/// <summary>
		/// Return true always for APFs.
		/// </summary>
		public override bool AdvancesSingleCompetitor
		{
			// APF rounds always advance a single competitor, the gold winner.
			get { return true; }
		}

		/// <summary>
		/// No-op for APF.
		/// </summary>
		public override void SeedDependentTrees(EliminationBout bout)
		{
			// no-op
		}

		/// <summary>
		/// Get the bout where the fences off will be when they are done.
		/// </summary>
		/// <returns>this is the 0,0 bout in the fence tree</returns>
		private EliminationBout FenceOffBout
		{
			// Bout 0 of the first table of the fence-off tree holds the third-place bout.
			get { return FenceOffTree.GetTableBout(0, 0); }
		}

		/// <summary>
		/// Fence off for third is always available for APFs.
		/// </summary>
		public override bool FenceOffForThirdAvailable
		{
			get { return true; }
		}

		/// <summary>
		/// Determine if fenceofff for thrid contained or not.
		/// Return dynamic result for true and setting true causes fences off.
		/// </summary>
		public override bool FenceOffForThird
		{
			// The fence-off counts as on unless both its slots are byes, which is the state
			// RemoveFenceForThird leaves.
			get { var eb = FenceOffBout; return !(eb.TopBye && eb.BottomBye); }
			set
			{
				// No-op when the value is unchanged, so the semifinal links are not rewired twice.
				if ((!value && !FenceOffForThird) || (value && FenceOffForThird))
					return;

				// check if we are in read-only mode
				if (ParentRound.IsEditable == false)
					return;

				if (value)
					AddFenceForThird();
				else
					RemoveFenceForThird();
			}
		}

		/// <summary>
		/// Add the elements necessary to fence off for 3rd and fourth in this tree.
		/// </summary>
		private void AddFenceForThird()
		{
			var bottomTable = SemifinalsTree.GetTableNumOfSize(4);
			EliminationBout left = SemifinalsTree.GetTableBout(bottomTable, 0);
			EliminationBout right = SemifinalsTree.GetTableBout(bottomTable, 1);
			EliminationBout fence = FenceOffBout;

			// Links are set before the losers are copied so later semifinal results also flow into
			// the fence.
			left.LoserNextBout = fence;
			right.LoserNextBout = fence;

			// Semifinals already decided fill the fence at once; a bye loser becomes a bye slot.
			var leftLoser = left.GetLoser(true, out var byeLeft);
			if (byeLeft)
				fence.SetBye(true);
			else
				fence.SetCompetitor(leftLoser, true);

			var rightLoser = right.GetLoser(true, out var byeRight);
			if (byeRight)
				fence.SetBye(false);
			else
				fence.SetCompetitor(rightLoser, false);
		}

		/// <summary>
		/// Remove the elements from the tree necessary to implement the
		/// fence off for 3rd and fourth in this tree.
		/// </summary>
		private void RemoveFenceForThird()
		{
			var bottomTable = SemifinalsTree.GetTableNumOfSize(4);
			EliminationBout left = SemifinalsTree.GetTableBout(bottomTable, 0);
			EliminationBout right = SemifinalsTree.GetTableBout(bottomTable, 1);
			EliminationBout fence = FenceOffBout;

			left.LoserNextBout = null;
			right.LoserNextBout = null;
			// Scores are cleared before both slots return to byes, which is what the getter reads
			// as off.
			fence.ClearScores();
			fence.SetCompetitor(null, true);
			fence.SetCompetitor(null, false);
			fence.SetBye(true);
			fence.SetBye(false);
		}

		/// <summary>
		/// Override in apf tables to get the tab with the SemiFinals tables
		/// </summary>
		protected abstract EliminationTree SemifinalsTree { get; }
	}
}
