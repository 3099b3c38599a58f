/*
 * Keeps one persistent websocket connection to the comment server and turns its JSON messages into
 * static events. Awake keeps a single instance alive across scene loads, and each scene load
 * clears the message, new-comment and list subscribers, so objects in the new scene must subscribe
 * again. Start opens the socket unless the app is offline. Once the socket opens, it requests the
 * comments for the music currently playing. Incoming messages are dispatched on their TYPE field,
 * and outgoing requests are wrapped in a METHOD/URI/DATA envelope by SendRequest.
 */
using System;
using System.Collections.Generic;
using BestHTTP.WebSocket;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WebsocketClientController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    private static WebsocketClientController instance;
    /// <summary>
    /// Created in Start, so CloseConnection and OnDestroy rely on Start having run.
    /// </summary>
    private static WebSocket ws;

    public WebsocketClientController() { }

    public static WebsocketClientController GetInstance()
    {
        return instance;
    }

    public delegate void MessageReceivedAction(JSONObject json);

    public static event MessageReceivedAction OnMessageReceived;

    public delegate void CommentConfirmedAction(TextComment comment);

    public static event CommentConfirmedAction OnCommentConfirmed;

    public delegate void NewCommentAction(TextComment comment);

    public static event NewCommentAction OnNewCommentReceived;

    public delegate void CommentListAction(List<TextComment> comments);

    public static event CommentListAction OnCommentListReceived;

    public static string serverAddress = "ws://comments.example:9000/";

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoad;
    }

    /// <summary>
    /// OnCommentConfirmed is not reset here and keeps its subscribers across scenes.
    /// </summary>
    private void OnSceneLoad(Scene scene, LoadSceneMode sceneMode)
    {
        OnMessageReceived = null;
        OnNewCommentReceived = null;
        OnCommentListReceived = null;
    }

    private void Start()
    {
        ws = new WebSocket(new Uri(serverAddress));
        ws.OnOpen += OnWSOpen;
        ws.OnMessage += OnWSMessageReceived;
        // In offline mode the socket is built but never opened, so OnWSOpen never fires and no
        // comments are requested.
        if (!ResonanceConfiguration.isOffline)
        {
            ws.Open();
        }
    }

    public void CloseConnection()
    {
        ws.Close();
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoad;
        ws.OnOpen -= OnWSOpen;
        ws.OnMessage -= OnWSMessageReceived;
    }

    void OnWSOpen(WebSocket webSocket)
    {
        Debug.Log("WEBSOCKET OPEN");
        GetAllComments();
    }

    void OnWSMessageReceived(WebSocket webSocket, string message)
    {
        // Messages carry a TYPE string and a DATA payload whose shape depends on that type.
        JSONObject json = new JSONObject(message);
        JSONObject type = json["TYPE"];
        JSONObject data = json["DATA"];
        if (type.str == "COMMENT_CREATED")
        {
            Debug.Log("COMMENT CREATED");
            TextComment comment = new TextComment(data);
            if (OnCommentConfirmed != null)
            {
                OnCommentConfirmed(comment);
            }
        }
        else if (type.str == "COMMENT_REFUSED")
        {
        }
        else if (type.str == "NEW_COMMENT")
        {
            TextComment comment = new TextComment(data);
            // Pushed comments for any music other than the one now playing are dropped.
            if (comment.musicId == AudioSourceSingleton.GetInstance().GetCurrentMusic().id)
            {
                Debug.Log("NEW COMMENT");
                if (OnNewCommentReceived != null)
                {
                    OnNewCommentReceived(comment);
                }
            }
        }
        else if (type.str == "COMMENT_LIST")
        {
            Debug.Log("COMMENT LIST");
            List<TextComment> retVal = new List<TextComment>();
            // Each listed comment is raised one at a time through OnNewCommentReceived, with no
            // music filter.
            foreach (JSONObject obj in data.list)
            {
                TextComment comment = new TextComment(obj);
                retVal.Add(comment);
                if (OnNewCommentReceived != null)
                {
                    OnNewCommentReceived(comment);
                }
            }
        }
    }

    /// <summary>
    /// Fields are concatenated without escaping, so method, uri and quoted data must not contain
    /// double quotes.
    /// </summary>
    private void SendRequest(string method, string uri, string data = null,
        bool dataNeedsQuote = false)
    {
        // A null data concatenates as nothing; forcing quotes makes DATA a JSON empty string, e.g.
        // a GET sends "DATA" : "".
        if (data == null)
        {
            dataNeedsQuote = true;
        }
        string json = "{" + "\"METHOD\" : \"" + method + "\"," + "\"URI\" : \"" + uri + "\"," + "\"DATA\" : " +
                      (dataNeedsQuote ? "\"" : string.Empty) + data + (dataNeedsQuote ? "\"" : string.Empty) + "}";
        Debug.Log("Request " + json);
        ws.Send(json);
    }

    public void AddComment(TextComment comment)
    {
        // The serialized comment is passed unquoted so DATA holds a JSON object rather than a
        // string.
        SendRequest("POST", "/api/comment/" + comment.musicId, comment.ToJSON().ToString());
    }

    public void GetAllComments()
    {
        // Needs a current music to be set; the server answers with a COMMENT_LIST message.
        int musicId = AudioSourceSingleton.GetInstance().GetCurrentMusic().id;
        SendRequest("GET", "/api/comment/" + musicId);
    }
}
