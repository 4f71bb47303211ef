/*
 * Extends the framework network manager with world-rank lookups keyed by score. Rank data is
 * cached per score, and each entry collects success and error callbacks. RequestWorldRank fails at
 * once with a connection error when there is no ClientNVP api. Otherwise it sends the request
 * through PHWorldRank, and the reply either fills the entry and runs its success delegates through
 * OnResponseWorldRank or runs its error delegates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NorneFen.Network;
using NorneFen.UI;

namespace PopStarArcade
{
    public class NetworkManager : NorneFen.Network.NetworkManager
    {
        private Dictionary<int, WorldRankData> mWorldRankData = new Dictionary<int, WorldRankData>();

        /// <summary>
        /// Re-types the base singleton as this subclass; the 'as' cast yields null if the
        /// registered instance is another NetworkManager type.
        /// </summary>
        public static new NetworkManager instance
        {
            get { return NorneFen.ManagerBase<NorneFen.Network.NetworkManager>.instance as NetworkManager; }
        }

        /// <summary>
        /// The 'as' cast yields null when api is not a ClientNVP; RequestWorldRank checks this
        /// before sending.
        /// </summary>
        public ClientNVP clientNVP
        {
            get { return api as ClientNVP; }
        }

        /// <summary>
        /// On a miss, add false returns null and add true stores a new entry, e.g. a first call for
        /// score 1200 creates one with score 1200, rank 0 and count 0.
        /// </summary>
        public WorldRankData GetWorldRankData(int score, bool add)
        {
            WorldRankData data;
            if (!mWorldRankData.TryGetValue(score, out data))
            {
                if (!add) return null;

                data = new WorldRankData();
                data.score = score;
                mWorldRankData.Add(score, data);
            }

            return data;
        }

        public void RequestWorldRank(int score, Action<WorldRankData> onSuccess, Action<ErrorCode, String, WorldRankData> onError)
        {
            if (!clientNVP)
            {
                if (onError != null)
                {
                    onError(ErrorCode.CONNECTION, "Server Not Connected !!!", null);
                }

                return;
            }

            // Queues callbacks and sends the request; they run when OnResponseWorldRank arrives for the
            // same score, or on an error reply.
            WorldRankData data = GetWorldRankData(score, true);

            if (onSuccess != null)
            {
                data.delegates.Add(onSuccess);
            }

            if (onError != null)
            {
                data.errorDelegates.Add(onError);
            }

            PHWorldRank.instance.RequestWorldRank(score, delegate(WorldRankRequest request, WorldRankResponse response)
            {
                // errorCode 0 means success; any other code is cast to ErrorCode and passed on
                // with the server's error text.
                if (response.errorCode == 0) OnResponseWorldRank(score, response.Rank, response.Count);
                else data.InvokeErrorDelegates((ErrorCode)response.errorCode, response.errorString);
            });
        }

        public void OnResponseWorldRank(int score, int rank, int count)
        {
            // add is true, so a reply for a score with no entry still gets one.
            WorldRankData data = GetWorldRankData(score, true);

            data.score = score;
            data.rank = rank;
            data.count = count;

            data.InvokeDelegates();
        }

        /// <summary>
        /// Holds one score's rank result alongside the callback lists it inherits from
        /// ResponseData.
        /// </summary>
        public class WorldRankData : NorneFen.Network.NetworkManager.ResponseData<WorldRankData>
        {
            public int score;
            public int rank;
            public int count;
        }
    }
}
