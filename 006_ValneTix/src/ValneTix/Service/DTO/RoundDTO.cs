/*
 * Copies a round's identifiers, times, round number and bye count into a serializable
 * data-contract object, and labels the round's kind by double dispatch. The constructor passes
 * itself to the round's AcceptVisitor, which calls back the one visit method that matches the
 * round's concrete type. The string that method returns becomes RoundType. No visit method reads
 * or changes the object's state; each only returns a fixed or chosen label.
 */
using ValneTix.Model.Core;
using System;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
	/// <summary>
	/// Round visitor for supporting GetRoundsForEvent.  We could have visitors for specific operations like
	/// GetPoolRoundsForEvent.  We only know it's one of many kinds of rounds.
	/// </summary>
	[DataContract(Name = "Round", Namespace = "http://www.scoresuite.example")]
	public class RoundDTO : IRoundVisitor
	{
		#region ========================================= Data members =============================================
		[DataMember]
		public Int64 ID { get; private set; }
		[DataMember]
		public Int64 EventID { get; private set; }
		[DataMember]
		public Int64 TournamentID { get; private set; }
		[DataMember]
		public string RoundType { get; private set; }
		[DataMember]
		public DateTime StartTime { get; private set; }
		[DataMember]
		public DateTime EndTime { get; private set; }
		[DataMember]
		public int RoundNum { get; private set; }
		[DataMember]
		public int NumByes { get; private set; }
		#endregion ======================================================================================================

		#region ========================================== CTORS =================================================
		public RoundDTO(Round r)
		{
			ID = r.ID;
			// EventID and TournamentID are read through the parent chain, so the round must belong
			// to an event that belongs to a tournament, or a NullReferenceException is thrown
			// here.
			EventID = r.ParentEvent.ID;
			TournamentID = r.ParentEvent.ParentTournament.ID;
			RoundNum = r.RoundNum;
			StartTime = r.StartTime;
			EndTime = r.EndTime;
			NumByes = r.NumByes;

			// Every visit method ignores args and returns a string; the as-cast would turn any
			// other result into null rather than throw.
			RoundType = r.AcceptVisitor(this) as string;
		}
		#endregion ======================================================================================================

		#region ====================================== Visitor methods ===========================================
		public object VisitRegRound(RegRound rr, params object[] args)
		{
			return "Registration";
		}

		public object VisitPoolRound(PoolRound pr, params object[] args)
		{
			return "Pool";
		}

		public object VisitEliminationRound(EliminationRound er, params object[] args)
		{
			// Each listed elimination type maps to a fixed label; any value not listed falls to
			// the generic "Elimination".
			switch (er.ElimType)
			{
				case EliminationType.SingleElim:
					return "Direct Elimination";
				case EliminationType.Rep64:
					return "Repechage from 64";
				case EliminationType.Rep32:
					return "Repechage from 32";
				case EliminationType.Rep16:
					return "Repechage from 16";
				case EliminationType.APF16:
					return "All Places Fenced from 16";
				case EliminationType.APF8:
					return "All Places Fenced from 8";
				default:
					return "Elimination";
			}
		}

		public object VisitResultsRound(ResultsRound rr, params object[] args)
		{
			return "Final Results";
		}
		#endregion ===================================================================================================
	}
}
