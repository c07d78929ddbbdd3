/*
 * Gathers what the service sends about one available update: the installer file, the new version,
 * the notification and download screen texts, the button texts and a further-information link.
 * UpdateState holds it, UpdateOrchestrator reads the installer location from it, and UpdateInfo
 * maps its parts onto the interface the UI reads. Equality and hashing build on the parts' own
 * value equality.
 */
namespace AccountRight.UpdateServices.Model
{
    public class UpdateInformation
    {
        /// <summary>
        /// Location is passed to the download manager, and Size is shown as the download size text.
        /// </summary>
        public FileInformation InstallationFile { get; set; }
        public VersionInformation Version { get; set; }
        public Notification Notification { get; set; }
        /// <summary>
        /// Although typed as a Notification, Download supplies the download screen's caption,
        /// heading and text.
        /// </summary>
        public Notification Download { get; set; }
        public CallToAction UpdateAction { get; set; }
        public CallToAction DeferAction { get; set; }
        /// <summary>
        /// The Title and Message of this action become the defer bar's update button text and bar
        /// message.
        /// </summary>
        public CallToAction DeferBarUpdateAction { get; set; }
        public MoreInformation MoreInformation { get; set; }

        protected bool Equals(UpdateInformation other)
        {
            // Each part is compared with object.Equals, which handles nulls and then calls that
            // part's overridden Equals.
            return Equals(InstallationFile, other.InstallationFile) && Equals(Version, other.Version) &&
                   Equals(Notification, other.Notification) && Equals(Download, other.Download) &&
                   Equals(UpdateAction, other.UpdateAction) && Equals(DeferAction, other.DeferAction) &&
                   Equals(MoreInformation, other.MoreInformation);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UpdateInformation) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (InstallationFile != null ? InstallationFile.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Version != null ? Version.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Notification != null ? Notification.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Download != null ? Download.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (UpdateAction != null ? UpdateAction.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (DeferAction != null ? DeferAction.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (MoreInformation != null ? MoreInformation.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format(
                "InstallationFile: {0}, Version: {1}, Notification: {2}, Download: {3}, UpdateAction: {4}, DeferAction: {5}, MoreInformation: {6}",
                InstallationFile, Version, Notification, Download, UpdateAction, DeferAction, MoreInformation);
        }
    }
}
