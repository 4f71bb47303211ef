namespace NorneFen.Network
{
    /// <summary>
    /// errorCode of a response: 0 is success, the rest are failures.
    /// </summary>
    public enum ErrorCode
    {
        SUCCESS = 0,
        CONNECTION,
        SERVER,
        UNKNOWN_USER,
    }
}
