namespace AccountRight.UpdateServices
{
    /// <summary>
    /// None is zero, so an unset field means no view is chosen.
    /// </summary>
    public enum UpdaterViewType
    {
        /// <summary>
        ///    This gets used when no update view is available(not specified)
        /// </summary>
        None = 0,
        /// <summary>
        /// This gets used when the update view is to notify the use an update is available.
        /// </summary>
        Notify,
        /// <summary>
        /// This gets used when the update view is to start a download.
        /// </summary>
        Download
    }
}
