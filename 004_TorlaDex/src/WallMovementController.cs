/*
 * Moves the object along each enabled axis on a sine wave of that axis's amplitude around the
 * start position.
 */
using UnityEngine;

// Component for occluder demonstration: move wall forth and back.
public class WallMovementController : MonoBehaviour
{
	public bool moveX, moveY, moveZ;
	public Vector3 amplitude = Vector3.one;

	private Transform tr;
	private float counter;
	private Vector3 initialOffsets;

	private void Awake()
	{
		tr = GetComponent<Transform>();
		// Start position captured once; Update overwrites the whole position every frame, so any
		// other movement of this object is undone.
		initialOffsets = tr.position;
		counter = 0;
	}

	private void Update()
	{
		// At 1.2 radians per second one full swing takes 2π/1.2, about 5.2 seconds.
		counter += Time.deltaTime * 1.2f;

		Vector3 position = new Vector3(
			moveX ? initialOffsets.x + amplitude.x * Mathf.Sin(counter) : initialOffsets.x,
			moveY ? initialOffsets.y + amplitude.y * Mathf.Sin(counter) : initialOffsets.y,
			moveZ ? initialOffsets.z + amplitude.z * Mathf.Sin(counter) : initialOffsets.z
			);

		tr.position = position;
	}
}
