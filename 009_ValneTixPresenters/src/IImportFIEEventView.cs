/*
 * The calls an FIE event import makes on its screen beyond those of IFIEXmlImportResponder:
 * switching a wait cursor and reporting failures, most with the file name or ID they concern.
 */
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IImportFIEEventView : IFIEXmlImportResponder
    {
        void ShowWaitCursor(bool bShow);
        void ShowImportFIEXmlError(FTException fex);
        void ShowAlreadyImportedError(string id);
        void ShowAlreadyInTournamentError(string id);
        void ShowInvalidFileError(string fname);
        void ShowAuthMismatchError(string fname, string fileAuth, string tournAuth);
        void ShowImportDataError(string fname, string msg);
    }
}
