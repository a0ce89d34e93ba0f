/*
 * Keeps a static reference to the instance whose Awake ran last; the instance property returns it,
 * or logs an error and returns null when there is none or it was destroyed.
 */
using PelteVio.DrawBlue.Logic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DWallPointPlane : MonoBehaviour
    {
        public static GalbevelDraw2DWallPointPlane s_instance;
        public static GalbevelDraw2DWallPointPlane instance { get { if (!s_instance) { Debuger.LogError("error: found no instance of GalbevelDrawPlane"); return null; } return s_instance; } }
        void Awake()
        {
            s_instance = this;
        }
        private void Start()
        {
        }
    }
}
