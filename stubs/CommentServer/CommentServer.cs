// Stand-in for the game's comment server: ws://127.0.0.1:PORT/, comments kept in memory per song.
// A request is {"METHOD","URI","DATA"}. GET /api/comment/ID answers {"TYPE":"COMMENT_LIST","DATA":[...]};
// POST /api/comment/ID with a comment stamps its atTime, answers the sender COMMENT_CREATED and sends every other
// open connection NEW_COMMENT; anything else, or a comment without author or content, is COMMENT_REFUSED.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public static class CommentServer
{
    const string CommentUri = "/api/comment/";
    static readonly object gate = new object();
    static readonly Dictionary<string, JsonArray> comments = new Dictionary<string, JsonArray>();
    static readonly List<WebSocket> connections = new List<WebSocket>();

    public static int OpenConnections
    {
        get { lock (gate) return connections.Count; }
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
        Start(port);
        Console.WriteLine("Comment server on ws://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(() => Accept(listener));
        return listener;
    }

    static async Task Accept(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            if (context.Request.IsWebSocketRequest)
            {
                WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                _ = Task.Run(() => Serve(socket));
            }
            else
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
            }
        }
    }

    static async Task Serve(WebSocket socket)
    {
        lock (gate) connections.Add(socket);
        byte[] buffer = new byte[8192];
        MemoryStream message = new MemoryStream();
        try
        {
            while (true)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                    break;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage) continue;
                lock (gate) Answer(socket, Encoding.UTF8.GetString(message.ToArray()));
                message.SetLength(0);
            }
        }
        catch (WebSocketException)
        {
            // The connection dropped.
        }
        lock (gate) connections.Remove(socket);
    }

    // Called under the lock, so sends never overlap and the lists stay consistent.
    static void Answer(WebSocket sender, string request)
    {
        string method = null, uri = null;
        JsonObject comment = null;
        try
        {
            JsonObject json = JsonNode.Parse(request) as JsonObject;
            method = (string)json["METHOD"];
            uri = (string)json["URI"];
            comment = json["DATA"] as JsonObject;
        }
        catch (Exception)
        {
            // Not a request: refused below.
        }
        JsonArray songComments = null;
        if (uri != null && uri.StartsWith(CommentUri))
        {
            string song = uri.Substring(CommentUri.Length);
            if (!comments.TryGetValue(song, out songComments))
                comments[song] = songComments = new JsonArray();
        }

        if (method == "GET" && songComments != null)
        {
            Send(sender, "COMMENT_LIST", songComments);
        }
        else if (method == "POST" && songComments != null && comment != null && Text(comment, "author") && Text(comment, "content"))
        {
            comment["atTime"] = DateTime.UtcNow.ToString("o");
            songComments.Add(comment.DeepClone());
            Send(sender, "COMMENT_CREATED", comment);
            foreach (WebSocket other in connections)
                if (other != sender) Send(other, "NEW_COMMENT", comment);
        }
        else
        {
            Send(sender, "COMMENT_REFUSED", null);
        }
    }

    static bool Text(JsonObject comment, string field) =>
        comment[field] is JsonValue value && value.TryGetValue(out string text) && text.Length > 0;

    static void Send(WebSocket socket, string type, JsonNode data)
    {
        JsonObject message = new JsonObject { ["TYPE"] = type };
        if (data != null) message["DATA"] = data.DeepClone();
        try
        {
            socket.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString()), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }
        catch (Exception)
        {
            // A connection that is closing misses the message.
        }
    }
}
