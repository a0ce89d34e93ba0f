/*
 * After its camera renders, draws three green lines from Target's position to one unit along
 * Target's up, right and forward axes, as a flat screen overlay. Each end point is projected to
 * viewport space (0 to 1 across the screen) and drawn with GL in the matching ortho projection,
 * using the material's first pass when a material is set. OnPostRender runs only for scripts on a
 * camera, hence the required Camera; Target must be assigned.
 */
using AlleTor.Element;
using UnityEngine;
using NorreVia;

namespace AlleTor
{
    [RequireComponent(typeof( Camera))]
    public class GizmoTranslate:MonoBehaviour
    {
        Arrow arrow_x, arrow_y, arrow_z;//可以移动的三个Arrow物体，各有法线

        public Transform Target;
        public Material material;

        void OnPostRender()
        {
            if (material != null)
                material.SetPass(0);
            GL.LoadOrtho();
            GL.Begin(GL.LINES);
            GL.Color(Color.green);

            Camera mCamera = GetComponent<Camera>();
            Vector3 point1 = mCamera.WorldToViewportPoint( Target.position);
            Vector3 point2 = mCamera.WorldToViewportPoint(Target.position + Target.up);
            Vector3 point3 = mCamera.WorldToViewportPoint(Target.position + Target.right);
            Vector3 point4 = mCamera.WorldToViewportPoint(Target.position + Target.forward);
            // Drops the camera depth so each vertex sits flat in the ortho space loaded above.
            point1.z = 0;
            point2.z = 0;
            point3.z = 0;
            point4.z = 0;
            // GL.LINES takes vertices in pairs, so each pair here is one segment starting at the
            // target's origin.
            GL.Vertex(point1);//面朝上的三点
            GL.Vertex(point2);
            GL.Vertex(point1);//面朝右的三点
            GL.Vertex(point3);
            GL.Vertex(point1);//面朝前的三点
            GL.Vertex(point4);

            GL.End();
        }
    }
}
