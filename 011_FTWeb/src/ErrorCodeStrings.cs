/*
 * Maps service error codes to the sentences shown to users when database initialization fails.
 */
using ValneTix.Common;

namespace FTWeb
{
    public static class ErrorCodeStrings
    {
        public static string GetErrorString(FTErrorCode err)
        {
            // Every case returns at once, so nothing falls through. A new code needs its own case,
            // or it gets null.
            switch (err)
            {

                case FTErrorCode.NHibernate_UnableToConnectToSqlServer:
                    return "Unable to connect to the database server";

                case FTErrorCode.NHibernate_UnableToConnectToSqlServerFirewall:
                    // Of the two connection codes, only this firewall variant tells the user to
                    // disable a firewall and retry.
                    return "Unable to connect to the database server.  If the database server has a firewall running, disable it and try again.";

                case FTErrorCode.NHibernate_MissingDatabaseInfo:
                    return "Database is missing DatabaseInfo!";


                case FTErrorCode.NHibernate_LostConnection:
                    return "Connection to the database was lost.";

                case FTErrorCode.NHibernate_StaleOrMissingData:
                    return "Another user has made a change that conflicts with your change.  Your changes must be redone - operation cancelled.";


                case FTErrorCode.NHibernate_TransactionUnended:
                    return "A transaction has not been ended!";

                case FTErrorCode.NHibernate_AlreadyInTransaction:
                    return "Already in an a transaction";

                case FTErrorCode.NHibernate_NotInTransaction:
                    return "Not in an a transaction";


                case FTErrorCode.NHibernate_NotInSession:
                    return "Not in a session!";

                case FTErrorCode.NHibernate_InvalidLogin:
                    return "Access denied: Invalid username or password.";

                // This text says the application is incompatible with the database, while the next
                // says the database needs upgrading. Keep the two distinct, since they point the
                // user in opposite directions.
                case FTErrorCode.Database_NeedUpgradeApp:
                    return "The installed database is not compatible with this version of ValneTix.";

                case FTErrorCode.Database_NeedUpgradeDB:
                    return "The installed database needs to be upgraded in order to work with this version of ValneTix.";


                // Licensing related errors
                case FTErrorCode.Database_NoServerLicense:
                    // All three license messages send the user to the Database Manager to install
                    // or replace the server license.
                    return "The ValneTix server does not have a license installed.  To install a purchased license, run the ValneTix Database Manager.";

                case FTErrorCode.Database_InvalidServerLicense:
                    return "The license installed on the ValneTix server is either for a different version of ValneTix, or it is corrupt.  To install a new server license, run the ValneTix Database Manager.";

                case FTErrorCode.Database_ExpiredServerLicense:
                    return "The license installed on the ValneTix server has expired.  To install a new server license, run the ValneTix Database Manager.";


                // general error code
                default:
                    // Returns null rather than a generic text. Index tests the result with
                    // IsNullOrEmpty, so an unmapped code counts as no error there, and the version
                    // checks decide the message.
                    return null;
            }
        }
    }
}
