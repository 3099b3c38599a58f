/*
 * Reads the current music at Start for the info text. Each frame it moves the top and bottom
 * gradients with the camera zoom level and sets the slider from the camera's position level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSceneUIController : MonoBehaviour
{
    public GameObject topGradient;
	public GameObject bottomGradient;
	public Slider positionSlider;
	public Text musicInfoText;

	RectTransform topGradientRect;
	RectTransform bottomGradientRect;
	
    // Start is called before the first frame update
    void Start()
    {
        topGradientRect = this.topGradient.GetComponent<RectTransform>();
        bottomGradientRect = this.bottomGradient.GetComponent<RectTransform>();

        Music music = AudioSourceSingleton.GetInstance().GetCurrentMusic();
        musicInfoText.text = music.artist + " - " + music.title;
	}

    // Update is called once per frame
    void Update()
    {
        float zoomLevel = Camera.main.GetComponent<MapZoomCameraController>().GetCurrentZoomLevel();

        // POSITION DES GRADIENTS
        topGradientRect.anchoredPosition = new Vector2(topGradientRect.anchoredPosition.x, -100 + (240-100) * zoomLevel);
        // The gradients move by 140 × zoom: zoom 0 puts them at −100 and 100, zoom 0.5 at −30 and
        // 30, and zoom 1 at 40 and −40.
        bottomGradientRect.anchoredPosition = new Vector2(bottomGradientRect.anchoredPosition.x, 100 - (240-100) * zoomLevel);


        // POSITION DE LA LIGNE TEMPORELLE
		positionSlider.value = Camera.main.GetComponent<MapMainCameraController>().PositionLevel();
    }
}
