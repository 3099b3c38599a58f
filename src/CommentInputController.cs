using UnityEngine;
using UnityEngine.UI;

public class CommentInputController : MonoBehaviour
{
	public Text limitLabel;
	InputField inputField;

	// Use this for initialization
	void Start () {
		inputField = GetComponent<InputField>();
	}
	
	// Update is called once per frame
	void Update () {
		if (limitLabel != null) {
			// Shows current length over the limit, e.g. "12/140"; Start must have run first to
			// fetch the field.
			limitLabel.text = string.Empty + inputField.text.Length+"/"+inputField.characterLimit;
		}
	}
}
