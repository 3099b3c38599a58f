using UnityEngine;

public class MusicListButtonScript : MonoBehaviour
{
    public delegate void MusicClickAction(MusicListButtonScript button);
    public event MusicClickAction OnClick;

    public Music music;

	// Start is called before the first frame update
	void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void OnButtonClick()
    {
        Debug.Log("CLICK");
        // MusicListScript subscribes each button. Raising the event with no subscriber throws
        // NullReferenceException.
        OnClick(this);
    }
}
