/*
 * Runs the map scene as a three-state machine. In Normal, a left click opens the add-comment
 * canvas at the clicked world point, but only while the pointer is off any comment (cleared by the
 * highlight callbacks) and away from the screen's top and bottom 50 px bands. Both canvases open
 * through PrepareToShowCanvas, which disables the main canvas, this GameObject, the camera
 * controller and the custom cursor. They close through CanvasDidHide, which restores these and
 * returns to Normal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapSceneController : MonoBehaviour, IAddCommentCanvasDelegate, ICommentInfoCanvasDelegate, IMapCommentDelegate
{
    public int currentMood;

    public MapCommentFactory commentFactory;
    public AddCommentCanvasController addCommentController;
    public CommentInfoCanvasController commentInfoController;

    public GameObject addIcon;
    public Canvas mainCanvas;
	
	public Texture2D addCursorTexture;
	public Vector2 addCursorCenter;
	public MapMainCameraController cameraController;

    private enum MapSceneState { Normal, AddComment, CommentInfo };
	MapSceneState sceneState;
	bool canAddCommentFromCanvas;
	bool canAddCommentFromWorld = true;

    // Awake is called when script instance is being loaded
    private void Awake()
    {

        // Overrides any Inspector value for the cursor hotspot.
        this.addCursorCenter = new Vector2(20, 20);

        addIcon.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // HIDE COMMENT CREATION CANVAS
        HideAddCommentCanvas();
        HideCommentInfoCanvas();

        this.sceneState = MapSceneState.Normal;
    }

    // Update is called once per frame
    void Update()
    {
        // MOUSE CLICK
        if (this.sceneState == MapSceneState.Normal && this.canAddCommentFromWorld && this.canAddCommentFromCanvas)
        {
			// Uses canAddCommentFromCanvas from the previous frame, because it is recomputed
			// below.
			if (Input.GetMouseButtonDown(0))
            	ShowAddCommentCanvas();
        }

        // ALLOW !MENU CLICK
        if (Input.mousePosition.y < 50 || Input.mousePosition.y > Screen.height - 50)
        {
            // On a 1080 px screen, y = 30 or y = 1040 blocks adding; y = 500 allows it.
            this.canAddCommentFromCanvas = false;
        }
        else
        {
            this.canAddCommentFromCanvas = true;
        }
    }

    void LateUpdate()
    {
        // SET CURSOR
		if (this.canAddCommentFromWorld && this.canAddCommentFromCanvas)
		{
            // Runs in LateUpdate, after this frame's flag updates.
            Cursor.SetCursor(addCursorTexture, addCursorCenter, CursorMode.ForceSoftware);
		}
		else
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
		}
    }

    void OnDestroy()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }

    void PrepareToShowCanvas()
    {
        this.mainCanvas.enabled = false;
        // Deactivating this object also stops its Update and LateUpdate until CanvasDidHide
        // reactivates it.
        this.gameObject.SetActive(false);

        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);

        this.cameraController.enabled = false;
    }

    void CanvasDidHide()
    {
        Cursor.SetCursor(addCursorTexture, addCursorCenter, CursorMode.ForceSoftware);
        this.cameraController.enabled = true;
        this.gameObject.SetActive(true);
        this.mainCanvas.enabled = true;
        canAddCommentFromWorld = true;
		// Start calls both hide methods, so this runs twice at launch and ends in Normal.
		this.sceneState = MapSceneState.Normal;
    }


    void ShowAddCommentCanvas()
    {
        PrepareToShowCanvas();

        // CHANGE STATE
        sceneState = MapSceneState.AddComment;

        // POSITION
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The z coordinate from ScreenToWorldPoint is dropped.
        Vector2 position = new Vector2(mousePos.x, mousePos.y);

        addCommentController.ShowCanvas(position);
    }

    void HideAddCommentCanvas()
    {
        addCommentController.HideCanvas();
        CanvasDidHide();
    }


    public void OnAddCommentFromCanvas(TextComment comment)
    {
        // This bypasses the factory's mood filter, so the new comment always appears in this
        // scene.
        commentFactory.InstantiateComment(comment);
        HideAddCommentCanvas();
    }

    public void OnCancelCommentFromCanvas()
    {
        HideAddCommentCanvas();
    }




    void ShowCommentInfoCanvas(MapCommentContent commentContent)
    {
        PrepareToShowCanvas();
        
        // CHANGE STATE
        sceneState = MapSceneState.CommentInfo;

        commentInfoController.ShowCanvas(commentContent.GetComment());
		cameraController.FollowGameObject(commentContent.gameObject);
    }

    void HideCommentInfoCanvas()
    {
        commentInfoController.HideCanvas();
        CanvasDidHide();
    }

    public void OnHideCommentInfoCanvas()
    {
        HideCommentInfoCanvas();
    }




	/* SCENE DELEGATE */
	public void CommentDidHighlight(MapCommentContent commentContent)
	{
		// Hover is ignored while a canvas is open, so the flag keeps its value from before.
		if (sceneState == MapSceneState.Normal)
		{
			this.canAddCommentFromWorld = false;
		}
	}

	public void CommentDidUnhighlight(MapCommentContent commentContent)
	{
		if (sceneState == MapSceneState.Normal)
		{
			this.canAddCommentFromWorld = true;
		}
	}

	public void CommentDidClick(MapCommentContent commentContent)
	{
		if (sceneState == MapSceneState.Normal)
		{
            ShowCommentInfoCanvas(commentContent);
		}
	}




    public void DidClickMusicButton()
    {
        // The music button loads "Home", and the home button loads "MoodHome".
        SceneManager.LoadScene("Home");
    }

    public void DidClickHomeButton()
    {
        SceneManager.LoadScene("MoodHome");
    }
}
