namespace AccountRight.UpdateServices
{
    /// <summary>
    /// Values are kept in the saved update state, and Deferred is saved in place of
    /// DownloadCancelled and DownloadFailed. Newtonsoft.Json writes enums as numbers unless
    /// configured otherwise, so inserting members mid-list could change the meaning of saved
    /// states.
    /// </summary>
    public enum ProgramUpdateStatus
    {
        /// <summary>
        ///     This value is used when no value is set in an UpdateState
        /// </summary>
        None = 0,
        /// <summary>
        ///     This status is used when something has gone wrong in the update process.
        /// </summary>
        Failed,
        /// <summary>
        /// Reported by the live service when update information cannot be fetched. With an expired
        /// stored state, this yields UpdateAvailable built from stored data.
        /// </summary>
        GetUpdateInformationFailed,
        /// <summary>
        ///     This status is used when an update is available. Associated with the Notify View.
        /// </summary>
        UpdateAvailable,
        /// <summary>
        ///     This status is used when no update is available.
        /// </summary>
        Unavailable,
        /// <summary>
        ///     This status is used when an update can no longer occur. Usually because the upgrade date has past.
        /// </summary>
        Deferred,
        /// <summary>
        ///     This status is used to indicate the state when an update download is occurring.
        /// </summary>
        Download,
        /// <summary>
        ///     This status is used to indicate the state when an update download has failed.
        /// </summary>
        DownloadFailed,
        /// <summary>
        ///     This state is used to indicate the state when canceling a file download is requested.
        /// </summary>
        CancelDownload,
        /// <summary>
        ///     This state is used to indicate the state when an update includes all required and necessary resources
        ///     to complete.  Usually used when the Download method returns.
        /// </summary>
        Downloaded,
        /// <summary>
        ///     This state is used to indicate the state when an update download was canceled by the user.
        /// </summary>
        DownloadCancelled,

        /// <summary>
        ///     This state is used to indicate the state when the installer has been launched.
        /// </summary>
        InstallerLaunched,

        /// <summary>
        ///     This state is used to indicate the state when an update download failed and was unable to launch the installer.
        /// </summary>
        InstallerLaunchedFailed,
    }
}
