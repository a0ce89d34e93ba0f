/*
 * Adds a highlight component on wake and switches its occluder mode on.
 */
using UnityEngine;

public class StaticOccluderController : MonoBehaviour
{
	private void Awake()
	{
		HighlightableObject ho = (HighlightableObject)gameObject.AddComponent(typeof(HighlightableObject));
		ho.OccluderOn();
	}
}
