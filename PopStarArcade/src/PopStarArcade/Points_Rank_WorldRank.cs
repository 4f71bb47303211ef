/*
 * Declares two packet handlers that build requests and send them through the shared PacketHandler
 * base. One uploads a used item's username, nickname, type and amount; the other sends the
 * player's best score for a world ranking. Each handler maps itself to its PacketType pair, fills
 * a request made by NewRequest with the optional callback, and passes it to network.SendRequest.
 * OnReceive returns true without reading the response.
 */
using UnityEngine;
using System;
using NorneFen;
using NorneFen.Network;
namespace PopStarArcade
{
    public class PHUploadUseItem : PacketHandler<UploadUseItemRequest, UploadUseItemResponse>
    {
        public static PHUploadUseItem instance
        {
            // Casts the base class's static instance; the as cast gives null if that instance is
            // not a PHUploadUseItem.
            get { return PacketHandler<UploadUseItemRequest, UploadUseItemResponse>.instance as PHUploadUseItem; }
        }

        public override int requestPacketType
        {
            // The PacketType value is converted to int for the base class.
            get { return (int)PacketType.UploadUseItemRequest; }
        }

        public override int responsePacketType
        {
            get { return (int)PacketType.UploadUseItemResponse; }
        }

        public override bool OnReceive(RequestPacketBase<UploadUseItemRequest, UploadUseItemResponse> request, ResponsePacketBase<UploadUseItemRequest, UploadUseItemResponse> response)
        {
            return true;
        }
        
        public void RequestUploadUseItem(string username,string nickname,string props_type, string props_amount)
        {
            // Overload without a callback, passing null as onResponse.
            RequestUploadUseItem(username, nickname, props_type, props_amount, null);
        }
        
        public void RequestUploadUseItem(string username ,string nickname,string props_type, string props_amount, Action<UploadUseItemRequest, UploadUseItemResponse> onResponse)
        {
            // NewRequest receives onResponse, and the four strings are written into
            // packetData.StatisticsData before sending.
            RequestPacketBase<UploadUseItemRequest, UploadUseItemResponse> request = NewRequest(onResponse);
			
            request.packetData.StatisticsData.username = username;
			request.packetData.StatisticsData.nickname = nickname;
			request.packetData.StatisticsData.props_type = props_type;
			request.packetData.StatisticsData.props_amount = props_amount;
            network.SendRequest(request);
        }
    }
}

namespace PopStarArcade
{
    ///<summary>
    /// 월드 랭크 리퀘스트
    ///</summary>
    public class WorldRankRequest : PacketDataBase
    {
        public int MaxScore; // 최고점수
    }
    ///<summary>
    /// 월드 랭크 응답
    ///</summary>
    public class WorldRankResponse : ResponsePacketDataBase
    {
        /// <summary>
        /// Response fields; nothing in this file reads them.
        /// </summary>
        public int MaxScore;
        public int Rank;
        public int Count;
    }

    public class PHWorldRank : PacketHandler<WorldRankRequest, WorldRankResponse>
    {
        public static PHWorldRank instance
        {
            // Same cast as PHUploadUseItem.instance; null if the stored instance is another type.
            get { return PacketHandler<WorldRankRequest, WorldRankResponse>.instance as PHWorldRank; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.WorldRankRequest; }
        }

        public override int responsePacketType
        {
            get { return (int)PacketType.WorldRankResponse; }
        }

        public override bool OnReceive(RequestPacketBase<WorldRankRequest, WorldRankResponse> request, ResponsePacketBase<WorldRankRequest, WorldRankResponse> response)
        {
            return true;
        }

        /// <summary>
        /// 월드랭크 리퀘스트
        /// </summary>
        public void RequestWorldRank(int MaxScore)
        {
            // Overload without a callback, passing null as onResponse.
            RequestWorldRank(MaxScore, null);
        }

        /// <summary>
        /// 월드랭크 리퀘스트
        /// </summary>
        public void RequestWorldRank(int MaxScore, Action<WorldRankRequest, WorldRankResponse> onResponse)
        {
            RequestPacketBase<WorldRankRequest, WorldRankResponse> request = NewRequest(onResponse);
			
            // Only the best score is set on the request before it is sent.
            request.packetData.MaxScore = MaxScore;
            network.SendRequest(request);
        }
    }
}
