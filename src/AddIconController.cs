using UnityEngine;

public class AddIconController : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The result keeps the camera's z, so only x and y are used to keep the icon on the 2D
		// plane.
		Vector3 pos_mouse_world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 new_pos = new Vector2(pos_mouse_world.x , pos_mouse_world.y);
		gameObject.transform.position = new_pos;
	}
}
