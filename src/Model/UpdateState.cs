/*
 * Holds the outcome of an update check: a status, the update information, the installed version
 * and when the state was last changed. The three static instances are shared results for no
 * update, a failure and a failed fetch; they carry no information or version. Only Status and
 * IsSubscribed can change after construction, and UpdateOrchestrator changes Status step by step
 * during a pass.
 */
using System;

namespace AccountRight.UpdateServices.Model
{
    public class UpdateState
    {
        /// <summary>
        /// These are single shared objects, so setting Status on one changes it for every later
        /// reader of that field.
        /// </summary>
        public static readonly UpdateState Unavailable = new UpdateState(ProgramUpdateStatus.Unavailable);
        public static readonly UpdateState Failed = new UpdateState(ProgramUpdateStatus.Failed);
        public static readonly UpdateState FailedToGetUpdateInfo = new UpdateState(ProgramUpdateStatus.GetUpdateInformationFailed);

        private UpdateState(ProgramUpdateStatus status)
        {
            Status = status;
            // LastModified is taken when each shared instance is built, so it stays one fixed time
            // for all users of that instance.
            LastModified = DateTime.Now;
        }

        public UpdateState(ProgramUpdateStatus status, UpdateInformation information, VersionInformation existingVersion, DateTime lastModified)
        {
            Status = status;
            Information = information;
            ExistingVersion = existingVersion;
            LastModified = lastModified;
        }

        public ProgramUpdateStatus Status { get; set; }
        public UpdateInformation Information { get; private set; }
        public VersionInformation ExistingVersion { get; private set; }
        public DateTime LastModified { get; private set; }
        public bool IsSubscribed { get; set; }

        protected bool Equals(UpdateState other)
        {
            // LastModified is part of equality, so states that differ only by time are not equal.
            return Status == other.Status && Equals(Information, other.Information) &&
                   Equals(ExistingVersion, other.ExistingVersion) && LastModified.Equals(other.LastModified);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UpdateState) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The enum's integer value starts the hash, so the status affects the result even
                // when every other field is null.
                var hashCode = (int) Status;
                hashCode = (hashCode*397) ^ (Information != null ? Information.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (ExistingVersion != null ? ExistingVersion.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ LastModified.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return
                string.Format(
                    "Information: {0}, Status: {1}, LastModified: {2}, ExistingVersion: {3}",
                    Information, Status, LastModified, ExistingVersion);
        }
    }
}
