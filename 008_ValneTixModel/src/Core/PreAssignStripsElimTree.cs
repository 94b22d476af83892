/*
 * Plans strip and start-time assignments for a run of elimination tables. The constructor sizes
 * the tree from the competitor count and builds one PreAssignStripsTreeTable per table, from the
 * largest down to endSize. Only the first table gets a seed order, which it uses to mark byes.
 * Serialize flattens the tables and their bouts into one delimited string, and Deserialize
 * rebuilds a tree from it. The rebuilt tree has TreeNum 0, and its tables come from the
 * two-argument table constructor filled through AddBye and AddBout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core
{
	public class PreAssignStripsElimTree : IEliminationTree
	{
		public PreAssignStripsElimTree(int treeNum, FencingEvent ev, int numComps, int boutDelayMins, int endSize)
		{
			m_treeNum = treeNum;

			// Doubles endSize until it covers every competitor: endSize 8 with 20 competitors goes
			// 8, 16, then 32.
			int powTwo = endSize;
			while(powTwo < numComps)
				powTwo *= 2;

			// Counts tables by halving from powTwo down to endSize inclusive. For 32 and endSize 8
			// that is 32, 16 and 8, stopping at 4, so three tables.
			int numTables = 0;
			for(int i = powTwo; i != endSize/2; i /= 2)
				numTables++;

			m_tables = new List<PreAssignStripsTreeTable>();
			int treeSize = powTwo;
			// Each pass builds a table half the size of the one before, so the list runs largest
			// table first.
			for(int i = 0; i < numTables; i++)
			{
				int[] firstTableSeeds = null;

				if(i == 0)
					firstTableSeeds = ComputeFirstTableSeeds(powTwo);

				var preTable = new PreAssignStripsTreeTable(ev, this, treeSize, numComps, firstTableSeeds, boutDelayMins);
				m_tables.Add(preTable);

				treeSize /= 2;
			}
		}

		public IEnumerable<ITreeTable> ITables
		{
			get { return m_tables; }
		}

		public int TreeNum
		{
			get { return m_treeNum; }
		}

		public EliminationRound ParentRound
		{
			get { return null; }
		}

		/// <summary>
		/// Builds the bracket seed order level by level, starting from [1]. Each earlier seed s is
		/// paired with size + 1 - s, with odd seeds placed first and even seeds second. Size 4
		/// gives [1,4,3,2] and size 8 gives [1,8,5,4,3,6,7,2], so every adjacent pair sums to size
		/// + 1. The loop stops once size passes treeSize and returns the last level built.
		/// </summary>
		int[] ComputeFirstTableSeeds( int treeSize )
		{
			var allSeeds = new List<int[]>();

			int i = 0;
			int size = 1;
			do
			{
				var seeds = new int[size];

				if(size == 1)
				{
					seeds[0] = 1;
				}
				else
				{
					var prevSeeds = allSeeds[i - 1];

					for(int j = 0; j < size; j += 2)
					{
						int seed1 = prevSeeds[j/2];
						int seed2 = (size + 1) - seed1;
						if(seed1 % 2 == 1)
						{
							seeds[j] = seed1;
							seeds[j + 1] = seed2;
						}
						else
						{
							seeds[j] = seed2;
							seeds[j + 1] = seed1;
						}
					}
				}

				allSeeds.Add(seeds);
				size *= 2;
				i++;
			} while(size <= treeSize);

			return allSeeds.Last();
		}

		/// <summary>
		/// Writes each table as ten fields, each followed by '_', then each bout followed by '^',
		/// then '`' to end the table. A bout is written as BT for a top bye, BB for a bottom bye,
		/// or strip@time, with '-' meaning no time; the top bye is tested first. Deserialize splits
		/// on these characters, so strip texts need to avoid them to read back correctly.
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			foreach(PreAssignStripsTreeTable preTable in m_tables)
			{
				sb.AppendFormat("{0}_", preTable.TableSize);
				sb.AppendFormat("{0}_", preTable.NumParts);
				sb.AppendFormat("{0}_", preTable.NumPartsByBout);
				sb.AppendFormat("{0}_", preTable.NumPartsByPart);
				// Times keep only the short time-of-day form, so the date part is not stored.
				sb.AppendFormat("{0}_", preTable.StartTime.HasValue ? preTable.StartTime.Value.ToShortTimeString() : "-");
				sb.AppendFormat("{0}_", preTable.BoutDelayMins);
				sb.AppendFormat("{0}_", preTable.CycleByStrip);
				sb.AppendFormat("{0}_", preTable.CascadeTo8);
				sb.AppendFormat("{0}_", preTable.PartStrips);
				sb.AppendFormat("{0}_", preTable.BoutStrips);
				foreach(PreAssignStripsElimBout preBout in preTable.IBouts)
				{
					if(preBout.TopBye)
						sb.Append("BT");
					else if(preBout.BottomBye)
						sb.Append("BB");
					else
					{
						sb.AppendFormat(preBout.StripNum);
						sb.Append("@");
						sb.Append(preBout.StartTime.HasValue ? preBout.StartTime.Value.ToShortTimeString() : "-");
					}

					sb.Append("^");
				}

				sb.Append("`");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Reverses Serialize: splitting a table on '_' puts the ten fields at indexes 0 to 9 and
		/// the bout list at index 10. Any exception from parsing or indexing is logged and null is
		/// returned, so callers must handle a null tree.
		/// </summary>
		public static PreAssignStripsElimTree Deserialize(string str)
		{
			try
			{
				var tree = new PreAssignStripsElimTree();

				string[] allTables = str.Split(new char[] { '`' }, StringSplitOptions.RemoveEmptyEntries);
				foreach(string wholeTable in allTables)
				{
					string[] tableParts = wholeTable.Split(new char[] { '_' });

					int tableSize = Int32.Parse(tableParts[0]);

					var preTable = new PreAssignStripsTreeTable(tree, tableSize);
					preTable.NumParts = Int32.Parse(tableParts[1]);
					preTable.NumPartsByBout = Int32.Parse(tableParts[2]);
					preTable.NumPartsByPart = Int32.Parse(tableParts[3]);
					// DateTime.Parse gives a time-only string the current date, not the date the
					// time originally had.
					if(tableParts[4] == "-")
						preTable.StartTime = null;
					else
						preTable.StartTime = DateTime.Parse(tableParts[4]);
					preTable.BoutDelayMins = Int32.Parse(tableParts[5]);
					preTable.CycleByStrip = Boolean.Parse(tableParts[6]);
					preTable.CascadeTo8 = Boolean.Parse(tableParts[7]);
					preTable.PartStrips = tableParts[8];
					preTable.BoutStrips = tableParts[9];

					string[] allBouts = tableParts[10].Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
					int i = 0;
					// Bouts are divided evenly across NumPartsByBout parts in order. For example,
					// 16 bouts with 4 parts gives partSize 4, so bouts 0-3 are part 1 and 12-15
					// are part 4.
					int partSize = allBouts.Length / preTable.NumPartsByBout;
					foreach(string boutStr in allBouts)
					{
						int partNum = (i / partSize) + 1;

						if(boutStr == "BT")
							preTable.AddBye(true, false, partNum);
						else if(boutStr == "BB")
							preTable.AddBye(false, true, partNum);
						else
						{
							string[] boutParts = boutStr.Split(new char[] {'@'});
							DateTime? startTime;
							if(boutParts[1] == "-")
								startTime = null;
							else
								startTime = DateTime.Parse(boutParts[1]);

							preTable.AddBout(boutParts[0], startTime, partNum);
						}

						i++;
					}

					tree.m_tables.Add(preTable);
				}

				return tree;
			}
			catch(Exception ex)
			{
				s_log.Error("Deserialize pre-assign strips failed", ex);
				return null;
			}
		}

		/// <summary>
		/// Used only by Deserialize. It leaves m_treeNum at 0 and starts an empty table list for
		/// Deserialize to fill.
		/// </summary>
		private PreAssignStripsElimTree()
		{
			m_tables = new List<PreAssignStripsTreeTable>();
		}

		int m_treeNum;

		List<PreAssignStripsTreeTable> m_tables;

		static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(PreAssignStripsElimTree));
	}
}
