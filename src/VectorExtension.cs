/*
 * Converts between Vector2 and Vector3, either dropping z or adding a z that defaults to 1.
 */
using UnityEngine;

public static class VectorExtension {
	public static Vector3 ToVector3(this Vector2 vec2 , float z = 1){
		return new Vector3(vec2.x , vec2.y , z);
	}

	public static Vector2 ToVector2(this Vector3 vec3){
		return new Vector2(vec3.x , vec3.y);
	}
}
