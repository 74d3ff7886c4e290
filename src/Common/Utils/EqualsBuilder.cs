namespace Common.Utils
{
    /// <summary>
    /// Equality result for a message's Equals. Nothing is appended, so a fresh builder answers
    /// true: two messages of the same class compare equal.
    /// </summary>
    public class EqualsBuilder
    {
        private bool isEquals = true;

        public bool IsEquals
        {
            get { return isEquals; }
        }
    }
}
