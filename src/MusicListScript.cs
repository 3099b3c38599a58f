/*
 * Builds four fixed Music entries at Start and lays out one button for each in a horizontal row,
 * then sizes the container to fit the row. A click on a button marks that button as selected,
 * enables the start button and stores the button's music in AudioSourceSingleton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicListScript : MonoBehaviour
{
    // UI Components
    public GameObject musicPrefab;
    public GameObject startButton;
    GameObject selectedButton;

    // Layout
    public float offset = 10; // Left margin

    // Internal buttons list
    List<GameObject> buttons = new List<GameObject>();

	// Start is called before the first frame update
	void Start()
    {
        List<Music> musicList = new List<Music>();

        // The ids run 0 to 3 in list order.
        musicList.Add(new Music() {
            id = 0,
            title = "Hallelujah",
			artist = "Rufus Wainwright",
			path = "Audio/hallelujah"
        });

        musicList.Add(new Music() {
            id = 1,
			title = "Happy",
			artist = "Pharrell Williams",
			path = "Audio/happy"
        });

        musicList.Add(new Music() {
            id = 2,
			title = "Vive le vent",
			artist = "Paul Durand",
			path = "Audio/vivelevent"
        });
        
        musicList.Add(new Music() {
            id = 3,
			title = "Bole Chudiyan",
			artist = "Bharati",
			path = "Audio/indian"
            });

        SetMusicList(musicList);
    }

    // Update is called once per frame
    void Update()
    {
        
    }





    void SetMusicList(List<Music> musicList)
    {
        // RESET BUTTON LIST
        buttons.Clear();


		float pos = offset;
        int i = 0;

		foreach (Music music in musicList)
        {
            // INIT BUTTON
            GameObject newButton = Instantiate(musicPrefab, transform);
            buttons.Add(newButton);
            newButton.GetComponent<MusicListButtonScript>().music = music;
            // Each button calls OnMusicButtonClick with itself when clicked.
            newButton.GetComponent<MusicListButtonScript>().OnClick += OnMusicButtonClick;

            // INIT TEXT
            newButton.GetComponentInChildren<Text>().text = music.artist + " - " + music.title;

            // POSITION
			newButton.GetComponent<RectTransform>().localPosition = new Vector3(pos, -20, i);
            // Each button's x is the running pos, which grows by the button width plus offset.
            // With offset 10 and buttons 200 wide, x is 10, 220, 430 and 640, and pos ends at 850.
            // The z value is the button index.
            pos += newButton.GetComponent<RectTransform>().rect.width + offset;

        
            i++;
        }

        Debug.Log("W : " + pos + " - rectW : " + gameObject.GetComponentInParent<RectTransform>().rect);


        // INIT CONTAINER WIDTH
        GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        // The width is the row end minus the screen width less 50. With pos 850 on an 800 px
        // screen, 850 − 750 = 100; a shorter row gives a negative value.
        GetComponent<RectTransform>().sizeDelta = new Vector2(pos - (Screen.width - 50), 0);
    }





    void OnMusicButtonClick(MusicListButtonScript button)
    {
        // REINIT COLORS OF PREVIOUS BUTTON (FOR MULTIPLE CLICKS)
        if (selectedButton)
        {
            // Only one button stays highlighted: the previous one goes back to white before the
            // new one turns black.
            selectedButton.GetComponent<RawImage>().color = Color.white;
            selectedButton.GetComponentInChildren<Text>().color = Color.white;
        }


        // COLOR CHANGE
        selectedButton = button.gameObject;
        selectedButton.GetComponent<RawImage>().color = Color.black;
        selectedButton.GetComponentInChildren<Text>().color = Color.black;



        // ENABLE START BUTTON
        startButton.GetComponent<Button>().interactable = true;



		// SET SINGLETON CURRENT MUSIC
		AudioSourceSingleton.GetInstance().SetCurrentMusic(button.music);
    }
}
