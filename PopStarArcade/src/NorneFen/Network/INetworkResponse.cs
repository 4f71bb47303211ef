/*
 * Contract for a response holder that runs either its success callbacks or its error callbacks
 * with a code and message.
 */
namespace NorneFen.Network
{
    public interface INetworkResponse
    {
        void InvokeDelegates();
        void InvokeErrorDelegates(ErrorCode errorCode, string error);
    }
}
