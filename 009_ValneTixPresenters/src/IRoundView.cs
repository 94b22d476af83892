/*
 * Base callbacks every round view shares: database errors, VSM import errors and aborting the
 * round.
 */
using ValneTix.Common;

namespace ValneTix.Presenters
{
    public interface IRoundView
    {
        void ShowDatabaseException(FTDatabaseException ex);
        void ShowVSMImportError(FTException fex);
        void AnnounceRoundAborted();
    }
}
