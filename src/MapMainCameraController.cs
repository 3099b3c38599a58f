/*
 * Switches the camera between free map movement and following an object by enabling one controller
 * and disabling the other. It also converts the camera's x to and from a 0 to 1 level across the
 * camera bounds. Start frees the camera and places it at level 0, the leftmost allowed position.
 */
using UnityEngine;

public class MapMainCameraController : MonoBehaviour
{
	/// <summary>
	/// Typed as MapCameraController but filled with the SmoothMapCameraController component, which
	/// derives from it.
	/// </summary>
	MapCameraController mapCameraController;
	FollowCameraController followCameraController;

	// Use this for initialization
	void Start ()
    {
		mapCameraController = GetComponent<SmoothMapCameraController>();
		followCameraController = GetComponent<FollowCameraController>();

		FreeCamera();
		SetPositionLevel(0);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

	public void FollowGameObject(GameObject gameObject) {
		mapCameraController.enabled = false;
		followCameraController.enabled = true;
		followCameraController.objectToFollow = gameObject;
	}

	public void Unfollow() {
		FreeCamera();
	}

	public void FreeCamera() {
        // OnEnable can run before Start, while the references are still null, hence the check.
        // Start then calls FreeCamera again.
        if (mapCameraController != null)
        {
            mapCameraController.enabled = true;
            followCameraController.enabled = false;
            followCameraController.objectToFollow = null;
        }
    }

    void OnEnable()
    {
        FreeCamera();
    }

    void OnDisable()
    {
        mapCameraController.enabled = false;
        followCameraController.enabled = false;
    }


	public float PositionLevel() {

		Vector2 worldSize = Camera.main.ScreenToWorldSize();

		Rect bounds = Camera.main.GetComponent<SmoothMapCameraController>().cameraBound;

		Vector2 pos = Camera.main.transform.position;

		// The leftmost allowed center (xMin plus half the view width) maps to 0 and the rightmost
		// maps to 1. With bounds 0 to 200 and a 20-wide view, x = 100 gives (100-0-10)/(200-20) =
		// 0.5.
		float level = (pos.x-bounds.xMin-(worldSize.x/2))/((bounds.width)-worldSize.x);
		level = Mathf.Clamp01(level);
		return level;
	}

	public void SetPositionLevel(float positionLevel) {
		Vector2 worldSize = Camera.main.ScreenToWorldSize();
		Rect bounds = Camera.main.GetComponent<SmoothMapCameraController>().cameraBound;
		// This is the inverse of PositionLevel. Note that the next line also resets y to 0.
		float positionInBounds = positionLevel*(bounds.width-worldSize.x) + bounds.xMin + (worldSize.x/2);
		Camera.main.transform.position = new Vector3(positionInBounds, 0, Camera.main.transform.position.z);
	}
}
