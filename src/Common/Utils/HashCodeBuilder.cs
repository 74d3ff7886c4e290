namespace Common.Utils
{
    /// <summary>
    /// Hash code for a message's GetHashCode. Nothing is appended, so a fresh builder answers its
    /// starting value, the same for every message of a class.
    /// </summary>
    public class HashCodeBuilder
    {
        private int total = 17;

        public int HashCode
        {
            get { return total; }
        }
    }
}
