/*
 * Keeps one ruler line as a lazily built singleton under the ruler plane and fits it between two
 * points. DrawLine stores the points, then centers, stretches and turns the rect the same way the
 * measurement line does. GetLen returns the stored distance in canvas units, and
 * MiaoDrawToolRuler.SetRuler divides the user's length by it. Delete destroys the object and
 * clears the static so a later access builds a fresh line.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
    public class MiaoDrawToolRulerLine : MonoBehaviour
    {
        public RectTransform m_pRectTransform;
        private Vector2 m_vFrom, m_vTo;
       
        public static MiaoDrawToolRulerLine instance
        {
            get { if (!s_instance)s_instance = Create(); return s_instance; }
        }
        private static MiaoDrawToolRulerLine s_instance = null;

        private static MiaoDrawToolRulerLine Create()
        {
            GameObject prefab = Resources.Load("Prefabs/Tool/RulerLine_2D", typeof(GameObject)) as GameObject;
            GameObject lineObj = Instantiate(prefab);
            lineObj.name = "Ruler";
            
            // The ruler plane must already be awake, since its instance getter returns null
            // otherwise and this line then fails.
            lineObj.transform.SetParent(MiaoDrawToolPlane_Ruler.instance.transform);
            // This starting square size lasts only until the first DrawLine, which replaces
            // sizeDelta.
            lineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(MiaoDraw2DConfig.s_wallDefThickness, MiaoDraw2DConfig.s_wallDefThickness);
            lineObj.transform.localScale = Vector3.one;
            MiaoDrawToolRulerLine ret = lineObj.GetComponent<MiaoDrawToolRulerLine>();
            if (!ret)
            {
                Debug.LogError("error: no find script");
            }
            return ret;
        }

        public void DrawLine(Vector2 p1, Vector2 p2)
        {
            m_vFrom = p1;
            m_vTo = p2;
            RectTransform trans = (RectTransform)GetComponent<RectTransform>();
            if (!trans)
            {
                Debuger.LogError("error: no find rectTransfrom");
                return;
            }
            Vector3 pos = (p1 + p2) * 0.5f;
            trans.anchoredPosition3D = pos;
            // For points (0,0) and (3,4) the rect is centered at (1.5,2), 5 wide and 0.01 high,
            // and turned by Atan(4/3), about 53.13 degrees.
            trans.sizeDelta = new Vector2((p2 - p1).magnitude, 0.01f);

            pos = p2 - p1;
            if (pos.y == 0)
            {
                GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, Mathf.Atan(pos.y / pos.x) / Mathf.PI * 180);
            }
        }
        public float GetLen()
        {
            // The distance comes from the stored points, not from the rect or its scale, so the
            // (3,4) example returns 5.
            return (m_vTo - m_vFrom).magnitude;
        }
        public void Delete()
        {
            Destroy(gameObject);
            s_instance = null;
        }
    }
}
