/*
 * Builds the live-results record for one round. The constructor copies the common fields, then
 * calls AcceptVisitor so that the visit method for the round's type adds its own fields.
 * TreeVersion and ElimType stay null except for elimination rounds, and NumToPromote and
 * HasTempResults keep their defaults except for pool rounds.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRRoundDTO : HLRBaseDTO, IRoundVisitor
    {
        public HLRRoundDTO(Round r)
            :base(HLR_DTOTypes.kRound, r, r.ParentEvent)
        {
            RoundVersion = r.ParentEvent.RoundVersion;
            RoundType = r.RoundType.ToString();
            RoundNum = r.RoundNum;
            // A held round is reported as in setup mode as well.
            IsSetupMode = r.IsSetupMode || r.IsHeld;
            IsFinished = r.Finished;
            NumExempt = r.NumByes;

            r.AcceptVisitor(this);
        }

        public int RoundVersion { get; }
        public int? TreeVersion { get; private set; }
        public int RoundNum { get; }
        public string RoundType { get; }
        public string ElimType { get; private set; }

        public bool IsSetupMode { get; }
        public bool IsFinished { get; }
        public int NumExempt { get; }

        public int NumToPromote { get; private set; }

        public bool HasTempResults { get; private set; }

        // VISITOR-IMPLEMENTATION ----------------------------------------------------------------------------------------

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            // nothing extra
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            NumToPromote = pr.NumToPromote;
            // Temporary results are offered only when pools are not grouped, there are no shark
            // pools and no pools are combined.
            HasTempResults = !pr.GroupedPools && pr.NumSharkPools == 0 && pr.NumToCombine == 0;
            return null;
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            TreeVersion = er.TreeVersion; ;
            ElimType = er.ElimType.ToString();
            return null;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
    }
}
