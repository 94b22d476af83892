/*
 * Declares three reasons: medical withdrawal, scratch or no-show, and exclusion.
 */
using ValneTix.Model.Repository;

using ValneTix.Model.DBSync;
using ValneTix.Model.LiveResults;

namespace ValneTix.Model.Core
{
    public enum WDXReason { 
        MedicalWithdraw,
        ScratchNoShow,
		Exclude
    };
}
