using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps every comment the clients hand over across scenes, and which map object shows which comment.
/// </summary>
public class CommentStorageController : MonoBehaviour
{
    private static CommentStorageController instance;

    public delegate void CommentStoredAction(TextComment comment);
    public static event CommentStoredAction OnCommentStored;

    List<TextComment> comments = new List<TextComment>();
    Dictionary<TextComment, GameObject> commentObjects = new Dictionary<TextComment, GameObject>();

    public static CommentStorageController GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        if (instance != null)
        {
            // A later copy destroys itself so the first one keeps its comments.
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Registered after the websocket client's handler, which drops every listener on each load.
        SceneManager.sceneLoaded += OnSceneLoad;
        OfflineClientController.OnCommentListReceived += StoreComments;
        WebsocketClientController.OnNewCommentReceived += StoreComment;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoad;
        OfflineClientController.OnCommentListReceived -= StoreComments;
        WebsocketClientController.OnNewCommentReceived -= StoreComment;
    }

    private void OnSceneLoad(Scene scene, LoadSceneMode sceneMode)
    {
        WebsocketClientController.OnNewCommentReceived += StoreComment;
    }

    private void StoreComments(List<TextComment> commentList)
    {
        foreach (TextComment comment in commentList)
        {
            StoreComment(comment);
        }
    }

    private void StoreComment(TextComment comment)
    {
        comments.Add(comment);
        if (OnCommentStored != null)
        {
            OnCommentStored(comment);
        }
    }

    public List<TextComment> GetComments()
    {
        return comments;
    }

    /// <summary>
    /// Also keeps a comment it did not have, such as one's own confirmed comment, without raising
    /// OnCommentStored.
    /// </summary>
    public void AddCommentPair(TextComment comment, GameObject commentObject)
    {
        if (!comments.Contains(comment))
        {
            comments.Add(comment);
        }
        commentObjects[comment] = commentObject;
    }
}
