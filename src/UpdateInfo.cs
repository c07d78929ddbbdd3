/*
 * Presents an UpdateState to the UI through IUpdateInfo, mapping each text and link the screens
 * need onto a field nested inside the state's UpdateInformation. The state is captured at
 * construction and never replaced, so later Status changes to that same object are still seen.
 * Most explicit members dereference Information and its parts without null checks, so they need a
 * state that came with full information.
 */
using System;
using System.Linq;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public sealed class UpdateInfo : IUpdateInfo
    {
        private readonly UpdateState _state;
        /// <summary>
        /// These are the same three statuses that UpdateOrchestrator.Finish passes to
        /// SetUpdateState.
        /// </summary>
        private static readonly ProgramUpdateStatus[] StatusesThatShouldShowDeferBar =
            {
                ProgramUpdateStatus.Deferred, ProgramUpdateStatus.DownloadCancelled, ProgramUpdateStatus.DownloadFailed
            };

        public UpdateInfo(UpdateState state)
        {
            _state = state;
        }

        public bool ShouldShowDeferBar
        {
            // Works on any state, since it reads only Status; for example, DownloadFailed gives
            // true and UpdateAvailable gives false.
            get { return StatusesThatShouldShowDeferBar.Contains(_state.Status); }
        }

        /// <summary>
        /// Notifications are offered only while the status is UpdateAvailable; once Finish moves
        /// the status on, this becomes false.
        /// </summary>
        bool IUpdateInfo.AreNotificationsAvailable
        {
            get { return _state.Status == ProgramUpdateStatus.UpdateAvailable;}
        }

        string IUpdateInfo.TitleOfNotificationWindow
        {
            // Throws NullReferenceException when Information or its Notification is null; the same
            // holds for each nested getter below.
            get { return _state.Information.Notification.Title; }
        }

        string IUpdateInfo.HeadingOfNotificationWindow
        {
            get { return _state.Information.Notification.Header; }
        }

        string IUpdateInfo.ExistingVersionDetails
        {
            get { return _state.ExistingVersion.Title; }
        }

        string IUpdateInfo.HTMLForNotificationWindowDetail
        {
            get { return _state.Information.Notification.Detail; }
        }

        string IUpdateInfo.NewVersionDetailText
        {
            get { return _state.Information.Version.Title; }
        }

        string IUpdateInfo.UpdateButtonText
        {
            get { return _state.Information.UpdateAction.Title; }
        }

        string IUpdateInfo.UpdateButttonDetailText
        {
            get { return _state.Information.UpdateAction.Message; }
        }

        string IUpdateInfo.ReminderButtonText
        {
            get { return _state.Information.DeferAction.Title; }
        }

        string IUpdateInfo.DownloadSizeText
        {
            get { return _state.Information.InstallationFile.Size; }
        }

        string IUpdateInfo.MoreInfoLabelText
        {
            get { return _state.Information.MoreInformation.Title; }
        }

        string IUpdateInfo.MoreInfoURL
        {
            // The Uri is converted with ToString, so a null Location throws, whereas FileAddress
            // returns the Uri as is.
            get { return _state.Information.MoreInformation.Location.ToString(); }
        }

        string IUpdateInfo.DownloadScreenText
        {
            get { return _state.Information.Download.Detail; }
        }

        string IUpdateInfo.DownloadScreenCaption
        {
            get { return _state.Information.Download.Title; }
        }

        string IUpdateInfo.DownloadScreenHeading
        {
            get { return _state.Information.Download.Header; }
        }

        string IUpdateInfo.DeferBarText
        {
            get { return _state.Information.DeferBarUpdateAction.Message; }
        }

        string IUpdateInfo.DeferBarUpdateButtonText
        {
            get { return _state.Information.DeferBarUpdateAction.Title; }
        }

        Uri IUpdateInfo.FileAddress
        {
            get { return _state.Information.InstallationFile.Location; }
        }

        ProgramUpdateStatus IUpdateInfo.Status
        {
            get { return _state.Status; }
        }

        public ProgramUpdateStatus Status {
            get { return ProgramUpdateStatus.None; } 
            set {  /* fake implementation */ } 
        }

        bool IUpdateInfo.IsSubscribed
        {
            // Like Status, this reads only the state itself and needs no Information.
            get { return _state.IsSubscribed; }
        }

        /// <summary>
        /// Two views are equal when their wrapped states are equal under UpdateState's value
        /// equality, which includes LastModified.
        /// </summary>
        public bool Equals(UpdateInfo other)
        {
            return Equals(_state, other._state);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UpdateInfo)obj);
        }

        /// <summary>
        /// A null state hashes to 0; otherwise the state's hash is used, so equal views get equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return _state != null ? _state.GetHashCode() : 0;
        }
    }
}
