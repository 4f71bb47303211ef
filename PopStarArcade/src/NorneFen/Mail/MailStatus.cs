namespace NorneFen.Mail
{
    /// <summary>
    /// State of a mail as the server keeps it (same numbers as on the wire).
    /// </summary>
    public enum MailStatus
    {
        New = 0,
        ContentReceived = 2,
    }
}
