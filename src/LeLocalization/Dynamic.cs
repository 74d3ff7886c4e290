namespace LeLocalization
{
    /// <summary>
    /// Lookup of texts whose keys are put together at run time (quest, title and notice texts from
    /// table values); a key with no text comes back as it is.
    /// </summary>
    public class Dynamic
    {
        public static string Get(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            return Localization.instance.Get(key);
        }
    }
}
