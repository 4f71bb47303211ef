/*
 * Login progresses from LoggedOut through LoggingIn to LoggedIn.
 */
namespace NorneFen
{
    public enum LoginStatus
    {
        LoggedOut,
        LoggingIn,
        LoggedIn
    }
}
