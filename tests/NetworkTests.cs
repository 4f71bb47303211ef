/*
 * Exercises the packet handlers and NetworkManager against a local server, an unreachable port and
 * a missing client, checking both decoded replies and the error codes given on failure. Each test
 * resets the player, then connects or deliberately does not, and waits briefly so replies arrive
 * before assertions.
 */
using System;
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
            // Both requests run within one wait: a score of 15000 places 4th of 7, and 30000
            // places 1st of 7.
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
            // With no client component, the failure callback runs synchronously with CONNECTION
            // before any wait.
            PopStarArcade.NetworkManager.instance.RequestWorldRank(100, null, (c, e, d) => code = c);
            Assert.Equal(ErrorCode.CONNECTION, code);

            // A client without a server address fails each request at once as well.
            GameObject.Find("Network").AddComponent<ClientNVP>();
            // A client with no server address also fails at once, reported through the response's
            // errorCode.
            WorldRankResponse reply = null;
            PHWorldRank.instance.RequestWorldRank(100, (request, response) => reply = response);
            Assert.Equal((int)ErrorCode.CONNECTION, reply.errorCode);
        }

        [Fact]
        public void ServerDownRunsErrorPath()
        {
            Player.Reset();
            TestServer.Connect("http://127.0.0.1:1/");

            ErrorCode code = ErrorCode.SUCCESS;
            DateTime start = DateTime.Now;
            PopStarArcade.NetworkManager.instance.RequestWorldRank(100, d => Assert.Fail("no server"), (c, e, d) => code = c);
            Player.Wait(0.1f);

            Assert.Equal(ErrorCode.CONNECTION, code);
            // Port 1 refuses connections, so the error must arrive well inside the 5 s bound
            // rather than after a timeout.
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void UploadUseItemReachesServer()
        {
            Player.Reset();
            TestServer.Connect(TestServer.Start());
            PHUploadUseItem.instance.RequestUploadUseItem("u1001", "Player", "heart", "2");
            Player.Wait(0.1f);

            // The last log line is the upload, and its JSON body carries the user, item type and
            // amount as strings.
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

            // Friends come back in request order. One unknown id sets UNKNOWN_USER on that reply.
            Assert.Equal(0, known.errorCode);
            Assert.Equal(25000, known.Friends[0].MaxScore);
            Assert.Equal(3, known.Friends[1].MaxStage);
            Assert.Equal((int)ErrorCode.UNKNOWN_USER, unknown.errorCode);
        }
    }
}
