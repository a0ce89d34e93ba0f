/*
 * Builds and textures the floor mesh for one floor polygon. Create instantiates the Floor_2D
 * prefab under the floor plane and passes the polygon to ReDraw. ReDraw builds the polygon into
 * the first mesh object with tiled UVs and a matching collider. If that throws, ReDraw0 draws the
 * same points into the second mesh object through PolyDrawer instead, and only one of the two
 * objects stays active. RefTexeture loads the texture named by the floor data's texture id from
 * Resources.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using System.Collections.Generic;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 单个楼层挂载组件
    /// </summary>
    public class MiaoDraw2DFloor : MonoBehaviour
    {
        DataFloor m_vFloorData;

        [SerializeField]
        GameObject m_pFloorMesh;
        [SerializeField]
        GameObject m_pFloorMesh2;

        /// <summary>
        /// A shared counter used only to name instances; ResetIndex makes names start again from
        /// Floor_2D_0.
        /// </summary>
        static int s_nIndex = 0;
        /// <summary>
        /// 重置索引
        /// </summary>
        public static void ResetIndex()
        {
            s_nIndex = 0;
        }
        /// <summary>
        /// 创建对象
        /// </summary>
        /// <returns></returns>
        public static MiaoDraw2DFloor Create(List<Vector2> szPoly)
        {
            GameObject ret = Resources.Load("Prefabs/2D/Floor_2D", typeof(GameObject)) as GameObject;
            ret = Instantiate(ret);
            ret.name = "Floor_2D_" + s_nIndex;
            s_nIndex += 1;
            // Requires a MiaoDraw2DFloorPlane to have run Awake; otherwise instance is null and
            // this line throws.
            ret.transform.SetParent(MiaoDraw2DFloorPlane.instance.transform);
            ret.transform.position = Vector3.zero;

            MiaoDraw2DFloor floor = ret.GetComponent<MiaoDraw2DFloor>();
            floor.ReDraw(szPoly);
            return floor;
        }

        public void SetFloorData(DataFloor data)
        {
            m_vFloorData = data;
            RefTexeture();
        }

        public void SetTexeture(string texId)
        {
            // Requires SetFloorData to have received a non-null DataFloor first, since the id is
            // written straight into it.
            m_vFloorData.m_sTexture = texId;
            RefTexeture();
        }

        public DataFloor GetFloorData()
        {
            return m_vFloorData;
        }

        public void ReDraw0(List<Vector2> szPoly)
        {
            // The fallback object is shown and the main one hidden before the null check, so a
            // null polygon still leaves the main mesh hidden.
            m_pFloorMesh.SetActive(false);
            m_pFloorMesh2.SetActive(true);
            if (szPoly == null)
            {
                Debug.LogError("error: poly is null");
                return;
            }
            var drawer = m_pFloorMesh2.GetComponent<PolyDrawer>();
            if (!drawer)
            {
                Debug.LogError("no find PolyDrawer");
                drawer = m_pFloorMesh2.AddComponent<PolyDrawer>();
            }
            // Reverse works in place, so the caller's list, including the one ReDraw passes down,
            // is left in reversed order.
            szPoly.Reverse();
            drawer.DrawPoly(szPoly);

            var sharedMeshCollider = m_pFloorMesh2.GetComponent<MeshCollider>();
            if (!sharedMeshCollider)
            {
                sharedMeshCollider = m_pFloorMesh2.AddComponent<MeshCollider>();
            }
            // The collider takes whatever mesh PolyDrawer left on the MeshFilter.
            sharedMeshCollider.sharedMesh = m_pFloorMesh2.GetComponent<MeshFilter>().mesh; //单纯的为模型赋予碰撞器
        }

        public void ReDraw(List<Vector2> szVertex)
        {

            try
            {

                m_pFloorMesh.SetActive(true);
                m_pFloorMesh2.SetActive(false);
                List<Point3d> szPointList = new List<Point3d>();
                for (int i = 0; i < szVertex.Count; i++)
                {
                    // Each 2D vertex maps onto the horizontal plane, with y becoming z: (2, 3)
                    // becomes (2, 0, 3).
                    szPointList.Add(new Point3d(szVertex[i].x, 0, szVertex[i].y));
                }

                Polygon3d my1 = new Polygon3d(szPointList, new Point3d(0, 1, 0));

                var geometry = new PolygonGeometry3d();
                geometry.AddPolygonFace(my1);
                geometry.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1, 1), 0, Vector3d.forward, Vector3d.right);    //贴图的描述  uv是贴图每个像素点和模型的对应关系（p94）


                var meshfileter = m_pFloorMesh.GetComponent<MeshFilter>();
                if (!meshfileter)
                {
                    meshfileter = m_pFloorMesh.AddComponent<MeshFilter>();
                }
                meshfileter.mesh = geometry.GetUnityMesh();

                var sharedMeshCollider = m_pFloorMesh.GetComponent<MeshCollider>();
                if (!sharedMeshCollider)
                {
                    sharedMeshCollider = m_pFloorMesh.AddComponent<MeshCollider>();
                }
                // The collider shares the newly assigned mesh, so it matches the drawn shape.
                sharedMeshCollider.sharedMesh = meshfileter.mesh;

            }
            catch (System.Exception ex)
            {

                Debug.LogError("error: " + ex);
                Debug.Log("Vertex Cout:" + szVertex.Count);

                // Any exception in the build above falls back to ReDraw0 with the same list.
                ReDraw0(szVertex);
            }
        }

        public void RefTexeture()
        {
            // Only the main mesh object's renderer is textured; the fallback object used by
            // ReDraw0 is not touched here.
            var mat = m_pFloorMesh.GetComponent<MeshRenderer>();
            if (!mat)
            {
                mat = m_pFloorMesh.AddComponent<MeshRenderer>();
            }

            Texture tex;
            // Missing data, a null id, or an id with no texture under Texture/Floor all fall back
            // to the default floor texture.
            if (m_vFloorData == null || m_vFloorData.m_sTexture == null)
            {
                tex = Resources.Load("Texture/Floor/默认") as Texture;
            }
            else
            {
                tex = Resources.Load("Texture/Floor/" + m_vFloorData.m_sTexture) as Texture;
                if (tex == null)
                {
                    tex = Resources.Load("Texture/Floor/默认") as Texture;
                }

            }
            mat.material.mainTexture = tex;
        }
    }
}
