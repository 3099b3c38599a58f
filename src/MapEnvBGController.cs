/*
 * Each frame, cross-fades two background sprites using the zoom camera's current level. The
 * zoom-in sprite's alpha equals the level and the zoom-out sprite's alpha is one minus it, so a
 * level of 0.25 gives 0.25 and 0.75.
 */
using UnityEngine;

public class MapEnvBGController : MonoBehaviour
{
	public GameObject zoomInBG;
	public GameObject zoomOutBG;
	SpriteRenderer zoomInRenderer;
	SpriteRenderer zoomOutRenderer;

	float zoomLevel;

	// Use this for initialization
	void Start ()
    {
		zoomInRenderer = zoomInBG.GetComponent<SpriteRenderer>();
		zoomOutRenderer = zoomOutBG.GetComponent<SpriteRenderer>();

		// The renderers must be fetched before this call. It applies the field's default of 0, so
		// the zoom-out sprite starts opaque.
		SetZoomLevel(zoomLevel);
	}
	
	// Update is called once per frame
	void Update ()
    {
		float currentZoomLevel = Camera.main.GetComponent<MapZoomCameraController>().GetCurrentZoomLevel();
		SetZoomLevel(currentZoomLevel);
	}

	public float GetZoomLevel() {
		return zoomLevel;
	}

	public void SetZoomLevel(float zoom) {
		zoomLevel = zoom;
		zoomInRenderer.color = zoomInRenderer.color.ColorWithAlpha(zoomLevel);
		zoomOutRenderer.color = zoomOutRenderer.color.ColorWithAlpha(1f-zoomLevel);
	}
}
