using System;
using System.Diagnostics;
using System.IO;
using ValneTix.Common;
using log4net;

namespace ValneTix.UI
{
    /// <summary>
    /// The remote monitor run beside the desktop program on this machine ("-local": it connects
    /// to this program's web service instead of asking for a server).
    /// </summary>
    internal static class NorroRelProcess
    {
        private const string kExeName = "ValneTix.NorroRel.exe";
        private const int kCloseWaitMs = 10000;

        private static readonly ILog s_log = LogManager.GetLogger(typeof(NorroRelProcess));
        private static Process s_process;

        public static bool IsRunning
        {
            get { return s_process != null && !s_process.HasExited; }
        }

        /// <summary>
        /// Starts the monitor unless it already runs; false when it is not installed beside the
        /// program or fails to start.
        /// </summary>
        public static bool Start()
        {
            if (IsRunning)
                return true;

            string exe = Path.Combine(PathManager.ExePath, kExeName);
            if (!File.Exists(exe))
                return false;

            try
            {
                s_process = Process.Start(new ProcessStartInfo(exe, "-local")
                {
                    UseShellExecute = false,
                    WorkingDirectory = PathManager.ExePath
                });
                return s_process != null;
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to start the local monitor", ex);
                s_process = null;
                return false;
            }
        }

        /// <summary>
        /// Closes the monitor's window, so it saves its settings as it does when the user closes
        /// it, and waits for it to end. Never throws.
        /// </summary>
        public static void Shutdown()
        {
            try
            {
                if (!IsRunning)
                    return;

                if (!s_process.CloseMainWindow() || !s_process.WaitForExit(kCloseWaitMs))
                {
                    s_log.Warn("The local monitor did not close; ending it");
                    s_process.Kill();
                }
            }
            catch (Exception ex)
            {
                s_log.Warn("Error shutting down the local monitor", ex);
            }
            finally
            {
                s_process = null;
            }
        }
    }
}
