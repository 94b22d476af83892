namespace ValneTix.Presenters
{
    /// <summary>
    /// The application as AppInitializer sees it while starting: its dialogs and settings.
    /// </summary>
    public interface IMainApp
    {
        float SetDPI();
        void ShowStartupDefaultSelection();
        void ShowLicense();
        /// <summary>
        /// Returns false when the user cancels; an empty serverName means the local database.
        /// </summary>
        bool ShowLoginSplash(bool bCheckInOnly, out string serverName, out string userName, out string password, TestConnectionFunc func);
        void ShowSplash();
        void HideSplash();
        bool ShowUpdateNeeded(int numFilesToUpdate);
        void InstallUpdates(AppUpdater updater);
        void ShowAppDataNotWriteable();
        void WarnTimeDifference(int maxSeconds);
        string Language { get; }
    }
}
