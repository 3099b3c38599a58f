/*
 * Creates the scene objects for stored comments whose mood matches the scene's current mood: once
 * at Start for the stored list, and again whenever the static stored-comment event fires. Each
 * prefab instance is placed at the comment's position, filled with its text, linked to the scene
 * controller for mouse events, tethered by a joint, then registered with the storage as a
 * comment/object pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapCommentFactory : MonoBehaviour, ICommentGenerator
{
    public GameObject commentPrefab;
    public GameObject sceneController;

    CommentStorageController commentStorage;
    MapSceneController mapSceneController;

    // Start is called before the first frame update
    void Start()
    {
        commentStorage = CommentStorageController.GetInstance();
        // The event is static, so the handler is removed again in OnDestroy.
        CommentStorageController.OnCommentStored += OnNewCommentReceived;

        // This must come before the stored list is processed, because the mood filter reads
        // currentMood.
        this.mapSceneController = sceneController.GetComponent<MapSceneController>();

        // Get ALL the comments
        List<TextComment> commentList = this.commentStorage.GetComments();
        OnCommentListReceived(commentList);


    }

    private void OnDestroy()
    {
        CommentStorageController.OnCommentStored -= OnNewCommentReceived;
    }



    public void InstantiateComment(TextComment comment)
    {
        GameObject newComment = Instantiate(commentPrefab, comment.position, Quaternion.identity);
        newComment.GetComponent<MapCommentContent>().SetComment(comment);
        newComment.GetComponent<MapCommentMouseController>().sceneController = sceneController;
        DistanceJoint2D joint = newComment.GetComponent<DistanceJoint2D>();
        joint.connectedAnchor = comment.position;
        joint.autoConfigureDistance = false;
        // The object spawns exactly at the anchor, so auto-configuring would compute a distance of
        // 0; turning it off keeps the set 2 units.
        joint.distance = 2;


        commentStorage.AddCommentPair(comment, newComment);
    }


    /* COMMENTS RECEIVED */
    private void OnNewCommentReceived(TextComment comment)
    {
		// Non-matching comments are skipped, so nothing is created for them.
		if (comment.mood == this.mapSceneController.currentMood)
		{
			InstantiateComment(comment);
		}
	}

    private void OnCommentListReceived(List<TextComment> commentList)
    {
        foreach (TextComment comment in commentList)
        {
            OnNewCommentReceived(comment);
        }
    }

}
