/*
 * Places a dimension label beside a wall in the screenshot view: two lines and a text with the
 * wall length, laid parallel to the wall. Create instantiates the Wall_show prefab under the shots
 * canvas panel. ShowWall positions, sizes and rotates the label from the wall's points and the
 * screenshot camera, and Delete destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.Math;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.UI
{
    public class UIShotsWallShowSize : MonoBehaviour
    {
        GalbevelDraw2DWall m_pWall;
        [SerializeField]
        private RectTransform m_pRectTrans;
        [SerializeField]
        private RectTransform m_pRectLeftLine;
        [SerializeField]
        private RectTransform m_pRectRightLine;
        [SerializeField]
        private Text m_pTextShowSize;


        public static UIShotsWallShowSize Create()
        {
            GameObject wallShow = Resources.Load("Prefabs/UI/Wall_show", typeof(GameObject)) as GameObject;
            wallShow = GameObject.Instantiate(wallShow) as GameObject;
            wallShow.name = "Wall_size";
            wallShow.transform.SetParent(UIShotsCanvas.instane.PanleWallSize.transform);
            wallShow.transform.localScale = Vector3.one;

            UIShotsWallShowSize script = wallShow.GetComponent<UIShotsWallShowSize>();
            // A prefab without this component is destroyed and null is returned, so callers must
            // check the result.
            if (script != null)
            {
                return script;
            }
            GameObject.Destroy(wallShow);

            return null;
        }
        public void ShowWall(GalbevelDraw2DWall wall)
        {
            this.m_pWall = wall;
            Vector2[] szDot = wall.GetPoint();

            Vector2 vec1;
            Vector2 vec2;
            // Endpoints are ordered by x, then by y when x is equal, so vec2 - vec1 never points
            // left and the label angle stays within -90 to 90 degrees.
            if (szDot[0].x < szDot[1].x)
            {
                vec1 = szDot[0];
                vec2 = szDot[1];
            }
            else if (szDot[0].x > szDot[1].x)
            {
                vec1 = szDot[1];
                vec2 = szDot[0];
            }
            else if (szDot[0].y < szDot[1].y)
            {
                vec1 = szDot[0];
                vec2 = szDot[1];

            }
            else if (szDot[0].y > szDot[1].y)
            {
                vec1 = szDot[1];
                vec2 = szDot[0];
            }
            else
            {
                Debug.LogError("error:显示长度为0");
                return;
            }
            // Start from the wall position, moved half the thickness along the perpendicular.
            Vector3 v = wall.GetPostion() + (Vector3)MiaoMathVector.GetVectorVertical(vec2 - vec1) * wall.GetThickness() * 0.5f;
            Camera cam = GalbevelDraw2DCameraScreenshots.instance.CamerShots;
            if (!cam)
            {
                Debug.LogError("error: no find camera of Screenshots");
                return;
            }
            // Screen coordinates are shifted to be measured from the screen centre, then moved 8
            // more pixels outward.
            v = cam.WorldToScreenPoint(v) - new Vector3(Screen.width / 2, Screen.height / 2, 0) + (Vector3)MiaoMathVector.GetVectorVertical(vec2 - vec1) * 8;
            this.m_pRectTrans.anchoredPosition = v;
            // Orthographic size is half the view height in world units, so a 3 unit wall with size
            // 5 on a 1080 pixel screen spans 3 / 5 * 540 = 324 pixels, and each side line gets
            // (324 - 40) / 2 = 142.
            float length = (wall.GetLength() / cam.orthographicSize * Screen.height / 2);
            this.m_pRectTrans.sizeDelta = new Vector2(length, 8);
            this.m_pRectLeftLine.sizeDelta = new Vector2((length - 40) / 2, 1);
            this.m_pRectRightLine.sizeDelta = new Vector2((length - 40) / 2, 1);
            Vector2 vec = vec2 - vec1;
            float arc = 0;
            if (vec.x == 0)
            {
                arc = 90;
            }
            else
            {
                arc = Mathf.Atan(vec.y / vec.x) / Mathf.PI * 180;
            }

            m_pRectTrans.transform.rotation = Quaternion.Euler(0, 0, arc);
            // The length is shown multiplied by 1000 with no decimals, so 3.2 shows as 3200.
            m_pTextShowSize.text = (wall.GetLength() * 1000).ToString("F0");
        }
        public void Delete()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
