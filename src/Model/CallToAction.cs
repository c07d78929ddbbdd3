/*
 * Holds a title and message pair that UpdateInfo uses for button and defer bar texts, compared by
 * value on both strings.
 */
namespace AccountRight.UpdateServices.Model
{
    public class CallToAction
    {
        public string Title { get; set; }
        public string Message { get; set; }

        protected bool Equals(CallToAction other)
        {
            return string.Equals(Title, other.Title) && string.Equals(Message, other.Message);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a derived instance never equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((CallToAction) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Weighting Title by 397 separates it from Message, so swapped values usually hash
                // differently.
                return ((Title != null ? Title.GetHashCode() : 0)*397) ^ (Message != null ? Message.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return string.Format("Title: {0}, Message: {1}", Title, Message);
        }
    }
}
