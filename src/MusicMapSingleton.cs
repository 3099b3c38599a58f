using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicMapSingleton : MonoBehaviour
{
    public MusicMapSingleton()
    {
        
    }

    void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoad;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoad;
	}


	/// <summary>
	/// Home and Intro destroy this object, while every other scene keeps it.
	/// </summary>
	void OnSceneLoad(Scene scene, LoadSceneMode sceneMode)
    {
		if (scene.name == "Home" || scene.name == "Intro")
		{
			// Unsubscribed first so no further load calls into a destroyed object.
			SceneManager.sceneLoaded -= this.OnSceneLoad;
			Destroy(this.gameObject);
		}
	}
}
