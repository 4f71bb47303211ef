/*
 * Carries every outgoing request to the server. SendRequest stamps the sender's id from
 * SNSManager's signed-in user, then passes the request to the NetworkClient component on the same
 * object. Without that component, the request fails at once with CONNECTION, and the failure still
 * reaches the handler and the caller's callback. Awake creates the packet handlers after
 * base.Awake has set instance. ResponseData holds the callbacks waiting on one reply.
 */
using System;
using System.Collections.Generic;
using PopStarArcade;

namespace NorneFen.Network
{
    /// <summary>
    /// Sends every request through its client (api, the NetworkClient on the same object) and creates the packet
    /// handlers.
    /// </summary>
    public class NetworkManager : ManagerBase<NetworkManager>
    {
        /// <summary>
        /// Null without a client component: requests then fail at once with CONNECTION.
        /// </summary>
        public NetworkClient api
        {
            // GetComponent runs on every read, so a client added or removed later is used by the
            // next request.
            get { return GetComponent<NetworkClient>(); }
        }

        protected override void Awake()
        {
            base.Awake();
            new PHWorldRank();
            new PHUploadUseItem();
            new PHFriendData();
            new PHRequestMails();
            new PHSendMail();
            new PHMailStatus();
            new PHDeleteMail();
            new PHLogCount();
            new PHDiamondCount();
            new PHUploadPurchaseStar();
            new PHGetVersion();
        }

        public void SendRequest<TReq, TRes>(RequestPacketBase<TReq, TRes> request)
            where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new()
        {
            SNSManager sns = SNSManager.instance;
            // This overwrites any caller value. It is "" when SNSManager is absent, no one is
            // signed in (stand-alone) or the user has no id.
            request.packetData.UserId = sns && sns.selfUser != null && sns.selfUser.id != null ? sns.selfUser.id : "";
            NetworkClient client = api;
            // Unity's bool check, so a destroyed client counts as none.
            if (client)
                client.Send(request);
            else
                request.Fail(ErrorCode.CONNECTION, "Server Not Connected !!!");
        }

        /// <summary>
        /// Callbacks waiting for one reply; each list runs once and is then emptied.
        /// </summary>
        public class ResponseData<T> : INetworkResponse where T : class
        {
            public List<Action<T>> delegates = new List<Action<T>>();
            public List<Action<ErrorCode, string, T>> errorDelegates = new List<Action<ErrorCode, string, T>>();

            public void InvokeDelegates()
            {
                // Both lists are copied and cleared before any callback runs. A success therefore
                // drops the pending error callbacks, and a callback that re-registers waits for
                // the next reply.
                List<Action<T>> callbacks = new List<Action<T>>(delegates);
                delegates.Clear();
                errorDelegates.Clear();
                foreach (Action<T> callback in callbacks)
                    callback(this as T);
            }

            public void InvokeErrorDelegates(ErrorCode errorCode, string error)
            {
                // Same as InvokeDelegates, mirrored: a failure drops the pending success
                // callbacks.
                List<Action<ErrorCode, string, T>> callbacks = new List<Action<ErrorCode, string, T>>(errorDelegates);
                delegates.Clear();
                errorDelegates.Clear();
                foreach (Action<ErrorCode, string, T> callback in callbacks)
                    callback(errorCode, error, this as T);
            }
        }
    }
}
