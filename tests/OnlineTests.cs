/*
 * Runs one online session end to end: a comment server on a free loopback port, a second client
 * that posts comments, and the game connecting through Home's server field. It checks that only
 * the chosen song's comments load, that the map shows only the chosen mood, that comments from
 * either side appear live, and that going Home closes the game's connection and starting again
 * reopens it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The online jobs against the comment server stand-in on a free loopback port; the other player is a plain
/// websocket. Network answers take real time, so this test waits in real time.
/// </summary>
public class OnlineTests
{
    /// <summary>
    /// The request is JSON built by concatenation, so author must need no escaping; with
    /// awaitAnswer set it waits for one reply of up to 8192 bytes before returning.
    /// </summary>
    static void Post(ClientWebSocket socket, int song, int mood, string author, int x, bool awaitAnswer)
    {
        string request = "{\"METHOD\":\"POST\",\"URI\":\"/api/comment/" + song + "\",\"DATA\":{\"author\":\"" + author +
            "\",\"content\":\"Hi\",\"mood\":" + mood + ",\"musicId\":" + song + ",\"x\":" + x + ",\"y\":0}}";
        socket.SendAsync(Encoding.UTF8.GetBytes(request), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        if (awaitAnswer) socket.ReceiveAsync(new byte[8192], CancellationToken.None).Wait();
    }

    static void Until(Func<bool> done)
    {
        // Gives the condition up to 100 waits of 0.1 s, about 10 s, then asserts it, so a
        // condition never met fails instead of spinning.
        for (int i = 0; i < 100 && !done(); i++) Player.Wait(0.1f, true);
        Assert.True(done());
    }

    static string[] Authors() => JobTests.All<MapCommentContent>().Select(c => ((TextComment)c.GetComment()).author).OrderBy(a => a).ToArray();

    [Fact]
    public void CommentsComeFromTheServerAndGoLive()
    {
        // Binding port 0 makes the system pick a free port, which is released again for the server
        // to take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = CommentServer.Start(port);
        try
        {
            ClientWebSocket other = new ClientWebSocket();
            other.ConnectAsync(new Uri("ws://127.0.0.1:" + port + "/"), CancellationToken.None).Wait();
            Post(other, 1, 2, "Ann", 50, true);
            Post(other, 1, 0, "Cid", 50, true);
            Post(other, 2, 2, "Dee", 50, true);

            JobTests.Begin();
            JobTests.Run("press", "type Server ws://127.0.0.1:" + port + "/", "click Pharrell Williams - Happy", "click Start");
            Until(() => CommentStorageController.GetInstance().GetComments().Count == 2);
            JobTests.Run("click Mood2");
            Assert.Equal(new[] { "Ann" }, Authors());

            JobTests.Run("press", "type Author Bob", "type Comment Hello", "key Return");
            Until(() => Authors().Length == 2);
            Post(other, 1, 2, "Eve", -50, false);
            Until(() => Authors().Length == 3);
            JobTests.Run("click Home", "click Mood2");
            Assert.Equal(new[] { "Ann", "Bob", "Eve" }, Authors());
            // One connection is the second client's and one the game's.
            Assert.Equal(2, CommentServer.OpenConnections);

            JobTests.Run("click Music");
            Until(() => CommentServer.OpenConnections == 1);
            JobTests.Run("click Pharrell Williams - Happy", "click Start");
            Until(() => CommentServer.OpenConnections == 2);
        }
        finally
        {
            Engine.Reset();
            server.Stop();
        }
    }
}
