/*
 * Records one action within a bout, together with its two competitors, seconds remaining, period,
 * priority, the action text, and both sides' scores and yellow, red and P-card counts. The full
 * constructor sets every value, and all setters are protected. The four lookup methods turn the
 * paired side-1 and side-2 fields into a per-competitor view.
 */
using System;
using JetBrains.Annotations;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class BoutAction : FTEntity
	{
		/// <summary>
		/// An empty parameterless constructor marked as used implicitly, for code that creates
		/// instances without the full constructor. Such an instance starts with null references, a
		/// null action and zero counts.
		/// </summary>
		[UsedImplicitly]
		protected BoutAction()
		{

		}

		/// <summary>
		/// Arguments ending in 1 belong to comp1 and those ending in 2 to comp2, and the lookup
		/// methods below depend on this pairing.
		/// </summary>
		public BoutAction( Bout bout, int index, Competitor comp1, Competitor comp2, int secRemain, int period,
			int priority, string action, int score1, int score2, int numY1, int numY2, int numR1, int numR2,
			int numP1, int numP2 )
		{
			ParentBout = bout;
			ActionIndex = index;
			Competitor1 = comp1;
			Competitor2 = comp2;
			SecondsRemaining = secRemain;
			Period = period;
			Priority = priority;
			Action = action;
			Score1 = score1;
			Score2 = score2;
			NumYellow1 = numY1;
			NumYellow2 = numY2;
			NumRed1 = numR1;
			NumRed2 = numR2;
			NumPCards1 = numP1;
			NumPCards2 = numP2;
		}

		public virtual Bout ParentBout
		{
			get;
			protected set;
		}

		public virtual int ActionIndex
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

		public virtual int SecondsRemaining
		{
			get;
			protected set;
		}

		public virtual int Period
		{
			get;
			protected set;
		}
		public virtual int Priority
		{
			get;
			protected set;
		}

		public virtual string Action
		{
			get;
			protected set;
		}

		public virtual int Score1
		{
			get;
			protected set;
		}

		public virtual int Score2
		{
			get;
			protected set;
		}

		public virtual int NumYellow1
		{
			get;
			protected set;
		}

		public virtual int NumYellow2
		{
			get;
			protected set;
		}

		public virtual int NumRed1
		{
			get;
			protected set;
		}

		public virtual int NumRed2
		{
			get;
			protected set;
		}

		public virtual int NumPCards1
		{
			get;
			protected set;
		}

		public virtual int NumPCards2
		{
			get;
			protected set;
		}

		/// <summary>
		/// Only Competitor1 is tested, with ==. Any other argument, including null or a competitor
		/// not in this bout, gets side 2's value: with Score1 3 and Score2 5, passing Competitor2
		/// or anyone else returns 5. The three card lookups below follow the same rule.
		/// </summary>
		public virtual int GetScoreForCompetitor( Competitor comp )
		{
			return Competitor1 == comp ? Score1 : Score2;
		}

		public virtual int GetNumYellowCardsForCompetitor( Competitor comp )
		{
			return Competitor1 == comp ? NumYellow1 : NumYellow2; 
		}

		public virtual int GetNumRedCardsForCompetitor( Competitor comp )
		{
			return Competitor1 == comp ? NumRed1 : NumRed2;
		}

		public virtual int GetNumPCardsForCompetitor( Competitor comp )
		{
			return Competitor1 == comp ? NumPCards1 : NumPCards2;
		}
	}
}
