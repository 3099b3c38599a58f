/*
 * Fills the server field and the two toggles from static configuration at Start. On login it
 * writes them back and loads "MoodHome".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using TMPro;

public class MusicListUIController : MonoBehaviour
{
    public GameObject serverInputField;
    public GameObject offlineToggle;
    public GameObject randomToggle;

    // Start is called before the first frame update
    void Start()
    {
        this.serverInputField.GetComponent<TMP_InputField>().text = WebsocketClientController.serverAddress;
        this.offlineToggle.GetComponent<Toggle>().isOn = ResonanceConfiguration.isOffline;
        this.randomToggle.GetComponent<Toggle>().isOn = ResonanceConfiguration.randomComments;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnLoginClicked()
    {
        WebsocketClientController.serverAddress = this.serverInputField.GetComponent<TMP_InputField>().text;
        ResonanceConfiguration.isOffline = this.offlineToggle.GetComponent<Toggle>().isOn;

        // Random comments force offline mode. Offline off with random on gives offline and random
        // both true. Both off keeps online mode with random false. Offline on keeps the random
        // toggle's value.
        if (ResonanceConfiguration.isOffline || this.randomToggle.GetComponent<Toggle>().isOn)
        {
            ResonanceConfiguration.randomComments = this.randomToggle.GetComponent<Toggle>().isOn;
            ResonanceConfiguration.isOffline = true;
        }
        else
        {
            ResonanceConfiguration.randomComments = false;
        }



        SceneManager.LoadScene("MoodHome");
    }

}
