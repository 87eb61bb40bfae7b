/*
 * A context-menu action that appends nowColor to colordata as a line of 0-255 R, G and B values
 * followed by an alpha of 255. It skips the append when the color has not changed since the last
 * one.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {
	public Color  nowColor;
	public Color oldColor;
	[Multiline(20)]
	public string    colordata;

	[ContextMenu("获取颜色")]
	public void GetColor () {
		if (nowColor != oldColor) {
			// The int cast truncates, so a channel of 0.5 is written as 127.
			colordata += (int)(nowColor.r * 255) + ",";
			colordata += (int)(nowColor.g * 255) + ",";
			colordata += (int)(nowColor.b * 255) + ",";
			colordata += "255";
			colordata += "\n";

			oldColor  = nowColor;
		}

	}
	


}
