using ValneTix.Common;

namespace FTWeb
{
    public static class ErrorCodeStrings
    {
        public static string GetErrorString(FTErrorCode err)
        {
            switch (err)
            {

                case FTErrorCode.ErrInvalidServer:
                    return "Unable to connect to the database server";

                case FTErrorCode.ErrDbServerNotRunning:
                    return "Unable to connect to the database server.  If the database server has a firewall running, disable it and try again.";

                case FTErrorCode.ErrMissingDBInfo:
                    return "Database is missing DatabaseInfo!";


                case FTErrorCode.ErrConnectionLost:
                    return "Connection to the database was lost.";

                case FTErrorCode.ErrRecordChanged:
                    return "Another user has made a change that conflicts with your change.  Your changes must be redone - operation cancelled.";


                case FTErrorCode.ErrTransAlreadyEnded:
                    return "A transaction has not been ended!";

                case FTErrorCode.ErrTransAlreadyStarted:
                    return "Already in an a transaction";

                case FTErrorCode.ErrNotInTransaction:
                    return "Not in an a transaction";


                case FTErrorCode.ErrNotInASession:
                    return "Not in a session!";

                case FTErrorCode.ErrLoginFailed:
                    return "Access denied: Invalid username or password.";

                case FTErrorCode.ErrInvalidDBVersion:
                    return "The installed database is not compatible with this version of ValneTix.";

                case FTErrorCode.ErrDBUpgradeNeeded:
                    return "The installed database needs to be upgraded in order to work with this version of ValneTix.";


                // Licensing related errors
                case FTErrorCode.ErrLicenseFileMissing:
                    return "The ValneTix server does not have a license installed.  To install a purchased license, run the ValneTix Database Manager.";

                case FTErrorCode.ErrInvalidLicenseFile:
                    return "The license installed on the ValneTix server is either for a different version of ValneTix, or it is corrupt.  To install a new server license, run the ValneTix Database Manager.";

                case FTErrorCode.ErrLicenseExpired:
                    return "The license installed on the ValneTix server has expired.  To install a new server license, run the ValneTix Database Manager.";


                // general error code
                default:
                    return null;
            }
        }
    }
}
