namespace Message
{
    /// <summary>
    /// GcLoginResult.ErrorCode values other than 0 (logged in) and 2 (logged in as a new player).
    /// </summary>
    public enum GcLoginResultEnum
    {
        WrongVersion = 1,
        AlreadyLogin = 3,
        GmLocked = 4,
        ErrorDetail = 5,
        PgidNotFound = 6,
        PlatformError = 7,
    }
}
