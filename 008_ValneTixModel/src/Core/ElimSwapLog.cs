/*
 * Records one seed swap within an elimination round: the two competitors involved and the seed
 * each held before the swap. The constructor sets them once and the setters are protected, while
 * the empty parameterless constructor is marked as used implicitly.
 */
using JetBrains.Annotations;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class ElimSwapLog : FTEntity
	{
		[UsedImplicitly]
		protected ElimSwapLog()
		{

		}

		public ElimSwapLog(EliminationRound parentRound, Competitor c1, int oldSeed1, Competitor c2, int oldSeed2)
		{
			ParentRound = parentRound;
			Competitor1 = c1;
			OldSeed1 = oldSeed1;
			Competitor2 = c2;
			OldSeed2 = oldSeed2;
		}

		public virtual EliminationRound ParentRound
		{
			get;
			protected set;
		}

		public virtual Competitor Competitor1
		{
			get;
			protected set;
		}

		public virtual Competitor Competitor2
		{
			get;
			protected set;
		}

		public virtual int OldSeed1
		{
			get;
			protected set;
		}

		public virtual int OldSeed2
		{
			get;
			protected set;
		}
	}
}
