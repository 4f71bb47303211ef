using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Runs the game server stand-in in-process and connects the game to it.
    /// </summary>
    public static class TestServer
    {
        static TcpListener sServer;

        /// <summary>
        /// Base URL of a fresh server (default data, free port; version: the newest game version it reports); the
        /// previous one stops.
        /// </summary>
        public static string Start(string version = null)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "server-data.json");
            if (version != null)
            {
                JsonNode data = JsonNode.Parse(File.ReadAllText(path));
                data["version"] = version;
                File.WriteAllText(path = Path.GetTempFileName(), data.ToJsonString());
            }
            if (sServer != null)
                sServer.Stop();
            sServer = Server.Start(0, path);
            return "http://127.0.0.1:" + ((IPEndPoint)sServer.LocalEndpoint).Port + "/";
        }

        /// <summary>
        /// GameObject "Network" with the game's NetworkManager and a ClientNVP posting to url; one frame so the handlers exist.
        /// </summary>
        public static GameObject Connect(string url)
        {
            GameObject network = new GameObject("Network");
            network.AddComponent<PopStarArcade.NetworkManager>();
            network.AddComponent<NorneFen.Network.ClientNVP>().serverAddress = url;
            Player.Frame();
            return network;
        }
    }
}
