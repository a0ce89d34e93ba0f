/*
 * Floating room label. Create instantiates the Room_Info prefab under the screenshot canvas's room
 * panel. ShowRoom places the label at the room's vertex average, projected through the screenshot
 * camera, and fills in the room name and area. Delete destroys the label's GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
namespace PelteVio.DrawBlue.UI
{
    public class UIRoomShow : MonoBehaviour
    {
        private GalbevelDraw2DWall m_pWall;
        [SerializeField] RectTransform m_pRectTrans;
        [SerializeField]
        Text m_pTextShowName;
        [SerializeField]
        Text m_pTextShowSize;


        /// <summary>
        /// 创建一个文本框
        /// </summary>
        /// <returns>The create.</returns>
        public static UIRoomShow Create()
        {
            GameObject objLoad = Resources.Load("Prefabs/UI/Room_Info", typeof(GameObject)) as GameObject;
            objLoad = GameObject.Instantiate(objLoad);
            objLoad.name = "Room_Info";
            // The parent comes from UIShotsCanvas.instane, so that canvas must have run its Awake
            // first.
            objLoad.transform.SetParent(UIShotsCanvas.instane.PanleShowRoomInfo.transform);
            objLoad.transform.localScale = Vector3.one;
            UIRoomShow uiSortPlane = objLoad.GetComponent<UIRoomShow>();
            // If the prefab carries no UIRoomShow, the new copy is destroyed and null is returned.
            if (uiSortPlane != null)
            {
                return uiSortPlane;
            }
            else
            {
                GameObject.Destroy(objLoad);
                return null;
            }
        }

        /// <summary>
        /// 根据房间的位置显示
        /// </summary>
        /// <param name="room">Room.</param>
        public void ShowRoom(MiaoDraw2DRoom room)
        {
            MiaoDraw2DRoomData data = room.GetRoomData();
            List<Vector2> listPos = data.GetListPointPostion();
            Vector2 centerPos = Vector2.zero;
            for (int index = 0; index < listPos.Count; index++)
            {
                centerPos += listPos[index];
            }
            // The centre is the plain average of the vertices: (0,0), (4,0), (4,2), (0,2) gives
            // (2,1). With an empty list this is a 0/0 float division, giving NaN.
            centerPos = centerPos / listPos.Count;
            Camera cam = GalbevelDraw2DCameraScreenshots.instance.CamerShots;
            if (!cam)
            {
                Debug.LogError("error: no find camera of Screenshots");
                return;
            }
            // Shifting by half the screen makes the position relative to the screen centre; on
            // 1920x1080, screen point (960,540) becomes (0,0). Screen.width / 2 is integer
            // division.
            centerPos = cam.WorldToScreenPoint(centerPos) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
            m_pRectTrans.anchoredPosition = centerPos;
            // Area is shown with two decimals followed by the ㎡ sign.
            m_pTextShowSize.text = (room.GetArea().ToString("F2")) + "㎡";
            m_pTextShowName.text = data.m_sName;

        }
        public void Delete()
        {
            Destroy(this.gameObject);
        }
    }
}
