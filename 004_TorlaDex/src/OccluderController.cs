/*
 * Draws a label and a button near the top-right corner; the button toggles occluder mode on the
 * inherited highlight component.
 */
using UnityEngine;

public class OccluderController : HighlightingController
{
	private int ox = -220; // label offset
	private int oy = 20; // label offset

	private void OnGUI()
	{
		float x = Screen.width + ox;
		float y = oy;

		GUI.Label(new Rect(x, y, 500, 100), "Occluder (moving wall) controls:");

		if (GUI.Button(new Rect(x, y + 30, 200, 30), "Toggle Occluder"))
		{
			ho.OccluderSwitch();
		}
	}
}
