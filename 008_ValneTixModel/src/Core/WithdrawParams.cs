/*
 * Carries the settings for withdrawing one competitor: which competitor, whether teammates should
 * be reordered, and either a reason or an operator-error flag. All four properties are set only by
 * the constructors and cannot change afterward.
 */
namespace ValneTix.Model.Core
{
    //==============================================================================================
    //	WithdrawParams
    //==============================================================================================
    public class WithdrawParams
    {
        //--------------------------------------------------------------------------------------
        public WithdrawParams(Competitor c, bool bReorder)
        {
            CompToWithdraw = c;
            // Without a reason, the withdrawal is flagged as an operator error and Reason keeps
            // its default value.
            OperatorError = true;
            ReorderTeammates = bReorder;
        }

        //--------------------------------------------------------------------------------------
        public WithdrawParams(Competitor c, WDXReason reason, bool bReorder)
        {
            CompToWithdraw = c;
            Reason = reason;
            // When a reason is given, the withdrawal is not an operator error.
            OperatorError = false;
            ReorderTeammates = bReorder;
        }

        #region Properties
        //--------------------------------------------------------------------------------------
        public Competitor CompToWithdraw { get; private set; }

        //--------------------------------------------------------------------------------------
        public bool OperatorError { get; private set; }

        //--------------------------------------------------------------------------------------
        public WDXReason Reason { get; private set; }
        
        //--------------------------------------------------------------------------------------
        public bool ReorderTeammates { get; private set; }
        #endregion
    }
}
