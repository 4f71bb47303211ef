namespace NorneFen.SNS
{
    /// <summary>
    /// One stored value of a user (a score, a stage), read as user[key].number.
    /// </summary>
    public class SNSUserValue
    {
        public long number;
    }
}
