/*
 * Helpers that put a HighlightingEffect on cameras and a HighlightableObject on game objects. Both
 * go through GetOrAddComponent, so calling them again reuses the existing component instead of
 * adding another.
 */
using UnityEngine;
using NorreVia;
using UnityEngine.EventSystems;

namespace SolraVik
{
    public static class EffectManager
    {
        /// <summary>
        /// 当前Camera扫描显示轮廓 只处理当前相机/Camera.current
        /// </summary>
        public static void ShowOutLineEffect()
        {
            // Camera.current is set only while a camera renders, so outside rendering the main
            // camera is usually taken; with neither, nothing is added.
            Camera camera = Camera.current != null ? Camera.current : Camera.main;
            if (camera == null)
            {
                return;
            }

            var effect = camera.gameObject.GetOrAddComponent<HighlightingEffect>();
        }

        public static void ShowOutLineEffect(this Camera camera)
        {
            var effect = camera.gameObject.GetOrAddComponent<HighlightingEffect>();
        }

        /// <summary>
        /// 所有相机扫描显示轮廓
        /// </summary>
        public static void ShowOutLineEffect_AllCamera()
        {
            // Camera.allCameras lists only cameras enabled at call time; cameras enabled later get
            // no effect from this call.
            foreach (var camera in Camera.allCameras)
            {
                ShowOutLineEffect(camera);
            }
        }

        /// <summary>
        /// 为游戏物体添加轮廓
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="color"></param>
        public static void AddOutLineEffect(this GameObject obj, Color color)
        {
            var ho = obj.GetOrAddComponent<HighlightableObject>();
            ho.OnParams(color);
            ho.On();
            ho.ConstantOn(color);
        }

        /// <summary>
        /// 移除游戏物体的轮廓
        /// </summary>
        /// <param name="obj"></param>
        public static void RemoveOutLineEffect(this GameObject obj)
        {
            var ho = obj.GetComponent<HighlightableObject>();
            if (ho != null)
            {
                // Objects without the component are skipped; Off leaves the component attached, so
                // a later AddOutLineEffect reuses it.
                ho.Off();
            }
        }
    }
}
