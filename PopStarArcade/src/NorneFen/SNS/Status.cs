/*
 * The two social login states: logged out and logged in.
 */
namespace NorneFen.SNS
{
    public enum Status
    {
        LoggedOut,
        LoggedIn
    }
}
