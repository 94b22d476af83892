/*
 * Describes where and when a competitor fences. The constructor visits the competitor to fill the
 * identity and name, then stores the pool number as text, the strip and the optional start time.
 * FencerID and TeamID are nullable: an individual sets FencerID and nulls TeamID, and a team does
 * the reverse.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	/// <summary>
	/// Competitor visitor for supporting GetStripAssignmentsForTournament.  We could have a visitor to support a
	/// different operation, like GetFullStripAssignmentsForTournament.  We only know it's one of many kinds of 
	/// competitors.
	/// </summary>
	[DataContract(Name = "StripAssignment", Namespace = "http://www.scoresuite.example")]
	public class StripAssignmentDTO : ICompetitorVisitor
	{
		#region ================================= Data Members =========================================
		[DataMember]
		public Int64? FencerID { get; set; }
		[DataMember]
		public Int64? TeamID { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string PoolNum { get; set; }
		[DataMember]
		public string StripNum { get; set; }
		[DataMember]
		public DateTime? StartTime { get; set; }
		#endregion Data Members

		#region ========================================== CTORS =================================================
		[UsedImplicitlyAttribute]
		public StripAssignmentDTO()
		{
		}

		public StripAssignmentDTO(Competitor comp, string stripNum, DateTime? time, int poolNum)
		{
			comp.AcceptVisitor(this);
			// The pool number is kept as decimal text, so 3 becomes "3".
			PoolNum = poolNum.ToString();
			StripNum = stripNum;
			StartTime = time;
		}
		#endregion =====================================================================================

		#region  ==========================================  Visitor methods =======================================
		public object VisitIndividual(Individual ind, params object[] args)
		{
			FencerID = ind.Fencer.ID;
			TeamID = null;
			// The short name form is used here, whereas the seeded report uses the full form.
			Name = PersonNameBuilder.BuildShort(ind.Fencer);
			return null;
		}

		public object VisitTeam(Team t, params object[] args)
		{
			FencerID = null;
			TeamID = t.ID;
			Name = t.Name;
			return null;
		}
		#endregion =================================================================================
	}
}
