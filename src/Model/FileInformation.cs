/*
 * Describes the installer file offered by an update: where to download it and its size as display
 * text, compared by value on both fields.
 */
using System;

namespace AccountRight.UpdateServices.Model
{
    public class FileInformation
    {
        public Uri Location { get; set; }
        /// <summary>
        /// Size is kept as text and shown as DownloadSizeText; nothing here parses it.
        /// </summary>
        public string Size { get; set; }

        protected bool Equals(FileInformation other)
        {
            // Location is compared with object.Equals, which handles a null on either side and
            // otherwise uses Uri equality.
            return string.Equals(Size, other.Size) && Equals(Location, other.Location);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((FileInformation) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((Size != null ? Size.GetHashCode() : 0)*397) ^ (Location != null ? Location.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return string.Format("Location: {0}, Size: {1}", Location, Size);
        }
    }
}
