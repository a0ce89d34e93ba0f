/*
 * Edits the middle point of a wall's three-point curve through a panel with a draggable handle and
 * two guide lines, one from the start point to the handle and one from the handle to the end
 * point. Init copies the three points from the wall and draws them. While the handle is dragged it
 * calls ReDraw at each step, which writes the new middle point back to the wall and redraws. The
 * panel hides itself when the ClosePopUIForm event is raised, and it listens for that event only
 * while enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using PelteVio;

namespace PelteVio.DrawBlue
{
    public class MiaoDrawTool2DWallBezier : MonoBehaviour
    {
        [SerializeField]
        private MiaoDrawTool2DWallBezierPoint m_pBezier1Point;
        [SerializeField]
        private MiaoDrawToolLine m_pLineStrt,m_pLineEnd;

        private GalbevelDraw2DWall m_pEditorWall;

        private Vector2 m_vBezier1Point;
        private Vector2 m_vStartPoint, m_vEndPoint;

        public static MiaoDrawTool2DWallBezier s_instance;

        public static MiaoDrawTool2DWallBezier instance
        {
            get
            {
                if (!s_instance)
                {
                    // When no panel exists yet, one is built from the prefab and placed under the
                    // room plane. Awake already sets s_instance during Instantiate, so the
                    // GetComponent assignment reaches the same component.
                    GameObject _prefab = Resources.Load("Prefabs/Tool/WallEditorBezierPanel", typeof(GameObject)) as GameObject;
                    _prefab = Instantiate(_prefab);

                    _prefab.transform.SetParent(MiaoDraw2DRoomPlane.instance.transform);
                    // The panel is shrunk by a factor of 1000 relative to the room plane, so 1000
                    // of its local units span one unit of the plane.
                    _prefab.transform.localScale = Vector3.one / 1000f;
                    s_instance = _prefab.GetComponent<MiaoDrawTool2DWallBezier>();
                }
                return s_instance;
            }
        }
        private void Awake()
        {

            s_instance = this;
        }
        private void OnEnable()
        {
            Register();
        }
        private void OnDisable()
        {
            Unregister();
        }

        private void OnDestroy()
        {
            s_instance = null;
        }
        private void Unregister()
        {
            PelteVio.UnregisterEvent("ClosePopUIForm", HideThis);
        }
        private void Register()
        {
            PelteVio.RegisterEvent("ClosePopUIForm", HideThis);
        }
        public void HideThis(object _obj)
        {
            gameObject.SetActive(false);
        }
        

        public void Init(GalbevelDraw2DWall wall)
        {
            // Activating first runs OnEnable, so the close event is registered before the panel is
            // used. GetBezier1Point must return at least three points, read as start, middle and
            // end, or the indexing below throws.
            gameObject.SetActive(true);
            m_pEditorWall = wall;

            List<Vector2> _bezierPoint = wall.GetBezier1Point();
            m_vStartPoint = _bezierPoint[0];
            m_vBezier1Point = _bezierPoint[1];
            m_vEndPoint = _bezierPoint[2];
            
            InitUI();
        }

        public void ReDraw(Vector2 pos)
        {
            // Only the middle point changes; start and end keep the values taken in Init. Init
            // must have run first so that the wall reference is set.
            m_vBezier1Point = pos;
            m_pEditorWall.SetBeszier1Point(pos);
            InitUI();
        }
        private void InitUI()
        {
            // InitPos moves the handle without calling back into ReDraw, which keeps the ReDraw,
            // InitUI, InitPos chain from looping.
            m_pBezier1Point.InitPos(m_vBezier1Point);
            m_pLineStrt.SetLine(m_vStartPoint, m_vBezier1Point);
            m_pLineEnd.SetLine(m_vBezier1Point, m_vEndPoint);
        }
    }
}
