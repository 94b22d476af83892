/*
 * Records, for an elimination round, one competitor together with a seed and a position. The
 * constructor sets all of them once, and the setters are protected, so outside code can only read
 * them.
 */
using JetBrains.Annotations;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class ElimTieLog : FTEntity
	{
		[UsedImplicitly]
		protected ElimTieLog()
		{

		}

		public ElimTieLog(EliminationRound parentRound, Competitor comp, int seed, int pos)
		{
			ParentRound = parentRound;
			Competitor = comp;
			Seed = seed;
			Position = pos;
		}

		public virtual EliminationRound ParentRound
		{
			get;
			protected set;
		}

		public virtual Competitor Competitor
		{
			get;
			protected set;
		}

		public virtual int Seed
		{
			get;
			protected set;
		}

		public virtual int Position
		{
			get;
			protected set;
		}
	}
}
