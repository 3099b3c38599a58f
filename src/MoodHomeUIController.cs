using UnityEngine;
using UnityEngine.SceneManagement;

public class MoodHomeUIController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Goes back to the Home scene to pick another song.
    /// </summary>
    public void OnMusicButtonClick()
    {
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// Opens the map of the chosen mood, "Map0" to "Map3".
    /// </summary>
    public void OnMoodButtonClick(int mood)
    {
        SceneManager.LoadScene("Map" + mood);
    }

}
