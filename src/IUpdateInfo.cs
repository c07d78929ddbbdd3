/*
 * Declares read-only data for the update notification, download and defer-bar screens: their
 * display texts, the address of the file to fetch, the current status, and flags for subscription
 * and for showing the defer bar.
 */
using System;

namespace AccountRight.UpdateServices
{
    public interface IUpdateInfo
    {
        bool AreNotificationsAvailable { get; }
        string TitleOfNotificationWindow { get; }
        string HeadingOfNotificationWindow { get; }
        string ExistingVersionDetails { get; }
        string HTMLForNotificationWindowDetail { get; }
        string NewVersionDetailText { get; }
        string UpdateButtonText { get; }
        string ReminderButtonText { get; }
        string UpdateButttonDetailText { get; }
        string DownloadSizeText { get; }
        string MoreInfoLabelText { get; }
        string MoreInfoURL { get; }
        string DownloadScreenText { get; }
        string DownloadScreenCaption { get; }
        string DownloadScreenHeading { get; }
        string DeferBarText { get; }
        string DeferBarUpdateButtonText { get; }

        /// <summary>
        /// Address of the update file that a download fetches.
        /// </summary>
        Uri FileAddress { get; }

        /// <summary>
        /// Status of the update process that this information belongs to.
        /// </summary>
        ProgramUpdateStatus Status { get; }

        bool IsSubscribed { get; }
        bool ShouldShowDeferBar { get; }
    }

}
