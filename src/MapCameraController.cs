/*
 * Edge scrolling. When the mouse is within xLimit pixels of the left or right screen edge, or
 * within yLimit pixels of the bottom or top, the main camera moves that way at xSpeed or ySpeed
 * units per second. Its center is then clamped into cameraBound.
 */
using UnityEngine;

public class MapCameraController : MonoBehaviour
{
	public float xLimit = 50;
	public float yLimit = 50;
	public float xSpeed = 20;
	public float ySpeed = 20;

	public Rect cameraBound = new Rect(0, 0, 200, 200);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		UpdatePosition();
	}

	void UpdatePosition() {
		Vector3 mousePosition = Input.mousePosition;
		Vector3 cameraPosition = Camera.main.transform.position;

		float newX = cameraPosition.x;
		float newY = cameraPosition.y;

		// A cursor outside the screen, below 0 or beyond the width, matches neither branch, so the
		// camera stays put on that axis.
		if (0 <= mousePosition.x && mousePosition.x <= xLimit) {
			newX = cameraPosition.x - xSpeed * Time.deltaTime;
		}
		else if (Screen.width - xLimit <= mousePosition.x && mousePosition.x <= Screen.width) {
			newX = cameraPosition.x + xSpeed * Time.deltaTime;
		}

		if (0 <= mousePosition.y && mousePosition.y <= yLimit) {
			newY = cameraPosition.y - ySpeed * Time.deltaTime;
		}
		else if (Screen.height - yLimit <= mousePosition.y && mousePosition.y <= Screen.height) {
			newY = cameraPosition.y + ySpeed * Time.deltaTime;
		}

		// The clamp applies to the camera center, so the view can reach half its size past the
		// bound.
		newX = Mathf.Clamp(newX, cameraBound.xMin, cameraBound.xMax);
		newY = Mathf.Clamp(newY, cameraBound.yMin, cameraBound.yMax);

		Camera.main.transform.position = new Vector3(newX, newY, cameraPosition.z);
	}
}
