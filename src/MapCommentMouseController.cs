/*
 * Forwards hover and release on a map comment to the scene's IMapCommentDelegate, passing this
 * object's MapCommentContent so the scene decides what to do.
 */
using UnityEngine;

public class MapCommentMouseController : MonoBehaviour
{
    public GameObject sceneController;

    IMapCommentDelegate sceneDelegate;
    MapCommentContent commentContent;

    // Start is called before the first frame update
    void Start()
    {
        this.sceneDelegate = sceneController.GetComponent<IMapCommentDelegate>();
		this.commentContent = this.GetComponent<MapCommentContent>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	private void OnMouseEnter()
	{
		sceneDelegate.CommentDidHighlight(this.commentContent);
	}

    private void OnMouseExit()
    {
        sceneDelegate.CommentDidUnhighlight(this.commentContent);
    }

    private void OnMouseDown()
    {
        
    }

    private void OnMouseUp()
    {
        // A click is reported on release; the press handler does nothing.
        sceneDelegate.CommentDidClick(this.commentContent);
    }
}
