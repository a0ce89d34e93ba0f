// Stand-in for the RuntimeGizmos plugin's TransformGizmo (a component on the camera), written from its callers:
// the last one awoken is TransformGizmo.instense; it works on Target. Pressing the left mouse button within
// handleRadius pixels of the target's screen position starts a drag (IsTransforming); while the button is
// held the target follows the pointer in the plane through it that faces the camera. The plugin's keys pick the
// tool: W moves (type Move), E turns (type Rotate): a turning drag turns the target about its up axis (Local
// space) or the world's (Global) by rotateSpeed degrees per pixel the pointer goes right.
using UnityEngine;

namespace RuntimeGizmos
{
	public enum TransformSpace { Global, Local }
	public enum TransformType { Move, Rotate }

	[RequireComponent(typeof(Camera))]
	public class TransformGizmo : MonoBehaviour
	{
		public static TransformGizmo instense;
		public TransformSpace space = TransformSpace.Global;
		public TransformType type = TransformType.Move;
		public float rotateSpeed = 1f;
		float m_lastPointerX;
		public Transform Target;
		public float handleRadius = 20f;
		public bool IsTransforming { get; private set; }
		Vector3 m_grabOffset;

		void Awake() { instense = this; }
		void OnDestroy() { if (instense == this) instense = null; }

		void Update()
		{
			Camera cam = GetComponent<Camera>();
			if (Input.GetKeyDown(KeyCode.W)) type = TransformType.Move;
			if (Input.GetKeyDown(KeyCode.E)) type = TransformType.Rotate;
			if (Target == null || !Input.GetMouseButton(0)) { IsTransforming = false; if (Target == null) return; }
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 s = cam.WorldToScreenPoint(Target.position);
				IsTransforming = s.z > 0 && ((Vector2)s - (Vector2)Input.mousePosition).magnitude <= handleRadius;
				if (IsTransforming) m_grabOffset = Target.position - PointerOnPlane(cam);
				m_lastPointerX = Input.mousePosition.x;
				return;
			}
			if (!IsTransforming) return;
			if (type == TransformType.Move) Target.position = PointerOnPlane(cam) + m_grabOffset;
			else
			{
				Vector3 axis = space == TransformSpace.Local ? Target.up : Vector3.up;
				Target.rotation = Quaternion.AngleAxis((Input.mousePosition.x - m_lastPointerX) * rotateSpeed, axis) * Target.rotation;
				m_lastPointerX = Input.mousePosition.x;
			}
		}

		Vector3 PointerOnPlane(Camera cam)
		{
			var plane = new Plane(-cam.transform.forward, Target.position);
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			return plane.Raycast(ray, out float enter) ? ray.GetPoint(enter) : Target.position;
		}
	}
}
