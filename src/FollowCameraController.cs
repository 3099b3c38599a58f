/*
 * Each LateUpdate, moves the main camera toward objectToFollow by a fraction of the remaining gap
 * and keeps the camera's own z.
 */
using UnityEngine;

public class FollowCameraController : MonoBehaviour {

	public GameObject objectToFollow;
	public float followSpeed = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (objectToFollow) {
			Vector3 direction = objectToFollow.transform.position - Camera.main.transform.position;
			// The step is the gap times followSpeed times deltaTime. With followSpeed 1 at 60 fps,
			// the camera covers about 1/60 of the gap each frame and slows as it closes in.
			Vector3 newPosition = Camera.main.transform.position + direction * followSpeed * Time.deltaTime;
			Camera.main.transform.position = new Vector3(newPosition.x, newPosition.y, Camera.main.transform.position.z);
		}
	}
}
