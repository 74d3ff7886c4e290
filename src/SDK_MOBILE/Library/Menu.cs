namespace SDK_MOBILE.Library
{
    /// <summary>
    /// Menu settings of a button; an event button with no menu icon only tints while an event runs.
    /// </summary>
    public class Menu
    {
        public enum MenuIconType
        {
            NONE = 0,
        }
    }
}
