using System;
using System.Net;
using System.Net.Sockets;
using NorneFen.Network;
using PopStarArcade;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        [Fact]
        public void WorldRankComesFromServer()
        {
            Player.Reset();
            TestServer.Connect(TestServer.Start());
            WorldRankResponse reply = null;
            PopStarArcade.NetworkManager.WorldRankData data = null;
            PHWorldRank.instance.RequestWorldRank(15000, (request, response) => reply = response);
            PopStarArcade.NetworkManager.instance.RequestWorldRank(30000, d => data = d, (c, e, d) => Assert.Fail(e));
            Player.Wait(0.1f);

            Assert.Equal(4, reply.Rank);
            Assert.Equal(7, reply.Count);
            Assert.Equal(1, data.rank);
            Assert.Equal(7, data.count);
        }

        [Fact]
        public void WithoutClientErrorsAtOnce()
        {
            Player.Reset();
            new GameObject("Network").AddComponent<PopStarArcade.NetworkManager>();
            ErrorCode code = ErrorCode.SUCCESS;
            PopStarArcade.NetworkManager.instance.RequestWorldRank(100, null, (c, e, d) => code = c);
            Assert.Equal(ErrorCode.CONNECTION, code);

            // A client without a server address fails each request at once as well.
            GameObject.Find("Network").AddComponent<ClientNVP>();
            WorldRankResponse reply = null;
            PHWorldRank.instance.RequestWorldRank(100, (request, response) => reply = response);
            Assert.Equal((int)ErrorCode.CONNECTION, reply.errorCode);
        }

        [Fact]
        public void ServerDownRunsErrorPath()
        {
            Player.Reset();
            TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            int port = ((IPEndPoint)unused.LocalEndpoint).Port;
            unused.Stop();
            TestServer.Connect("http://127.0.0.1:" + port + "/");

            ErrorCode code = ErrorCode.SUCCESS;
            DiamondCountResponse diamonds = null;
            DateTime start = DateTime.Now;
            PopStarArcade.NetworkManager.instance.RequestWorldRank(100, d => Assert.Fail("no server"), (c, e, d) => code = c);
            PHDiamondCount.instance.RequestDiamondCount(0, (request, response) => diamonds = response);
            Player.Wait(0.1f);

            Assert.Equal(ErrorCode.CONNECTION, code);
            Assert.Equal(DiamondCountResponse.ErrorCode.Failed, diamonds.errorCode);
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void UploadUseItemReachesServer()
        {
            Player.Reset();
            TestServer.Connect(TestServer.Start());
            PHUploadUseItem.instance.RequestUploadUseItem("u1001", "Player", "heart", "2");
            Player.Wait(0.1f);

            string line = Server.log[Server.log.Count - 1];
            Assert.Contains("packet=103", line);
            Assert.Contains("\"username\":\"u1001\"", line);
            Assert.Contains("\"props_type\":\"heart\"", line);
            Assert.Contains("\"props_amount\":\"2\"", line);
        }

        [Fact]
        public void FriendDataValuesAndUnknownId()
        {
            Player.Reset();
            TestServer.Connect(TestServer.Start());
            FriendDataResponse known = null, unknown = null;
            PHFriendData.instance.RequestFriendData(new[] { "u1002", "u1003" }, "MaxScore,MaxStage", (request, response) => known = response);
            PHFriendData.instance.RequestFriendData(new[] { "u1002", "nobody" }, "MaxScore", (request, response) => unknown = response);
            Player.Wait(0.1f);

            Assert.Equal(0, known.errorCode);
            Assert.Equal("Alice", known.Friends[0].Name);
            Assert.Equal(25000, known.Friends[0].MaxScore);
            Assert.Equal(3, known.Friends[1].MaxStage);
            Assert.Equal((int)ErrorCode.UNKNOWN_USER, unknown.errorCode);
        }

        [Fact]
        public void DiamondsSpentOnlyWhenEnoughAndMailItemClaimedOnce()
        {
            Player.Reset();
            TestServer.Connect(TestServer.Start());
            DiamondCountResponse spent = null, tooMany = null;
            MailStatusResponse claim = null, again = null;
            PHDiamondCount.instance.RequestDiamondCount(4, (request, response) => spent = response);
            Player.Wait(0.1f);
            PHDiamondCount.instance.RequestDiamondCount(40, (request, response) => tooMany = response);
            PHMailStatus.instance.RequestMailStatus("m1", 2, (request, response) => claim = response);
            Player.Wait(0.1f);
            PHMailStatus.instance.RequestMailStatus("m1", 2, (request, response) => again = response);
            Player.Wait(0.1f);

            Assert.Equal(DiamondCountResponse.ErrorCode.Success, spent.errorCode);
            Assert.Equal(6, spent.Diamonds);
            Assert.Equal(DiamondCountResponse.ErrorCode.NotEnough, tooMany.errorCode);
            Assert.Equal(6, tooMany.Diamonds);
            Assert.Equal("heart", claim.ItemId);
            Assert.Equal(5, claim.ItemCount);
            Assert.NotEqual(0, again.errorCode);
        }
    }
}
