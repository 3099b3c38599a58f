using UnityEngine;

public static class CameraExtension{
	/// <summary>
	/// The world width and height that the screen shows.
	/// </summary>
	public static Vector2 ScreenToWorldSize(this Camera camera){
		Vector3 bottomLeft = camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 topRight = camera.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height , 0));
		return topRight - bottomLeft;
	}
}
