/*
 * Draws a dimension line for four points. The list overload checks for exactly four, sorts them
 * with SortPoint and forwards them to the shared instance. The vector overload turns and sizes
 * m_pTransParent along p0→p3, then places the points, half-lines and labels along its x axis at
 * each point's distance from p0 times 1000. It writes the three segment lengths in millimetres.
 * HideUI hides the tool by setting its scale to zero, and the next ShowSize restores the 0.001
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PelteVio.DrawBlue
{
    public class GalbevelDrawToolShowSize : MonoBehaviour
    {

        static GalbevelDrawToolShowSize s_instance;

        [SerializeField]
        RectTransform m_pLineA0;
        [SerializeField]
        RectTransform m_pLineA1;
        [SerializeField]
        RectTransform m_pLineB0;
        [SerializeField]
        RectTransform m_pLineB1;
        [SerializeField]
        RectTransform m_pLineC0;
        [SerializeField]
        RectTransform m_pLineC1;
        [SerializeField]
        RectTransform m_pPointA;
        [SerializeField]
        RectTransform m_pPointB;
        [SerializeField]
        RectTransform m_pPointC;
        [SerializeField]
        RectTransform m_pPointD;
        [SerializeField]
        RectTransform m_pTextBKA;
        [SerializeField]
        RectTransform m_pTextBKB;
        [SerializeField]
        RectTransform m_pTextBKC;

        [SerializeField]
        UnityEngine.UI.Text m_pTextA;
        [SerializeField]
        UnityEngine.UI.Text m_pTextB;
        [SerializeField]
        UnityEngine.UI.Text m_pTextC;

        [SerializeField]
        RectTransform m_pTransParent;

        [SerializeField]
        RectTransform m_pTransShow;


        public static GalbevelDrawToolShowSize instance
        {
            get
            {
                if (!s_instance)
                {
                    s_instance = Create();
                }
                return s_instance;
            }
        }

        static GalbevelDrawToolShowSize Create()
        {
            GameObject objRes = Resources.Load("Prefabs/Tool/Tool_ShowSize", typeof(GameObject)) as GameObject;
            objRes = Instantiate(objRes);
            objRes.name = "ShowSize";
            objRes.transform.SetParent(MiaoDraw2DRoomPlane.instance.transform);
            // Every ShowSize call replaces this scale with 0.001.
            objRes.transform.localScale = Vector3.one;

            GalbevelDrawToolShowSize script = objRes.GetComponent<GalbevelDrawToolShowSize>();
            // A missing component is only logged, and null is returned.
            if (!script)
            {
                Debug.LogError("error: no find script");
            }
            return script;
        }

        void Start()
        {

        }

        public void ShowSize(List<GalbevelDraw2DBasePoint> szPoint)
        {
            // Any other count is logged, and nothing is drawn or hidden.
            if (szPoint.Count != 4)
            {
                Debug.LogError("error: 传入数据错误");
                return;
            }

            // Sort reorders the caller's list in place.
            szPoint.Sort(new GalbevelDraw2DBasePoint.SortPoint());

            // This forwards to the shared instance, which need not be this object.
            instance.ShowSize(szPoint[0].GetPostion(), szPoint[1].GetPostion(), szPoint[2].GetPostion(), szPoint[3].GetPostion());
        }

        public void ShowSize(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float offset = 0.2f)
        {
            transform.localScale = Vector3.one * 0.001f;

            (m_pTransParent).position = (p0 + p3) / 2;
            (m_pTransShow).anchoredPosition = new Vector2(0, -offset * 1000);

            // This is the direction of p0→p3 in degrees. Atan covers only -90 to 90, so B < 0 adds
            // 180, and a vertical run gives 90 or 270. Example: p0 (0, 0) and p3 (-1, 1) give
            // Atan(-1) = -45, plus 180 = 135. When p0 and p3 coincide there is no direction, so
            // the tool is hidden.
            float A = p3.y - p0.y;
            float B = p3.x - p0.x;

            float agl = 0;
            if (B == 0)
            {
                if (A > 0)
                {
                    agl = 90;
                }
                else if (A < 0)
                {
                    agl = 270;
                }
                else
                {
                    Debug.LogError("error:");
                    HideUI();
                    return;
                }
            }
            else
            {
                agl = Mathf.Atan(A / B) / Mathf.PI * 180;

                if (B < 0)
                {
                    agl += 180;
                }

            }

            (m_pTransParent).rotation = Quaternion.Euler(0, 0, agl);

            (m_pTransParent).sizeDelta = new Vector2((p3 - p0).magnitude * 1000, 100);


            (m_pLineA0).sizeDelta = (m_pLineA1).sizeDelta = new Vector2(((p1 - p0).magnitude * 1000 - 500) / 2, 8);

            (m_pPointB).anchoredPosition =  (m_pLineA1).anchoredPosition = (m_pLineB0).anchoredPosition = new Vector2((p1 - p0).magnitude * 1000, 0);

            (m_pLineB1).sizeDelta = (m_pLineB0).sizeDelta = new Vector2(((p2 - p1).magnitude * 1000 - 500) / 2, 8);

            (m_pPointC).anchoredPosition = (m_pLineB1).anchoredPosition = (m_pLineC0).anchoredPosition = new Vector2((p2 - p0).magnitude * 1000, 0);

            (m_pLineC1).sizeDelta = (m_pLineC0).sizeDelta = new Vector2(((p3 - p2).magnitude * 1000 - 500) / 2, 8);

            (m_pTextBKA).anchoredPosition = new Vector2((p1 - p0).magnitude / 2 * 1000, 0);
            (m_pTextBKB).anchoredPosition = new Vector2(((p2 + p1) / 2 - p0).magnitude * 1000, 0);
            (m_pTextBKC).anchoredPosition = new Vector2(((p3 + p2) / 2 - p0).magnitude * 1000, 0);

            // Lengths treat one world unit as a metre and round to whole millimetres, so 0.8537
            // units shows 854mm. Each segment's two half-lines are (length × 1000 - 500) / 2 long,
            // leaving a 500-unit gap for its label. A 2-unit segment therefore gets two 750-unit
            // lines.
            m_pTextA.text = ((p1 - p0).magnitude * 1000).ToString("F0") + "mm";
            m_pTextB.text = ((p2 - p1).magnitude * 1000).ToString("F0") + "mm";
            m_pTextC.text = ((p3 - p2).magnitude * 1000).ToString("F0") + "mm";

        }

        public void HideUI(object _obj=null)
        {
            // A zero scale hides the object while leaving it active. The unused object parameter
            // gives the method the same shape as object-taking handlers like HideThis.
            transform.localScale = Vector2.zero;
        }

        void OnDestroy()
        {
            s_instance = null;
        }
    }
}
