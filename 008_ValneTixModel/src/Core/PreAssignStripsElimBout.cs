/*
 * Holds one planned elimination bout: whether its top or bottom slot is a bye, its part number (1
 * by default), its strip text and an optional start time. Completed is fixed at construction and
 * is true when either slot is a bye, and ParentTable is always null.
 */
using System;

namespace ValneTix.Model.Core
{
	public class PreAssignStripsElimBout : IEliminationBout
	{
		public PreAssignStripsElimBout(bool bTopBye, bool bBottomBye)
		{
			TopBye = bTopBye;
			BottomBye = bBottomBye;
			Completed = bTopBye || bBottomBye;
			PartNum = 1;
			StripNum = "";
			StartTime = null;
			ParentTable = null;
		}

		public bool TopBye
		{
			get;
		}

		public bool BottomBye
		{
			get;
		}

		public bool Completed
		{
			get;
		}

		public int PartNum
		{
			get;
			set;
		}

		public string StripNum
		{
			get;
			set;
		}
		public DateTime? StartTime
		{
			get;
			set;
		}

		public TreeTable ParentTable
		{
			get;
		}
	}
}
