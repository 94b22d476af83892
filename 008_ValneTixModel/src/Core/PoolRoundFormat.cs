/*
 * Immutable descriptions of round formats: the abstract base holds the round number, fencer count,
 * byes and round type, and the subclasses add pool layout or elimination table data. The three
 * elimination-style formats each round the fencer count up to a power-of-two table size. They all
 * pass RoundType.Elimination, so only their runtime type tells them apart.
 */
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	///<summary>Fields used to define pool formats.</summary>
	public abstract class RoundFormat
	{
		/// <summary>
		/// Protected, so only a subclass can set the round type.
		/// </summary>
		protected RoundFormat(int roundNum, int numFencers, int numByes, RoundType type)
		{
			RoundNum = roundNum;
			NumFencers = numFencers;
			NumByes = numByes;
			RoundType = type;
		}

		public int RoundNum{get; private set;}
		public int NumFencers{get; private set;}
		public int NumByes{get; private set;}

		public RoundType RoundType{get; private set;}
	}

	public class PoolRoundFormat : RoundFormat
	{
		public PoolRoundFormat(int roundNum, int numFencers, int numByes, int numPromoted, int numToCombine, int size1, int size2, int num1, int num2, bool bGrouped)
			: base(roundNum, numFencers, numByes, RoundType.Pool)
		{
			NumToPromote = numPromoted;
			NumToCombine = numToCombine;
			PoolSize1 = size1;
			PoolSize2 = size2;
			NumPoolSize1 = num1;
			NumPoolSize2 = num2;
			Grouped = bGrouped;
		}

		public int NumToPromote {get; private set;}
		public int NumToCombine {get; private set;}

		public bool Grouped{get; private set;}

		public int NumPoolSize1{get; private set;}
		public int NumPoolSize2{get; private set;}
		public int PoolSize1{get; private set;}
		public int PoolSize2{get; private set;}

		/// <summary>
		/// Sums both pool groups; for example, two pools of size 7 plus three of size 6 gives 5
		/// pools.
		/// </summary>
		public int NumPools{get { return NumPoolSize2 + NumPoolSize1; }}
	}

	public class ElimRoundFormat : RoundFormat
	{
		public ElimRoundFormat(int roundNum, int numFencers, int numByes, int deTo, bool fo3, int randTopN) :
			base (roundNum, numFencers, numByes, RoundType.Elimination)
		{
			FenceOff = fo3;

			// Doubles from 1 until the table holds every fencer; for example, 20 fencers steps 1,
			// 2, 4, 8, 16, 32, giving 32. With 0 or 1 fencers it stays 1.
			TableSize = 1;
			while (TableSize < numFencers)
				TableSize *= 2;

			// True only when the fencers exactly fill the table; 32 of 32 is complete, but 20 of
			// 32 leaves empty slots.
			if (numFencers == TableSize)
				Complete = true;
			else
				Complete = false;

			DETo = deTo;
			RandTopN = randTopN;
		}


		public bool Complete{get; private set;}
		public int TableSize{get; private set;} 

		public int DETo{get; private set;}
		public bool FenceOff{get; private set;}
		public int RandTopN { get; private set; }
	}

	public class RepRoundFormat : RoundFormat
	{
		/// <summary>
		/// Passes RoundType.Elimination, the same as ElimRoundFormat.
		/// </summary>
		public RepRoundFormat(int roundNum, int numFencers, int numByes, int repSize, bool fo3) : 
			base (roundNum, numFencers, numByes, RoundType.Elimination)
		{
			RepSize = repSize;
			FenceOff = fo3;

			TableSize = 1;
			while (TableSize < numFencers)
				TableSize *= 2;

			if (numFencers == TableSize)
				Complete = true;
			else
				Complete = false;
		}

		public int RepSize{get; private set;}
		public int TableSize{get; private set;} 
		public bool Complete{get; private set;}
		public bool FenceOff{get; private set;}
	}

	public class APFRoundFormat : RoundFormat
	{
		public APFRoundFormat(int roundNum, int numFencers, int numByes, int apfSize, bool bFenceOff, bool bPartialApf) :
			base (roundNum, numFencers, numByes, RoundType.Elimination)
		{
			APFSize = apfSize;
			FenceOff = bFenceOff;
			PartialAPF = bPartialApf;
			// Uses the same power-of-two rounding as the other elimination formats; 1 fencer gives
			// a table of 1, which is complete.
			TableSize = 1;
			while (TableSize < numFencers)
				TableSize *= 2;

			if (numFencers == TableSize)
				Complete = true;
			else
				Complete = false;
		}

		public int APFSize{get; private set;}
		public int TableSize{get; private set;} 
		public bool Complete{get; private set;}
		public bool FenceOff{get; private set;}
		public bool PartialAPF{get; private set;}
	}
}
