using System.Collections.Generic;

namespace ValneTix.Presenters
{
	/// <summary>
	/// Holds a snapshot of the view model progress through a draw attempt so we can pick up where we left off.
	/// </summary>
	public class ElimRefDrawMemento
	{
		public ElimRefDrawMemento(int drawNum, List<ElimRefAssignmentViewModel> boutAssignments, string drawLog, int score)
		{
			// Each assignment is copied so later changes to the live draw cannot alter the
			// snapshot.
			BoutAssignments = new List<ElimRefAssignmentViewModel>();
			foreach (ElimRefAssignmentViewModel bvm in boutAssignments)
			{
				BoutAssignments.Add(new ElimRefAssignmentViewModel(bvm));
			}

			DrawNum = drawNum;
			DrawLog = drawLog;
			ConflictScore = score;
		}

		/// <summary>
		/// The draw number that was used to generate this draw.
		/// </summary>
		public int DrawNum
		{
			get;
		}

		/// <summary>
		/// The draw log containing the output for the BackgroundWorker used to generate this draw.
		/// </summary>
		public string DrawLog
		{
			get;
		}

		/// <summary>
		/// The conflict score for this draw.
		/// </summary>
		public int ConflictScore
		{
			get;
		}

		/// <summary>
		/// All referee/bout assignment pairs for the draw.
		/// </summary>
		public List<ElimRefAssignmentViewModel> BoutAssignments
		{
			get;
		}
	}
}
