/*
 * Names a product version by its title text, used for both the installed and the offered version,
 * and compares by that title alone.
 */
namespace AccountRight.UpdateServices.Model
{
    public class VersionInformation
    {
        public string Title { get; set; }

        public override string ToString()
        {
            return string.Format("Title: {0}", Title);
        }

        protected bool Equals(VersionInformation other)
        {
            return string.Equals(Title, other.Title);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((VersionInformation) obj);
        }

        public override int GetHashCode()
        {
            // Equal titles give equal hashes; a null title hashes to 0, matching Equals, where two
            // null titles are equal.
            return Title != null ? Title.GetHashCode() : 0;
        }
    }
}
