/*
 * Extension helpers that return a component's transform as a RectTransform and linearly remap a
 * float between ranges.
 */
using UnityEngine;


public static class ComponentExtensions
{
	///sharing help function
	public static RectTransform rectTransform(this Component cp)
	{
		return cp.transform as RectTransform;
	}

	/// <summary>
	/// Example: 5 from 0–10 onto 0–100 gives 5/10*100+0 = 50.
	/// </summary>
	public static float Remap(this float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
