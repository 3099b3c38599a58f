using UnityEngine;
using UnityEngine.UI;

public class SongTitleScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        // Requires a current song picked in the music list scene.
        Music music = AudioSourceSingleton.GetInstance().GetCurrentMusic();
        this.GetComponent<Text>().text = music.artist + " - " + music.title;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
