/*
 * Keeps one static reference to the structural plane in the scene, set in Awake. Drag code uses it
 * as the parent for moved structural items, and the getter logs an error and returns null while no
 * instance has been set.
 */
using UnityEngine;
namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DStructuralPlane : MonoBehaviour
    {
        public static GalbevelDraw2DStructuralPlane s_instance;

        public static GalbevelDraw2DStructuralPlane instance
        {
            get
            {

                if (!s_instance)
                {

                    Debuger.LogError("error: found no instance of GalbevelDrawPlane");
                    return null;
                }
                return s_instance;
            }

        }
        // Use this for initialization
        void Awake()
        {
            // Each Awake overwrites the reference, so with several planes the last one to wake is
            // used.
            s_instance = this;
        }

        void Start()
        {

        }
    }
}
