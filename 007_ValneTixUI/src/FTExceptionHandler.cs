using System;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using log4net;

namespace ValneTix.UI
{
    /// <summary>
    /// Last stop for exceptions nobody caught: logs them and shows the exception dialog, whose
    /// description the user types is logged with the exception.
    /// </summary>
    internal static class FTExceptionHandler
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(FTExceptionHandler));

        /// <summary>
        /// bSilent only logs. A lost database connection gets its own message instead of the dialog.
        /// </summary>
        public static void HandleException(Exception ex, bool bSilent, string context)
        {
            if (ex == null)
                return;

            s_log.Error(string.Format("Unhandled exception ({0})", context), ex);
            if (bSilent)
                return;

            try
            {
                FTDatabaseException dbex = ex as FTDatabaseException;
                if (dbex != null && dbex.ErrorCode == FTErrorCode.NHibernate_LostConnection)
                {
                    MessageBox.Show(Strings.FTExceptionHandler_ConnectionLost, Strings.General_ValneTix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                using (FTExceptionDialog dlg = new FTExceptionDialog(ex))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                        s_log.ErrorFormat("User notes ({0}): {1}", context, dlg.UserNotes);
                }
            }
            catch (Exception dlgEx)
            {
                // The dialog itself failed; the log keeps what happened.
                s_log.Error("Unable to show the exception dialog", dlgEx);
            }
        }
    }
}
