using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// When Home or Intro loads, closes the websocket connection and then destroys this object.
/// </summary>
public class WebSocketClientDestruction : MonoBehaviour
{
    public WebSocketClientDestruction()
    {
        
    }

    void Awake()
    {
        // Subscribed in Awake so loads that happen before Start are seen.
        SceneManager.sceneLoaded += this.OnSceneLoad;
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
        SceneManager.sceneLoaded -= this.OnSceneLoad;
    }



    void OnSceneLoad(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == "Home" || scene.name == "Intro")
        {
            Debug.Log("Destroying WebSocket Obejct");

            // Unsubscribed before Destroy so no later load reaches this handler.
            SceneManager.sceneLoaded -= this.OnSceneLoad;

            // CLOSE WEBSOCKET CONNECTION
            WebsocketClientController.GetInstance().CloseConnection();

            // DESTROY THE WEBSOCKET OBJECT
            if (gameObject != null)
                Destroy(this.gameObject);

            return;
        }
    }
}
