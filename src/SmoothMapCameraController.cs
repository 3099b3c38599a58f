/*
 * Moves the main camera from the screen center toward the mouse, at a speed proportional to the
 * cursor's distance from the center. It then clamps the camera so the whole visible area stays
 * inside cameraBound.
 */
using UnityEngine;

public class SmoothMapCameraController : MapCameraController
{

	public float minRadius = 50;
	public float maxSpeed = 20;
 
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		UpdatePosition();
	}
 
	void UpdatePosition() {
		Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
 
		Vector3 cameraPosition = Camera.main.transform.position;
		float newX = cameraPosition.x;
		float newY = cameraPosition.y;
 
		// Screen.width/2 uses integer division, so odd sizes round down.
		Vector2 screenMiddle = new Vector2(Screen.width/2, Screen.height/2);
 
			Vector2 mouseDir = (mousePosition - screenMiddle).normalized;
			float distance = Vector2.Distance(screenMiddle, mousePosition);
 
			if (distance > 0) {
				float maxDistance = Mathf.Max(Screen.width, Screen.height);
				// Example: on a 1920 by 1080 screen with minRadius 50 and maxSpeed 20, a cursor
				// 455 px from the center gives 455/(960-50)*20 = 10 units per second.
				float speed = distance / (maxDistance / 2 - minRadius) * maxSpeed;
				Vector2 deltaPosition = mouseDir * speed * Time.deltaTime;
 
				newX += deltaPosition.x;
				newY += deltaPosition.y;
			}

		Vector2 worldSize = Camera.main.ScreenToWorldSize();

		// Unlike the base class, the limits are inset by half the view size, so the view edge
		// rather than the center stops at the bound.
		newX = Mathf.Clamp(newX, cameraBound.xMin+worldSize.x/2, cameraBound.xMax-worldSize.x/2);
		newY = Mathf.Clamp(newY, cameraBound.yMin+worldSize.y/2, cameraBound.yMax-worldSize.y/2);
 
		Camera.main.transform.position = new Vector3(newX, newY, cameraPosition.z);
	}
}
