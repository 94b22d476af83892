/*
 * Visitor with one object-returning callback per elimination behavior class: SingleElimination,
 * Repechage64, Repechage32, Repechage16, AllPlacesFenced16 and AllPlacesFenced8.
 */
namespace ValneTix.Model.Core
{
	public interface IElimTypeVisitor
	{
		object VisitSingleElim(SingleElimination elim, params object[] args);
		object VisitRep64(Repechage64 elim, params object[] args);
		object VisitRep32(Repechage32 elim, params object[] args);
		object VisitRep16(Repechage16 elim, params object[] args);
		object VisitAPF16(AllPlacesFenced16 elim, params object[] args);
		object VisitAPF8(AllPlacesFenced8 elim, params object[] args);
	}
}
