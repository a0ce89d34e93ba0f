/*
 * Keeps one adsorption-point marker, built on first access from a prefab under the wall plane's
 * transform. Show places and activates it, Hide deactivates it, and Delete destroys it and clears
 * the static reference so the next access builds a new one.
 */
using UnityEngine;
using UnityEngine.UI;


namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DAdsorptionPoint : MonoBehaviour
    {
        public static MiaoDraw2DAdsorptionPoint s_instance = null;

        [SerializeField] RectTransform m_pRectTransform = null;

        public static MiaoDraw2DAdsorptionPoint instance
        {
            get
            {
                // Unity's bool test fails for null and for destroyed objects, so either case
                // rebuilds the marker.
                if (s_instance)
                {
                    return s_instance;
                }

                GameObject pMesh = Resources.Load("Prefabs/2D/AdsorptionPoint", typeof(GameObject)) as GameObject;
                pMesh = GameObject.Instantiate(pMesh);
                pMesh.transform.SetParent(MiaoDraw2DPlane_Wall.instance.transform);
                pMesh.transform.localScale = Vector3.one;

                s_instance = pMesh.GetComponent<MiaoDraw2DAdsorptionPoint>();
                // If the prefab lacks this component, null is returned and later calls will fail.
                if (!s_instance)
                {
                    Debuger.LogError("error: 丢失脚本");
                }
                return s_instance;
            }
        }

        public void Show(Vector2 pos)
        {
            // This sets the world position, so pos must be given in world space.
            m_pRectTransform.position = pos;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Delete()
        {
            // Destroy only takes effect at the end of the frame, so clearing the reference first
            // stops instance from returning this object in the meantime.
            s_instance = null;
            GameObject.Destroy(gameObject);
        }
    }
}
