using UnityEngine;

namespace NorneFen.Network
{
    /// <summary>
    /// Carries requests to the server and hands each reply (or failure) back to the request.
    /// </summary>
    public abstract class NetworkClient : MonoBehaviour
    {
        public abstract void Send<TReq, TRes>(RequestPacketBase<TReq, TRes> request)
            where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new();
    }
}
