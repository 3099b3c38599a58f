/*
 * Returns a new color with the same RGB values and the given alpha.
 */
using UnityEngine;

public static class ColorExtension{
	public static Color ColorWithAlpha(this Color color , float alpha){
		return new Color(color.r , color.g , color.b , alpha);
	}
}
