/*
 * Shows and hides a comment info canvas. Escape asks the scene delegate to hide it instead of
 * hiding it directly, so the scene decides when HideCanvas runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommentInfoCanvasController : MonoBehaviour {

	public GameObject sceneController;
	public GameObject canvas;

	ICommentInfoCanvasDelegate sceneDelegate;

	// Use this for initialization
	void Start () {
		sceneDelegate = sceneController.GetComponent<ICommentInfoCanvasDelegate>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
			OnCancel();
	}

	/// <summary>
	/// Only the canvas is activated; the comment argument is not read here.
	/// </summary>
	public void ShowCanvas(Comment comment) {
		Debug.Log("SHOW CANVAS");
		canvas.SetActive(true);
	}

	public void HideCanvas() {
		canvas.SetActive(false);
	}

	public void OnCancel() {
		sceneDelegate.OnHideCommentInfoCanvas();
	}
}
