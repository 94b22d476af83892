using System;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net;
using ValneTix.Common;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI
{
    /// <summary>
    /// Message boxes and small dialogs shared by the forms. Errors are also written to the log,
    /// under the context name the caller gives.
    /// </summary>
    internal static class UIUtil
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(UIUtil));

        public static void ShowError(string msg, string context)
        {
            s_log.Error(context + ": " + msg);
            MessageBox.Show(msg, Strings.General_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(FTErrorCode code, string context)
        {
            ShowError(ErrorCodeStrings.Get(code), context);
        }

        public static void ShowError(FTException ex, string context)
        {
            ShowError(ErrorCodeStrings.Get(ex.ErrorCode), context);
        }

        public static void ShowValidationError(FTValidationException ex)
        {
            MessageBox.Show(ErrorCodeStrings.Get(ex.ErrorCode), Strings.General_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowWarning(string msg)
        {
            MessageBox.Show(msg, Strings.General_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowOkCancelWarning(string msg)
        {
            return MessageBox.Show(msg, Strings.General_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        public static void ShowInfo(string msg, string caption)
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Yes/No question; bDefaultYes makes Yes the default button. Returns true for Yes.
        /// </summary>
        public static bool ShowYesNoPrompt(string msg, string caption, bool bDefaultYes)
        {
            return MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                bDefaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// Shows an FIE change report for the user to give the reason; returns false if cancelled.
        /// </summary>
        public static bool ShowFIEChangeReportForm(FIEChangeReport report)
        {
            using (FIEChangeReportForm f = new FIEChangeReportForm(report))
            {
                return f.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows a list of lines under a title; the form can be printed or saved from there.
        /// </summary>
        public static void ShowStringListForm(string title, IEnumerable<string> lines, bool bModal, bool bTopmost)
        {
            StringListForm f = new StringListForm(new ReportHeader(title, null, null), lines);
            f.TopMost = bTopmost;
            if (bModal)
            {
                using (f)
                {
                    f.ShowDialog();
                }
            }
            else
            {
                f.Show();
            }
        }

        /// <summary>
        /// Asks where to save a report (CSV, and HTML or FFF where offered). fileName holds the
        /// suggested name and returns the chosen one.
        /// </summary>
        public static bool ShowSaveReportDialog(bool bHtml, bool bFFF, ref string fileName)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                string filter = "CSV (*.csv)|*.csv";
                if (bHtml)
                    filter += "|HTML (*.html)|*.html";
                if (bFFF)
                    filter += "|FFF (*.fff)|*.fff";
                dlg.Filter = filter;
                dlg.Title = Strings.UIUtil_SaveFile;
                dlg.FileName = fileName;
                dlg.OverwritePrompt = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                fileName = dlg.FileName;
                return true;
            }
        }
    }
}
