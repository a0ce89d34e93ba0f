// Stand-in for the RuntimeGizmos plugin's TransformGizmo (a component on the camera), written from its callers:
// the last one awoken is TransformGizmo.instense; it works on Target. Pressing the left mouse button within
// handleRadius pixels of the target's screen position starts a drag (IsTransforming); while the button is
// held the target follows the pointer in the plane through it that faces the camera.
using UnityEngine;

namespace RuntimeGizmos
{
	public enum TransformSpace { Global, Local }

	[RequireComponent(typeof(Camera))]
	public class TransformGizmo : MonoBehaviour
	{
		public static TransformGizmo instense;
		public TransformSpace space = TransformSpace.Global;
		public Transform Target;
		public float handleRadius = 20f;
		public bool IsTransforming { get; private set; }
		Vector3 m_grabOffset;

		void Awake() { instense = this; }
		void OnDestroy() { if (instense == this) instense = null; }

		void Update()
		{
			Camera cam = GetComponent<Camera>();
			if (Target == null || !Input.GetMouseButton(0)) { IsTransforming = false; if (Target == null) return; }
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 s = cam.WorldToScreenPoint(Target.position);
				IsTransforming = s.z > 0 && ((Vector2)s - (Vector2)Input.mousePosition).magnitude <= handleRadius;
				if (IsTransforming) m_grabOffset = Target.position - PointerOnPlane(cam);
				return;
			}
			if (IsTransforming) Target.position = PointerOnPlane(cam) + m_grabOffset;
		}

		Vector3 PointerOnPlane(Camera cam)
		{
			var plane = new Plane(-cam.transform.forward, Target.position);
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			return plane.Raycast(ray, out float enter) ? ray.GetPoint(enter) : Target.position;
		}
	}
}
