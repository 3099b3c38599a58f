using UnityEngine;

public class MapZoomCameraController : MonoBehaviour
{

	// Valeur entre 0 et 1 pour interpoler les limites du zoom.
	// 0 = très dezoomé
	// 1 = très zoomé
	public float zoomLevel;

	float currentZoomLevel;

	public float zoomSpeed = 10;
	public float zoomSmoothSpeed = 0.5f;

	public float zoomInSize = 2;
	public float zoomOutSize = 5;

	// Use this for initialization
	void Start () {

		currentZoomLevel = zoomLevel;
	}
	
	// Update is called once per frame
	void Update () {

		float sv = -Input.GetAxis("Mouse ScrollWheel");

		zoomLevel += sv*zoomSpeed*Time.deltaTime;

		// While scrolling the level may overshoot to -0.2..1.2; once scrolling stops it snaps back
		// into 0..1.
		if (sv == 0) {
			zoomLevel = Mathf.Clamp01(zoomLevel);
		} else {
			zoomLevel = Mathf.Clamp(zoomLevel, -0.2f, 1.2f);
		}

		// Exponential easing toward the target; smaller zoomSmoothSpeed reacts faster.
		currentZoomLevel += (zoomLevel-currentZoomLevel)*(1/zoomSmoothSpeed)*Time.deltaTime;
	
		// Level 1 gives zoomInSize 2 and level 0 gives zoomOutSize 5, overshoot giving sizes
		// beyond that range.
		Camera.main.orthographicSize = zoomInSize + (1f-currentZoomLevel) * (zoomOutSize - zoomInSize);

        // Zooming out past the overshoot leaves the map for the home scene.
        if(currentZoomLevel < -0.04f){
            UnityEngine.SceneManagement.SceneManager.LoadScene("MoodHome");
        }
	}

	public float GetCurrentZoomLevel() {
		return currentZoomLevel;
	}
}
