/*
 * Keeps one persistent helper object that follows a target set through SetAutoRefaule. While a
 * target is set, each frame it draws a red outline of the target's bounds, flattened onto the
 * ground plane. When the target's position, rotation or local scale differ from the values last
 * recorded, it calls ReferenceLine.MeasureGameObject again. Clear drops the target and hides the
 * outline. The drawing and the measurement both run inside catch blocks that swallow any
 * exception.
 */
using Vectrosity;
using System.Collections.Generic;
using EvteRex;

using UnityEngine;

namespace GarlaRia
{
    public class ReferenceLineHelper : MonoBehaviour
    {
        public static SampleHouseDocument targetSamplehouse;
        public static GameObject targetGameobject = null;
        /// <summary>
        /// Runs once when the game loads, creating the sole instance under DontDestroyOnLoad so it
        /// survives scene changes.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        public static void _init()
        {
            var go = new GameObject("ReferenceLineHelper");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ReferenceLineHelper>();
        }
        public static void SetAutoRefaule(GameObject target, SampleHouseDocument samplehouse)
        {
            targetGameobject = target;
            targetSamplehouse = samplehouse;
        }
        public static void Clear()
        {
            targetGameobject = null;
            if (instance != null)
            {
                if (instance.line != null)
                {
                    instance.line.active = false;
                }
            }
        }
        private static ReferenceLineHelper instance;
        /// <summary>
        /// Transform values seen at the last measurement. They start at their defaults, and a zero
        /// quaternion never equals a real rotation, so the first frame with a target always
        /// measures.
        /// </summary>
        Vector3 oldposition;
        Quaternion oldquent;
        Vector3 oldscrall;
        VectorLine line;
        void Start()
        {
            var lst = new List<Vector3>();
            lst.Add(new Vector3());
            lst.Add(new Vector3());
             line = new VectorLine(string.Empty, lst,2);

        }
        void Update()
        {
            if (targetGameobject != null)
            {
                try
                {
                    instance.line.active = true;
                    var go = targetGameobject;
                    var bounder = go.GetBoundsIncludeChildren();
                    var center = bounder.center;
                    // Bounds corners are taken at y = 0 and the transformed corners are flattened
                    // again, so the outline lies on the ground whatever the object's height or
                    // tilt.
                    center.y = 0;
                    var xadd = bounder.size.x / 2;
                    var zadd = bounder.size.z / 2;
                    var p1 = center;
                    p1.x -= xadd;
                    p1.z -= zadd;
                    var p2 = center;
                    p2.x += xadd;
                    p2.z -= zadd;
                    var p3 = center;
                    p3.x += xadd;
                    p3.z += zadd;
                    var p4 = center;
                    p4.x -= xadd;
                    p4.z += zadd;
                    var p1_t = go.transform.TransformPoint(p1);
                    var p2_t = go.transform.TransformPoint(p2);
                    var p3_t = go.transform.TransformPoint(p3);
                    var p4_t = go.transform.TransformPoint(p4);
                    p1_t.y = 0;
                    p2_t.y = 0;
                    p3_t.y = 0;
                    p4_t.y = 0;

                    // Four pairs of points, one pair per edge, closing the rectangle back at p1_t.
                    line.points3.Clear();
                    line.points3.Add(p1_t);
                    line.points3.Add(p2_t);

                    line.points3.Add(p2_t);
                    line.points3.Add(p3_t);

                    line.points3.Add(p3_t);
                    line.points3.Add(p4_t);

                    line.points3.Add(p4_t);
                    line.points3.Add(p1_t);
                    try
                    {
                       
                        line.SetColor(new Color32(255,0,0,255));
                        line.SetWidth(2f);
               
                        line.Draw();

                    }
                    catch (System.Exception)
                    {

                    }

                    var tr = targetGameobject.transform;

                    if (tr.position != oldposition || tr.rotation != oldquent || tr.localScale != oldscrall)
                    {
                        ReferenceLine.MeasureGameObject(targetGameobject, targetSamplehouse,true);
                        oldposition = tr.position;
                        oldquent = tr.rotation;
                        oldscrall = tr.localScale;
                    }
        

                }
                catch (System.Exception)
                {

                }
            }
        }
    }
}
