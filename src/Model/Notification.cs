/*
 * Holds a title, a header and a detail text for one screen of the update UI. UpdateInformation
 * uses it for both the notification screen and the download screen. Instances compare by value on
 * all three strings.
 */
namespace AccountRight.UpdateServices.Model
{
    public class Notification
    {
        public string Title { get; set; }
        public string Header { get; set; }
        public string Detail { get; set; }

        protected bool Equals(Notification other)
        {
            // All three strings must match by ordinal comparison; null equals only null.
            return string.Equals(Title, other.Title) && string.Equals(Header, other.Header) &&
                   string.Equals(Detail, other.Detail);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Notification) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field, so a
                // field's position affects the result; null fields add 0.
                var hashCode = (Title != null ? Title.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Header != null ? Header.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Detail != null ? Detail.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format("Title: {0}, Header: {1}, Detail: {2}", Title, Header, Detail);
        }
    }
}
