/*
 * Stands in for the server when offline. The first instance to Start becomes the static instance.
 * If random comments are configured, it publishes one generated list of 45 comments through the
 * static list event. AddComment stamps the current time on the comment and raises the static
 * confirmation event at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OfflineClientController : MonoBehaviour
{
    private static OfflineClientController instance = null;

    // HÔTE DE LA CONNEXION AU SERVEUR WEBSOCKET
    public static string serverAddress = "ws://localhost:9000/";


    /*
     * EVENEMENTS
     */
    public delegate void CommentConfirmedAction(TextComment comment);
    public static event CommentConfirmedAction OnCommentConfirmed;

    public delegate void NewCommentAction(TextComment comment);
    public static event NewCommentAction OnNewCommentReceived;

    public delegate void CommentListAction(List<TextComment> comments);
    public static event CommentListAction OnCommentListReceived;

    public delegate void MessageReceivedAction(JSONObject json);
    public static event MessageReceivedAction OnMessageReceived;


    public static OfflineClientController GetInstance()
    {
        return instance;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Later instances return here: they are not registered and generate nothing.
        if (instance != null)
        {
            return;
        }

        instance = this;


        if (ResonanceConfiguration.randomComments)
        {
            StartCoroutine(GenerateRandomComments());
        }
    }

    IEnumerator GenerateRandomComments()
    {
        // Listeners that subscribe during the first 0.1 s still receive the list.
        yield return new WaitForSeconds(.1f);


        List<TextComment> comments = new List<TextComment>();
        List<string> authors = new List<string>(new string[] { "Alice", "Bruno", "Chloe", "David", "Emma", "Felix" });
        List<string> messages = new List<string>(new string[] { "Cette musique me rappelle ma jeunesse ...",
                                                                    "Maman, tu me manques !",
                                                                    "Mon amour, reviens !",
                                                                    "Tant de souvenirs qui remontent !",
                                                                    "J'écoute cette musique avant de me coucher ..."});
        for (int i = 0; i < 45; i++)
        {
            TextComment comment = new TextComment();

            // Every generated comment gets the id of the currently selected music.
            comment.musicId = AudioSourceSingleton.GetInstance().GetCurrentMusic().id;
            // The integer Random.Range excludes its upper bound, so mood is 0 to 3.
            comment.mood = Random.Range(0, 4);
            comment.content = messages[Random.Range(0, messages.Count)];
            comment.author = authors[Random.Range(0, authors.Count)];
            // The age is 1 to 299 hours, up to about 12.5 days. That keeps GetPrettyDate inside
            // its 31-day range, giving texts from "1 hour ago" to "2 weeks ago".
            comment.atTime = System.DateTime.Now.AddHours(-Random.Range(1, 300));
            // These are integer ranges, so x runs from −90 to 89 and y from −20 to 19.
            comment.position = new Vector2(Random.Range(-90, 90), Random.Range(-20, 20));

            comments.Add(comment);
        }

        OnCommentListReceived(comments);
        Debug.Log("Publish");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddComment(TextComment comment)
    {
        // UPDATE THE TIME
        comment.atTime = System.DateTime.Now;
        // Any time set by the caller is replaced by the current time before the comment is
        // confirmed.
        OnCommentConfirmed(comment);
	}

	public void GetAllComments()
	{

    }
}
