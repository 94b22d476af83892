using System;

namespace ValneTix.Model.Core
{
	// defines the interface that elimination bouts must follow
	public interface IEliminationBout
	{
		/// <summary>
		/// A bye on either side means that side has no competitor.
		/// </summary>
		bool TopBye { get; }
		bool BottomBye { get; }
		bool Completed { get; }
		int PartNum { get; set; }

		string StripNum { get; set; }
		DateTime? StartTime { get; set; }
		TreeTable ParentTable { get; }
	}
}
