/*
 * Rotates the object every frame around its own x, y and z axes at the given degrees per second.
 */
using UnityEngine;

public class RotationController : MonoBehaviour
{
	public float speedX = 20.0f;
	public float speedY = 30.0f;
	public float speedZ = 40.0f;

	private Transform tr;

	private void Awake()
	{
		tr = GetComponent<Transform>();
	}

	private void Update()
	{
		tr.Rotate(speedX * Time.deltaTime, speedY * Time.deltaTime, speedZ * Time.deltaTime);
	}
}
