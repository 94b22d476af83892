/*
 * Holds the plan for one elimination table: its size, how its bouts are split into parts, start
 * time, delay between bouts, strip settings and one PreAssignStripsElimBout per bout. The full
 * constructor builds tableSize/2 bouts and marks byes from a seed order. The two-argument
 * constructor starts empty for Deserialize to fill through AddBye and AddBout.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public class PreAssignStripsTreeTable : ITreeTable
	{
		public PreAssignStripsTreeTable(IEliminationTree parent, int tableSize)
		{
			ParentITree = parent;
			TableSize = tableSize;
			m_bouts = new List<PreAssignStripsElimBout>();
		}

		public PreAssignStripsTreeTable(FencingEvent ev, IEliminationTree parent, int tableSize, int numComps, int[] seeds, int boutDelayMins)
		{
			ParentITree = parent;
			TableSize = tableSize;
			BoutDelayMins = boutDelayMins;
			PartStrips = "";
			BoutStrips = "";
			CycleByStrip = true;

			// Tables of 8 or more in non-team events start split into 4 parts, and team events and
			// smaller tables use 1. Both part counts written by Serialize start equal to NumParts.
			if(tableSize >= 8 && ev.Type != EventType.Team)
			{
				NumParts = 4;
			}
			else
				NumParts = 1;

			NumPartsByBout = NumParts;
			NumPartsByPart = NumParts;
			
			m_bouts = new List<PreAssignStripsElimBout>();
			// Bout i takes seeds[2i] and seeds[2i+1], and a seed above numComps is a bye. With 20
			// competitors in a 32 table, seeds 21 to 32 are byes. Without seeds, as for every
			// table after the first, no bout is a bye.
			for(int i = 0; i < tableSize / 2; i++)
			{
				bool bTopBye = false;
				bool bBottomBye = false;
				if(seeds != null)
				{
					bTopBye = (seeds[i*2] > numComps);
					bBottomBye = (seeds[(i*2) + 1] > numComps);
				}

				var preBout = new PreAssignStripsElimBout(bTopBye, bBottomBye);
				m_bouts.Add(preBout);
			}
		}

		public void AddBye(bool bTop, bool bBottom, int partNum)
		{
			var bout = new PreAssignStripsElimBout(bTop, bBottom);
			bout.PartNum = partNum;
			m_bouts.Add(bout);
		}

		public void AddBout(string strip, DateTime? startTime, int partNum)
		{
			var bout = new PreAssignStripsElimBout(false, false);
			bout.StripNum = strip;
			bout.StartTime = startTime;
			bout.PartNum = partNum;
			m_bouts.Add(bout);
		}

		public IEliminationTree ParentITree
		{
			get; private set;
		}

		public int TableSize
		{
			get; private set;
		}

		public int NumParts
		{
			get;
			set;
		}

		public int BoutDelayMins
		{
			get;
			set;
		}

		public DateTime? StartTime
		{
			get;
			set;
		}

		public string BoutStrips
		{
			get;
			set;
		}

		public int NumPartsByBout
		{
			get;
			set;
		}

		public bool CycleByStrip
		{
			get;
			set;
		}

		public int NumPartsByPart
		{
			get;
			set;
		}

		public bool CascadeTo8
		{
			get;
			set;
		}

		public string PartStrips
		{
			get;
			set;
		}

		/// <summary>
		/// Both flags are constant false for this planning table.
		/// </summary>
		public bool AllBoutsFenced
		{
			get { return false; }
		}

		public bool AllBoutsHaveByes
		{
			get { return false; }
		}

		public IEnumerable<IEliminationBout> IBouts
		{
			get { return m_bouts; }
		}

		List<PreAssignStripsElimBout> m_bouts;
	}
}
