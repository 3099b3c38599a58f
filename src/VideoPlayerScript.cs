using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VideoPlayerScript : MonoBehaviour
{
    public MovieTexture video;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // TEMP HACK, WITH IF CONDITIONS WYSIWYG DOES NOT WORK
        Invoke("VideoDidEnd", 14f);
        while (!video.isReadyToPlay)
        {
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            VideoDidEnd();
        }
    }

    void VideoDidEnd()
    {
        SceneManager.LoadScene("Home");
    }

    void OnGUI()
    {
        video.Play();
        // Fills the screen while keeping the video's aspect ratio.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), video, ScaleMode.ScaleToFit, false, 0);

        if (!video.isPlaying)
        {
            Debug.Log("End of video !");
        }
    }
}
