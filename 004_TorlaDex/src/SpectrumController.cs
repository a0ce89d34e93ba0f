/*
 * Each frame after the base key handling, recolors the constant highlight along a looping spectrum
 * advanced at speed steps per second.
 */
using UnityEngine;

public class SpectrumController : HighlightingController
{
	public float speed = 200;

	private readonly int period = 1530; // sum (255*6)
	private float counter;

	protected override void AfterUpdate()
	{
		base.AfterUpdate();

		int x = (int)counter;
		// Example: counter 300 gives red 210/255, green 1 and blue 0.
		Color color = new Color(GetColorValue(1020, x), GetColorValue(0, x), GetColorValue(510, x), 1.0f);

		ho.ConstantOnImmediate(color);

		counter += Time.deltaTime * speed;
		counter %= period;
	}

	/// <summary>
	/// A 1530-step wave: rises from 0 to 255 over 255 steps, holds 255 for 510, falls over 255,
	/// then stays 0 for 510; negative x is wrapped back into range first.
	/// </summary>
	private float GetColorValue(int offset, int x)
	{
		int result = 0;
		x = (x - offset) % period;

		if (x < 0)
			x += period;
		if (x < 255)
			result = x;
		if (x >= 255 && x < 255 * 3)
			result = 255;
		if (x >= 255 * 3 && x < 255 * 4)
			result = 255 * 4 - x;

		return result / 255.0f;
	}
}
