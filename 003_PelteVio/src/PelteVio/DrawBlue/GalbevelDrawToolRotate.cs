/*
 * Drives an on-canvas transform frame for one 2D object. Init lays out eight scale handles at the
 * corners and edge midpoints of a rotated rectangle, a rotate handle off one edge, and the edge
 * and rotate lines. Handle scripts then call Rotate, MovePoint or Move, and each publishes the
 * frame's world position, size and z angle through ToolRotateEvent. Sizes stay in world units and
 * are multiplied by 1000 for sizeDelta, matching the 1/1000 scale given to the prefab. Hide
 * deactivates the frame and drops every subscriber of both events, so listeners must subscribe
 * again after each Hide.
 */
using System;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class GalbevelDrawToolRotate : MonoBehaviour
    {

        public static GalbevelDrawToolRotate s_instance;

        /// <summary>
        /// Init puts LT, LB, RT and RB at the corners pos ± H ± W, LM and RM at pos ± H, and TM and
        /// BM at pos ± W.
        /// </summary>
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pLT;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pLM;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pLB;

        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pRT;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pRM;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pRB;

        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pTM;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pBM;

        /// <summary>
        /// SetRotationPoint overwrites m_pRotM with either m_pTM or m_pBM, so its serialized value
        /// only matters until that method first runs.
        /// </summary>
        [SerializeField]
        GalbevelDrawToolRotateChildRotateBtn m_pRot;
        [SerializeField]
        GalbevelDrawToolRotateChildScaleBtn m_pRotM;

        [SerializeField]
        RectTransform m_pLineT;
        [SerializeField]
        RectTransform m_pLineR;
        [SerializeField]
        RectTransform m_pLineB;
        [SerializeField]
        RectTransform m_pLineL;
        [SerializeField]
        RectTransform m_pLineRotate;

        [SerializeField]
        RectTransform m_pPointPlane;
        [SerializeField]
        RectTransform m_pRotatePlane;

        [SerializeField]
        RectTransform m_pLineAdsorption;

        Vector2 m_vSize;

        GameObject m_pRotateObj;

        /// <summary>
        /// GalbevelDrawToolRotateChildMove reads this on a click to open the editor menu, and does
        /// nothing when it is null.
        /// </summary>
        public GalbevelDraw2DStructural EditObj;

        public delegate void ToolRotateEventHandler(ToolRotateEventArgs e);

        /// <summary>
        /// Rotate, Move and MovePoint raise this with the rotate plane's world position, m_vSize
        /// and its z euler angle in degrees.
        /// </summary>
        public event ToolRotateEventHandler ToolRotateEvent;


        public delegate void ToolRotateChagEventHandler();
        public event ToolRotateChagEventHandler ToolRotateChagEvent;

        public class ToolRotateEventArgs : EventArgs
        {
            public readonly Vector2 pos;
            public readonly Vector2 size;
            public readonly float rotate;

            public ToolRotateEventArgs(Vector2 pos, Vector2 size, float rot)
            {

                this.pos = pos;
                this.size = size;
                this.rotate = rot;
            }
        }

        public static GalbevelDrawToolRotate instance
        {
            get
            {
                if (!s_instance)
                {
                    GameObject objRes = Resources.Load("Prefabs/Tool/Panel_ToolsRotate", typeof(GameObject)) as GameObject;
                    objRes = Instantiate(objRes);

                    objRes.transform.SetParent(MiaoDraw2DRoomPlane.instance.transform);
                    objRes.transform.localScale = Vector3.one / 1000;

                    s_instance = objRes.GetComponent<GalbevelDrawToolRotate>();
                }
                return s_instance;
            }
        }

        void Awake()
        {
            s_instance = this;
        }


        void OnEnable()
        {
            Register();
        }

        void OnDisable()
        {
            Unregister();
        }

	    private void OnDestroy()
	    {
	        s_instance = null;
        }

        public void Unregister()
        {
            PelteVio.UnregisterEvent("ClosePopUIForm", HideThis);
        }

        public void Register()
        {
            PelteVio.RegisterEvent("ClosePopUIForm", HideThis);
            
        }

        void HideThis(object _obj)
        {
            Debug.Log("===================Hide Rotate Element!");
            Hide();
        }

        /// <summary>Frames a rectangular pillar: its position, length x width and rotation (the overload
        /// its editors call; missing from the tree).</summary>
        public void Init(GalbevelDraw2DStructural structural)
        {
            DataStructural data = structural.GetData();
            Init(data.GetPostion(), data.GetRectSize(), data.m_fRotate);
        }

        public void Init(Vector2 pos, Vector2 size, float angle)
        {
            m_vSize = size;

            (m_pRotatePlane).sizeDelta = size * 1000;
            (m_pRotatePlane).transform.position = pos;

            (m_pRotatePlane).transform.eulerAngles = new Vector3(0, 0, angle);
            (m_pPointPlane).transform.eulerAngles = new Vector3(0, 0, angle);

            // H is half the length along the angle's direction, and W is half the width along that
            // direction turned 90 degrees clockwise. Example: angle 0 and size (2, 1) give H = (1,
            // 0) and W = (0, -0.5), so TM = pos - W lands above the center and LT = pos + (-1,
            // 0.5).
            angle *= Mathf.Deg2Rad;
            float x = Mathf.Cos(angle);
            float y = Mathf.Sin(angle);

            Vector2 H = new Vector2(x, y).normalized * size.x / 2;

            angle -= Mathf.PI / 2;
            x = Mathf.Cos(angle);
            y = Mathf.Sin(angle);

            Vector2 W = new Vector2(x, y).normalized * size.y / 2;

            m_pLT.SetPostion(pos - H - W);
            m_pLM.SetPostion(pos - H);
            m_pLB.SetPostion(pos - H + W);

            m_pRT.SetPostion(pos + H - W);
            m_pRM.SetPostion(pos + H);
            m_pRB.SetPostion(pos + H + W);

            m_pTM.SetPostion(pos - W);
            m_pBM.SetPostion(pos + W);

            // SetRotationPoint must run first, because SetaAllLine draws the rotate line from
            // m_pRotM to m_pRot.
            SetRotationPoint();
            SetaAllLine();
        }

        public void Hide()
        {

            if (gameObject)
            {
                gameObject.SetActive(false);
            }
            ToolRotateEvent = null;
            ToolRotateChagEvent = null;
        }

        public void Chag()
        {
            if (ToolRotateChagEvent != null)
            {
                ToolRotateChagEvent();
            }
        }

        public void ResetRotate()
        {
            SetRotationPoint();

            SetLine(m_pLineRotate, m_pRotM.GetPostion(), m_pRot.GetPostion());
            m_pLineAdsorption.gameObject.SetActive(false);
        }

        public void Rotate(Vector2 rotPos)
        {
            // This is the pointer's angle as seen from the rotate plane's center. Atan only covers
            // -90 to 90 degrees, so the x < 0 cases add 180 to reach the left half-plane.
            Vector2 dir = rotPos - (Vector2)(m_pRotatePlane).position;
            float agl;

            if (dir.x == 0 && dir.y > 0)
            {
                agl = Mathf.PI / 2;
            }
            else if (dir.x == 0 && dir.y < 0)
            {
                agl = -Mathf.PI / 2;
            }
            else
            {
                agl = Mathf.Atan(dir.y / dir.x);

                if (dir.y > 0 && dir.x < 0)
                {
                    agl += Mathf.PI;
                }
                else if (dir.y < 0 && dir.x < 0)
                {
                    agl += Mathf.PI;
                }
            }

            // Adding 90 degrees makes a pointer straight below the center read 0, which matches
            // the rotate handle that SetRotationPoint hangs along -up. A pointer straight above
            // reads 180.
            agl += Mathf.PI / 2;

            agl = agl * 180 / Mathf.PI;


            // The angle snaps to a multiple of 45 when the truncated value is within 8 degrees of
            // it, and the guide line is shown at that angle. Examples: 50.7 gives 50 % 45 = 5, so
            // it snaps to 45; 83.2 gives 38, so it snaps to 90; 60 gives 15 and stays 60.
            int init = (int)agl;

            if (init % 45 < 8)
            {
                agl = (init / 45) * 45;


                m_pLineAdsorption.gameObject.SetActive(true);
                m_pLineAdsorption.eulerAngles = new Vector3(0, 0, agl);

                m_pLineAdsorption.sizeDelta = new Vector2((m_vSize.x + 0.5f) * 1000 / 15, 10);

            }
            else if (init % 45 > 37)
            {
                agl = (init / 45 + 1) * 45;

                m_pLineAdsorption.gameObject.SetActive(true);
                m_pLineAdsorption.eulerAngles = new Vector3(0, 0, agl);

                m_pLineAdsorption.sizeDelta = new Vector2((m_vSize.x + 0.5f) * 1000 / 15, 10);

            }
            else
            {
                m_pLineAdsorption.gameObject.SetActive(false);
            }

            // GetComponentsInChildren returns m_pPointPlane itself first, so both loops start at
            // 1. Handles not named Image move under the rotate plane, turn with it, then return to
            // the point plane, which now has the same angle. SetParent keeps world positions, so
            // the handles rotate about the frame's center.
            RectTransform[] child = m_pPointPlane.GetComponentsInChildren<RectTransform>();

            for (int i = 1; i < child.Length; i++)
            {
                if (child[i].name == "Image")
                {
                    continue;
                }

                child[i].transform.SetParent(m_pRotatePlane);
            }

            m_pRotatePlane.transform.eulerAngles = m_pPointPlane.transform.eulerAngles = new Vector3(0, 0, agl);
            for (int i = 1; i < child.Length; i++)
            {
                if (child[i].name == "Image")
                {
                    continue;
                }
                child[i].transform.SetParent(m_pPointPlane);
            }

            SetLine(m_pLineRotate, m_pRotM.GetPostion(), m_pRot.GetPostion());

            if (ToolRotateEvent != null)
            {
                ToolRotateEvent(new ToolRotateEventArgs(m_pRotatePlane.transform.position, m_vSize, m_pRotatePlane.transform.eulerAngles.z));
            }

        }

        public void Move()
        {
            if (ToolRotateEvent != null)
            {
                ToolRotateEvent(new ToolRotateEventArgs(m_pRotatePlane.transform.position, m_vSize, m_pRotatePlane.transform.eulerAngles.z));
            }
        }

        public void MovePoint(Vector2 leftRight, Vector2 upDown, int bit)
        {

            // The bit flags choose which sides move and can be combined for a corner: 1 moves the
            // B handles by upDown, 2 the R handles by leftRight, 4 the T handles by upDown, and 8
            // the L handles by leftRight. The mid-edge handles on the adjacent sides move half as
            // far, so they stay centered.
            if ((bit & 1) != 0)
            {
                m_pLB.Move(upDown);
                m_pRB.Move(upDown);
                m_pBM.Move(upDown);

                m_pLM.Move(upDown / 2);
                m_pRM.Move(upDown / 2);

            }

            if ((bit & 2) != 0)
            {
                m_pRT.Move(leftRight);
                m_pRB.Move(leftRight);
                m_pRM.Move(leftRight);

                m_pTM.Move(leftRight / 2);
                m_pBM.Move(leftRight / 2);
            }

            if ((bit & 4) != 0)
            {
                m_pLT.Move(upDown);
                m_pRT.Move(upDown);
                m_pTM.Move(upDown);

                m_pLM.Move(upDown / 2);
                m_pRM.Move(upDown / 2);
            }



            if ((bit & 8) != 0)
            {

                m_pLT.Move(leftRight);
                m_pLB.Move(leftRight);
                m_pLM.Move(leftRight);

                m_pTM.Move(leftRight / 2);
                m_pBM.Move(leftRight / 2);

            }



            // Size and center are rebuilt from the handles. Example: with an unrotated 2 by 1
            // frame, bit 2 and leftRight (0.2, 0) move RT, RB and RM by 0.2 and TM, BM by 0.1,
            // giving size.x 2.2 and a center shifted 0.1 to the right.
            m_vSize.x = (m_pLB.GetPostion() - m_pRB.GetPostion()).magnitude;
            m_vSize.y = (m_pTM.GetPostion() - m_pBM.GetPostion()).magnitude;


            m_pRotatePlane.sizeDelta = m_vSize * 1000;
            m_pRotatePlane.position = (m_pLT.GetPostion() + m_pRB.GetPostion()) / 2;

            SetRotationPoint();
            SetaAllLine();

            if (ToolRotateEvent != null)
            {
                ToolRotateEvent(new ToolRotateEventArgs(m_pRotatePlane.transform.position, m_vSize, m_pRotatePlane.transform.eulerAngles.z));
            }
        }

        void SetRotationPoint()
        {
            // This picks whichever of TM and BM is not on the plane's +up side, testing whether
            // the direction is within 0.1 of up. The rotate handle then sits 0.5 world units past
            // it along -up.
            if (((m_pTM.transform.position - m_pRotatePlane.transform.position).normalized - m_pRotatePlane.transform.up).magnitude < 0.1f)
            {
                m_pRotM = m_pBM;
            }
            else
            {
                m_pRotM = m_pTM;
            }

            m_pRot.SetPostion(m_pRotM.transform.position - m_pRotatePlane.up * 0.5f);
        }

        void SetaAllLine()
        {
            SetLine(m_pLineT, m_pLT.GetPostion(), m_pRT.GetPostion());
            SetLine(m_pLineR, m_pRT.GetPostion(), m_pRB.GetPostion());
            SetLine(m_pLineB, m_pLB.GetPostion(), m_pRB.GetPostion());
            SetLine(m_pLineL, m_pLT.GetPostion(), m_pLB.GetPostion());
            SetLine(m_pLineRotate, m_pRotM.GetPostion(), m_pRot.GetPostion());
        }

        void SetLine(RectTransform rect, Vector2 from, Vector2 to)
        {
            // The -90 turns the rect's local y axis, which carries the 1000-scaled length, onto
            // from→to. A vertical segment (dir.x == 0) keeps angle 0 and is already vertical. Atan
            // loses the direction's sign, which makes no difference for a symmetric line.
            Vector2 dir = to - from;
            float agl = 0;

            if (dir.x != 0)
            {
                agl = Mathf.Atan(dir.y / dir.x) / Mathf.PI * 180 - 90;
            }


            rect.position = (from + to) / 2;
            rect.rotation = Quaternion.Euler(0, 0, agl);
            rect.sizeDelta = new Vector2(10, (to - from).magnitude * 1000);
        }


    }
}
