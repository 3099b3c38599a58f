/*
 * Collects an author name and comment text, packs them into a TextComment with the stored map
 * position, the scene controller's current mood and the current music id, and sends it to the
 * offline or websocket client depending on ResonanceConfiguration.isOffline. The canvas never adds
 * the comment to the scene itself. It waits for a client's OnCommentConfirmed event and only then
 * passes the comment to the scene delegate. ShowCanvas has to run before a submit so that the
 * position is set. Escape cancels, Return submits, and Tab moves focus between the two fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddCommentCanvasController : MonoBehaviour
{
	public GameObject canvas;
	public InputField authorInputField;
	public InputField commentInputField;

	public GameObject sceneController;

    private IAddCommentCanvasDelegate sceneDelegate;

	private Vector2 commentPosition;

    void Start ()
    {
        sceneDelegate = sceneController.GetComponent<IAddCommentCanvasDelegate>();
        // Both static events are subscribed whatever the mode, and OnDestroy removes both handlers
        // so a destroyed canvas is not called later.
        WebsocketClientController.OnCommentConfirmed += OnCommentConfirmed;
        OfflineClientController.OnCommentConfirmed += OnCommentConfirmed;
	}

	void Update ()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			OnCancelComment();
		}

		if (Input.GetKeyDown(KeyCode.Return)){
			AddComment();
		}

		if (Input.GetKeyDown(KeyCode.Tab))
        {
			if (!authorInputField.isFocused)
            {
				authorInputField.Select();
				authorInputField.ActivateInputField();
			}
            else
            {
				commentInputField.Select();
				commentInputField.ActivateInputField();
			}
		}
	}

    void OnDestroy()
    {
        WebsocketClientController.OnCommentConfirmed -= OnCommentConfirmed;
        OfflineClientController.OnCommentConfirmed -= OnCommentConfirmed;
    }

	public void ShowCanvas(Vector2 position) {
		commentPosition = position;
		canvas.SetActive(true);
	}

	public void HideCanvas() {
		canvas.SetActive(false);
		ResetCanvas();
	}

	/// <summary>
	/// Only the comment text is cleared, so the author name stays filled in for the next comment.
	/// </summary>
	public void ResetCanvas() {
		commentInputField.text = string.Empty;
	}

    void AddComment()
    {
		// A submit is ignored unless both fields hold at least one character.
		if (commentInputField.text.Length > 0 && authorInputField.text.Length > 0)
        {
			TextComment textComment = new TextComment();
			textComment.position    = commentPosition;
			textComment.content     = commentInputField.text;
            textComment.author      = authorInputField.text;
            textComment.mood        = sceneController.GetComponent<MapSceneController>().currentMood;
            textComment.musicId     = AudioSourceSingleton.GetInstance().GetCurrentMusic().id;
            
            if (ResonanceConfiguration.isOffline)
            {
                OfflineClientController.GetInstance().AddComment(textComment);
            }
            else
                WebsocketClientController.GetInstance().AddComment(textComment);
		}
	}

	public void OnAddComment()
    {
		Debug.Log("Add Comment");
		AddComment();
	}

	public void OnCancelComment()
    {
		sceneDelegate.OnCancelCommentFromCanvas();
	}

    private void OnCommentConfirmed(TextComment comment)
    {
        sceneDelegate.OnAddCommentFromCanvas(comment);
    }
}
