/*
 * Records a tree, table and bout position together with a WDXReason and a forfeit flag.
 */
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class ElimWithdrawInfo
    {
        [UsedImplicitly]
        protected ElimWithdrawInfo()
        {
            
        }

        public ElimWithdrawInfo (int treeNum, int tableNum, int boutNum, WDXReason reason, bool bForfeit)
        {
            TreeNum = treeNum;
            TableNum = tableNum;
            BoutNum = boutNum;
            Reason = reason;
            FIEForfeit = bForfeit;
        }

        public int          TreeNum { get; private set; }
        public int          TableNum { get; private set; }
        public int          BoutNum { get; private set; }
        public WDXReason    Reason { get; private set; }
        /// <summary>
        /// This is the only property with a public setter, so the forfeit flag can change after
        /// construction while the position and reason stay fixed.
        /// </summary>
        public bool         FIEForfeit { get; set; }
    }
}
