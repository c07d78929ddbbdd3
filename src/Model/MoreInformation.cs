/*
 * Holds the title and address of a further-information link, shown by UpdateInfo as
 * MoreInfoLabelText and MoreInfoURL, compared by value.
 */
using System;

namespace AccountRight.UpdateServices.Model
{
    public class MoreInformation
    {
        public string Title { get; set; }
        public Uri Location { get; set; }

        protected bool Equals(MoreInformation other)
        {
            // string.Equals and object.Equals both treat two nulls as equal, so instances whose
            // fields are unset compare equal.
            return string.Equals(Title, other.Title) && Equals(Location, other.Location);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MoreInformation) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked arithmetic lets the 397 multiplication wrap instead of throwing in a
                // checked build.
                return ((Title != null ? Title.GetHashCode() : 0)*397) ^ (Location != null ? Location.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return string.Format("Title: {0}, Location: {1}", Title, Location);
        }
    }
}
